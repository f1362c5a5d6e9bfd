using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.StatusBars
{
    /// <summary>
    /// This class contains a set of attached properties to use metadata in status bar panel items.
    /// </summary>
    public static class StatusPanelItems
    {
        /// <summary>
        /// Gets the status bar item metadata attached to the given element.
        /// </summary>
        /// <param name="element">The target element.</param>
        /// <returns>Metadata attached to the given element.</returns>
        public static IStatusPanelMetadata GetMetadata(FrameworkElement element)
        {
            // Reads the panel metadata stored on the element by type; null when none was set.
            return element.GetValue<IStatusPanelMetadata>();
        }

        /// <summary>
        /// Sets a status bar item metadata to the given element.
        /// </summary>
        /// <param name="element">The target element.</param>
        /// <param name="metadata">The metadata to set.</param>
        public static void SetMetadata(FrameworkElement element, IStatusPanelMetadata metadata)
        {
            // Stores the panel metadata keyed by its interface type, replacing any earlier value.
            element.SetValue(metadata);
        }
    }
}
