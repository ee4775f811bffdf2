/*
 * Component contract with a read-only file path added to IComponent.
 */
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD_SWX.Models.Documents {
    public interface ISolidworksComponent : IComponent {
        string FilePath { get; }
    }
}
