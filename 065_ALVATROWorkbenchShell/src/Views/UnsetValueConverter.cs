namespace ALVATRO.Workbench.Shell.Views
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Turns a null value into <see cref="DependencyProperty.UnsetValue"/>, so a priority binding passes on to
    /// its next binding.
    /// </summary>
    public sealed class UnsetValueConverter : IValueConverter
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static readonly UnsetValueConverter Instance = new UnsetValueConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
