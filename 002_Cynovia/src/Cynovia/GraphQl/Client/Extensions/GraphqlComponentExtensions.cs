/*
 * Resolves the id of a component's newest revision: the latest-created revisionHistory entry, or
 * its latest sub-revision when that was created strictly later; without a history it falls back to
 * lastReleaseRevision's id, else null.
 */
using GraphQLCodeGen.Types;
using System;
using System.Linq;

namespace Cynovia.GraphQl.Client.Extensions
{
    public static class GraphqlComponentExtensions
    {
        public static string GetLatestRevisionId(this Component comp)
        {
            if (comp == null)
            {
                throw new ArgumentNullException(nameof(comp));
            }
            string latestRevisionId = null;
            if (comp.revisionHistory != null)
            {
                // A non-null but empty history makes Last throw; among equal created values the
                // last one in order wins.
                var latestRev = comp.revisionHistory.OrderBy(c => c.created).Last();
                if (latestRev.subRevisions.Count > 0)
                {
                    var latestSubRev = latestRev.subRevisions.OrderBy(c => c.created).Last();
                    // Example: a revision at 10:00 whose newest sub-revision is at 11:00 gives the
                    // sub-revision id; a sub-revision at 10:00 or earlier keeps the revision id.
                    if (latestSubRev.created > latestRev.created)
                    {
                        latestRevisionId = latestSubRev.id;
                    }
                    else
                    {
                        latestRevisionId = latestRev.id;
                    }
                }
                else
                {
                    latestRevisionId = latestRev.id;
                }
            }
            else if (comp.lastReleaseRevision?.id != null)
            {
                return comp.lastReleaseRevision.id;
            }
            return latestRevisionId;
        }
    }
}
