namespace ALVATRO.Workbench.Themes.Zallanex.Dialogs
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    
    /// <summary>Represents the default message box styles for the Zallanex theme.</summary>
    public partial class MessageBoxStyles
    {
        /// <summary>Initializes a new instance of the MessageBoxStyles class.</summary>
        public MessageBoxStyles()
        {
            this.InitializeComponent();
        }

        /// <summary>Called when the message box window is loaded.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Only Window senders subscribe; the handler is attached once for each Loaded event.
            Window window = sender as Window;
            if (window != null)
            {
                window.ContentRendered += this.OnWindowContentRendered;
            }
        }

        /// <summary>Called when the message window content is rendered.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void OnWindowContentRendered(object sender, EventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // This forces one more render pass after the first content render, so the window
                // is drawn again once its content is in place.
                window.InvalidateVisual();
            }
        }

        /// <summary>Performs the click logic of the close button.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The routed event data.</param>
        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                // These buttons live in the window's control template, so the TemplatedParent is
                // the message box window. Outside that template the click does nothing.
                Window window = element.TemplatedParent as Window;
                if (window != null)
                {
                    window.Close();
                }
            }
        }

        /// <summary>Performs the click logic of the restore button.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The routed event data.</param>
        private void OnRestoreButtonClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                Window window = element.TemplatedParent as Window;
                if (window != null)
                {
                    // Any state other than Normal, including Minimized, switches back to Normal.
                    if (window.WindowState == WindowState.Normal)
                    {
                        window.WindowState = WindowState.Maximized;
                    }
                    else
                    {
                        window.WindowState = WindowState.Normal;
                    }
                }
            }
        }

        /// <summary>Performs the click logic of the minimize button.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The routed event data.</param>
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                Window window = element.TemplatedParent as Window;
                if (window != null)
                {
                    window.WindowState = WindowState.Minimized;
                }
            }
        }
    }
}
