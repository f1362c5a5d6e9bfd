/*
 * Lets markup name a routed event on a UIElement so that the element marks that event handled when
 * it arrives. This stops the event reaching later handlers that skip handled events. Changing the
 * attached value moves the one handler from the old event to the new one.
 */
using System.Windows;
using ALVATRO.ToolPattern;

namespace ALVATRO.Workbench.Shell.Views
{
    public static class HandleEvent
    {
        /// <summary>
        /// One cached delegate is passed to both AddHandler and RemoveHandler, so the handler
        /// removed is the same one that was added.
        /// </summary>
        private static readonly RoutedEventHandler handler = OnEvent;

        public static readonly DependencyProperty EventProperty =
                DependencyProperty.RegisterAttached(
                    "Event",
                    typeof(RoutedEvent),
                    typeof(HandleEvent),
                    new PropertyMetadata(OnEventChanged));

        private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // On targets that are not a UIElement the value is only stored and no handler is
            // attached.
            var element = d as UIElement;
            if (element != null)
            {
                var oldEvent = e.OldValue as RoutedEvent;
                if (oldEvent != null)
                {
                    element.RemoveHandler(oldEvent, handler);
                }

                var newEvent = e.NewValue as RoutedEvent;
                if (newEvent != null)
                {
                    element.AddHandler(newEvent, handler);
                }
            }
        }

        private static void OnEvent(object sender, RoutedEventArgs e)
        {
            // Later handlers on the route still run if they registered to see handled events.
            e.Handled = true;
        }

        public static RoutedEvent GetEvent(UIElement element)
        {
            Requires.NotNull(element, nameof(element));

            return (RoutedEvent)element.GetValue(EventProperty);
        }

        public static void SetEvent(UIElement element, RoutedEvent value)
        {
            Requires.NotNull(element, nameof(element));

            element.SetValue(EventProperty, value);
        }
    }
}
