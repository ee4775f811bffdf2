using System; using System.Globalization; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// CPN Icon Style Converter - Controls the visibility of the CPN icon and the "Revisable Part Not Tracked" icon
  ///                            based on if the CPN is empty or not.
  /// </summary>
  public class CPNIconStyleConverter : IMultiValueConverter
  {
    /// <summary>
    /// Fewer than two values throws, and the catch returns false.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      try
      {
        // With a bool in values[1], a blank CPN gives the not-tracked icon and any other CPN gives
        // false.
        if (values[1] is bool)
        {
          _ = (bool)values[1];
          if (values[0] is string value)
          {
            return string.IsNullOrWhiteSpace(value) ? System.Windows.Application.Current.Resources["NOT TRACKED PATH"] : (object)false;
          }
        }

        // Reached when values[1] is not a bool or values[0] is not a string; null gets the
        // not-tracked icon.
        return values[0] is string ? System.Windows.Application.Current.Resources["CPN ICON PATH"] : (object)System.Windows.Application.Current.Resources["NOT TRACKED PATH"];
      }
      catch (Exception)
      {
        return false;
      }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      return new object[] { value, value };
    }
  }
}
