// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// panels, pane groups, panes, anchor sides and groups, and floating windows of the layout tree.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>A group laying its children out horizontally or vertically.</summary>
    public abstract class LayoutOrientableGroup<T> : LayoutGroup<T>, ILayoutOrientableGroup where T : class, ILayoutElement
    {
        private Orientation orientation;

        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation != value)
                {
                    orientation = value;
                    RaisePropertyChanged(nameof(Orientation));
                }
            }
        }
    }

    public class LayoutPanel : LayoutOrientableGroup<ILayoutPanelElement>, ILayoutPanelElement
    {
        public LayoutPanel()
        {
        }

        public LayoutPanel(ILayoutPanelElement firstChild)
        {
            Children.Add(firstChild);
        }
    }

    public class LayoutAnchorablePaneGroup : LayoutOrientableGroup<ILayoutAnchorablePane>, ILayoutAnchorablePane
    {
        public LayoutAnchorablePaneGroup()
        {
            DockWidth = new GridLength(1.0, GridUnitType.Star);
            DockHeight = new GridLength(1.0, GridUnitType.Star);
        }

        public LayoutAnchorablePaneGroup(LayoutAnchorablePane firstChild)
            : this()
        {
            Children.Add(firstChild);
        }

        public GridLength DockWidth { get; set; }

        public GridLength DockHeight { get; set; }
    }

    public class LayoutDocumentPaneGroup : LayoutOrientableGroup<ILayoutDocumentPane>, ILayoutDocumentPane
    {
        public LayoutDocumentPaneGroup()
        {
        }

        public LayoutDocumentPaneGroup(LayoutDocumentPane firstChild)
        {
            Children.Add(firstChild);
        }
    }

    /// <summary>A pane of anchorables shown as tabs.</summary>
    public class LayoutAnchorablePane : LayoutGroup<LayoutAnchorable>, ILayoutAnchorablePane
    {
        public LayoutAnchorablePane()
        {
        }

        public LayoutAnchorablePane(LayoutAnchorable anchorable)
        {
            Children.Add(anchorable);
        }
    }

    /// <summary>A pane of documents (or anchorables docked as documents) shown as tabs.</summary>
    public class LayoutDocumentPane : LayoutGroup<LayoutContent>, ILayoutDocumentPane
    {
        public LayoutDocumentPane()
        {
        }

        public LayoutDocumentPane(LayoutContent firstChild)
        {
            Children.Add(firstChild);
        }
    }

    /// <summary>One side of the root, holding the groups of auto-hidden anchorables.</summary>
    public class LayoutAnchorSide : LayoutGroup<LayoutAnchorGroup>
    {
        public AnchorSide Side { get; internal set; }
    }

    /// <summary>Auto-hidden anchorables that came from one pane, which is remembered as the previous container.</summary>
    public class LayoutAnchorGroup : LayoutGroup<LayoutAnchorable>
    {
        public ILayoutContainer PreviousContainer { get; set; }
    }

    public abstract class LayoutFloatingWindow : LayoutElement, ILayoutContainer
    {
        public abstract IEnumerable<ILayoutElement> Children { get; }

        public abstract int ChildrenCount { get; }

        public abstract void RemoveChild(ILayoutElement element);

        public abstract void ReplaceChild(ILayoutElement oldElement, ILayoutElement newElement);
    }

    /// <summary>A floating window holding anchorable panes under one pane group.</summary>
    public class LayoutAnchorableFloatingWindow : LayoutFloatingWindow
    {
        private LayoutAnchorablePaneGroup rootPanel;

        public LayoutAnchorablePaneGroup RootPanel
        {
            get { return rootPanel; }
            set
            {
                if (!ReferenceEquals(rootPanel, value))
                {
                    var old = rootPanel;
                    rootPanel = value;
                    Release(this, old);
                    Adopt(this, value);
                    RaisePropertyChanged(nameof(RootPanel));
                    NotifyUpdated();
                }
            }
        }

        /// <summary>The only pane holding anchorables, or null when none or several do.</summary>
        public ILayoutAnchorablePane SinglePane
        {
            get
            {
                if (rootPanel == null)
                    return null;
                // A pane counts when it has any child, hidden or not; AvalonDock counts the panes
                // that are visible, so a pane whose anchorables are all hidden can give a
                // different result in the two.
                var panes = rootPanel.Descendents().OfType<LayoutAnchorablePane>().Where(p => p.ChildrenCount > 0).ToList();
                return panes.Count == 1 ? panes[0] : null;
            }
        }

        public bool IsSinglePane
        {
            get { return SinglePane != null; }
        }

        public override IEnumerable<ILayoutElement> Children
        {
            get
            {
                if (rootPanel != null)
                    yield return rootPanel;
            }
        }

        public override int ChildrenCount
        {
            get { return rootPanel != null ? 1 : 0; }
        }

        public override void RemoveChild(ILayoutElement element)
        {
            if (ReferenceEquals(element, rootPanel))
                RootPanel = null;
        }

        public override void ReplaceChild(ILayoutElement oldElement, ILayoutElement newElement)
        {
            if (ReferenceEquals(oldElement, rootPanel))
                RootPanel = (LayoutAnchorablePaneGroup)newElement;
        }
    }
}
