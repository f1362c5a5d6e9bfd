/*
 * Shows DialogContent in a modal window while IsOpened is true and reports how that window closed
 * through DialogResult. Setting IsOpened to true runs ToggleDialog, which builds a window owned by
 * the presenter's window, moves the content into it and blocks in ShowDialog until it closes. It
 * then stores the result and puts IsOpened back to false. Setting IsOpened to false while the
 * window is shown closes it, and the blocked open path then finishes the same way. _dialog is the
 * only state shared between the two paths.
 */
namespace MELSALIO.Common.CustomControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// A child element written inside the presenter in XAML becomes its DialogContent.
    /// </summary>
    [ContentProperty("DialogContent")]
    public class DialogPresenter : Control
    {
        /// <summary>
        /// The element moved into the dialog window on each open; the presenter itself does not
        /// display it.
        /// </summary>
        public static readonly DependencyProperty DialogContentProperty =
            DependencyProperty.Register("DialogContent",
                                        typeof (UIElement),
                                        typeof (DialogPresenter),
                                        new FrameworkPropertyMetadata(null, OnDialogContentPropertyChanged));

        /// <summary>
        /// The trigger: true opens the window, false closes it. The open path resets it to false
        /// when the window closes.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty =
            DependencyProperty.Register("IsOpened",
                                        typeof (bool),
                                        typeof (DialogPresenter),
                                        new FrameworkPropertyMetadata(false, OnIsOpenedPropertyChanged));

        /// <summary>
        /// Written only through SetValue: the window's result after it closes, or null after a
        /// failed open.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.Register("DialogResult",
                                        typeof (bool?),
                                        typeof (DialogPresenter),
                                        new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title",
                                        typeof (string),
                                        typeof (DialogPresenter),
                                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Holds the shown window only while ShowDialog is running, and is null otherwise.
        /// </summary>
        private Window _dialog;

        public string Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public UIElement DialogContent
        {
            get { return (UIElement) GetValue(DialogContentProperty); }
            set { SetValue(DialogContentProperty, value); }
        }

        public bool IsOpened
        {
            get { return (bool) GetValue(IsOpenedProperty); }
            set { SetValue(IsOpenedProperty, value); }
        }

        public bool? DialogResult
        {
            get { return (bool?) GetValue(DialogResultProperty); }
            set { }
        }

        private static void OnDialogContentPropertyChanged(DependencyObject dependencyObject,
                                                           DependencyPropertyChangedEventArgs argument)
        {
            var sender = (DialogPresenter) dependencyObject;
        }

        private static void OnIsOpenedPropertyChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs argument)
        {
            // Exceptions from opening or closing the window are swallowed; a failed open drops the
            // window and resets DialogResult and IsOpened, so the next open can try again.
            try
            {
                var sender = (DialogPresenter) dependencyObject;
                // For true this call does not return until the window has closed.
                sender.ToggleDialog((bool) argument.NewValue);
            }
            catch (Exception)
            {
                // Only a failed open resets the state; a failure while closing is ignored and
                // leaves everything as it was.
                if ((bool) argument.NewValue)
                {
                    var sender = (DialogPresenter) dependencyObject;
                    sender._dialog = null;
                    sender.SetValue(DialogResultProperty, null);
                    sender.SetValue(IsOpenedProperty, false);
                }
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        private void ToggleDialog(bool shouldOpen)
        {
            if (shouldOpen)
            {
                // A second open request while a window is still shown is ignored.
                if (_dialog != null)
                    return;

                _dialog = new Window();
                _dialog.Owner = Window.GetWindow(this);
                _dialog.ResizeMode = ResizeMode.NoResize;
                _dialog.SizeToContent = SizeToContent.WidthAndHeight;
                _dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _dialog.Content = DialogContent;
                // The closed window lets go of the content, so the next open can host it again.
                _dialog.Closed += (s, e) => ((Window) s).Content = null;
                // A null DialogContent throws here, and the catch in OnIsOpenedPropertyChanged
                // resets the state.
                DialogContent.UpdateLayout();
                _dialog.WindowStyle = WindowStyle.SingleBorderWindow;
                _dialog.Title = Title;
                // Blocks in a nested message loop, so bindings can still set IsOpened to false
                // meanwhile. Closing without setting a result gives false.
                bool? result = _dialog.ShowDialog();
                _dialog = null;
                SetValue(DialogResultProperty, result);
                // This re-enters OnIsOpenedPropertyChanged with false; _dialog is already null, so
                // the close branch returns at once.
                SetValue(IsOpenedProperty, false);
            }
            else
            {
                // Closing when no window is shown does nothing.
                if (_dialog == null)
                    return;
                // Closing ends the ShowDialog call above, which then records the result and resets
                // IsOpened.
                _dialog.Close();
                _dialog = null;
            }
        }
    }
}
