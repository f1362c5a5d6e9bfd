/*
 * Recursive helpers over a tree of TreeViewItemViewModel nodes: they set expansion or selection on
 * nodes matching an id, collect nodes by predicate, and measure depth. The id helpers visit the
 * whole subtree and do not stop at the first match, so every node with an equal Id is changed.
 * Null children are skipped.
 */
using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.TreeView
{
	public static class TreeViewItemViewModelExtensions
	{
		/// <summary>
		/// Only sets IsExpanded to true on matching nodes; non-matching nodes keep their state.
		/// Collapse, Select and SelectExpand follow the same walk.
		/// </summary>
		public static void Expand(this TreeViewItemViewModel item, string id)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			if (item.Id == id)
			{
				item.IsExpanded = true;
			}
			foreach (TreeViewItemViewModel child in item.Items)
			{
				if (child != null)
				{
					TreeViewItemViewModelExtensions.Expand(child, id);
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
			foreach (TreeViewItemViewModel child in item.Items)
			{
				if (child != null)
				{
					TreeViewItemViewModelExtensions.Collapse(child, id);
				}
			}
		}

		public static void Select(this TreeViewItemViewModel item, string id)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			if (item.Id == id)
			{
				item.IsSelected = true;
			}
			foreach (TreeViewItemViewModel child in item.Items)
			{
				if (child != null)
				{
					TreeViewItemViewModelExtensions.Select(child, id);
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
			foreach (TreeViewItemViewModel child in item.Items)
			{
				if (child != null)
				{
					TreeViewItemViewModelExtensions.SelectExpand(child, id);
				}
			}
		}

		/// <summary>
		/// Lazy post-order walk: a node's matching descendants are yielded before the node itself,
		/// so for a root A with a child B, both matching, the order is B then A. The argument
		/// checks run only when enumeration starts.
		/// </summary>
		public static IEnumerable<TreeViewItemViewModel> Traverse(this IEnumerable<TreeViewItemViewModel> items, Predicate<TreeViewItemViewModel> predicate)
		{
			Requires.NotNull<IEnumerable<TreeViewItemViewModel>>(items, "items");
			Requires.NotNull<Predicate<TreeViewItemViewModel>>(predicate, "predicate");
			foreach (TreeViewItemViewModel item in items)
			{
				if (item != null)
				{
					foreach (TreeViewItemViewModel descendant in TreeViewItemViewModelExtensions.Traverse(item.Items, predicate))
					{
						yield return descendant;
					}
					if (predicate(item))
					{
						yield return item;
					}
				}
			}
		}

		/// <summary>
		/// Counts parent links up to the root, so a root returns 0. For a node under a parent under
		/// a root, level goes 0, 1, 2 as item moves to the parent, the root, then null, so it
		/// returns 2.
		/// </summary>
		public static int GetLevel(this TreeViewItemViewModel item)
		{
			Requires.NotNull<TreeViewItemViewModel>(item, "item");
			int level = -1;
			do
			{
				level++;
				item = item.Parent;
			}
			while (item != null);
			return level;
		}
	}
}
