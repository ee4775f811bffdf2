using System; using System.Globalization; using System.Linq; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// Read Only Icon Style Converter - Controls the visibility of the "Edited in Edit Mode" icon
  ///                                  based on if the Part Number is empty or if it ends in x.
  /// </summary>
  public class ReadOnlyStatusConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo info)
    {
      bool readonlyStatus = false;

      string part = (string)value;

      // Null, empty and whitespace count as read-only. The last-character check is case-sensitive,
      // so "A100X" stays editable while "A100x" is read-only.
      if (string.IsNullOrWhiteSpace(part) || part.Last() == 'x')
        readonlyStatus = true;

      return readonlyStatus;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo info)
    {
      throw new NotImplementedException();
    }
  }
}
