/*
 * Returns an assembly's first feature, read from the loaded model document when there is one and
 * otherwise from the assembly's COM component.
 */
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;

namespace PLM_CAD_SWX.Extensions
{
    public static class SolidworksAssemblyExtension
    {
        public static IFeature GetFirstFeature(this SolidworksAssembly assembly)
        {
            if (((SolidworksDocument)assembly.Document).ModelDoc != null)
            {
                return (IFeature)((SolidworksDocument)assembly.Document).ModelDoc.FirstFeature();
            }
            return assembly.ComComponent.FirstFeature();
        }
    }
}
