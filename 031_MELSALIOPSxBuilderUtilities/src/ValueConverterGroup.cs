using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// Small Utility class to bind multiples converters (one inside the other).
    /// </summary>
    public class ValueConverterGroup : List<IValueConverter>, IValueConverter
    {
        #region IValueConverter implementation.

        /// <summary>
        /// Convert Method which will pass the value to convert through all the converters.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // Converters run in list order, each getting the previous output, and an empty group
            // returns value unchanged. Every converter receives the final targetType, so a
            // BooleanInverterConverter in the chain requires a bool target even when it is not
            // last.
            return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">Not used.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // The group is one-way; a two-way binding that writes back throws here.
            throw new NotSupportedException();
        }
        #endregion
    }
}
