namespace ALVATRO.Workbench.Themes.Zallanex.Shell
{
    using System.Windows;
    using System.Windows.Controls;
    using ALVATRO.GraphicalToolbox.Utils;
    using ALVATRO.ToolPattern;

    /// <summary>Defines the default tool window styles for the Zallanex theme.</summary>
    public partial class ToolViewStyles
    {
        /// <summary>Identifies the DocumentMenuItem attached property.</summary>
        public static readonly DependencyProperty DocumentMenuItemProperty = DependencyProperty.RegisterAttached("DocumentMenuItem", typeof(MenuItem), typeof(ToolViewStyles), new UIPropertyMetadata(null, OnDocumentMenuItemChanged));

        /// <summary>Called when the document menu item is changed.</summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The event data.</param>
        private static void OnDocumentMenuItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null new value, for example when the property is cleared, does nothing.
            MenuItem target = e.NewValue as MenuItem;

            // this is a hack to prevent the mnemonics used by the TextBlock in the Header Template Selector
            // to control the mnemonics of the menu item when appended on the context menu of a document window.
            if (target != null)
            {
                // The template must be applied first, or the visual tree has no ContentPresenter
                // children to change.
                target.ApplyTemplate();
                foreach (ContentPresenter presenter in target.GetVisualChildrenRecursive<ContentPresenter>())
                {
                    // With access keys turned off, underscores in the header are shown as plain
                    // text and no mnemonic is created for the menu item.
                    presenter.RecognizesAccessKey = false;
                }
            }
        }

        /// <summary>Gets the document menu item attached to the specified document view.</summary>
        /// <param name="target">The target dependency.</param>
        /// <returns>The document menu item.</returns>
        public static MenuItem GetDocumentMenuItem(DependencyObject target)
        {
            Requires.NotNull(target, nameof(target));
            return (MenuItem)target.GetValue(DocumentMenuItemProperty);
        }

        /// <summary>Sets the document menu item attached to the specified document view.</summary>
        /// <param name="target">The target dependency.</param>
        /// <param name="value">The document menu item.</param>
        public static void SetDocumentMenuItem(DependencyObject target, MenuItem value)
        {
            Requires.NotNull(target, nameof(target));
            target.SetValue(DocumentMenuItemProperty, value);
        }
    }
}
