using System.Windows;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;

namespace JaldaVex.Business
{
    /// <summary>
    /// Contains attached properties for associating a dialog metadata with a element of view.
    /// </summary>
    public static class JaldaVexDialog
    {
        /// <summary>
        /// Gets the attached dialog metadata with a specified UI element.
        /// </summary>
        /// <param name="component">
        /// The UI element whose attached dialog metadata reference will be retrieved.
        /// </param>
        /// <returns>
        /// The attached shared reference to the dialog metadata reference for the specified UI element.
        /// </returns>
        public static IDialogMetadata GetMetadata(DependencyObject component)
        {
            // The metadata is stored per element through the attached-value mechanism, keyed by
            // the IDialogMetadata type.
            return AttachedExtensions.GetValue<IDialogMetadata>(component);
        }

        /// <summary>
        /// Attach a shared dialog metadata to the specified element of view.
        /// </summary>
        /// <param name="component">The UI element to attach the dialog metadata to.</param>
        /// <param name="metadata">A dialog metadata.</param>
        public static void SetMetadata(DependencyObject component, IDialogMetadata metadata)
        {
            AttachedExtensions.SetValue(component, metadata);
        }
    }
}
