/*
 * Adds a bindable SelectedItem attached property to a WPF TreeView, whose own SelectedItem is
 * read-only. The property's first change on a TreeView hooks that tree's SelectedItemChanged
 * event. From then on, each selection change in the tree is written back into the attached
 * property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.TreeView
{
	[ExcludeFromCodeCoverage]
	public static class TreeViewBehavior
	{
		/// <summary>
		/// Unique default value; seeing it as the old value marks the property's first change on an
		/// element.
		/// </summary>
		private static object marker = new object();

		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewBehavior), new UIPropertyMetadata(TreeViewBehavior.marker, new PropertyChangedCallback(TreeViewBehavior.OnSelectedItemChanged)));

		/// <summary>
		/// Subscribes only on that first change, so each TreeView gets one handler; later sets,
		/// including those from bindings, do not move the tree's selection.
		/// </summary>
		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue == TreeViewBehavior.marker)
			{
				System.Windows.Controls.TreeView treeView = d as System.Windows.Controls.TreeView;
				if (treeView != null)
				{
					treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(TreeViewBehavior.OnSelectedItemChanged);
				}
			}
		}

		/// <summary>
		/// Copies the tree's current selection into the attached property whenever the old and new
		/// items differ.
		/// </summary>
		private static void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			System.Windows.Controls.TreeView treeView = sender as System.Windows.Controls.TreeView;
			if (treeView != null && e.OldValue != e.NewValue)
			{
				TreeViewBehavior.SetSelectedItem(treeView, treeView.SelectedItem);
			}
		}

		public static object GetSelectedItem(DependencyObject target)
		{
			Requires.NotNull<DependencyObject>(target, "target");
			return target.GetValue(TreeViewBehavior.SelectedItemProperty);
		}

		public static void SetSelectedItem(DependencyObject target, object value)
		{
			Requires.NotNull<DependencyObject>(target, "target");
			target.SetValue(TreeViewBehavior.SelectedItemProperty, value);
		}
	}
}
