/*
 * SOLIDWORKS document contract: its model, the path of its drawing, and closing.
 */
using SolidWorks.Interop.sldworks;
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD_SWX.Models.Documents {
    public interface ISolidworksDocument : IDocument {
        string DrawingDocumentPath { get; }
        IModelDoc2 ModelDoc { get; set; }

        /// <summary>
        /// Has no return value, so a close failure is not reported through the return.
        /// </summary>
        void Close();
    }
}
