/*
 * Payload-less Prism events named for switching to tree or grid view.
 */
using System.Windows;
using Prism.Events;

namespace PLM_CAD.Core.Events
{

  public class SwitchToTreeView : PubSubEvent
  {
  }

  public class SwitchToGridView : PubSubEvent
  {
  }
}
