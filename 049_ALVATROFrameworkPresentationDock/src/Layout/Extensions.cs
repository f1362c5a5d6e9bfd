/*
 * Lets layout code treat AvalonDock's two orientable group kinds, anchorable pane groups and
 * layout panels, alike when reading, adding, inserting, locating and copying children. Each method
 * tests the concrete type at run time and casts to reach its typed Children collection. Any other
 * combination ends in ExceptionBuilder.NotImplemented.
 */
using System;
using System.Linq;
using Xceed.Wpf.AvalonDock.Layout;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    internal static class Extensions
    {
        /// <summary>
        /// The index goes straight to the Children indexer, so an out-of-range value fails there;
        /// no bounds check is done here.
        /// </summary>
        internal static ILayoutElement ChildAt(this ILayoutOrientableGroup group, int index)
        {
            if (group is LayoutAnchorablePaneGroup)
                return ((LayoutAnchorablePaneGroup)group).Children[index];
            if (group is LayoutPanel)
                return ((LayoutPanel)group).Children[index];

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// An anchorable pane group accepts only anchorable panes. A different child skips that
        /// branch and throws unless the group is a LayoutPanel.
        /// </summary>
        internal static void AddChild(this ILayoutOrientableGroup group, ILayoutPanelElement child)
        {
            if (group is LayoutAnchorablePaneGroup && child is ILayoutAnchorablePane)
            {
                ((LayoutAnchorablePaneGroup)group).Children.Add(child as ILayoutAnchorablePane);
                return;
            }

            if (group is LayoutPanel)
            {
                ((LayoutPanel)group).Children.Add(child);
                return;
            }

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// Works on any ILayoutContainer, not only orientable groups, with the same child-type
        /// rules as AddChild.
        /// </summary>
        internal static void InsertChildAt(this ILayoutContainer container, int index, ILayoutPanelElement child)
        {
            if (container is LayoutAnchorablePaneGroup && child is ILayoutAnchorablePane)
            {
                ((LayoutAnchorablePaneGroup)container).Children.Insert(index, child as ILayoutAnchorablePane);
                return;
            }

            if (container is LayoutPanel)
            {
                ((LayoutPanel)container).Children.Insert(index, child);
                return;
            }

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// A child absent from the collection gives -1. An anchorable pane group asked about a
        /// non-pane child throws instead.
        /// </summary>
        internal static int IndexOfChild(this ILayoutContainer container, ILayoutPanelElement child)
        {
            if (container is LayoutAnchorablePaneGroup && child is ILayoutAnchorablePane)
                return ((LayoutAnchorablePaneGroup)container).Children.IndexOf(child as ILayoutAnchorablePane);
            if (container is LayoutPanel)
                return ((LayoutPanel)container).Children.IndexOf(child);

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// Builds a new group of the same kind with the same child objects and orientation. ToArray
        /// makes the loop run over a fixed snapshot rather than the source collection while the
        /// target fills.
        /// </summary>
        internal static ILayoutPanelElement Copy(this ILayoutOrientableGroup group)
        {
            if (group is LayoutAnchorablePaneGroup)
            {
                var target = new LayoutAnchorablePaneGroup();
                var children = ((LayoutAnchorablePaneGroup)group).Children;
                foreach (var child in children.ToArray())
                    target.Children.Add(child);
                target.Orientation = group.Orientation;
                return target;
            }

            if (group is LayoutPanel)
            {
                var target = new LayoutPanel();
                var children = ((LayoutPanel)group).Children;
                foreach (var child in children.ToArray())
                    target.Children.Add(child);
                target.Orientation = group.Orientation;
                return target;
            }
            throw ExceptionBuilder.NotImplemented();
        }
    }
}
