using PLM_CAD.Core.Models.Components;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using Unity;

namespace PLM_CAD_SWX.Models.Documents
{
    public class FolderDocument : SolidworksDocument
    {
        /// <summary>
        /// Defaults to the Folder type with no model document and an empty path.
        /// </summary>
        public FolderDocument(IUnityContainer container, string path = "", DocumentType type = DocumentType.Folder, IModelDoc2 modelDoc = null) : base(modelDoc, type, container, path)
        {


        }

    }
}
