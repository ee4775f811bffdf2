/*
 * Pushes a raw SOLIDWORKS suppression state onto repository components. UpdateComponentStatus
 * walks a snapshot of every component in the repository and applies the state, through
 * SetSuppressionAndLightweightState, to each one whose feature name equals the given name.
 */
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels;
using PLM_CAD_SWX.Models;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;
using System.Linq;
using Unity;

namespace PLM_CAD_SWX.Extensions
{
    public static class ComponentRepoExtension
    {
        public static void UpdateComponentStatus(this IComponentRepo componentRepo, string name, int SWXSuppressionState)
        {
            var flattenedDocs = componentRepo.AllComponents.ToList();
            foreach (var component in flattenedDocs)
            {
                // The cast throws InvalidCastException if the repository holds a component that is
                // not a SolidworksComponent; components without a feature are skipped before their
                // name is compared.
                var compState = ((SolidworksComponent)component);
                if (compState.Feature != null)
                {
                    if (compState.Feature?.Name == name)
                    {
                        compState.SetSuppressionAndLightweightState(SWXSuppressionState);
                    }
                }
            }
        }
    }
}
