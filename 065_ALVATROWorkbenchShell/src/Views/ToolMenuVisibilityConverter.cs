/*
 * Decides, as a multi-binding converter, whether a tab group pane is the one whose menu shows: it
 * returns true only when that group is the first tab group with items reached by following first
 * children down from the dock manager's document host. The walk also prunes the layout in place.
 * It drops leading split panes that hold nothing but empty split panes, and leading tab groups
 * with no items, so evaluating the converter changes the dock tree. CheckEmpty supplies the
 * recursive emptiness test used for that pruning.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Infragistics.Windows.DockManager;

using ALVATRO.ToolPattern;
using ALVATRO.Workbench.Shell.ViewModels;

namespace ALVATRO.Workbench.Shell.Views
{
	/// <summary>
	/// 用于提供组件命令菜单的可见性逻辑计算。
	/// </summary>
	public class ToolMenuVisibilityConverter : IMultiValueConverter
	{
		/// <summary>
		/// 提供对<see cref="ToolMenuVisibilityConverter"/>类型的静态访问。
		/// </summary>
		public static readonly ToolMenuVisibilityConverter Instance = new ToolMenuVisibilityConverter();

		/// <summary>
		/// 初始化<see cref="ToolMenuVisibilityConverter"/>类型的新实例。
		/// </summary>
		private ToolMenuVisibilityConverter()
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
			// Only the first bound value is read; any others are ignored here.
			if (values.Length > 0)
			{
				TabGroupPane group = values[0] as TabGroupPane;
				if (group != null)
				{
					// 移除空的拆分窗格，沿第一个子窗格找到首个非空的选项卡组，判断它是否为当前组。
					XamDockManager manager = XamDockManager.GetDockManager(group);
					if (manager != null)
					{
						DocumentContentHost host = manager.Content as DocumentContentHost;
						if (host != null)
						{
							// Each pass either removes an empty leading split pane and retries, or
							// descends once and ends with a result or false through the break.
							while (host.Panes.Count > 0)
							{
								SplitPane node = host.Panes[0];
								if (CheckEmpty(node))
								{
									host.Panes.RemoveAt(0);
									continue;
								}
								// For example, host > split > split > tab group stops at the
								// innermost split pane.
								while (node.Panes.Count > 0 && node.Panes[0] is SplitPane)
									node = node.Panes[0] as SplitPane;
								while (node.Panes.Count > 0 && node.Panes[0] is TabGroupPane)
								{
									TabGroupPane item = node.Panes[0] as TabGroupPane;
									if (item.Items.Count > 0)
										return item == group;
									// Removing an item-less group shifts its next sibling to index
									// 0; if nothing or a non-tab-group follows, false is returned.
									node.Panes.RemoveAt(0);
								}
								break;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 判断窗格是否为空。
		/// </summary>
		/// <param name="pane">窗格。</param>
		/// <returns>如果为空返回真，否则返回假。</returns>
		private bool CheckEmpty(SplitPane pane)
		{
			// A pane with no children counts as empty; any non-split child, such as a tab group,
			// makes it non-empty even when that group has no items.
			if (pane.Panes.Count > 0)
			{
				for (int index = 0; index < pane.Panes.Count; index++)
				{
					SplitPane child = pane.Panes[index] as SplitPane;
					if (child == null || CheckEmpty(child) == false)
						return false;
				}
			}
			return true;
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
