/*
 * Chains the WPF value converters it holds, feeding each converter's output into the next in list
 * order; only the forward direction is implemented.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.GenericTools
{
    public class ValueConverterGroup : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
#pragma warning disable CS8603 // Possible null reference return.
            // Aggregate starts from the bound value, so an empty group returns it unchanged; with
            // converters A then B the result is B(A(value)), and each gets the same targetType,
            // parameter and culture.
            return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
#pragma warning restore CS8603 // Possible null reference return.
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
