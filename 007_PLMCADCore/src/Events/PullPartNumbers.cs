/*
 * A payload-less Prism event; subscribers receive only the notification.
 */
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class PullPartNumbers : PubSubEvent
  {
  }

}
