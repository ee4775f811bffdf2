/*
 * Colors a link toggle from a bound int, choosing between two fixed color strings by whether the
 * value is zero.
 */
using System; using System.Globalization; using System.Windows; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// Toggle Link Color Converter, gray for zero and green otherwise.
  /// </summary>
  [ValueConversion(typeof(bool), typeof(string))]
  public class ToggleLinkColorConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      // Only 0 formats as "0", so isLink is true exactly for zero, and negative values get the
      // non-zero color.
      var isLink = ((int)value).ToString() == "0";
      return isLink ? "#888888" : "#3CD1B5";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }
}
