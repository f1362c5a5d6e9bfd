// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// a plain docking control holding a layout tree. It shows the content of the active layout
// content, keeps ActiveContent in step with the layout's active content, opens a window for
// each floating window of the layout, and raises the layout and active-content events.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    public class DockingManager : Control
    {
        public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register(
            "Layout", typeof(LayoutRoot), typeof(DockingManager),
            new FrameworkPropertyMetadata(null, OnLayoutChanged, CoerceLayout));

        public static readonly DependencyProperty ActiveContentProperty = DependencyProperty.Register(
            "ActiveContent", typeof(object), typeof(DockingManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActiveContentChanged));

        /// <summary>
        /// In this stub, one presenter shows only the active content's object; the real AvalonDock
        /// DockingManager draws the whole layout tree (panels, panes, tabs and anchor sides)
        /// through its control template.
        /// </summary>
        private readonly ContentPresenter presenter = new ContentPresenter();
        private readonly Dictionary<LayoutContent, LayoutItem> items = new Dictionary<LayoutContent, LayoutItem>();
        private readonly Dictionary<LayoutFloatingWindow, LayoutFloatingWindowControl> floating = new Dictionary<LayoutFloatingWindow, LayoutFloatingWindowControl>();
        private bool syncing;

        public event EventHandler LayoutChanging;

        public event EventHandler LayoutChanged;

        public event EventHandler ActiveContentChanged;

        public DockingManager()
        {
            AddVisualChild(presenter);
            AddLogicalChild(presenter);
            Layout = new LayoutRoot();
        }

        public LayoutRoot Layout
        {
            get { return (LayoutRoot)GetValue(LayoutProperty); }
            set { SetValue(LayoutProperty, value); }
        }

        /// <summary>The content object of the active layout content.</summary>
        public object ActiveContent
        {
            get { return GetValue(ActiveContentProperty); }
            set { SetValue(ActiveContentProperty, value); }
        }

        /// <summary>The item standing for a layout content of this manager's layout, or null for content of another layout.</summary>
        public LayoutItem GetLayoutItemFromModel(LayoutContent content)
        {
            if (content == null || Layout == null || !ReferenceEquals(content.Root, Layout))
                return null;

            LayoutItem item;
            if (!items.TryGetValue(content, out item))
            {
                item = new LayoutItem(content);
                items.Add(content, item);
            }
            return item;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
                throw new ArgumentOutOfRangeException(nameof(index));
            return presenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            presenter.Measure(constraint);
            return presenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            presenter.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static object CoerceLayout(DependencyObject d, object value)
        {
            var manager = (DockingManager)d;
            if (!ReferenceEquals(value, manager.Layout))
                manager.LayoutChanging?.Invoke(manager, EventArgs.Empty);
            return value;
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var manager = (DockingManager)d;
            manager.Detach(e.OldValue as LayoutRoot);
            manager.Attach(e.NewValue as LayoutRoot);
            manager.LayoutChanged?.Invoke(manager, EventArgs.Empty);
        }

        private void Attach(LayoutRoot root)
        {
            if (root == null)
            {
                UpdateActiveContent(null);
                return;
            }
            root.Manager = this;
            root.PropertyChanged += OnLayoutPropertyChanged;
            root.FloatingWindows.CollectionChanged += OnFloatingWindowsChanged;
            foreach (var window in root.FloatingWindows)
                OpenFloating(window);
            UpdateActiveContent(root.ActiveContent);
        }

        private void Detach(LayoutRoot root)
        {
            if (root == null)
                return;
            root.PropertyChanged -= OnLayoutPropertyChanged;
            root.FloatingWindows.CollectionChanged -= OnFloatingWindowsChanged;
            foreach (var window in floating.Keys.ToArray())
                CloseFloating(window);
            items.Clear();
            if (ReferenceEquals(root.Manager, this))
                root.Manager = null;
        }

        private void OnLayoutPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LayoutRoot.ActiveContent))
                UpdateActiveContent(((LayoutRoot)sender).ActiveContent);
        }

        /// <summary>Shows the active layout content's content and publishes it as ActiveContent.</summary>
        private void UpdateActiveContent(LayoutContent content)
        {
            if (content != null)
                presenter.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(LayoutContent.Content)) { Source = content });
            else
                BindingOperations.ClearBinding(presenter, ContentPresenter.ContentProperty);

            syncing = true;
            try
            {
                ActiveContent = content != null ? content.Content : null;
            }
            finally
            {
                syncing = false;
            }
        }

        private static void OnActiveContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var manager = (DockingManager)d;
            // Set from outside: the layout content holding the object becomes active.
            if (!manager.syncing && e.NewValue != null && manager.Layout != null)
            {
                var content = manager.Layout.Descendents().OfType<LayoutContent>().FirstOrDefault(c => ReferenceEquals(c.Content, e.NewValue));
                if (content != null)
                    content.IsActive = true;
            }
            manager.ActiveContentChanged?.Invoke(manager, EventArgs.Empty);
        }

        private void OnFloatingWindowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (LayoutFloatingWindow window in e.OldItems)
                    CloseFloating(window);
            }
            if (e.NewItems != null)
            {
                foreach (LayoutFloatingWindow window in e.NewItems)
                    OpenFloating(window);
            }
        }

        private void OpenFloating(LayoutFloatingWindow model)
        {
            var window = model as LayoutAnchorableFloatingWindow;
            // Only anchorable floating windows get a window in this stub, so a
            // LayoutDocumentFloatingWindow in the layout stays without one; the real manager also
            // opens document floating window controls.
            if (window == null || floating.ContainsKey(model))
                return;

            var control = new LayoutAnchorableFloatingWindowControl(window);
            floating.Add(model, control);
            control.Owner = Window.GetWindow(this);
            control.Show();
        }

        private void CloseFloating(LayoutFloatingWindow model)
        {
            LayoutFloatingWindowControl control;
            if (floating.TryGetValue(model, out control))
            {
                floating.Remove(model);
                control.CloseInternal();
            }
        }
    }
}
