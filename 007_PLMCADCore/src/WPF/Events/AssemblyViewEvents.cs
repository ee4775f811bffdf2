using Prism.Events;

namespace PLM_CAD.Core.WPF.Events
{
  /// <summary>
  /// The CAD side publishes SourceChanged when it reloads the active document; the flag tells
  /// whether the source changed.
  /// </summary>
  public class SourceChanged : PubSubEvent<bool> { }
  public class AssemblyViewTabBulkModeEntered : PubSubEvent<string> { }
  public class AssemblyViewTabBulkModeClosed : PubSubEvent { }
}
