/*
 * Lazily enumerates a SOLIDWORKS feature folder as PLM components, turning subfolders into
 * SolidworksFolder items and component features into assembly children; nothing runs until the
 * result is enumerated.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;
using System.Collections.Generic;
using System.Linq;
using static PLM_CAD_SWX.Extensions.IFeatureExtension;

namespace PLM_CAD_SWX.Extensions
{
    public static class SolidworksFolderExtension
    {
        public static IEnumerable<IComponent> GetFolderContents(
            this SolidworksFolder folder)
        {
            var feature = folder?.Feature;
            // Yields nothing if the folder or its feature is null, if the feature is not a folder,
            // if its name contains the end-tag marker, or if the folder returns no feature array.
            if (feature == null)
            {
                yield break;
            }
            var thisFeature = feature.Name;
            var folderFeature = feature.GetSpecificFeature2() as FeatureFolder;
            if (folderFeature == null || thisFeature.Contains("__EndTag__"))
            {
                yield break;
            }
            var features = folderFeature.GetFeatures() as object[];
            if (features == null)
            {
                yield break;
            }

            foreach (var subFeature in features)
            {
                var item = (Feature)subFeature;
                var subFuncFeature = item.GetSpecificFeature2();
                var subCompFt = subFuncFeature as Component2;
                if (subFuncFeature is FeatureFolder)
                {
                    var fold = new SolidworksFolder(folder, folder.Container, item);
                    // A subfolder is yielded only if it has children, so empty folders are
                    // dropped; features that are neither folders nor components are skipped.
                    if (fold.Children.Count > 0)
                    {
                        yield return fold;
                    }
                }
                else if(subCompFt != null)
                {
                    // Component features become children through MakeSolidworksChildForAssembly,
                    // with this folder as their parent.
                    yield return folder.MakeSolidworksChildForAssembly(subCompFt, item, folder.SolidworksComponentFactory.SOLIDWORKS);
                }
            }
        }
    }
}
