/*
 * Code-behind for a WPF resource dictionary that styles AvalonDock docking controls, reading the
 * layout model and writing the results onto visual elements for the templates to use. Event
 * handlers compute the attached properties CanDocked, CanTabbed, AnchorSide and IsFirstInGroup and
 * store them on elements. Overlay windows recompute their dock and tab flags when loaded and
 * whenever their visibility changes. Context menu items hide themselves on load unless the layout
 * element allows their action. Other handlers turn the mouse wheel into horizontal scrolling, move
 * focus on mouse down, and connect file menu entries to activation commands.
 */
namespace ALVATRO.Workbench.Themes.Zallanex.AvalonDock
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using Xceed.Wpf.AvalonDock;
    using Xceed.Wpf.AvalonDock.Controls;
    using Xceed.Wpf.AvalonDock.Layout;
    using Shell;

    public partial class Theme : ResourceDictionary
    {
        /// <summary>
        /// Registered without metadata, so the bool properties default to false and AnchorSide
        /// defaults to the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty CanDockedProperty = DependencyProperty.RegisterAttached("CanDocked", typeof(bool), typeof(Theme));
        public static readonly DependencyProperty CanTabbedProperty = DependencyProperty.RegisterAttached("CanTabbed", typeof(bool), typeof(Theme));
        /// <summary>
        /// AnchorSide and IsFirstInGroup have public getters only; they are written here, by
        /// OnUpdateAnchorSide and OnLayoutAnchorControlLoaded.
        /// </summary>
        public static readonly DependencyProperty AnchorSideProperty = DependencyProperty.RegisterAttached("AnchorSide", typeof(AnchorSide), typeof(Theme));
        public static readonly DependencyProperty IsFirstInGroupProperty = DependencyProperty.RegisterAttached("IsFirstInGroup", typeof(bool), typeof(Theme));

        /// <summary>
        /// Metadata for a type may be overridden only once, and the static constructor runs exactly
        /// once. Every floating anchorable window therefore starts borderless and transparent,
        /// which lets the theme draw its own chrome.
        /// </summary>
        static Theme()
        {
            Window.AllowsTransparencyProperty.OverrideMetadata(typeof(LayoutAnchorableFloatingWindowControl), new FrameworkPropertyMetadata(true));
            Window.WindowStyleProperty.OverrideMetadata(typeof(LayoutAnchorableFloatingWindowControl), new FrameworkPropertyMetadata(WindowStyle.None));
        }

        /// <summary>
        /// The sender's Tag carries the anchor control. The expand/collapse behavior is switched on
        /// for it, and IsFirstInGroup is set only when the model's parent is a layout group.
        /// Anchors without such a parent keep their previous or default value.
        /// </summary>
        private void OnLayoutAnchorControlLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.Tag is LayoutAnchorControl control)
                {
                    ExpandCollapseBehavior.SetEnabled(control, true);

                    if (control.Model is ILayoutElement child)
                    {
                        if (child.Parent is ILayoutGroup group)
                        {
                            // Only position 0 gives true. An anchor at index 2 of its group gets
                            // false, which lets the template style the first anchor differently.
                            control.SetValue(IsFirstInGroupProperty, group.IndexOfChild(child) == 0);
                        }
                    }
                }
            }
        }

        public static bool GetCanDocked(DependencyObject control)
        {
            return (bool)control.GetValue(CanDockedProperty);
        }

        public static void SetCanDocked(DependencyObject control, bool value)
        {
            control.SetValue(CanDockedProperty, value);
        }

        public static bool GetCanTabbed(DependencyObject control)
        {
            return (bool)control.GetValue(CanTabbedProperty);
        }

        public static void SetCanTabbed(DependencyObject control, bool value)
        {
            control.SetValue(CanTabbedProperty, value);
        }

        public static AnchorSide GetAnchorSide(DependencyObject control)
        {
            return (AnchorSide)control.GetValue(AnchorSideProperty);
        }

        public static bool GetIsFirstInGroup(DependencyObject control)
        {
            return (bool)control.GetValue(IsFirstInGroupProperty);
        }

        /// <summary>
        /// The window's flags are computed at once and then refreshed on every visibility change,
        /// because the dragged content can differ each time the overlay appears.
        /// </summary>
        private void OnOverlayWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is OverlayWindow window)
            {
                UpdateTag(window);
                window.IsVisibleChanged += OnOverlayWindowIsVisibleChanged;
            }
        }

        private static void OnOverlayWindowIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateTag(sender as OverlayWindow);
        }

        /// <summary>
        /// Combines the flags of every anchorable in the floating window's single pane with a
        /// logical AND. A nullable bool stays null until the first anchorable is seen. A window
        /// that is not owned by a floating anchorable window, or has an empty pane, ends with both
        /// flags false.
        /// </summary>
        private static void UpdateTag(OverlayWindow window)
        {
            if (window != null)
            {
                bool? can_docked = null;
                bool? can_tabbed = null;

                if (window.Owner is LayoutFloatingWindowControl control)
                {
                    if (control.Model is LayoutAnchorableFloatingWindow floating)
                    {
                        if (floating.SinglePane is ILayoutAnchorablePane pane)
                        {
                            if (pane.ChildrenCount > 0)
                            {
                                foreach (var anchorable in pane.Descendents().OfType<LayoutAnchorable>())
                                {
                                    // The first anchorable seeds the value and each later one is
                                    // ANDed in. For two anchorables with CanDocked true and false,
                                    // the result is true, then false.
                                    can_docked = can_docked.HasValue ? can_docked.Value && anchorable.CanDocked : anchorable.CanDocked;
                                    can_tabbed = can_tabbed.HasValue ? can_tabbed.Value && anchorable.CanTabbed : anchorable.CanTabbed;
                                }
                            }
                        }
                    }
                }

                // A flag still null, meaning no anchorable was found, is written as false.
                SetCanDocked(window, can_docked.HasValue && can_docked.Value);
                SetCanTabbed(window, can_tabbed.HasValue && can_tabbed.Value);
            }
        }

        /// <summary>
        /// Writes the side of the content's parent container only for content that is not floating.
        /// In every other case the value is cleared, so bindings fall back to the default.
        /// </summary>
        private void OnUpdateAnchorSide(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is LayoutContent layout && !layout.IsFloating)
                {
                    if (layout.Parent is ILayoutContainer container)
                    {
                        element.SetValue(AnchorSideProperty, container.GetSide());
                        return;
                    }
                }

                element.ClearValue(AnchorSideProperty);
            }
        }

        /// <summary>
        /// The Tag holds the menu item whose submenu should open, so clicking the element opens the
        /// documents list.
        /// </summary>
        private void OnDocumentsMenuItemClick(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.Tag is MenuItem item)
                {
                    item.IsSubmenuOpen = true;
                }
            }
        }

        /// <summary>
        /// The work is deferred through the dispatcher because item containers may not exist yet
        /// when the menu opens, and ContainerFromItem returns null until they do. Entries that are
        /// not LayoutContent, have no root or manager, or have no generated MenuItem are skipped.
        /// </summary>
        private void OnFilesMenuOpened(object sender, RoutedEventArgs e)
        {
            if (sender is ItemsControl items)
            {
                items.Dispatcher.InvokeAsync(() =>
                {
                    foreach (var content in items.Items.OfType<LayoutContent>())
                    {
                        if (content.Root != null && content.Root.Manager != null)
                        {
                            if (content.Root.Manager.GetLayoutItemFromModel(content) is LayoutItem item)
                            {
                                if (items.ItemContainerGenerator.ContainerFromItem(content) is MenuItem menu)
                                {
                                    // Clicking the entry runs the layout item's activate command,
                                    // and the entry shows the content's icon.
                                    menu.Command = item.ActivateCommand;
                                    menu.Icon = content.IconSource;
                                }
                            }
                        }
                    }
                });
            }
        }


        /// <summary>
        /// Turns vertical wheel motion into horizontal scrolling. A Delta of 120 (wheel up) scrolls
        /// one line left; -120 or 0 scrolls one line right.
        /// </summary>
        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs args)
        {
            if (sender is ScrollViewer viewer)
            {
                if (args.Delta > 0)
                {
                    viewer.LineLeft();
                }
                else
                {
                    viewer.LineRight();
                }
            }
        }

        /// <summary>
        /// The menu item is shown only after the DataContext chain resolves to a perspective view
        /// model and the local flag allows it. Every other path falls through and collapses it.
        /// </summary>
        private void OnPinnedMenuItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menu)
            {
                if (menu.DataContext is LayoutItem item)
                {
                    if (item.LayoutElement is LayoutContent content)
                    {
                        if (content.Content is ALVATRO.ToolPattern.Presentation.Shell.IPerspectiveViewModel viewmodel)
                        {
                            // Perspectives are enabled while one is registered; Perspectives (059) is another
                            // version left out of the build, so none is ever registered and the item stays hidden.
                            bool perspectivesEnabled = false;
                            if (perspectivesEnabled)
                            {
                                // Ties the check mark to the view model's IsPinned, so the item
                                // shows the current pin state.
                                menu.SetBinding(MenuItem.IsCheckedProperty, new Binding("IsPinned") { Source = viewmodel });
                                menu.Visibility = Visibility.Visible;
                                return;
                            }
                        }
                    }
                }

                menu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Only a LayoutContent whose CanFloat is true shows the Float item. Any other DataContext
        /// collapses it.
        /// </summary>
        private void OnFloatMenuItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menu)
            {
                if (menu.DataContext is LayoutItem item)
                {
                    if (item.LayoutElement is LayoutContent content)
                    {
                        if (content.CanFloat)
                        {
                            menu.Visibility = Visibility.Visible;
                            return;
                        }
                    }
                }

                menu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Docking applies only to LayoutAnchorable, so document items and anchorables with
        /// CanDocked false hide this entry.
        /// </summary>
        private void OnDockMenuItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menu)
            {
                if (menu.DataContext is LayoutItem item)
                {
                    if (item.LayoutElement is LayoutAnchorable anchorable)
                    {
                        if (anchorable.CanDocked)
                        {
                            menu.Visibility = Visibility.Visible;
                            return;
                        }
                    }
                }

                menu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shown only for anchorables with CanTabbed set. Documents, which are not
        /// LayoutAnchorable, never show it.
        /// </summary>
        private void OnDockAsDocumentMenuItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menu)
            {
                if (menu.DataContext is LayoutItem item)
                {
                    if (item.LayoutElement is LayoutAnchorable anchorable)
                    {
                        if (anchorable.CanTabbed)
                        {
                            menu.Visibility = Visibility.Visible;
                            return;
                        }
                    }
                }

                menu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Auto-hide exists only for anchorables, and only those with CanAutoHide show the entry.
        /// </summary>
        private void OnAutoHideMenuItemLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menu)
            {
                if (menu.DataContext is LayoutItem item)
                {
                    if (item.LayoutElement is LayoutAnchorable anchorable)
                    {
                        if (anchorable.CanAutoHide)
                        {
                            menu.Visibility = Visibility.Visible;
                            return;
                        }
                    }
                }

                menu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The Tag names the element that should get focus. If focus is already inside it, nothing
        /// changes. Otherwise the walk climbs the visual tree from that element until one accepts
        /// focus. For example, a non-focusable target with a focusable parent focuses the parent.
        /// </summary>
        private void OnLayoutAnchorableMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                UIElement uielement = element.Tag as UIElement;

                if (uielement == null || !uielement.IsKeyboardFocusWithin)
                {
                    while (uielement != null)
                    {
                        if (uielement.Focusable == true)
                        {
                            if (uielement.Focus() == true)
                            {
                                break;
                            }
                        }

                        // The loop ends when GetParent reaches the root or returns something that
                        // is not a UIElement. It also ends at once when the Tag held no UIElement.
                        uielement = VisualTreeHelper.GetParent(uielement) as UIElement;
                    }
                }
            }
        }

        /// <summary>
        /// Each floating window is passed to the shell's MonitorManager every time its Loaded event
        /// fires.
        /// </summary>
        private void OnFloatingWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is Window window)
            {
                ALVATRO.Workbench.Shell.MonitorManager.Configure(window);
            }
        }
    }
}
