/*
 * Maps a window icon state to a bitmap loaded from the Images folder beside the running assembly,
 * or to null for states that have no icon.
 */
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Models;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace PLM_CAD.Core.WPF.Converters
{
    public class WindowIconStateToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Computed on every call. Combining it with the relative image path gives an absolute
            // file path, which the absolute Uri requires.
            var assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (value is WindowIconState)
            {
                WindowIconState state = (WindowIconState)value;
                switch (state)
                {
                    case WindowIconState.Locked:
                        var path = "Images/a-icon-lock-locked@3x.png";
                        return new BitmapImage(new Uri(Path.Combine(assemblyDirectory, path), UriKind.Absolute));
                    case WindowIconState.Error:
                        var errPath = "Images/error@3x.png";
                        return new BitmapImage(new Uri(Path.Combine(assemblyDirectory, errPath), UriKind.Absolute));
                }
            }

            // Null for any state other than Locked or Error, or for a value that is not a
            // WindowIconState, so no image is produced.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
