// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// the root of a layout tree: the root panel, four anchor sides, floating windows, hidden
// anchorables, the active content and the last focused document.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutRoot : LayoutElement, ILayoutContainer, ILayoutRoot
    {
        private readonly ObservableCollection<LayoutFloatingWindow> floatingWindows = new ObservableCollection<LayoutFloatingWindow>();
        private readonly ObservableCollection<LayoutAnchorable> hidden = new ObservableCollection<LayoutAnchorable>();
        private LayoutPanel rootPanel;
        private LayoutAnchorSide topSide;
        private LayoutAnchorSide leftSide;
        private LayoutAnchorSide rightSide;
        private LayoutAnchorSide bottomSide;
        private LayoutContent activeContent;
        private LayoutContent lastFocusedDocument;

        /// <summary>Raised after any change of the tree under this root.</summary>
        public event EventHandler Updated;

        public LayoutRoot()
        {
            floatingWindows.CollectionChanged += OnOwnedCollectionChanged;
            hidden.CollectionChanged += OnOwnedCollectionChanged;

            TopSide = new LayoutAnchorSide();
            LeftSide = new LayoutAnchorSide();
            RightSide = new LayoutAnchorSide();
            BottomSide = new LayoutAnchorSide();
            RootPanel = new LayoutPanel(new LayoutDocumentPane());
        }

        public DockingManager Manager { get; internal set; }

        public LayoutPanel RootPanel
        {
            get { return rootPanel; }
            set { SetChild(ref rootPanel, value, nameof(RootPanel)); }
        }

        public LayoutAnchorSide TopSide
        {
            get { return topSide; }
            set { SetSide(ref topSide, value, AnchorSide.Top, nameof(TopSide)); }
        }

        public LayoutAnchorSide LeftSide
        {
            get { return leftSide; }
            set { SetSide(ref leftSide, value, AnchorSide.Left, nameof(LeftSide)); }
        }

        public LayoutAnchorSide RightSide
        {
            get { return rightSide; }
            set { SetSide(ref rightSide, value, AnchorSide.Right, nameof(RightSide)); }
        }

        public LayoutAnchorSide BottomSide
        {
            get { return bottomSide; }
            set { SetSide(ref bottomSide, value, AnchorSide.Bottom, nameof(BottomSide)); }
        }

        public ObservableCollection<LayoutFloatingWindow> FloatingWindows
        {
            get { return floatingWindows; }
        }

        public ObservableCollection<LayoutAnchorable> Hidden
        {
            get { return hidden; }
        }

        /// <summary>The active content; setting it deactivates the former one and activates the new one.</summary>
        public LayoutContent ActiveContent
        {
            get { return activeContent; }
            set
            {
                if (ReferenceEquals(activeContent, value))
                    return;

                var former = activeContent;
                activeContent = value;
                if (former != null)
                    former.SetIsActive(false);
                if (value != null)
                {
                    value.SetIsActive(true);
                    value.IsSelected = true;
                }
                RaisePropertyChanged(nameof(ActiveContent));

                // Content tabbed in a document pane is remembered as the last focused document.
                if (value == null)
                    LastFocusedDocument = null;
                else if (value.Parent is LayoutDocumentPane)
                    LastFocusedDocument = value;
            }
        }

        public LayoutContent LastFocusedDocument
        {
            get { return lastFocusedDocument; }
            private set
            {
                if (!ReferenceEquals(lastFocusedDocument, value))
                {
                    lastFocusedDocument = value;
                    RaisePropertyChanged(nameof(LastFocusedDocument));
                }
            }
        }

        public IEnumerable<ILayoutElement> Children
        {
            get
            {
                if (rootPanel != null) yield return rootPanel;
                if (topSide != null) yield return topSide;
                if (rightSide != null) yield return rightSide;
                if (leftSide != null) yield return leftSide;
                if (bottomSide != null) yield return bottomSide;
                foreach (var window in floatingWindows) yield return window;
                foreach (var anchorable in hidden) yield return anchorable;
            }
        }

        public int ChildrenCount
        {
            get
            {
                int count = floatingWindows.Count + hidden.Count;
                if (rootPanel != null) count++;
                if (topSide != null) count++;
                if (rightSide != null) count++;
                if (leftSide != null) count++;
                if (bottomSide != null) count++;
                return count;
            }
        }

        public void RemoveChild(ILayoutElement element)
        {
            if (ReferenceEquals(element, rootPanel)) RootPanel = null;
            else if (ReferenceEquals(element, topSide)) TopSide = null;
            else if (ReferenceEquals(element, leftSide)) LeftSide = null;
            else if (ReferenceEquals(element, rightSide)) RightSide = null;
            else if (ReferenceEquals(element, bottomSide)) BottomSide = null;
            else if (element is LayoutFloatingWindow window) floatingWindows.Remove(window);
            else if (element is LayoutAnchorable anchorable) hidden.Remove(anchorable);
        }

        public void ReplaceChild(ILayoutElement oldElement, ILayoutElement newElement)
        {
            if (ReferenceEquals(oldElement, rootPanel)) RootPanel = (LayoutPanel)newElement;
            else if (ReferenceEquals(oldElement, topSide)) TopSide = (LayoutAnchorSide)newElement;
            else if (ReferenceEquals(oldElement, leftSide)) LeftSide = (LayoutAnchorSide)newElement;
            else if (ReferenceEquals(oldElement, rightSide)) RightSide = (LayoutAnchorSide)newElement;
            else if (ReferenceEquals(oldElement, bottomSide)) BottomSide = (LayoutAnchorSide)newElement;
            else if (oldElement is LayoutFloatingWindow window)
                floatingWindows[floatingWindows.IndexOf(window)] = (LayoutFloatingWindow)newElement;
            else if (oldElement is LayoutAnchorable anchorable)
                hidden[hidden.IndexOf(anchorable)] = (LayoutAnchorable)newElement;
        }

        internal void OnUpdated()
        {
            Updated?.Invoke(this, EventArgs.Empty);
        }

        private void SetChild<T>(ref T field, T value, string propertyName) where T : LayoutElement
        {
            if (ReferenceEquals(field, value))
                return;
            var old = field;
            field = value;
            Release(this, old);
            Adopt(this, value);
            RaisePropertyChanged(propertyName);
            OnUpdated();
        }

        private void SetSide(ref LayoutAnchorSide field, LayoutAnchorSide value, AnchorSide side, string propertyName)
        {
            if (value != null)
                value.Side = side;
            SetChild(ref field, value, propertyName);
        }

        private void OnOwnedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateParents(this, (System.Collections.IList)sender, e);
            OnUpdated();
        }
    }
}
