namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System.Windows;

    /// <summary>
    /// Attaches docking metadata to a view or to the docked content showing it.
    /// </summary>
    public static class Dock
    {
        /// <summary>
        /// Gets the docking metadata attached to <paramref name="component"/>, or null.
        /// </summary>
        public static IDockMetadata GetMetadata(DependencyObject component)
        {
            return AttachedExtensions.GetValue<IDockMetadata>(component);
        }

        /// <summary>
        /// Attaches <paramref name="metadata"/> to <paramref name="component"/>.
        /// </summary>
        public static void SetMetadata(DependencyObject component, IDockMetadata metadata)
        {
            AttachedExtensions.SetValue(component, metadata);
        }
    }
}
