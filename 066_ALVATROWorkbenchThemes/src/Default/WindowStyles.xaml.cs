/*
 * Code-behind for the default window template. A close button and a drag area act on the Window
 * they are templated into. A static field resolves the ToolWindowHostWindow type from the assembly
 * that defines InfragisticsFeatureAttribute.
 */
namespace ALVATRO.Workbench.Themes.Default
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class WindowStyles : ResourceDictionary
    {
        #region Construction

        public WindowStyles()
        {
            this.InitializeComponent();
        }

        #endregion

        #region WindowEvents

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;

            if (button != null)
            {
                // The button sits inside the window's control template, so its TemplatedParent is
                // the window to close; a button used outside a window template does nothing.
                var window = button.TemplatedParent as Window;

                if (window != null)
                {
                    window.Close();
                }
            }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, hence this check.
            if (e.ChangedButton == MouseButton.Left)
            {
                FrameworkElement element = sender as FrameworkElement;

                if (element != null)
                {
                    var window = element.TemplatedParent as Window;

                    if (window != null)
                    {
                        window.DragMove();
                    }
                }
            }
        }

        #endregion

        #region Toolwindow Static Types

        /// <summary>
        /// The assembly-qualified name is built from the full name of a loaded type's assembly, so
        /// the lookup matches whichever version of that assembly is referenced; Type.GetType
        /// returns null if the type is not found.
        /// </summary>
        public static readonly Type ToolWindowHostWindow = Type.GetType(
           String.Format(
              "Infragistics.Windows.Controls.ToolWindowHostWindow, {0}",
               typeof(Infragistics.InfragisticsFeatureAttribute).Assembly.FullName));

        #endregion
    }
}
