// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// the layout element contracts and the anchor side.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>A node of the layout tree.</summary>
    public interface ILayoutElement : INotifyPropertyChanged
    {
        ILayoutContainer Parent { get; }

        ILayoutRoot Root { get; }
    }

    /// <summary>A node that holds other nodes.</summary>
    public interface ILayoutContainer : ILayoutElement
    {
        IEnumerable<ILayoutElement> Children { get; }

        int ChildrenCount { get; }

        void RemoveChild(ILayoutElement element);

        void ReplaceChild(ILayoutElement oldElement, ILayoutElement newElement);
    }

    /// <summary>A container whose children are ordered.</summary>
    public interface ILayoutGroup : ILayoutContainer
    {
        int IndexOfChild(ILayoutElement element);

        void InsertChildAt(int index, ILayoutElement element);

        void RemoveChildAt(int index);
    }

    /// <summary>A group that lays its children out horizontally or vertically.</summary>
    public interface ILayoutOrientableGroup : ILayoutGroup
    {
        Orientation Orientation { get; set; }
    }

    /// <summary>An element that may sit in a layout panel.</summary>
    public interface ILayoutPanelElement : ILayoutElement
    {
    }

    /// <summary>A pane: a panel element that holds contents or other panes.</summary>
    public interface ILayoutPane : ILayoutPanelElement, ILayoutGroup
    {
    }

    public interface ILayoutAnchorablePane : ILayoutPane
    {
    }

    public interface ILayoutDocumentPane : ILayoutPane
    {
    }

    /// <summary>The top of a layout tree, bound to at most one docking manager.</summary>
    public interface ILayoutRoot
    {
        DockingManager Manager { get; }

        LayoutPanel RootPanel { get; }

        LayoutAnchorSide TopSide { get; }

        LayoutAnchorSide LeftSide { get; }

        LayoutAnchorSide RightSide { get; }

        LayoutAnchorSide BottomSide { get; }

        LayoutContent ActiveContent { get; set; }

        ObservableCollection<LayoutFloatingWindow> FloatingWindows { get; }

        ObservableCollection<LayoutAnchorable> Hidden { get; }
    }

    public enum AnchorSide
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
