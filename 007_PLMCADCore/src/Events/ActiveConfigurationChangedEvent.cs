/*
 * Prism events that each carry an IConfiguration to subscribers, one per kind of change: active
 * configuration changed, selected, deselected, checked and unchecked.
 */
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class ActiveConfigurationChangedEvent : PubSubEvent<IConfiguration>
  {
  }

  public class ConfigurationSelectedEvent : PubSubEvent<IConfiguration>
  {
  }
  public class ConfigurationDeselectedEvent : PubSubEvent<IConfiguration>
  {
  }
  public class ConfigurationCheckedEvent : PubSubEvent<IConfiguration>
  {
  }
  public class ConfigurationUncheckedEvent : PubSubEvent<IConfiguration>
  {
  }
}
