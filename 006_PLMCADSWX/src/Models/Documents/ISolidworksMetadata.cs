/*
 * Part metadata contract that raises PropertyChanged, so bindings can follow description and
 * suppression edits.
 */
using System.ComponentModel;
using SolidWorks.Interop.sldworks;
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD_SWX.Models.Documents {
    public interface ISolidworksMetadata : IMetadata, INotifyPropertyChanged {
        /// <summary>
        /// Settable, so an implementer can point the metadata at a different model.
        /// </summary>
        IModelDoc2 SldwrksPart { get; set; }
        string Description { get; set; }
        string LocalPath { get; }
        /// <summary>
        /// Settable, unlike LocalPath.
        /// </summary>
        bool SuppressionState { get; set; }
    }
}
