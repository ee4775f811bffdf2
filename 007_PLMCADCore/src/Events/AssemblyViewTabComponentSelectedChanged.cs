/*
 * Prism events carrying the selected assembly component and a tree-loading flag.
 */
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class AssemblyViewTabComponentSelectedChanged : PubSubEvent<IComponent>
  {
  }

  public class AssemblyTreeViewLoading : PubSubEvent<bool>
  {
  }

}
