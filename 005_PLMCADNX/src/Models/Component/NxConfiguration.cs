using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD_NX.Extensions;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD_NX.Models.Component
{
    /// <summary>
    /// One configuration of an NX part: a row of its parameter table, or the part itself when it has
    /// no table. Its metadata is kept in the part's user attributes.
    /// </summary>
    public class NxConfiguration : Configuration
    {
        private readonly string configurationName;

        public override IMetadata Metadata { get; set; }

        public override IDocument Document { get; set; }

        /// <summary>
        /// Without a configuration name this is the part's active configuration. The name is set
        /// before the attributes are read, as it gives their prefix.
        /// </summary>
        public NxConfiguration(IUnityContainer container, NxDocument document, IComponent component, string configurationName = null) : base(container, document, component)
        {
            this.configurationName = configurationName;
            Metadata = new NxMetadata(document.NxBasePart, container, this);
            UpdateName();
            Metadata.GetCustomProperties();
        }

        public override void UpdateName(bool updateCynovia = false)
        {
            var document = (NxDocument)Document;
            Metadata.Name = configurationName ?? document.NxBasePart.ParameterTables.ToArray().GetActiveParameterTable().GetName(document, document.ConfigurationCount);
        }

        /// <summary>
        /// The plug-in takes no images or exports from NX: null means there is none.
        /// </summary>
        public override Task<List<string>> GenerateAndUploadImages()
        {
            return Task.FromResult<List<string>>(null);
        }

        public override string ExportToStep(FileExportLevel exportType, string revision)
        {
            return null;
        }

        public override string ExportToParasolid(FileExportLevel exportType, string revision)
        {
            return null;
        }

        public override string ExportToPdf(FileExportLevel exportType, string revision)
        {
            return null;
        }
    }
}
