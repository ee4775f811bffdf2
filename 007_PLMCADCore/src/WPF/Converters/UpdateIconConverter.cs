/*
 * Both converters compare a bound version string with the installed version from
 * IApplicationSettings and return either an up-to-date icon resource or an update-available one.
 * The settings are resolved on each call through the service locator's Unity container. The two
 * converters differ only in their resource keys. An unset binding value returns the installed
 * version string instead of an icon.
 */
using CommonServiceLocator; using PLM_CAD.Core.Models.Settings; using System; using System.Globalization; using System.Windows; using System.Windows.Data; using System.Windows.Media; using Unity;

namespace PLM_CAD.Core.WPF.Converters
{
  /// <summary>
  /// Update Icon Converter - Sets the icon based on if the plugin is up-to-date or not.
  /// </summary>
  public class UpdateIconConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Because this is resolved on every call, the container must be set up before the binding is
      // first evaluated.
      var settings = ServiceLocator.Current.GetInstance<IUnityContainer>().Resolve<IApplicationSettings>();

      if (value == DependencyProperty.UnsetValue)
      {
        return settings.Version.ToString();
      }

      // Any mismatch, including a null value, counts as an update being available. A non-string
      // value throws here.
      if ((string)value != settings.Version.ToString())
        return System.Windows.Application.Current.Resources["UPDATE AVAILABLE ICON"];
      else
        return System.Windows.Application.Current.Resources["UPDATED ICON"];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// Update Icon Converter - Sets the icon based on if the plugin is up-to-date or not in the Settings.
  /// </summary>
  public class SettingsUpdateIconConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var settings = ServiceLocator.Current.GetInstance<IUnityContainer>().Resolve<IApplicationSettings>();

      if (value == DependencyProperty.UnsetValue)
      {
        return settings.Version.ToString();
      }

      if ((string)value != settings.Version.ToString())
        return System.Windows.Application.Current.Resources["UPDATE AVAILABLE IN SETTINGS ICON"];
      else
        return System.Windows.Application.Current.Resources["UPDATED IN SETTINGS ICON"];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
