/*
 * Displays the message box contents through dependency properties and records which button ended
 * it. Two routed commands, handled by the window itself, close it: DialogClose leaves Result
 * unchanged, while DialogAction first stores its command parameter as Result. The window opens
 * centered on screen and switches its native render target to software rendering once its handle
 * exists.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.Themes;

namespace ALVATRO.Framework.Presentation.Dialogs
{
    public class MessageDialogWindow : Window
    {
        /// <summary>
        /// Static routed commands shared by every instance; CloseCommand and ActionCommand expose
        /// them to bindings on the instance.
        /// </summary>
        public static readonly RoutedCommand DialogClose = new RoutedCommand("DialogClose", typeof(MessageDialogWindow));
        public static readonly RoutedCommand DialogAction = new RoutedCommand("DialogAction", typeof(MessageDialogWindow));

        /// <summary>
        /// Registered with no metadata, so each property defaults to the default value of its type,
        /// such as null for strings.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = DependencyProperty.Register("Buttons", typeof(MessageDialogButton), typeof(MessageDialogWindow), null);
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(MessageDialogImage), typeof(MessageDialogWindow), null);
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(String), typeof(MessageDialogWindow), null);
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(String), typeof(MessageDialogWindow), null);
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(MessageDialogResult), typeof(MessageDialogWindow), null);
        public static readonly DependencyProperty DefaultButtonProperty = DependencyProperty.Register("DefaultButton", typeof(MessageDialogDefaultButton), typeof(MessageDialogWindow), null);

        public RoutedCommand CloseCommand
        {
            get { return DialogClose; }
        }

        public RoutedCommand ActionCommand
        {
            get { return DialogAction; }
        }

        public MessageDialogButton Buttons
        {
            get { return (MessageDialogButton)GetValue(ButtonsProperty); }
            set { SetValue(ButtonsProperty, value); }
        }

        public MessageDialogImage Image
        {
            get { return (MessageDialogImage)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public String Caption
        {
            get { return (String)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public String Message
        {
            get { return (String)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public MessageDialogResult Result
        {
            get { return (MessageDialogResult)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        public MessageDialogDefaultButton DefaultButton
        {
            get { return (MessageDialogDefaultButton)GetValue(DefaultButtonProperty); }
            set { SetValue(DefaultButtonProperty, value); }
        }

        public MessageDialogWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The window's own command bindings handle both commands when elements inside the
            // window raise them.
            CommandBindings.Add(new CommandBinding(DialogClose, OnDialogCloseExecuted));
            CommandBindings.Add(new CommandBinding(DialogAction, OnDialogActionExecuted));

            Skin.SetName(this, "http://zallanex-electric.com/2011/skins/Window/MessageDialog");

            SourceInitialized += OnSourceInitialized;
        }

        /// <summary>
        /// Runs after the window handle is created, the first point at which its HwndSource exists;
        /// a window not hosted in an HwndSource is left unchanged.
        /// </summary>
        private static void OnSourceInitialized(Object sender, EventArgs e)
        {
            HwndSource source = PresentationSource.FromVisual(sender as Visual) as HwndSource;
            if (source != null)
            {
                source.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        private void OnDialogCloseExecuted(Object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void OnDialogActionExecuted(Object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be a MessageDialogResult: a parameter of another type
            // fails the cast, and a null parameter fails the unboxing.
            Result = (MessageDialogResult)e.Parameter;

            Close();
        }
    }
}
