/*
 * Writes a PDM state file with two entries, merges a list of PDM components into it, then reads
 * the file back with a fresh LocalCacheManager so the result comes from disk, not memory. Ids
 * present in the list replace their entries, entries missing from it are kept, and new ids are
 * added.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Pdm;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    public class PdmCacheTests
    {
        [Fact]
        public void UpdateMergesComponentsIntoTheStateFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string path = Path.Combine(dir, "vault", ".pdmState.json");
            var cache = new LocalCacheManager(new FileSystem());
            try
            {
                // The first read creates the missing folder and file, holding an empty cache.
                Assert.Empty(cache.ReadPDMState(path));
                cache.WritePDMState(new Dictionary<string, PdmFileCacheInfo>
                {
                    ["p1"] = new PdmFileCacheInfo { PdmId = "p1", RelativePath = "a.sldprt", Revision = 1, LockOwner = "u1", PlmIds = { "c0" } },
                    ["p2"] = new PdmFileCacheInfo { PdmId = "p2", RelativePath = "b.sldprt", Revision = 4 },
                }, path);

                // p1 is updated, p3 is new and p2 is left out of the list.
                cache.UpdatePdmFiles(new List<PdmComponent>
                {
                    new PdmComponent { id = "p1", revision = 2, relativeFilePath = "sub/a.sldprt", components = new List<Component> { new Component { id = "c1" } } },
                    new PdmComponent { id = "p3", revision = 1, relativeFilePath = "c.sldprt", lockOwner = new User { id = "u2" } },
                }, path);

                var state = new LocalCacheManager(new FileSystem()).ReadPDMState(path);
                Assert.Equal(3, state.Count);
                // An updated entry takes the new revision and path, loses its lock and its old PLM ids.
                var updated = state["p1"];
                Assert.Equal(2, updated.Revision);
                Assert.Equal("sub/a.sldprt", updated.RelativePath);
                // p1 was locked by u1; the update carries no lock owner, so the lock is taken only
                // from the component.
                Assert.Null(updated.LockOwner);
                // PlmIds are replaced by the component's ids, so c0 is dropped, not merged.
                Assert.Equal(new[] { "c1" }, updated.PlmIds);
                // p2, absent from the update, keeps revision 4.
                Assert.Equal(4, state["p2"].Revision);
                Assert.Equal("u2", state["p3"].LockOwner);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
