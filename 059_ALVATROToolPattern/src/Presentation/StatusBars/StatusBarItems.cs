using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.StatusBars
{
    /// <summary>
    /// This class contains a set of attached properties to use metadata in status bar items.
    /// </summary>
    public static class StatusBarItems
    {
        /// <summary>
        /// Gets the status bar item metadata attached to the given element.
        /// </summary>
        /// <param name="element">The target element.</param>
        /// <returns>Metadata attached to the given element.</returns>
        public static IStatusBarMetadata GetMetadata(FrameworkElement element)
        {
            // Reads the metadata stored on the element by type; null when none was set.
            return element.GetValue<IStatusBarMetadata>();
        }

        /// <summary>
        /// Sets a status bar item metadata to the given element.
        /// </summary>
        /// <param name="element">The target element.</param>
        /// <param name="metadata">The metadata to set.</param>
        public static void SetMetadata(FrameworkElement element, IStatusBarMetadata metadata)
        {
            // Stores the metadata on the element keyed by its interface type, replacing any
            // earlier value.
            element.SetValue(metadata);
        }
    }
}
