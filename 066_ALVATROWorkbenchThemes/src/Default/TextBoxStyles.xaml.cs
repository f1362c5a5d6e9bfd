/*
 * Lets Escape close a text box's open context menu: a preview key handler checks the sender's
 * ContextMenu and sets IsOpen to false if it is showing.
 */
namespace ALVATRO.Workbench.Themes.Default
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class TextBoxStyles : ResourceDictionary
    {
        #region Construction

        public TextBoxStyles()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                FrameworkElement element = sender as FrameworkElement;
                if (element != null)
                {
                    ContextMenu menu = element.ContextMenu;
                    if (menu != null && menu.IsOpen)
                    {
                        // The event is not marked handled, so Escape keeps routing to the element
                        // after the menu closes.
                        menu.IsOpen = false;
                    }
                }
            }
        }

        #endregion
    }
}
