namespace ALVATRO.Workbench.Themes.Zallanex.Shell
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using ALVATRO.Workbench.Shell.Views;

    /// <summary>Defines the default tool bar styles for the Zallanex theme.</summary>
    public partial class ToolBarStyles
    {
        /// <summary>Initializes a new instance of the ToolBarStyles class.</summary>
        public ToolBarStyles()
        {
            this.InitializeComponent();
        }

        /// <summary>Called when a tool bar silver light button is loaded.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">An System.Windows.RoutedEventArgs that contains information about the loaded routed event.</param>
        private void OnToolBarButtonLoaded(object sender, RoutedEventArgs e)
        {
            // Only Button instances whose data context is a ToolBarButton are wired; any other
            // sender or data context leaves the button untouched.
            Button button = sender as Button;
            if (button != null)
            {
                ToolBarButton item = button.DataContext as ToolBarButton;
                if (item != null)
                {
                    // The command target is set before the bindings are merged into the window, so
                    // the button already routes to the chosen window or view when the command
                    // first asks whether it can execute.
                    SetCommandTarget(button, ButtonBase.CommandTargetProperty, item.CommandTarget);
                    SetCommandBindings(button, item as ICommandBindingProvider);
                    // A resource reference rather than a fixed brush, so the border follows the
                    // ShapeResource key when the theme dictionaries change.
                    button.SetResourceReference(Control.BorderBrushProperty, item.ShapeResource);
                }
            }
        }

        /// <summary>Called when a tool bar silver light menu button is loaded.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">An System.Windows.RoutedEventArgs that contains information about the loaded routed event.</param>
        private void OnToolBarMenuButtonLoaded(object sender, RoutedEventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                ToolBarMenuButton item = control.DataContext as ToolBarMenuButton;
                if (item != null)
                {
                    // Split buttons run a command of their own and are wired like plain buttons;
                    // other menu buttons only open a menu, so they get an icon and no command
                    // target or bindings.
                    ToolBarSplitButton splitButton = item as ToolBarSplitButton;
                    if (splitButton != null)
                    {
                        SetCommandTarget(control, ButtonBase.CommandTargetProperty, splitButton.CommandTarget);
                        SetCommandBindings(control, splitButton as ICommandBindingProvider);
                        control.SetResourceReference(Control.BorderBrushProperty, item.ShapeResource);
                    }
                    else
                    {
                        control.SetResourceReference(MenuItem.IconProperty, item.ShapeResource);
                    }
                }
            }
        }

        /// <summary>Called when a tool bar silver light menu button item is loaded.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">An System.Windows.RoutedEventArgs that contains information about the loaded routed event.</param>
        private void OnToolBarMenuButtonItemLoaded(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                ToolBarMenuButtonMenuItem item = menuItem.DataContext as ToolBarMenuButtonMenuItem;
                if (item != null)
                {
                    SetCommandTarget(menuItem, MenuItem.CommandTargetProperty, item.CommandTarget);
                    SetCommandBindings(menuItem, item as ICommandBindingProvider);
                }
            }
        }

        /// <summary>Sets the command bindings on the specified element.</summary>
        /// <param name="element">The element where to set the command bindings.</param>
        /// <param name="provider">The command binding provider.</param>
        private static void SetCommandBindings(FrameworkElement element, ICommandBindingProvider provider)
        {
            if (provider != null)
            {
                IEnumerable<CommandBinding> bindings = provider.CommandBindings;
                if (bindings != null)
                {
                    // Null entries are dropped first, so the window never receives a null binding
                    // and an all-null list adds nothing.
                    List<CommandBinding> items = new List<CommandBinding>();
                    foreach (CommandBinding item in bindings)
                    {
                        if (item != null)
                        {
                            items.Add(item);
                        }
                    }

                    if (items.Count > 0)
                    {
                        // Bindings live on the host window rather than on the element, so the
                        // command is handled however it is routed within that window. Without a
                        // window the bindings are silently not added.
                        Window window = Window.GetWindow(element);
                        if (window != null)
                        {
                            // The window and the filtered list are captured here, so unloading
                            // removes exactly the bindings that were added, even after the element
                            // has left the window.
                            element.Unloaded += (s, o) =>
                            {
                                RemoveBindings(window, items);
                            };

                            foreach (CommandBinding item in items)
                            {
                                window.CommandBindings.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Removes the given command bindings from the specified window.</summary>
        /// <param name="window">The window where to remove the command bindings.</param>
        /// <param name="bindings">The command bindings.</param>
        private static void RemoveBindings(Window window, List<CommandBinding> bindings)
        {
            foreach (CommandBinding binding in bindings)
            {
                window.CommandBindings.Remove(binding);
            }
        }

        /// <summary>Sets the command target on the specified element.</summary>
        /// <param name="element">The element where to set the command target.</param>
        /// <param name="property">The command target property.</param>
        /// <param name="target">The command target.</param>
        private static void SetCommandTarget(FrameworkElement element, DependencyProperty property, CommandTarget target)
        {
            // Window and CurrentView use bindings, so the target follows later changes in the pane
            // window; ApplicationMainWindow is resolved once, when the element loads.
            switch (target)
            {
                case CommandTarget.FocusedElement:
                    // This binds to a property named CommandTarget on the pane window, or on the
                    // containing window when there is no pane window.
                    element.SetBinding(property, new Binding(nameof(CommandTarget))
                    {
                        Source = element.PaneWindow() ?? Window.GetWindow(element)
                    });
                    break;

                case CommandTarget.ActiveDocument:
                    // This path walks from the current pane to the last focused document's view,
                    // so commands go to whichever document last had focus. Any null link along the
                    // path leaves the target unset until it resolves.
                    const string path = "CurrentPane.DockingManager.Layout.LastFocusedDocument.Content.View";

                    element.SetBinding(property, new Binding(path)
                    {
                        Source = element.PaneWindow() ?? Window.GetWindow(element)
                    });
                    break;

                case CommandTarget.CurrentWindow:
                    element.SetValue(property, Window.GetWindow(element));
                    break;

                default:
                    // Any other CommandTarget value throws when the element loads.
                    throw ExceptionBuilder.NotSupported();
            }
        }
    }
}
