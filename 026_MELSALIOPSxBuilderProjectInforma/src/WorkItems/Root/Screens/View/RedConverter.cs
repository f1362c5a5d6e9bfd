/*
 * Turns a bound value into a brush for WPF data binding: true gives green and anything else gives
 * red. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens.View
{
    public class RedConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A boxed false, a null, or a non-bool value such as the string "true" all fall
            // through to red.
            if ((value is bool) && ((bool)value) == true)
                return new SolidColorBrush(Colors.Green);

            return new SolidColorBrush(Colors.Red);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
