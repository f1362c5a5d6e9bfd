using System;
using System.Globalization;
using System.Windows.Data;
using ALVATRO.ToolPattern.Presentation.Wizard;

namespace ALVATRO.ToolPattern.Presentation.Views
{
    /// <summary>
    /// This class is used to convert from type wizard step type to type visibility.
    /// </summary>
    [ValueConversion(typeof(WizardStepType), typeof(System.Windows.Visibility))]
    public class WizardStepTypeToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// This method is used to convert from type wizard step type to type visibility.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visibility targets are supported; any other target type throws rather than
            // returning a fallback value.
            if (targetType != typeof(System.Windows.Visibility))
            {
                throw ExceptionBuilder.NotSupported();
            }

            // The source value must be a WizardStepType; a null or other type throws an invalid
            // cast.
            WizardStepType wizardStepType = (WizardStepType)value;

            // The converter parameter names a WizardAction member, for example "Next", and is
            // parsed case-sensitively; a null parameter or an unknown name throws.
            WizardAction wizardAction = (WizardAction) Enum.Parse(typeof (WizardAction), parameter.ToString());

            // A new availability table is built on every conversion, so the result depends only on
            // the step type and action.
            WizardButtonsAvailability wizardButtonsAvailability = new WizardButtonsAvailability();
            if (wizardButtonsAvailability.IsButtonAvailable(wizardStepType, wizardAction))
            {
                return System.Windows.Visibility.Visible;
            }
            else
            {
                // Collapsed rather than Hidden, so an unavailable button takes no layout space.
                return System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a two-way binding through this converter throws.
            throw ExceptionBuilder.NotSupported();
        }
    }
}
