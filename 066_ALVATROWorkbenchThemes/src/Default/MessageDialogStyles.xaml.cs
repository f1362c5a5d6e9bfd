/*
 * Lets a message dialog be moved by dragging: a left-button press on a template element whose
 * templated parent is a Window starts that window's drag move.
 */
namespace ALVATRO.Workbench.Themes.Default
{
    using System.Windows;
    using System.Windows.Input;

    public partial class MessageDialogStyles : ResourceDictionary
    {
        #region Construction

        public MessageDialogStyles()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Implementations

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, so presses of other buttons are
            // ignored here.
            if (e.ChangedButton == MouseButton.Left)
            {
                FrameworkElement element = sender as FrameworkElement;

                if (element != null)
                {
                    Window window = element.TemplatedParent as Window;

                    if (window != null)
                    {
                        window.DragMove();
                    }
                }
            }
        }

        #endregion
    }
}
