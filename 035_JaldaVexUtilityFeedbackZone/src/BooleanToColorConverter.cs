/*
 * Converts a boolean binding value into a sky-blue solid brush when true and no brush when false;
 * converting back is not supported and throws.
 */
namespace JaldaVex.Utility.FeedbackZone
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

	[ValueConversion(typeof(bool), typeof(Brush))]
	public class BooleanToColorConverter : IValueConverter
	{
		#region Methods

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (targetType != typeof(Brush)) throw new InvalidOperationException(Messages.TheTargetMustBeOfTypeSystemWindowsMediaBrush);
			// A value that is not a bool makes the cast throw, and false returns null, so the
			// bound brush property ends up with no brush.
			return (bool)value ? new SolidColorBrush(Colors.SkyBlue) : null;
		}

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
