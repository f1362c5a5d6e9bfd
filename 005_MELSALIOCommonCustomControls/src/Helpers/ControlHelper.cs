/*
 * Helpers for searching the WPF visual tree: FindChildren gathers descendants of a requested type
 * depth-first in child-index order, and GetParent climbs toward the root to the nearest element of
 * a requested type.
 */
namespace MELSALIO.Common.CustomControls.Helpers
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Media;

	public static class ControlHelper
	{
		/// <summary>
		/// FindChild
		/// </summary>
		/// <param name="parentNode"> The parent node dependency object</param>
		/// <returns> FindChildren list of dependency object</returns>
		public static List<ChildType_> FindChildren<ChildType_>(DependencyObject parentNode) where ChildType_ : DependencyObject
		{
			List<ChildType_> foundChildList = new List<ChildType_>();

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentNode); ++i)
			{
				DependencyObject childNode = VisualTreeHelper.GetChild(parentNode, i);

				// A match is added without searching below it, so matches nested inside another
				// match are not returned.
				if (childNode is ChildType_)
				{
					foundChildList.Add(childNode as ChildType_);
				}
				else
				{
					foundChildList.AddRange(FindChildren<ChildType_>(childNode));
				}
			}

			return foundChildList;
		}

		public static ControlType_ GetParent<ControlType_>(DependencyObject element) where ControlType_ : DependencyObject
		{
			// The starting element is tested first and is returned itself if it already has the
			// type; climbing past the root yields null.
			while (element != null && !(element is ControlType_))
			{
				element = VisualTreeHelper.GetParent(element);
			}

			return element as ControlType_;
		}
	}
}
