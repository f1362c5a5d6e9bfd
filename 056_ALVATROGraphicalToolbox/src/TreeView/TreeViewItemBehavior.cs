/*
 * Adds an attached BringIntoViewOnSelect flag to TreeViewItem; while it is true, selecting the
 * item scrolls it into view and gives it focus. Turning the flag on subscribes to the item's
 * Selected event, and turning it off unsubscribes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.TreeView
{
	[ExcludeFromCodeCoverage]
	public static class TreeViewItemBehavior
	{
		public static readonly DependencyProperty BringIntoViewOnSelectProperty = DependencyProperty.RegisterAttached("BringIntoViewOnSelect", typeof(bool), typeof(TreeViewItemBehavior), new UIPropertyMetadata(false, new PropertyChangedCallback(TreeViewItemBehavior.OnBringIntoViewOnSelectChanged)));

		/// <summary>
		/// Ignores targets that are not a TreeViewItem and values that are not bool; the return
		/// after subscribing keeps the true case from falling through to the removal.
		/// </summary>
		private static void OnBringIntoViewOnSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TreeViewItem treeViewItem = d as TreeViewItem;
			if (treeViewItem != null && e.NewValue is bool)
			{
				if ((bool)e.NewValue)
				{
					treeViewItem.Selected += new RoutedEventHandler(TreeViewItemBehavior.OnTreeViewItemSelected);
					return;
				}
				treeViewItem.Selected -= new RoutedEventHandler(TreeViewItemBehavior.OnTreeViewItemSelected);
			}
		}

		/// <summary>
		/// Selected bubbles up through ancestor items, so the sender check limits the reaction to
		/// the item actually selected rather than every ancestor with the flag set.
		/// </summary>
		private static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
		{
			if (sender == e.OriginalSource)
			{
				TreeViewItem treeViewItem = e.OriginalSource as TreeViewItem;
				if (treeViewItem != null)
				{
					treeViewItem.BringIntoView();
					treeViewItem.Focus();
				}
			}
		}

		public static bool GetBringIntoViewOnSelect(DependencyObject target)
		{
			Requires.NotNull<DependencyObject>(target, "target");
			return (bool)target.GetValue(TreeViewItemBehavior.BringIntoViewOnSelectProperty);
		}

		public static void SetBringIntoViewOnSelect(DependencyObject target, bool value)
		{
			Requires.NotNull<DependencyObject>(target, "target");
			target.SetValue(TreeViewItemBehavior.BringIntoViewOnSelectProperty, value);
		}
	}
}
