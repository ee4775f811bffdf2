/*
 * Groups sync records by PDM id: the first usable record for an id becomes that entry's SyncFile,
 * and later records only contribute their single plmId. PdmActor wraps the generated actor type
 * and copies only its id.
 */
using GraphQLCodeGen.Types;
using System.Collections.Generic;
using System.Linq;

namespace PLM_CAD.Core.Models.Pdm
{
    public class SyncByPdmId : Dictionary<string, SyncFilesRevisions>
    {
        public SyncByPdmId(IEnumerable<SyncFiles> files)
        {
            foreach(SyncFiles file in files)
            {
                // Associate list of plmids with the first sync file encountered. 
                if (!ContainsKey(file.pdmId))
                {
                    // The plmIds list wins over the single plmId on the first record. A record
                    // with neither is skipped without an entry, so a later record with the same
                    // PDM id can still become the first.
                    if (file.plmIds != null && file.plmIds.Count > 0)
                    {
                        Add(file.pdmId, new SyncFilesRevisions() {
                            SyncFile = file,
                            PlmIds = file.plmIds.ToArray().ToHashSet()
                        });
                    } else if (file.plmId != null)
                    {
                        Add(file.pdmId, new SyncFilesRevisions()
                        {
                            SyncFile = file,
                            PlmIds = new HashSet<string>() { file.plmId }
                        });
                    }
                    continue;
                }else if (file.plmId != null)
                {
                    // For later records only plmId is merged; their plmIds list is ignored.
                    this[file.pdmId].PlmIds.Add(file.plmId);
                }
                
                
            }
        }

        public SyncByPdmId()
        {
        }

    }

    public class PdmActor
    {
        /// <summary>
        /// Reads actor.id immediately, so a null actor throws a NullReferenceException.
        /// </summary>
        public PdmActor (GraphQLCodeGen.Types.PdmActor actor)
        {
            this.Id = actor.id;
        }
        public string Id { get; }
    }

    

}
