/*
 * Value converter that turns a bool true or a positive number into Visibility.Visible and
 * everything else into Collapsed, optionally inverted by a "true" converter parameter.
 */
namespace MELSALIO.Common.CustomControls
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;

	public class VisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isCollapsed = false;
			if (value == null)
			{
				isCollapsed = false;
			}
			else if (value is bool)
			{
				isCollapsed = (bool)value;
			}
			else if (value is int)
			{
				// Only strictly positive numbers count: 0 and -1 both give Collapsed before
				// inversion.
				isCollapsed = ((int)value > 0);
			}
			else if (value is float)
			{
				isCollapsed = ((float)value > 0);
			}
			else if (value is double)
			{
				isCollapsed = ((double)value > 0);
			}
			else if (value is decimal)
			{
				isCollapsed = ((decimal)value > 0);
			}
			else
			{
				isCollapsed = false;
			}

			string invertedString = parameter as string;
			bool isInverted = false;
			if (!string.IsNullOrEmpty(invertedString))
			{
				// A parameter that does not parse leaves isInverted false; bool.TryParse ignores
				// case, so "True" inverts, and a value of 0 then yields Visible.
				bool.TryParse(invertedString, out isInverted);
			}
			if (isInverted)
			{
				isCollapsed = !isCollapsed;
			}

			return isCollapsed ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
