namespace ALVATRO.Workbench.Themes.Zallanex.Converters
{
    using System;
    using System.Windows.Data;
    using ALVATRO.ToolPattern;

    /// <summary>Represents the addition converter.</summary>
    public class AdditionConverter : IValueConverter
    {
        /// <summary>Identifies the AdditionConverter instance.</summary>
        public static readonly AdditionConverter Instance = new AdditionConverter();

        /// <summary>Initializes a new instance of the AdditionConverter class.</summary>
        private AdditionConverter()
        {
        }

        /// <summary>Converts a value.</summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only int and double values are accepted; anything else, including null, throws.
            if (value is int)
            {
                int source = (int)value;
                if (parameter is int)
                {
                    // The result type follows the operands: int plus int stays int, for example 3
                    // plus 2 gives 5; any double operand gives a double, for example 3 plus 0.5
                    // gives 3.5.
                    return source + (int)parameter;
                }
                else if (parameter is double)
                {
                    return source + (double)parameter;
                }
                else
                {
                    // A parameter that is neither int nor double, including a string from XAML,
                    // leaves the value unchanged.
                    return value;
                }
            }
            else if (value is double)
            {
                double source = (double)value;
                if (parameter is int)
                {
                    return source + (int)parameter;
                }
                else if (parameter is double)
                {
                    return source + (double)parameter;
                }
                else
                {
                    return value;
                }
            }
            else
            {
                throw ExceptionBuilder.NotSupported();
            }
        }

        /// <summary>Converts a value.</summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This undoes Convert: 5 with parameter 2 gives 3. An int value with a double
            // parameter comes back as a double.
            if (value is int)
            {
                int source = (int)value;
                if (parameter is int)
                {
                    return source - (int)parameter;
                }
                else if (parameter is double)
                {
                    return source - (double)parameter;
                }
                // An unknown parameter type passes the value through, matching Convert.
                return value;
            }
            else if (value is double)
            {
                double source = (double)value;
                if (parameter is int)
                {
                    return source - (int)parameter;
                }
                else if (parameter is double)
                {
                    return source - (double)parameter;
                }
                return value;
            }
            else
            {
                throw ExceptionBuilder.NotSupported();
            }
        }
    }
}
