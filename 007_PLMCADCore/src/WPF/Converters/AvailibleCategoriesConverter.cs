/*
 * Turns a bound category list and a document type into the choices for a category picker. While
 * the list has no value yet it gives one loading entry. Otherwise it keeps only the categories
 * whose type matches the document and puts a "Set Category" entry in front.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Components;
using Category = GraphQLCodeGen.Types.Category;
using DocumentType = PLM_CAD.Core.Models.Components.DocumentType;

namespace PLM_CAD.Core.WPF.Converters
{
    public class AvailibleCategoriesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue means the category list binding has no value yet, so a placeholder is
            // returned before the cast below is tried.
            if (values[0] == DependencyProperty.UnsetValue)
            {
                var loadingCategories = new Category() { name = "Categories Loading...", };

                return new List<Category>() { loadingCategories };
            }

            var partType = (DocumentType)values[1];

            var availible = (List<Category>)values[0];

            switch (partType)
            {
                case DocumentType.Assembly:
                    var assemblyPreAppend = availible.Where(v => v.type == "ASSEMBLY");
                    assemblyPreAppend = assemblyPreAppend.Prepend(new Category() { name = "Set Category" });
                    return assemblyPreAppend;
                case DocumentType.Part:
                // Part and every other document type share this branch. With categories of type
                // ASSEMBLY and MECHANICAL and a Part document, the result is "Set Category"
                // followed by the MECHANICAL one.
                default:
                    var mechanicalPreAppend = availible.Where(v => v.type == "MECHANICAL");
                    mechanicalPreAppend = mechanicalPreAppend.Prepend(new Category() { name = "Set Category" });
                    return mechanicalPreAppend;
            }
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
