/*
 * Attached properties that give a FrameworkElement its style by resource key. Setting Name makes
 * the element's Style a dynamic resource reference to that key. Setting Name to null logs a
 * warning instead. Setting Selector asks the selector for a value based on the element and writes
 * it to Name, so a selected skin takes the same path as one set directly.
 */
using System.Windows;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.ToolPattern.Presentation.Themes
{ 
    public static class Skin
    {
        public static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached(
            "Name",
            typeof(string),
            typeof(Skin),
            new PropertyMetadata(OnNameChanged));

        public static readonly DependencyProperty SelectorProperty = DependencyProperty.RegisterAttached(
            "Selector",
            typeof(IValueSelector),
            typeof(Skin),
            new PropertyMetadata(OnSelectorChanged));

        public static string GetName(FrameworkElement component)
        {
            Requires.NotNull(component, "component");
            return (string)component.GetValue(NameProperty);
        }

        public static void SetName(FrameworkElement component, string name)
        {
            Requires.NotNull(component, "component");
            component.SetValue(NameProperty, name);
        }

        /// <summary>
        /// Elements that are not a FrameworkElement are skipped, since the style is applied through
        /// FrameworkElement.StyleProperty.
        /// </summary>
        private static void OnNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }

            if (e.NewValue != null)
            {
                // A resource reference, not a one-time lookup, so a later change to the resource
                // under this key restyles the element.
                element.SetResourceReference(FrameworkElement.StyleProperty, e.NewValue);
                return;
            }

            // Reached when Name becomes null, which also happens when a selector returns a
            // non-string value. The earlier resource reference on Style is left in place.
            Logger.Warning(LogConstants.LogSource, (uint)LogCategory.Skins, string.Format("The style has not been defined for '{0}' control", d.GetType()), string.Empty);
        }


        public static IValueSelector GetSelector(FrameworkElement component)
        {
            Requires.NotNull(component, "component");
            return (IValueSelector)component.GetValue(SelectorProperty);
        }

        public static void SetSelector(FrameworkElement component, IValueSelector selector)
        {
            Requires.NotNull(component, "component");
            component.SetValue(SelectorProperty, selector);
        }

        private static void OnSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            var selector = e.NewValue as IValueSelector;
            // Runs only when a non-null selector is set, and selects once. Clearing Selector
            // leaves Name unchanged, and the selector is not asked again later.
            if (element != null && selector != null)
            {
                SetName(element, selector.SelectValue(element) as string);
            }
        }

    }
}
