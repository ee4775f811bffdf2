/*
 * Holds per-company configuration: the PDM version, categories, families and family categories,
 * counter lengths, file-naming and check-in flags, and the variant and configuration switches.
 * Initialize takes the company together with a generated User. InitializeFamilies and
 * UpdateFamilyCategories take family data as lists. GetMappedPropertyName and
 * GetCustomPropertyField map custom property names in both directions.
 */
using System.Collections.ObjectModel;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.User;
using System.Collections.Generic;
using System.Windows;
using Prism.Mvvm;

namespace PLM_CAD.Core.Models.Settings
{
    public interface ICompanySettings
    {
        PdmVersion PdmVersion { get; set; }

        ICompany Company { get; }

        bool IsCynoviaOwnedPdm { get; }

        Categories Categories { get; }

        bool TwoVariableCPNActive { get; }

        int CounterLength { get; }

        int FamilyCounterLength { get; }

        /// <summary>
        /// The name is written out in full because the generated GraphQL FamilyCategory is also in
        /// scope; UpdateFamilyCategories takes the generated type, while this collection holds the
        /// local model type.
        /// </summary>
        ObservableCollection<PLM_CAD.Core.Models.Components.FamilyCategory> FamilyCategories { get; set; }

        ObservableCollection<Family> Families { get; set; }

        bool ShouldOrderCategoriesByName { get; }

        bool ShouldRenameFileToCpn { get; }

        bool ShouldChangeEidToName { get; }

        bool ShouldCreateDocumentsOnCheckin { get; }

        bool ShouldUploadSourceFilesOnCheckin { get; }

        bool OnLinkRenameCynoviaToCADName { get; }

        bool ConfigurationsEnabled { get; }

        bool VariantsEnabled { get; }
        Visibility VariantsVisible { get; set; }

        string GetExportFileName(IConfiguration config, FileExportLevel exportType, string revision);

        IEnumerable<FileType> ReleaseFileTypes { get; }

        void Initialize(ICompany company, GraphQLCodeGen.Types.User user);

        void InitializeFamilies(List<Family> families);

        void UpdateFamilyCategories(List<GraphQLCodeGen.Types.FamilyCategory> familyCategories);

        string GetMappedPropertyName(CustomPropertyField propertyType);

        /// <summary>
        /// The return is nullable, so a name with no matching field can come back as null.
        /// </summary>
        CustomPropertyField? GetCustomPropertyField(string propertyName);
    }
}
