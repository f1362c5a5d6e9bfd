namespace ALVATRO.Workbench.Themes.Zallanex.AvalonDock
{
    using System.Windows;
    using System.Windows.Input;
    using Xceed.Wpf.AvalonDock.Controls;
    using Xceed.Wpf.AvalonDock.Layout;

    /// <summary>Provides an expand collapse behavior.</summary>
    internal static class ExpandCollapseBehavior
    {
        /// <summary>Identifies the Enabled attached property.</summary>
        private static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
            "Enabled",
            typeof(bool),
            typeof(ExpandCollapseBehavior));

        /// <summary>Initializes the static members of the ExpandCollapseBehavior class.</summary>
        static ExpandCollapseBehavior()
        {
            // handledEventsToo is true, so these handlers still run after AvalonDock's own anchor
            // handlers have marked the event handled. Registration happens once per AppDomain,
            // when the class is first used.
            EventManager.RegisterClassHandler(
                typeof(LayoutAnchorControl),
                UIElement.MouseEnterEvent,
                new MouseEventHandler(OnControlMouseEnter),
                true);
            
            EventManager.RegisterClassHandler(
                typeof(LayoutAnchorControl),
                UIElement.MouseDownEvent,
                new MouseButtonEventHandler(OnControlMouseDown),
                true);
        }

        /// <summary>Gets the enabled attached property value.</summary>
        /// <param name="control">The control.</param>
        /// <returns>The attached property value.</returns>
        private static bool GetEnabled(LayoutAnchorControl control)
        {
            return (bool)control.GetValue(EnabledProperty);
        }

        /// <summary>Sets the enabled attached property value.</summary>
        /// <param name="control">The control.</param>
        /// <param name="value">The attached property value.</param>
        internal static void SetEnabled(LayoutAnchorControl control, bool value)
        {
            control.SetValue(EnabledProperty, value);
        }

        /// <summary>Called when the layout anchor control mouse enters.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private static void OnControlMouseEnter(object sender, MouseEventArgs e)
        {
            LayoutAnchorControl anchor = sender as LayoutAnchorControl;
            if (anchor != null && GetEnabled(anchor))
            {
                // On enabled anchors, marking hover as handled stops AvalonDock from acting on
                // mouse enter.
                e.Handled = true;
            }
        }

        /// <summary>Called when the layout anchor control mouse is down.</summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private static void OnControlMouseDown(object sender, MouseButtonEventArgs e)
        {
            LayoutAnchorControl anchor = sender as LayoutAnchorControl;
            if (anchor != null && GetEnabled(anchor))
            {
                // Clicking an enabled anchor toggles auto-hide on its anchorable.
                LayoutAnchorable item = anchor.Model as LayoutAnchorable;
                if (item != null)
                {
                    item.ToggleAutoHide();
                }

                // The event is marked handled even when the model is not a LayoutAnchorable, so
                // enabled anchors never pass the click on.
                e.Handled = true;
            }
        }
    }
}
