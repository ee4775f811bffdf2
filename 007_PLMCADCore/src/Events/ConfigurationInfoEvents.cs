/*
 * Prism events for the variants modal: a Visibility change, a category change carrying a Category
 * with its IConfiguration, and VariantModalRefreshCategoryEnabled with no payload.
 */
using System.Windows;
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD.Core.Events
{
  public class VariantsModalVisibilityChanged : PubSubEvent<Visibility> { }

  public class VariantModalCategoryChanged : PubSubEvent<VariantsModalCategoryChangedArgs>
  {
  }

  public class VariantModalRefreshCategoryEnabled : PubSubEvent
  {
  }

  public class VariantsModalCategoryChangedArgs
  {
    public Category Category { get; set; }
    public IConfiguration Configuration { get; set; }
  }
}
