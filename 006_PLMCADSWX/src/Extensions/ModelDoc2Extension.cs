/*
 * Helpers over SOLIDWORKS model documents. They build a component tree from the active
 * configuration's root component and map SOLIDWORKS document types to DocumentType. They also
 * collect the names of selected folders and components and derive a file name without extension. A
 * document with no active configuration is logged and rejected.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Unity;
using Configuration = SolidWorks.Interop.sldworks.Configuration;

namespace PLM_CAD_SWX.Extensions
{
    public static class ModelDoc2Extension
    {
        static NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Throws ArgumentNullException for a null document; otherwise returns the custom property
        /// manager for the given configuration name from the document's extension.
        /// </summary>
        private static CustomPropertyManager GetSWXCustomPropertyManager(
            this IModelDoc2 modelDoc, string configuration)
        {
            modelDoc = modelDoc ?? throw new ArgumentNullException(nameof(modelDoc));
            var extension = modelDoc.Extension;
            return extension.get_CustomPropertyManager(configuration);
        }
        /// <summary>
        /// Builds the tree from the root component of the active configuration. Documents without
        /// an active configuration, such as drawings, are logged and raise
        /// InvalidOperationException.
        /// </summary>
        public static ISolidworksComponent GetSolidworksComponent(
            this IModelDoc2 doc, IFeature feature, IComponent parent, IUnityContainer container)
        {
            if(((ConfigurationManager)doc.ConfigurationManager).ActiveConfiguration == null)
            {
                Logger.Error("SWX Document " +doc.GetPathName() + " did not have an active configuration and is likely a drawing");
                throw new InvalidOperationException("Active configuration is null. Ensure this is not a drawing document.");
            }
            return ((Configuration)((ConfigurationManager)doc.ConfigurationManager)
                .ActiveConfiguration)
                .GetRootComponent3(false)
                .CreateSolidworksComponent(feature, parent, container);
        }

        /// <summary>
        /// Imported assemblies count as Assembly, and drawing, SDM and layout types become Drawing.
        /// None, and any type not listed, fall back to Part.
        /// </summary>
        public static DocumentType ConvertSWXDocType(
            this IModelDoc2 doc)
        {
            switch ((swDocumentTypes_e)doc.GetType())
            {
                case swDocumentTypes_e.swDocASSEMBLY:
                case swDocumentTypes_e.swDocIMPORTED_ASSEMBLY:
                    return DocumentType.Assembly;
                case swDocumentTypes_e.swDocDRAWING:
                case swDocumentTypes_e.swDocSDM:
                case swDocumentTypes_e.swDocLAYOUT:
                    return DocumentType.Drawing;
                case swDocumentTypes_e.swDocNONE:
                default:
                    return DocumentType.Part;
            }
        }

        public static List<string> GetSelectedItemNames(
           this IModelDoc2 doc)
        {
            List<string> names = new List<string>();
            // Selection indexes start at 1 and mark -1 means any mark, so the loop runs from 1 to
            // the count inclusive.
            int selectedCount = doc.ISelectionManager.GetSelectedObjectCount2(-1);
            for (int i = 1; i <= selectedCount; i++)
            {
                object swSelObject = doc.ISelectionManager.GetSelectedObject6(i, -1);
                IFeature selectedFeat = swSelObject as IFeature;
                // A selected feature is kept only if it is a folder, and any other selection only
                // if it is a Component2. Both kinds of name pass through FixSWXName.
                if (selectedFeat != null)
                {
                    if (selectedFeat.GetSpecificFeature2() is FeatureFolder)
                    {
                        names.Add(SolidworksComponent.FixSWXName(selectedFeat.Name));
                    }
                }
                else
                {
                    if (swSelObject is IComponent2 comp)
                    {
                        names.Add(SolidworksComponent.FixSWXName(comp.Name));
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// With a model, uses its title and strips the extension only when the title contains a
        /// part, assembly or drawing extension, ignoring case. For example, "Bracket.SLDPRT" gives
        /// "Bracket", while "Bracket" is left as is. With no model the name comes from localPath,
        /// and the result is trimmed.
        /// </summary>
        public static string GetFileNameWithoutExtension(this IModelDoc2 modelDoc, string localPath = "")
        {
            var fileNameWithoutExtension = string.Empty;
            if (modelDoc != null)
            {
                var ext = new[] { ".sldprt", ".sldasm", ".slddrw" };
                fileNameWithoutExtension = modelDoc.GetTitle();
                fileNameWithoutExtension = ext.Any(str => fileNameWithoutExtension.ToLower().Contains(str)) ?
                    Path.GetFileNameWithoutExtension(fileNameWithoutExtension) : fileNameWithoutExtension;
            }
            else
            {
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(localPath);
            }

            return fileNameWithoutExtension.Trim();
        }
    }
}
