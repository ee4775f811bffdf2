    /*
     * Holds a general category list, separate assembly, part and MCAD lists, and the drop-down's
     * current selection. Every list stores the local Category type.
     */
    namespace PLM_CAD.Core.Models
    {
        using System.Collections.Generic;
        using PLM_CAD.Core.Models.Components;
        using PLM_CAD.Core.Models.Settings;

        /// <summary>
        /// Categories interface.
        /// </summary>
        public interface ICategories
        {
            List<Category> List { get; set; }

            List<Category> AssemblyList { get; set; }

            List<Category> PartList { get; set; }

            List<Category> MCADList { get; set; }

            /// <summary>
            /// Gets or sets the selected drop down item.
            /// </summary>
            Category DropDownSelectionItem { get; set; }

            /// <summary>
            /// Takes GraphQL Category objects from the generated client together with company
            /// settings, not the local Category type the lists hold.
            /// </summary>
            void Initialize(List<GraphQLCodeGen.Types.Category> categories, ICompanySettings companySettings);
        }
    }
