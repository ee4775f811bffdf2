/*
 * Turns an empty string into DependencyProperty.UnsetValue, which makes the binding use its
 * fallback or default value. Other strings pass through unchanged.
 */
using System; using System.Globalization; using System.Windows; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  public class NullCategoryConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      string val = (string)value;
      // Only an exact empty string matches; null and whitespace-only strings are returned as they
      // are.
      if (val == string.Empty)
      {
        return DependencyProperty.UnsetValue;
      }
      else
      {
        return value;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }
}
