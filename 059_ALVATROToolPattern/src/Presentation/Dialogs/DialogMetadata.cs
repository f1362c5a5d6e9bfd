/*
 * Holds a dialog's display settings as properties that raise change notifications through
 * ChangeProperty, and registers two attached properties that act directly on a window. Setting
 * Resizable on a window switches its ResizeMode between CanResize and NoResize. Setting Draggable
 * hooks or unhooks a left-button handler that calls DragMove. Both callbacks ignore any element
 * that is not a Window, so attaching them elsewhere only stores the value. This class does not
 * link the instance properties Resizable and Draggable to the attached properties of the same
 * names.
 */
namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using ALVATRO.ToolPattern.ComponentModel;

    /// <summary>
    /// How a dialog is shown: title, icon, placement, size and whether it can be resized or
    /// dragged. Its Resizable and Draggable attached properties apply those two settings to a
    /// window.
    /// </summary>
    public class DialogMetadata : PropertyChangedBase, IDialogMetadata
    {
        /// <summary>
        /// Attached to a window: false gives it a fixed size.
        /// </summary>
        public static readonly DependencyProperty ResizableProperty =
            DependencyProperty.RegisterAttached("Resizable", typeof(bool), typeof(DialogMetadata), new PropertyMetadata(true, OnResizableChanged));

        /// <summary>
        /// Attached to a window: true lets the user move it by dragging anywhere in it.
        /// </summary>
        public static readonly DependencyProperty DraggableProperty =
            DependencyProperty.RegisterAttached("Draggable", typeof(bool), typeof(DialogMetadata), new PropertyMetadata(false, OnDraggableChanged));

        private string title;
        private ImageSource icon;
        private WindowStartupLocation startupLocation;
        /// <summary>
        /// Width and Height are nullable so a size can be left unset; Top and Left always hold a
        /// value.
        /// </summary>
        private double? width;
        private double? height;
        private double top;
        private double left;
        /// <summary>
        /// Starts true, matching the default of ResizableProperty, so a new instance and a window
        /// with nothing attached agree.
        /// </summary>
        private bool resizable = true;
        private bool draggable;
        private bool isOwned;

        public string Title
        {
            get { return title; }
            set { ChangeProperty(ref title, value); }
        }

        public ImageSource Icon
        {
            get { return icon; }
            set { ChangeProperty(ref icon, value); }
        }

        public WindowStartupLocation StartupLocation
        {
            get { return startupLocation; }
            set { ChangeProperty(ref startupLocation, value); }
        }

        public double? Width
        {
            get { return width; }
            set { ChangeProperty(ref width, value); }
        }

        public double? Height
        {
            get { return height; }
            set { ChangeProperty(ref height, value); }
        }

        public double Top
        {
            get { return top; }
            set { ChangeProperty(ref top, value); }
        }

        public double Left
        {
            get { return left; }
            set { ChangeProperty(ref left, value); }
        }

        public bool Resizable
        {
            get { return resizable; }
            set { ChangeProperty(ref resizable, value); }
        }

        public bool Draggable
        {
            get { return draggable; }
            set { ChangeProperty(ref draggable, value); }
        }

        public bool IsOwned
        {
            get { return isOwned; }
            set { ChangeProperty(ref isOwned, value); }
        }

        public static bool GetResizable(DependencyObject element)
        {
            return (bool)element.GetValue(ResizableProperty);
        }

        public static void SetResizable(DependencyObject element, bool value)
        {
            element.SetValue(ResizableProperty, value);
        }

        public static bool GetDraggable(DependencyObject element)
        {
            return (bool)element.GetValue(DraggableProperty);
        }

        public static void SetDraggable(DependencyObject element, bool value)
        {
            element.SetValue(DraggableProperty, value);
        }

        private static void OnResizableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                // The callback runs only when the value changes, and the default is true, so a
                // window keeps its own ResizeMode until false is attached. For example, attaching
                // false gives NoResize, and attaching true again gives CanResize, even if the
                // window was CanMinimize before.
                window.ResizeMode = (bool)e.NewValue ? ResizeMode.CanResize : ResizeMode.NoResize;
            }
        }

        private static void OnDraggableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                // Removing the handler first keeps it subscribed at most once when true is set
                // repeatedly. Removing a handler that is not subscribed does nothing.
                window.MouseLeftButtonDown -= OnWindowMouseLeftButtonDown;
                if ((bool)e.NewValue)
                {
                    window.MouseLeftButtonDown += OnWindowMouseLeftButtonDown;
                }
            }
        }

        /// <summary>
        /// The handler is static, so one delegate serves every draggable window, and sender tells
        /// which window to move. DragMove needs the left button held, which is the case inside this
        /// event.
        /// </summary>
        private static void OnWindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((Window)sender).DragMove();
        }
    }
}
