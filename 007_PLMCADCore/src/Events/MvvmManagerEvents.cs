using Prism.Events;

namespace PLM_CAD.Core.Events
{
  /// <summary>
  /// Event fired when the root cad model is loaded and its data is available.
  /// </summary>
  public class ComponentLoaded : PubSubEvent<Models.Components.IComponent> { }
  /// <summary>
  /// Published with the root component that was closed.
  /// </summary>
  public class ComponentClosed : PubSubEvent<Models.Components.IComponent> { }
  public class DocumentViewed : PubSubEvent<Models.Components.IDocument> { }
  /// <summary>
  /// The payload is the new select-all state.
  /// </summary>
  public class AllDocumentsSelected : PubSubEvent<bool> { }

}
