/*
 * Reads whether a feature is suppressed in the current configuration, returning the first flag of
 * the per-configuration result.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System.Linq;

namespace PLM_CAD_SWX.Extensions
{
    public static class IFeatureExtension
    {
        public static bool GetFeatureSuppression(this IFeature feature)
        {
            return (feature.IsSuppressed2((int)swInConfigurationOpts_e.swThisConfiguration, null) as bool[]).First();
        }
    }
}
