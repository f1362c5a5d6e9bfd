/*
 * Code-behind for the workbench's docking and toolbar styles. Two static commands let templates
 * pin or unpin a ContentPane by forwarding to the pane's TogglePinnedState routed command; the pin
 * variant also activates the pane. Loaded handlers on toolbar buttons, menu buttons and menu items
 * bind their CommandTarget to the hosting pane window's CommandTarget. Those handlers and the
 * split button handler take their border brush from the resource key named by their toolbar data
 * item.
 */
namespace ALVATRO.Workbench.Themes.Default
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
    using ALVATRO.Workbench.Shell.Views;

    public partial class WorkbenchStyles : ResourceDictionary
    {
        #region Pin Commands

        /// <summary>
        /// Shared instances exposed as static fields for templates to reference; they hold no
        /// per-pane state, because the pane arrives as the command parameter.
        /// </summary>
        public static readonly ICommand Pinned = new WorkbenchStyles.PinnedCommand();

        public static readonly ICommand Unpinned = new WorkbenchStyles.UnpinnedCommand();

        private class PinnedCommand : ICommand
        {
            /// <summary>
            /// Both commands send the same toggle command, with the pane as target and no
            /// parameter, so the resulting state depends on the pane's state at the moment of
            /// execution.
            /// </summary>
            private static readonly RoutedCommand Command = Infragistics.Windows.DockManager.ContentPaneCommands.TogglePinnedState;

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
                var pane = parameter as Infragistics.Windows.DockManager.ContentPane;
                if (pane != null)
                {
                    PinnedCommand.Command.Execute(null, pane);
                    // Activating the pane after the toggle brings it forward; the unpin command
                    // skips this step.
                    pane.Activate();
                }
            }

            public bool CanExecute(object parameter)
            {
                // Always executable; Execute simply ignores a parameter that is not a ContentPane.
                return true;
            }

            private void OnCanExecuteChanged()
            {
                Event.Raise(this.CanExecuteChanged, this);
            }
        }

        private class UnpinnedCommand : ICommand
        {
            private static readonly RoutedCommand Command = Infragistics.Windows.DockManager.ContentPaneCommands.TogglePinnedState;

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
                var pane = parameter as Infragistics.Windows.DockManager.ContentPane;
                if (pane != null)
                {
                    UnpinnedCommand.Command.Execute(null, pane);
                }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            private void OnCanExecuteChanged()
            {
                Event.Raise(this.CanExecuteChanged, this);
            }
        }

        #endregion

        #region Construction

        public WorkbenchStyles()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void OnToolBarButtonLoaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button != null)
            {
                // CommandTarget is bound to the CommandTarget property of the window that
                // Utilities.PaneWindow returns for this button, so the button's routed commands
                // are raised against that target.
                button.SetBinding(Button.CommandTargetProperty, new Binding("CommandTarget") { Source = Utilities.PaneWindow(button) });

                ToolBarButton toolBarButton = button.DataContext as ToolBarButton;

                if (toolBarButton != null)
                {
                    // SetResourceReference makes the brush a dynamic lookup of the key in
                    // ShapeResource, so it follows later changes to that resource; buttons with a
                    // different DataContext keep their template's brush.
                    button.SetResourceReference(Control.BorderBrushProperty, toolBarButton.ShapeResource);
                }
            }
        }

        private void OnToolBarMenuButtonLoaded(object sender, RoutedEventArgs e)
        {
            Control button = sender as Control;

            if (button != null)
            {
                button.SetBinding(Button.CommandTargetProperty, new Binding("CommandTarget") { Source = Utilities.PaneWindow(button) });

                ToolBarMenuButton menuButton = button.DataContext as ToolBarMenuButton;

                if (menuButton != null)
                {
                    button.SetResourceReference(Control.BorderBrushProperty, menuButton.ShapeResource);
                }
            }
        }

        private void OnToolBarSplitButtonLoaded(object sender, RoutedEventArgs e)
        {
            Control splitMenuButton = sender as Control;

            if (splitMenuButton != null)
            {
                // Unlike the other toolbar handlers, this one gives split buttons no CommandTarget
                // binding, only the border brush.
                ToolBarMenuButton menuButton = splitMenuButton.DataContext as ToolBarMenuButton;

                if (menuButton != null)
                {
                    splitMenuButton.SetResourceReference(Control.BorderBrushProperty, menuButton.ShapeResource);
                }
            }
        }

        private void OnToolBarMenuButtonItemLoaded(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;

            if (menuItem != null)
            {
                // When no pane window is found, the binding falls back to the Window that contains
                // the menu item.
                menuItem.SetBinding(MenuItem.CommandTargetProperty, new Binding("CommandTarget") { Source = Utilities.PaneWindow(menuItem) ?? Window.GetWindow(menuItem) });
            }
        }

        #endregion
    }
}
