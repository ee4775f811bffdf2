/*
 * Picks the text brush for a header from two bound flags, an enabled flag and a has-header flag,
 * and reads any value that is not a bool as false.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Models;

namespace PLM_CAD.Core.WPF.Converters
{
    public class EditModeHeaderColorConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            bool enabled = false;
            if (value[0] is bool)
            {
                enabled = (bool)value[0];
            }

            bool hasheader = false;
            if (value[1] is bool)
            {
                hasheader = (bool)value[1];
            }

            // A disabled state always yields GRAY TEXT. When enabled, a header gets black and no
            // header gets the LIGHT TEXT resource, both taken from the application resources.
            if (hasheader)
            {
                if (enabled)
                {
                    return System.Windows.Media.Brushes.Black;
                }
                else
                {
                    return Application.Current.Resources["GRAY TEXT"];
                }
                
            }
            else
            {
                if (enabled)
                {
                    return Application.Current.Resources["LIGHT TEXT"];
                }
                else
                {
                    return Application.Current.Resources["GRAY TEXT"];
                }
                
            }
        }

        /// <summary>
        /// Only the forward direction is supported, so bindings that use this converter must be
        /// one-way.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
