/*
 * Hides an element when the bound sync state is NotTracked and shows it for every other state.
 * Converting back is not supported.
 */
using PLM_CAD.Core.Enum_e; using System; using System.Globalization; using System.Windows; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  [ValueConversion(typeof(bool), typeof(Visibility))]
  public class InvertedNotTrackedIconToVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      // The value is unboxed as SyncStates, so a bound value of any other type throws.
      var condition = (SyncStates)value;

      return condition == SyncStates.NotTracked ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }

}
