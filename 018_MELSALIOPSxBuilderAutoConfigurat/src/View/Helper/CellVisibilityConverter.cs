/*
 * Multi-value converter that yields a cell's visibility flag as a boolean, and it converts one way
 * only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View.Helper
{
    public class CellVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unset means the binding has not resolved yet. Returning false keeps the cell hidden
            // instead of failing in the conversion.
            if (values[0] == DependencyProperty.UnsetValue)
            {
                return false;
            }

            // Convert.ToBoolean accepts a bool or text such as "True".
            bool visible = System.Convert.ToBoolean(values[0]);
            ContentControl content = values[1] as ContentControl;

            return visible;


        }

        /// <summary>
        /// One-way only, so a two-way binding that writes back throws here.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
