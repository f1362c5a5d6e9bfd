namespace ALVATRO.Workbench.Themes.Zallanex.Converters
{
    using System;
    using System.Windows.Data;
    using ALVATRO.ToolPattern;

    /// <summary>Represents an assignable type converter.</summary>
    public class AssignableTypeConverter : IValueConverter
    {
        /// <summary>Identifies the AssignableTypeConverter instance.</summary>
        public static readonly AssignableTypeConverter Instance = new AssignableTypeConverter();

        /// <summary>Initializes a new instance of the AssignableTypeConverter class.</summary>
        private AssignableTypeConverter()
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
            // The type to test comes from the parameter; a missing type or a null value gives
            // false rather than throwing.
            Type type = parameter as Type;
            if (type != null && value != null)
            {
                // This is true for the type itself, its subclasses and implemented interfaces. For
                // example, a Button value with the parameter typeof(Control) gives true.
                return type.IsAssignableFrom(value.GetType());
            }
            return false;
        }

        /// <summary>Converts a value.</summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is one-way only; a two-way binding throws here.
            throw ExceptionBuilder.NotSupported();
        }
    }
}
