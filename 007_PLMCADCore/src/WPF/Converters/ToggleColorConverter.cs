/*
 * Picks one of two fixed color strings from a bound bool, the first for true and the second for
 * false. Converting back is not supported.
 */
using System; using System.Globalization; using System.Windows; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  [ValueConversion(typeof(bool), typeof(string))]
  public class ToggleColorConverter : IValueConverter
  {
    /// <summary>
    /// Used to convert dark/white
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      // A value that is not a boxed bool throws on this unboxing.
      var isLink = (bool)value;

      return isLink ? "#18171D" : "#FFFFFF";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }
}
