using System; using System.Globalization; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// Returns true when the value is not zero.
  /// </summary>
  public class ToggleLinkConverter : IValueConverter
  {
    /// <summary>
    /// Converts the value into the toggle state.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="parameter">Parameter.</param>
    /// <param name="info">Info.</param>
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      // Negative values count as non-zero, so -1 yields true and 0 false. Null or a non-int value
      // throws on unboxing, as nothing catches it.
      var isLink = ((int)value).ToString() == "0";

      return !isLink;
    }

    /// <summary>
    /// Converting back is not supported.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="parameter">Parameter.</param>
    /// <param name="info">Info.</param>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }
}
