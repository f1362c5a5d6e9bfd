using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.TreeView
{
	public static class TreeViewItemViewModelExtensions
	{
		/// <summary>
		/// Depth-first walk over the whole subtree. Every item whose Id matches is expanded, not
		/// just the first. Null children are skipped.
		/// </summary>
		public static void Expand(this TreeViewItemViewModel item, string id)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			if (item.Id == id)
			{
				item.IsExpanded = true;
			}
			foreach (TreeViewItemViewModel item2 in item.Items)
			{
				if (item2 != null)
				{
					TreeViewItemViewModelExtensions.Expand(item2, id);
				}
			}
		}

		public static void Collapse(this TreeViewItemViewModel item, string id)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			if (item.Id == id)
			{
				item.IsExpanded = false;
			}
			foreach (TreeViewItemViewModel item2 in item.Items)
			{
				if (item2 != null)
				{
					TreeViewItemViewModelExtensions.Collapse(item2, id);
				}
			}
		}

		/// <summary>
		/// Every match gets IsSelected set. If ids repeat, the final selection depends on how the
		/// view handles several selected items.
		/// </summary>
		public static void Select(this TreeViewItemViewModel item, string id)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			if (item.Id == id)
			{
				item.IsSelected = true;
			}
			foreach (TreeViewItemViewModel item2 in item.Items)
			{
				if (item2 != null)
				{
					TreeViewItemViewModelExtensions.Select(item2, id);
				}
			}
		}

		public static void SelectExpand(this TreeViewItemViewModel item, string id)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			if (item.Id == id)
			{
				item.IsSelected = true;
				item.IsExpanded = true;
			}
			foreach (TreeViewItemViewModel item2 in item.Items)
			{
				if (item2 != null)
				{
					TreeViewItemViewModelExtensions.SelectExpand(item2, id);
				}
			}
		}

		/// <summary>
		/// Post-order traversal: descendants are yielded before their parent. The sequence is lazy,
		/// so the predicate runs only while the result is enumerated.
		/// </summary>
		public static IEnumerable<TreeViewItemViewModel> Traverse(this IEnumerable<TreeViewItemViewModel> items, Predicate<TreeViewItemViewModel> predicate)
		{
			Requires.NotNull<IEnumerable<TreeViewItemViewModel>>(items, "items");
			Requires.NotNull<Predicate<TreeViewItemViewModel>>(predicate, "predicate");
			foreach (TreeViewItemViewModel item in items)
			{
				if (item != null)
				{
					foreach (TreeViewItemViewModel item2 in TreeViewItemViewModelExtensions.Traverse(item.Items, predicate))
					{
						yield return item2;
					}
					if (predicate(item))
					{
						yield return item;
					}
				}
			}
		}

		/// <summary>
		/// A root has level 0. For example, a child of a child of a root has level 2.
		/// </summary>
		public static int GetLevel(this TreeViewItemViewModel item)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			int num = -1;
			do
			{
				num++;
				item = item.Parent;
			}
			while (item != null);
			return num;
		}
	}
}
