// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// tree walks over layout elements and the side an element is docked on.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public static class LayoutElementExtensions
    {
        /// <summary>Every element below the given one, depth first.</summary>
        public static IEnumerable<ILayoutElement> Descendents(this ILayoutElement element)
        {
            if (element is ILayoutContainer container)
            {
                foreach (var child in container.Children.ToArray())
                {
                    yield return child;
                    foreach (var descendent in child.Descendents())
                        yield return descendent;
                }
            }
        }

        public static T FindParent<T>(this ILayoutElement element) where T : class
        {
            for (ILayoutElement parent = element.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is T found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The side of the layout an element sits on: an auto-hidden element the side of its anchor
        /// side; a docked one, by the nearest enclosing panel: in a horizontal panel the first child's
        /// subtree is Left and the rest Right, in a vertical one Top and Bottom. Right when nothing decides.
        /// </summary>
        public static AnchorSide GetSide(this ILayoutElement element)
        {
            var anchorSide = element as LayoutAnchorSide ?? element.FindParent<LayoutAnchorSide>();
            if (anchorSide != null)
                return anchorSide.Side;

            ILayoutElement child = element;
            for (ILayoutElement parent = element.Parent; parent != null; child = parent, parent = parent.Parent)
            {
                if (parent is LayoutPanel panel && panel.ChildrenCount > 0)
                {
                    bool first = ReferenceEquals(panel.Children[0], child);
                    if (panel.Orientation == Orientation.Horizontal)
                        return first ? AnchorSide.Left : AnchorSide.Right;
                    return first ? AnchorSide.Top : AnchorSide.Bottom;
                }
            }
            return AnchorSide.Right;
        }
    }
}
