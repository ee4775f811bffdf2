/*
 * Maps an Icon value to an icon style resource from the application's resources, or to false for
 * the two synced states. Converting back is not supported.
 */
using PLM_CAD.Core.ViewModels; using System; using System.Collections.Generic; using System.Globalization; using System.Linq; using System.Text; using System.Threading.Tasks; using System.Windows; using System.Windows.Data; using System.Windows.Media;

namespace PLM_CAD.Core.WPF.Converters
{
  public class IconToStyleConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      switch ((Icon)value)
      {
        case Icon.Warning:
          return System.Windows.Application.Current.Resources["WARNING ICON"];
        case Icon.Syncing:
          return System.Windows.Application.Current.Resources["SYNCING ICON"];
        case Icon.Synced:
        case Icon.SyncSuccessful:
          // Synced and SyncSuccessful both return false instead of a resource, so these states get
          // no icon style.
          return false;
        case Icon.Error:
          return System.Windows.Application.Current.Resources["ERROR ICON"];
        default:
          // Any Icon value not listed above falls back to the same error icon as Icon.Error.
          return System.Windows.Application.Current.Resources["ERROR ICON"];
      }
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
