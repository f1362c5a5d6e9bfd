namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using ComponentModel;
    using System.Windows;

    /// <summary>
    /// Object that defines shell window properties.
    /// </summary>
    public static class ShellWindow
    {
        /// <summary>
        /// Gets the focusable property.
        /// </summary>
        /// <remarks>A value indicating if the element can be focused.</remarks>
        public static readonly DependencyProperty FocusableProperty =
            DependencyProperty.RegisterAttached(
                "Focusable",
                typeof(bool),
                typeof(ShellWindow),
                new FrameworkPropertyMetadata(
                    true,
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnFocusableChanged));

        /// <summary>
        /// Because the property inherits, setting false on a container turns off
        /// UIElement.Focusable on every descendant UIElement. A later true value does not touch
        /// Focusable, so it stays false until something else resets it.
        /// </summary>
        private static void OnFocusableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if ((element != null) && (e.NewValue is bool) && !(bool)e.NewValue)
            {
                element.Focusable = false;
            }
        }

        /// <summary>
        /// Gets the focusable property.
        /// </summary>
        /// <param name="element">The element to get focusable property from.</param>
        /// <returns>A value indicating if the element can be focused.</returns>
        public static bool GetFocusable(UIElement element)
        {
            Requires.NotNull(element, "element");
            // Defaults to true when neither the element nor any ancestor sets the value.
            return (bool)element.GetValue(FocusableProperty);
        }

        /// <summary>
        /// Sets a value indicating if the element can be focused.
        /// </summary>
        /// <param name="element">The element to set focusable property on.</param>
        /// <param name="value">A value indicating if the element can be focused.</param>
        public static void SetFocusable(UIElement element, bool value)
        {
            Requires.NotNull(element, "element");
            element.SetValue(FocusableProperty, value);
        }
    }
}
