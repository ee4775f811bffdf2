/*
 * Marks or unmarks assembly rows as selected for the components whose tag identifiers are in a
 * given set. Both methods walk every component in the repository and set the flag on the
 * component's own row and on its active configuration's row. A null or empty set changes nothing.
 */
using PLM_CAD.Core.Repositories;
using PLM_CAD_NX.Models.Component;
using System.Collections.Generic;

namespace PLM_CAD_NX.Extensions
{
    public static class ComponentRepoExtensions
    {
        public static void SelectComponentsByTagId(this IComponentRepo repo, HashSet<string> tagIDs)
        {
            if (tagIDs != null && tagIDs.Count != 0)
            {
                // Every item is cast to NxComponent, so any other IComponent type throws
                // InvalidCastException.
                foreach (NxComponent component in repo.AllComponents)
                {
                    if (tagIDs.Contains(component.TagIdentifier))
                    {
                        component.AssemblyRowData.IsSelected = true;
                        component.ActiveConfiguration.AssemblyRowData.IsSelected = true;
                    }
                }
            }
        }

        public static void DeSelectComponentsByTagId(this IComponentRepo repo, HashSet<string> tagIDs)
        {
            if (tagIDs != null && tagIDs.Count != 0)
            {
                foreach (NxComponent component in repo.AllComponents)
                {
                    if (tagIDs.Contains(component.TagIdentifier))
                    {
                        component.AssemblyRowData.IsSelected = false;
                        component.ActiveConfiguration.AssemblyRowData.IsSelected = false;
                    }
                }
            }
        }
    }
}
