/*
 * Prism events carrying the selected grid component and a loading flag.
 */
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class GridAssemblyViewTabComponentSelectedChanged : PubSubEvent<IComponent>
  {
  }

  public class AssemblyGridViewLoading : PubSubEvent<bool>
  {
  }
}
