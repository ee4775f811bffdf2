/*
 * Prism events with one payload each: two carry component grid item view models, and
 * SearchQueryChanged carries the query string.
 */
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Events;
using System.Collections.Generic;

namespace PLM_CAD.Core.Events
{
  public class DocumentsOutOfDate : PubSubEvent<IEnumerable<IComponentGridItemViewModel>>
  { }

  public class CheckComponentRepo : PubSubEvent<IEnumerable<IComponentGridItemViewModel>>
  { }

  public class SearchQueryChanged : PubSubEvent<string>
  { }

}
