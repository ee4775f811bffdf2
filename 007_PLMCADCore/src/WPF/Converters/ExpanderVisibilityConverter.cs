/*
 * Shows an expander only for assemblies and folders that have a positive count, and collapses it
 * for every other combination of bound values.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using PLM_CAD.Core.Models.Components;

namespace PLM_CAD.Core.WPF.Converters
{
    public class ExpanderVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameters, CultureInfo culture)
        {
            // Every failed check falls through to Collapsed. So (3, Folder) is Visible, while (0,
            // Assembly), (3, Part) and a missing second value are all Collapsed.
            if (value.Length >= 2)
            {
                if (value[0] is Int32)
                {
                    var num = (Int32)value[0];
                    if (num > 0)
                    {
                        if (value[1] is DocumentType)
                        {
                            switch ((DocumentType)value[1])
                            {
                                case DocumentType.Assembly:
                                case DocumentType.Folder:
                                    return Visibility.Visible;
                            }
                        }
                    }
                }
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// It is implemented explicitly, so it is reached only through the interface, and bindings
        /// must stay one-way.
        /// </summary>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
