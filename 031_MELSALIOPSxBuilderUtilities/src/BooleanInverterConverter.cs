using System;
using System.Windows.Data;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// This class inverts a boolean value.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class BooleanInverterConverter : IValueConverter
    {
        #region IValueConverter implementation


        /// <summary>
        /// Convert Method.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type of the target value.</param>
        /// <param name="parameter">The target parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="InvalidOperationException">If the target type is not a boolean type.</exception>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only bool targets are accepted, so binding this to a non-bool property fails at once
            // instead of handing it a value of the wrong type.
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            // The cast throws if value is null or not a bool; true becomes false and false becomes
            // true.
            return !(bool)value;
        }

        /// <summary>
        /// ConvertBack Method not implemented and will throw an exception.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The type for conversion.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        /// <exception cref="NotSupportedException">The method is not supported by this implementation.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings using this converter must be one-way; a two-way binding that writes back
            // ends here and throws.
            throw new NotSupportedException();
        }
        #endregion
    }
}
