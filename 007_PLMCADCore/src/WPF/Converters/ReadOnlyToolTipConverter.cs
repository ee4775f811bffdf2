using System; using System.Globalization; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// ToolTip Converter - Sets the tool tip when the control is read-only.
  /// </summary>
  public class ReadOnlyToolTipConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      bool readonlyStatus = (bool)value;

      // Gives an empty string rather than null when not read-only. Null or non-bool input throws
      // on unboxing.
      return readonlyStatus ? "Part number (CPN) required to edit revision" : string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }
}
