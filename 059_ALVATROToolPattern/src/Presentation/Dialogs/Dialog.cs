namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    using System.Windows;

    /// <summary>
    /// Attaches dialog metadata to an element of a view.
    /// </summary>
    public static class Dialog
    {
        /// <summary>
        /// Gets the dialog metadata attached to <paramref name="component"/>, or null.
        /// </summary>
        public static IDialogMetadata GetMetadata(DependencyObject component)
        {
            return AttachedExtensions.GetValue<IDialogMetadata>(component);
        }

        /// <summary>
        /// Attaches <paramref name="metadata"/> to <paramref name="component"/>.
        /// </summary>
        public static void SetMetadata(DependencyObject component, IDialogMetadata metadata)
        {
            AttachedExtensions.SetValue(component, metadata);
        }
    }
}
