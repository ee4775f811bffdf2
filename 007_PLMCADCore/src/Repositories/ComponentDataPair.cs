/*
 * Holds a local configuration and its matching remote component, with flags for up-to-date and
 * linked state and whether to show a rename message.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Components;
using Component = GraphQLCodeGen.Types.Component;

namespace PLM_CAD.Core.Repositories
{

    public class ComponentDataPair
    {
        public IConfiguration LocalConfig { get; set; }
        public Component RemoteComp { get; set; }
        public bool IsUpToDate { get; set; }
        public bool IsLinked { get; set; }
        public bool DisplayRenameMessage { get; set; }
    }
}
