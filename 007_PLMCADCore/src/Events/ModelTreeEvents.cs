/*
 * Prism events for components and documents: nine carry the IComponent they concern,
 * DocumentSelectedEvent an IDocument, two a bool, and PDMStateChanged a sequence of
 * IConfiguration. FileOpenPostNotify and CheckedComponentsUpdatedEvent carry nothing, so their
 * subscribers must look up any state they need themselves.
 */
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class ComponentAddedEvent : PubSubEvent<IComponent> { }
  public class BaseComponentLoadedEvent : PubSubEvent<IComponent> { }
  public class FileOpenPostNotify : PubSubEvent { }
  public class ComponentSelectedEvent : PubSubEvent<IComponent> {}
  public class ComponentDeselectedEvent : PubSubEvent<IComponent> {}
  public class ComponentCheckedEvent : PubSubEvent<IComponent> {}
  public class ComponentUncheckedEvent : PubSubEvent<IComponent> {}
  public class DocumentSelectedEvent : PubSubEvent<IDocument> { }
  public class ComponentManagerComponentUpdated : PubSubEvent<IComponent> {}
  public class ComponentRemovedEvent : PubSubEvent<IComponent> {}
  public class DrawingLoadedEvent : PubSubEvent<bool> {}
  public class AllComponentsSelected : PubSubEvent<bool> {}
  public class PDMStateChanged : PubSubEvent<System.Collections.Generic.IEnumerable<IConfiguration>> {}
  public class CheckedComponentsUpdatedEvent : PubSubEvent { }
  public class SwitchToPartViewRequested : PubSubEvent<IComponent> { }
}
