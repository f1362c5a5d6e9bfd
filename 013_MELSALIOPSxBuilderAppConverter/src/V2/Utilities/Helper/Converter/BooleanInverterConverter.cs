/*
 * WPF binding converter that negates a bool in one direction only: it rejects any target type
 * other than bool and throws if asked to convert back.
 */
using System;
using System.Windows.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Converter
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class BooleanInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Checks the binding target type, not the source; a non-bool source value still fails
            // at the cast below.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
