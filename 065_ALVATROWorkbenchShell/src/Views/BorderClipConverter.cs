using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using ALVATRO.ToolPattern;
using ALVATRO.Workbench.Shell.ViewModels;

namespace ALVATRO.Workbench.Shell.Views
{
	/// <summary>
	/// 用于转换一个边框的路径。
	/// </summary>
	public class BorderClipConverter : IMultiValueConverter
	{
		/// <summary>
		/// 提供对<see cref="BorderClipConverter"/>类型的静态访问。
		/// </summary>
		public static readonly BorderClipConverter Instance = new BorderClipConverter();

		/// <summary>
		/// 初始化<see cref="BorderClipConverter"/>类型的新实例。
		/// </summary>
		private BorderClipConverter()
		{
		}

		/// <summary>
		/// 将依赖属性的值转换为另一种类型的值。
		/// </summary>
		/// <returns>
		/// 转换后的值。如果该方法返回 null，则使用有效的 null 值。
		/// 如果返回<see cref="DependencyProperty.UnsetValue"/>，则指示绑定引擎将使用<see cref="MultiBinding.FallbackValue"/>（如果提供）。
		/// 如果未指定<see cref="MultiBinding.FallbackValue"/>，则使用目标属性的默认值。
		/// 如果返回<see cref="Binding.DoNothing"/>，则不会将该值传输到目标上，并且不会调用<see cref="IValueConverter.ConvertBack"/>。
		/// </returns>
		/// <param name="values">
		/// 可用于源每次转换的值。请注意，如果某个可用源值为<see cref="DependencyProperty.UnsetValue"/>，且该<see cref="MultiBinding"/>并未提供<see cref="MultiBinding.FallbackValue"/>，则不会调用此方法，而是将该属性设置为<see cref="DependencyProperty.UnsetValue"/>。
		/// </param>
		/// <param name="targetType">绑定目标属性的类型。</param>
		/// <param name="parameter">要使用的转换器参数。</param>
		/// <param name="culture">要在转换器中使用的区域性。</param>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// This expects exactly three values: width, height and corner radius. Any other count
			// yields UnsetValue, so the fallback or default clip applies.
			if (values != null && values.Length == 3)
			{
				double width = (double)values[0];
				double height = (double)values[1];
				// A zero or negative size gives an empty clip instead of a rectangle with no area.
				if (width < double.Epsilon || height < double.Epsilon)
					return Geometry.Empty;
				CornerRadius radius = (CornerRadius)values[2];
				// The clip is inset by one unit on every side, so a 100 by 40 border gives a
				// rectangle at (1,1) sized 98 by 38. Max keeps sizes under 2 from going negative.
				// Only the top-left radius is used, for both the X and Y radius of every corner.
				RectangleGeometry result = new RectangleGeometry(new Rect(1, 1, Math.Max(0, width - 2), Math.Max(0, height - 2)), radius.TopLeft, radius.TopLeft);
				// Freezing makes the geometry read-only, so it can be shared without change
				// tracking.
				result.Freeze();
				return result;
			}
			return DependencyProperty.UnsetValue;
		}

		/// <summary>
		/// 将绑定目标值转换为绑定源值。
		/// </summary>
		/// <param name="value">绑定目标的值。</param>
		/// <param name="targetTypes">
		/// 类型数组，指示要返回的数组元素的类型。该数组的长度指示所需的值的编号和类型。
		/// </param>
		/// <param name="parameter">要使用的转换器参数。</param>
		/// <param name="culture">要在转换器中使用的区域性。</param>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw ExceptionBuilder.NotSupported();
		}
	}
}
