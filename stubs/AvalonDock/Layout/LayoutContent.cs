// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// a content of the layout (title, content object, id, selection and activation, closing,
// floating) and the anchorable (hide/show, auto-hide, docking permissions).
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public abstract class LayoutContent : LayoutElement
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(LayoutContent), new PropertyMetadata(null, OnTitleChanged));

        private object content;
        private string contentId;
        private bool isActive;
        private bool isSelected;
        private ImageSource iconSource;

        public event EventHandler<CancelEventArgs> Closing;

        public event EventHandler Closed;

        protected LayoutContent()
        {
            CanClose = true;
            CanFloat = true;
            PreviousContainerIndex = -1;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public object Content
        {
            get { return content; }
            set
            {
                if (!ReferenceEquals(content, value))
                {
                    content = value;
                    RaisePropertyChanged(nameof(Content));
                }
            }
        }

        public string ContentId
        {
            get { return contentId; }
            set
            {
                if (contentId != value)
                {
                    contentId = value;
                    RaisePropertyChanged(nameof(ContentId));
                }
            }
        }

        /// <summary>Setting it true makes this the root's active content (and the selected tab of its pane).</summary>
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive == value)
                    return;

                ILayoutRoot root = Root;
                if (root != null)
                {
                    if (value)
                        root.ActiveContent = this;
                    else if (ReferenceEquals(root.ActiveContent, this))
                        root.ActiveContent = null;
                    else
                        SetIsActive(false);
                }
                else
                {
                    SetIsActive(value);
                }
            }
        }

        /// <summary>The selected tab of its pane; selecting one deselects its siblings.</summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                    return;

                isSelected = value;
                if (value && Parent != null)
                {
                    foreach (var sibling in Parent.Children.OfType<LayoutContent>())
                    {
                        if (!ReferenceEquals(sibling, this))
                            sibling.IsSelected = false;
                    }
                }
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public ImageSource IconSource
        {
            get { return iconSource; }
            set
            {
                if (!ReferenceEquals(iconSource, value))
                {
                    iconSource = value;
                    RaisePropertyChanged(nameof(IconSource));
                }
            }
        }

        public bool CanClose { get; set; }

        public bool CanFloat { get; set; }

        public double FloatingLeft { get; set; }

        public double FloatingTop { get; set; }

        public double FloatingWidth { get; set; }

        public double FloatingHeight { get; set; }

        /// <summary>Whether the content sits in a floating window.</summary>
        public bool IsFloating
        {
            get
            {
                for (ILayoutElement element = Parent; element != null; element = element.Parent)
                {
                    if (element is LayoutFloatingWindow)
                        return true;
                }
                return false;
            }
        }

        /// <summary>The container the content left when hidden, floated or auto-hidden, and its index there.</summary>
        public ILayoutContainer PreviousContainer { get; set; }

        public int PreviousContainerIndex { get; set; }

        /// <summary>Asks the Closing handlers; unless one cancels, removes the content from the layout and raises Closed.</summary>
        public virtual void Close()
        {
            var args = new CancelEventArgs();
            Closing?.Invoke(this, args);
            if (args.Cancel)
                return;

            Parent?.RemoveChild(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Moves the content into a new floating window of its root.</summary>
        public void Float()
        {
            ILayoutRoot root = Root;
            if (root == null || IsFloating)
                return;

            RememberContainer();
            // Floating a content that is not an anchorable throws an InvalidCastException in this
            // stub, unlike AvalonDock, which floats documents into a document floating window.
            var window = new LayoutAnchorableFloatingWindow();
            var pane = new LayoutAnchorablePane();
            window.RootPanel = new LayoutAnchorablePaneGroup(pane);
            // Only anchorables go in anchorable panes.
            pane.Children.Add((LayoutAnchorable)this);
            root.FloatingWindows.Add(window);
            IsSelected = true;
        }

        internal void RememberContainer()
        {
            PreviousContainer = Parent;
            PreviousContainerIndex = Parent is ILayoutGroup group ? group.IndexOfChild(this) : -1;
        }

        internal void SetIsActive(bool value)
        {
            if (isActive != value)
            {
                isActive = value;
                RaisePropertyChanged(nameof(IsActive));
            }
        }

        private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LayoutContent)d).RaisePropertyChanged(nameof(Title));
        }
    }

    public class LayoutAnchorable : LayoutContent
    {
        public event EventHandler<CancelEventArgs> Hiding;

        public LayoutAnchorable()
        {
            CanHide = true;
            CanAutoHide = true;
            CanDocked = true;
            CanTabbed = true;
            CanMove = true;
        }

        public bool CanHide { get; set; }

        public bool CanAutoHide { get; set; }

        public bool CanDocked { get; set; }

        public bool CanTabbed { get; set; }

        public bool CanMove { get; set; }

        public bool AllowsTransparency { get; set; }

        /// <summary>Hidden anchorables are held in the root's Hidden list.</summary>
        public bool IsHidden
        {
            get { return Parent is ILayoutRoot; }
        }

        public bool IsAutoHidden
        {
            get { return Parent is LayoutAnchorGroup; }
        }

        /// <summary>
        /// Moves the anchorable into the root's Hidden list, remembering where it was; with
        /// <paramref name="cancelable"/> the Hiding handlers may refuse.
        /// </summary>
        public void Hide(bool cancelable = true)
        {
            if (IsHidden)
                return;
            var root = Root as LayoutRoot;
            if (root == null)
                return;

            if (cancelable)
            {
                var args = new CancelEventArgs();
                Hiding?.Invoke(this, args);
                if (args.Cancel)
                    return;
            }

            RememberContainer();
            IsSelected = false;
            // No change notice for IsHidden is raised in this stub, unlike AvalonDock, which
            // raises PropertyChanged for IsHidden and IsVisible when hiding.
            root.Hidden.Add(this);
        }

        /// <summary>Puts a hidden anchorable back where it was, or in the first anchorable pane when that place is gone.</summary>
        public void Show()
        {
            if (!IsHidden)
                return;
            var root = (LayoutRoot)Parent;

            var previous = PreviousContainer as ILayoutGroup;
            if (previous != null && ReferenceEquals(previous.Root, root))
            {
                int index = Math.Max(0, Math.Min(PreviousContainerIndex, previous.ChildrenCount));
                previous.InsertChildAt(index, this);
            }
            else
            {
                var pane = root.Descendents().OfType<LayoutAnchorablePane>().FirstOrDefault(p => !p.IsFloatingPane());
                if (pane == null)
                {
                    pane = new LayoutAnchorablePane();
                    if (root.RootPanel == null)
                        root.RootPanel = new LayoutPanel();
                    root.RootPanel.Children.Add(pane);
                }
                pane.Children.Add(this);
            }
            IsSelected = true;
        }

        /// <summary>
        /// Docked: moves the anchorables of its pane into a new anchor group on the pane's side.
        /// Auto-hidden: moves the group's anchorables back to the pane they came from.
        /// </summary>
        public void ToggleAutoHide()
        {
            var root = Root as LayoutRoot;
            if (root == null)
                return;

            if (Parent is LayoutAnchorGroup group)
            {
                var pane = group.PreviousContainer as LayoutAnchorablePane;
                if (pane == null || !ReferenceEquals(pane.Root, root))
                {
                    pane = new LayoutAnchorablePane();
                    if (root.RootPanel == null)
                        root.RootPanel = new LayoutPanel();
                    root.RootPanel.Children.Add(pane);
                }
                foreach (var anchorable in group.Children.ToArray())
                    pane.Children.Add(anchorable);
                group.Parent?.RemoveChild(group);
            }
            else if (Parent is LayoutAnchorablePane pane && !IsFloating)
            {
                LayoutAnchorSide side;
                switch (pane.GetSide())
                {
                    case AnchorSide.Left: side = root.LeftSide ?? (root.LeftSide = new LayoutAnchorSide()); break;
                    case AnchorSide.Top: side = root.TopSide ?? (root.TopSide = new LayoutAnchorSide()); break;
                    case AnchorSide.Bottom: side = root.BottomSide ?? (root.BottomSide = new LayoutAnchorSide()); break;
                    default: side = root.RightSide ?? (root.RightSide = new LayoutAnchorSide()); break;
                }
                var anchorGroup = new LayoutAnchorGroup { PreviousContainer = pane };
                foreach (var anchorable in pane.Children.ToArray())
                    anchorGroup.Children.Add(anchorable);
                side.Children.Add(anchorGroup);
            }
        }
    }

    internal static class PaneExtensions
    {
        internal static bool IsFloatingPane(this ILayoutElement element)
        {
            for (ILayoutElement e = element.Parent; e != null; e = e.Parent)
            {
                if (e is LayoutFloatingWindow)
                    return true;
            }
            return false;
        }
    }
}
