/*
 * Maps SOLIDWORKS components to a document type and wraps each one in the matching model class.
 * The type comes from the extension of the component's file path. When the extension gives None,
 * it falls back to the type code of the component's loaded model. CreateSolidworksComponent
 * switches on that type to build an assembly, drawing or part wrapper and throws
 * NotSupportedException for any other type. GetModelDocLightweight opens the component's file
 * silently, with document windows of its type hidden while the open runs.
 */
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.IO;
using Unity;
using UIViewModels = PLM_CAD.Core.ViewModels;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;

namespace PLM_CAD_SWX.Extensions
{
    public static class IComponent2Extension
    {
        /// <summary>
        /// Only forwards to CreateSolidworksComponent with the same arguments.
        /// </summary>
        public static ISolidworksComponent GetSolidworksComponent(this IComponent2 solidworksComponent, IFeature feature, IComponent parent, Unity.IUnityContainer container)
            => solidworksComponent.CreateSolidworksComponent(feature, parent, container);

        public static ISolidworksComponent CreateSolidworksComponent(this IComponent2 component2, IFeature feature, IComponent parent, Unity.IUnityContainer container)
        {
            switch (component2.GetSWType())
            {
                case DocumentType.Assembly:
                    return new SolidworksAssembly(parent, component2, feature, container);
                case DocumentType.Drawing:
                    return new SolidworksDrawing(parent, component2, feature, container);
                case DocumentType.Part:
                    return new SolidworksPart(parent, component2, feature, container);
            }
            throw new NotSupportedException();
        }

        public static IModelDoc2 GetModelDocLightweight(this IComponent2 comp, SldWorks SOLIDWORKS)
        {
            // OpenDoc6 writes its error and warning codes into these two values; they are not read
            // afterwards.
            int val1 = 0;
            int val2 = 0;
            var docType = comp.GetSWType();
            // Documents of this type are made invisible just for the open call and made visible
            // again right after, so the silent open does not show a window.
            SOLIDWORKS.DocumentVisible(false, (int)docType);
            ModelDoc2 model =  SOLIDWORKS.OpenDoc6(comp.GetPathName(), (int)docType, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref val1, ref val2);
            SOLIDWORKS.DocumentVisible(true, (int)docType);
            return model;
        }

        public static DocumentType GetSwTypeFromPath(string path)
        {
            // The extension comparison ignores case. A path with no extension or an unknown
            // extension maps to None.
            switch (System.IO.Path.GetExtension(path).ToUpper())
            {
                case ".SLDPRT":
                    return DocumentType.Part;
                case ".SLDASM":
                    return DocumentType.Assembly;
                case ".SLDDRW":
                    return DocumentType.Drawing;
            }
            return DocumentType.None;
        }

        public static DocumentType GetSWType(this IComponent2 comp)
        {
            // Example: a path ending in .sldasm gives Assembly; an empty path or a .txt path gives
            // None, so the loaded model is asked instead.
            var type = GetSwTypeFromPath(comp.GetPathName());
            if (type == DocumentType.None)
            {
                return comp.GetSWTypeWhenPathIsNull();
            }
            return type;
        }

        public static DocumentType GetSWTypeWhenPathIsNull(this IComponent2 comp)
        {
            var model = (IModelDoc2)comp.GetModelDoc2();
            if (model != null)
            {
                // The cast assumes the enum values line up with the CAD tool's document type
                // codes. Without a loaded model the result is None.
                return (DocumentType)model.GetType();
            }
            return DocumentType.None;
        }
    }
}
