using PLM_CAD.Core.Models.Pdm; using System; using System.Globalization; using System.Windows.Data;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// Multi-Value Converter that determines if a control on the LinkControl is enabled. The status of the bound
  /// properties is used to calculate if the control is enabled or not.
  /// </summary>
  public class IsEnabledConverter : IMultiValueConverter
  {
    /// <summary>
    ///  Converts the Multi Value into the IsEnabled value.
    /// </summary>
    /// <param name="values">Values.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="parameter">Parameter.</param>
    /// <param name="culture">Culture.</param>
    /// <returns>Enabled value.</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      try
      {
        bool isEnabled = true;

        // With fewer than seven values the inputs are incomplete, so the control stays disabled.
        if (values.Length < 7)
        {
          return false;
        }

        // A non-bool here, such as an unset binding, throws and the catch disables the control.
        var hasPendingPdmCheckout = (bool)values[2];
        var isSyncing = (bool)values[6];

        // Short-circuits then others aren't checked and return false.
        if (hasPendingPdmCheckout || isSyncing)
        {
          isEnabled = false;
          return isEnabled;
        }

        // The lock check runs only with exactly seven values; with more, only checkout and sync
        // state matter.
        if (values.Length == 7)
        {
          // Determines if the property stays enabled or not, regardless of the PDM state of the item.
          var checkedOutBySomeoneElse = values[4];
          // If values[4] or values[5] is not the expected type, the lock check is skipped and the
          // control stays enabled.
          if (checkedOutBySomeoneElse is bool)
          {
            var stayEnabled = (bool)checkedOutBySomeoneElse;

            var pdmState = values[5];
            if (pdmState is ComponentPdmState)
            {
              var currentPdmState = (ComponentPdmState)pdmState;

              // If the item is locked and the property does not stay enabled, disable the property.
              if (currentPdmState == ComponentPdmState.Locked && !stayEnabled)
              {
                isEnabled = false;
              }
            }
          }
        }

        return isEnabled;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// ConvertBack method, returns the value for each binding.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="targetTypes">Target types.</param>
    /// <param name="parameter">Parameter.</param>
    /// <param name="culture">Culture.</param>
    /// <returns>Values.</returns>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      // Always returns two entries, whatever the number of bindings.
      return new object[] { value, value };
    }
  }
}
