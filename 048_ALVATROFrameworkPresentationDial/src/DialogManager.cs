/*
 * Pairs a dialog view model with a WPF window, shows it, and keeps the two closing together. Show
 * finds or builds the window and records the pairing in two static weak tables. It binds the
 * window's size, position, title and resize mode to the view's dialog metadata. It then either
 * shows the window at once or hands it to a queue that waits for the shell's root window before
 * setting an owner. Closing from either side runs through event handlers that detach the pair
 * before closing the other half, so each side is closed once, and a refused close restores the
 * pairing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Themes;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.Framework.Presentation.Dialogs
{
    public class DialogManager : IDialogManager, IController
    {
        /// <summary>
        /// Private attached properties that carry the overlay and modal choice on a window while it
        /// waits in the queue; Modal defaults to true.
        /// </summary>
        private static readonly DependencyProperty OverlayProperty = DependencyProperty.RegisterAttached("Overlay", typeof(bool), typeof(DialogManager), new PropertyMetadata(false));
        private static readonly DependencyProperty ModalProperty = DependencyProperty.RegisterAttached("Modal", typeof(bool), typeof(DialogManager), new PropertyMetadata(true));
        /// <summary>
        /// The pairing in both directions, shared by every instance. An entry lasts no longer than
        /// its key object, and Add throws if the key is already present, so a dialog or window must
        /// be detached before it is paired again.
        /// </summary>
        private static readonly ConditionalWeakTable<IDialogViewModel, Window> modelTable = new ConditionalWeakTable<IDialogViewModel, Window>();
        private static readonly ConditionalWeakTable<Window, IDialogViewModel> windowTable = new ConditionalWeakTable<Window, IDialogViewModel>();
        private readonly IShell shell;
        private readonly DialogQueue queue;

        /// <summary>
        /// IController member with no work item here; it always returns null.
        /// </summary>
        public WorkItem WorkItem
        {
            get { return null; }
        }

        public DialogManager(IShell shell)
        {
            Requires.NotNull(shell, "shell");

            this.shell = shell;
            // The queue reads the shell's root at construction and, if there is none yet, waits
            // for the shell's Started event.
            queue = new DialogQueue(shell);
        }

        /// <summary>
        /// Overlay only takes effect for a modal show: overlay true with modal false passes false
        /// on. A modal show of a window without owned metadata blocks in ShowDialog until the
        /// window closes.
        /// </summary>
        public void Show(IDialogViewModel dialog, Boolean overlay = false, Boolean modal = true)
        {
            Requires.NotNull(dialog, "dialog");

            var window = ProvideWindow(dialog);

            // Both directions are recorded before showing, because a modal show blocks and the
            // close handlers need the pairing to find the other half.
            Attach(window, dialog);
            Attach(dialog, window);

            Show(window, Dialog.GetMetadata((DependencyObject)((ViewModel)dialog).View), overlay && modal, modal);
        }

        private static Window ProvideWindow(IDialogViewModel dialog)
        {
            // A view that is already a Window is used as is; any other view is wrapped in a new
            // window whose content is the view model.
            var window = ((ViewModel)dialog).View as Window;
            if (window == null)
            {
                window = new Window();
                window.Content = dialog;
            }

            // Every window, wrapped or not, is given the dialog skin name.
            Skin.SetName(window, "http://zallanex-electric.com/2011/skins/Window/Dialog");

            return window;
        }

        /// <summary>
        /// Records window to dialog, binds the window to the metadata and subscribes both window
        /// close events; Detach(Window) removes the table entry and the handlers again.
        /// </summary>
        private static void Attach(Window window, IDialogViewModel dialog)
        {
            SetDialog(window, dialog);
            SetBindings(window, dialog);

            window.Closing += OnWindowClosing;
            window.Closed += OnWindowClosed;
        }

        private static void Attach(IDialogViewModel dialog, Window window)
        {
            SetWindow(dialog, window);

            dialog.Closed += OnDialogClosed;
        }

        private static void Detach(Window window)
        {
            ClearDialog(window);

            window.Closing -= OnWindowClosing;
            window.Closed -= OnWindowClosed;
        }

        private static void Detach(IDialogViewModel dialog)
        {
            ClearWindow(dialog);

            dialog.Closed -= OnDialogClosed;
        }

        /// <summary>
        /// Does nothing when the view carries no metadata, so the window keeps its own values.
        /// Width and height are two-way through converters whose fallback is the window's size
        /// before binding, which for a new Window is NaN (automatic).
        /// </summary>
        private static void SetBindings(Window window, IDialogViewModel dialog)
        {
            IDialogMetadata metadata = Dialog.GetMetadata((DependencyObject)((ViewModel)dialog).View);
            if (metadata != null)
            {
                // Startup location is copied once rather than bound, since a window uses it only
                // when it first opens.
                window.WindowStartupLocation = metadata.StartupLocation;
                window.SetBinding(Window.TitleProperty, new Binding("Title") { Source = metadata, Mode = BindingMode.OneWay });
                window.SetBinding(Window.IconProperty, new Binding("Icon") { Source = metadata, Mode = BindingMode.OneWay });
                var widthBinding = new Binding("Width") { Source = metadata, Mode = BindingMode.TwoWay, Converter = new NullableDoubleConverter(window, window.Width) };
                window.SetBinding(Window.WidthProperty, widthBinding);
                var heightBinding = new Binding("Height") { Source = metadata, Mode = BindingMode.TwoWay, Converter = new NullableDoubleConverter(window, window.Height) };
                window.SetBinding(Window.HeightProperty, heightBinding);
                window.SetBinding(Window.TopProperty, new Binding("Top") { Source = metadata, Mode = BindingMode.TwoWay });
                window.SetBinding(Window.LeftProperty, new Binding("Left") { Source = metadata, Mode = BindingMode.TwoWay });
                window.SetBinding(Window.ResizeModeProperty, new Binding("Resizable") { Source = metadata, Mode = BindingMode.OneWay, Converter = BooleanToResizeModeConverter.Instance });
                window.SetBinding(DialogMetadata.DraggableProperty, new Binding("Draggable") { Source = metadata, Mode = BindingMode.OneWay });

                // The same width and height bindings feed the size-to-content choice after their
                // own converters run: metadata Width 400 and Height null arrive as 400 and the
                // fallback NaN, so only the width is fixed and the window sizes to its content
                // height.
                window.SetBinding(
                    Window.SizeToContentProperty,
                    new MultiBinding
                    {
                        Bindings =
                        {
                            widthBinding,
                            heightBinding,
                        },
                        Mode = BindingMode.OneWay,
                        Converter = new SizeToContentConverter(window)
                    });
            }
        }

        /// <summary>
        /// Runs when the window is asked to close and no earlier handler has cancelled. The dialog
        /// is detached first, so its Closed event, if Close raises it, does not reach
        /// OnDialogClosed and close the window again. A refused Close cancels the window close and
        /// restores the dialog-to-window entry; the window-to-dialog entry was never removed.
        /// </summary>
        private static void OnWindowClosing(object sender, CancelEventArgs e)
        {
            var view = (Window)sender;
            if (!e.Cancel)
            {
                IDialogViewModel dialog = GetDialog(view);
                if (dialog != null)
                {
                    Detach(dialog);

                    e.Cancel = !dialog.Close();
                    if (e.Cancel)
                    {
                        Attach(dialog, view);
                    }
                }
            }
        }

        /// <summary>
        /// Final cleanup once the window has closed. The dialog side may already be detached by
        /// OnWindowClosing, and removing a missing table entry or an unsubscribed handler has no
        /// effect.
        /// </summary>
        private static void OnWindowClosed(object sender, EventArgs e)
        {
            var window = (Window)sender;
            var dialog = GetDialog(window);
            if (dialog != null)
            {
                Detach(dialog);
            }

            Detach(window);
        }

        /// <summary>
        /// Runs when the view model closes itself. The window is detached before Close, so
        /// OnWindowClosing is no longer subscribed and does not call dialog.Close a second time.
        /// </summary>
        private static void OnDialogClosed(object sender, EventArgs e)
        {
            var dialog = (IDialogViewModel)sender;
            var window = GetWindow(dialog);
            if (window != null)
            {
                Detach(window);
                window.Close();
            }

            Detach(dialog);
        }

        /// <summary>
        /// Windows with no metadata, or whose metadata is not owned, are shown directly with no
        /// owner set. Owned windows carry the overlay and modal flags as attached values and go
        /// through the queue, which sets the owner.
        /// </summary>
        private void Show(Window dialog, IDialogMetadata metadata, Boolean overlay, Boolean modal)
        {
            if (metadata == null || !metadata.IsOwned)
            {
                if (modal)
                {
                    // While ShowDialog blocks, the scope keeps the shell root disabled when
                    // overlay is set, and re-enables it on dispose even if ShowDialog throws.
                    using (DisableScope.Create(shell.Root, overlay))
                    {
                        dialog.ShowDialog();
                    }
                }
                else
                {
                    dialog.Show();
                }
            }
            else
            {
                dialog.SetValue(OverlayProperty, overlay);
                dialog.SetValue(ModalProperty, modal);

                queue.Enqueue(dialog);
            }
        }

        /// <summary>
        /// Returns false and leaves everything attached when the view model refuses to close. On
        /// success the window is detached before it is closed, so OnWindowClosing does not ask the
        /// view model again. If Close already raised Closed and OnDialogClosed ran, GetWindow
        /// returns null and the detach steps have no effect.
        /// </summary>
        public Boolean Close(IDialogViewModel dialog)
        {
            Requires.NotNull(dialog, "dialog");

            if (dialog.Close())
            {
                var window = GetWindow(dialog);
                if (window != null)
                {
                    Detach(window);
                    window.Close();
                }

                Detach(dialog);

                return true;
            }

            return false;
        }

        private static IDialogViewModel GetDialog(Window window)
        {
            IDialogViewModel dialog = null;
            // TryGetValue leaves the out value null when the window is not paired.
            windowTable.TryGetValue(window, out dialog);

            return dialog;
        }

        private static void SetDialog(Window window, IDialogViewModel dialog)
        {
            windowTable.Add(window, dialog);
        }

        private static void ClearDialog(Window window)
        {
            windowTable.Remove(window);
        }

        private static Window GetWindow(IDialogViewModel dialog)
        {
            Window window = null;
            modelTable.TryGetValue(dialog, out window);

            return window;
        }

        private static void SetWindow(IDialogViewModel dialog, Window window)
        {
            modelTable.Add(dialog, window);
        }

        private static void ClearWindow(IDialogViewModel dialog)
        {
            modelTable.Remove(dialog);
        }

        /// <summary>
        /// The IController entry point is not supported; calling it always throws.
        /// </summary>
        public void Execute()
        {
            throw ExceptionBuilder.NotSupported();
        }

        /// <summary>
        /// Holds owned dialog windows until the shell has a root window to own them; once a root is
        /// known, Enqueue shows each window at once and stores nothing.
        /// </summary>
        private class DialogQueue : Queue
        {
            private readonly IShell shell;

            /// <summary>
            /// The shell's root window, or null while the shell has not started.
            /// </summary>
            private Window owner;

            internal DialogQueue(IShell shell)
            {
                Requires.NotNull(shell, "shell");

                this.shell = shell;

                Initialize();
            }

            private void Initialize()
            {
                // The Shell is technically not created yet, but there still could
                // exist a valid current application.
                owner = shell.Root;

                if (owner == null)
                {
                    // Windows enqueued before Started fires are held in the base queue.
                    shell.Started += OnShellStarted;
                }
            }

            private void OnShellStarted(object sender, EventArgs e)
            {
                owner = shell.Root;

                // If Root is null, then we have a lot more issues than this.
                if (owner != null)
                {
                    // The handler is unsubscribed only once a root exists, so a Started event with
                    // no root leaves the queue waiting for a later one.
                    shell.Started -= OnShellStarted;

                    // Drains in arrival order. Each modal dialog blocks in ShowDialog, so the next
                    // queued dialog appears only after it closes.
                    while (Count > 0)
                    {
                        var dialog = (Window)Dequeue();

                        // The owner is the currently active application window, falling back to
                        // the root.
                        dialog.Owner = Active(owner);

                        if ((Boolean)dialog.GetValue(ModalProperty))
                        {
                            using (DisableScope.Create(owner, (Boolean)dialog.GetValue(OverlayProperty)))
                            {
                                dialog.ShowDialog();
                            }
                        }
                        else
                        {
                            dialog.Show();
                        }
                    }
                }
            }

            public override void Enqueue(Object obj)
            {
                if (owner != null) // Shell already started
                {
                    // The window is shown the same way OnShellStarted drains the queue, without
                    // being stored.
                    var dialog = (Window)obj;

                    dialog.Owner = Active(owner);

                    if ((Boolean)dialog.GetValue(ModalProperty))
                    {
                        using (DisableScope.Create(owner, (Boolean)dialog.GetValue(OverlayProperty)))
                        {
                            dialog.ShowDialog();
                        }
                    }
                    else
                    {
                        dialog.Show();
                    }
                }
                else
                {
                    base.Enqueue(obj);
                }
            }

            /// <summary>
            /// Scans Application.Windows in order and returns the first window with IsActive set,
            /// or the fallback when there is no current application or no window is active.
            /// </summary>
            private static Window Active(Window fallback)
            {
                // The fallback argument is for .NET 4.0 and earlier.
                Application application = Application.Current;
                if (application != null)
                {
                    for (Int32 i = 0; i < application.Windows.Count; i++)
                    {
                        if (application.Windows[i].IsActive)
                        {
                            return application.Windows[i];
                        }
                    }
                }

                return fallback;
            }
        }

        /// <summary>
        /// One-way converter: true gives CanResize, and false, null or any non-Boolean gives
        /// NoResize.
        /// </summary>
        private class BooleanToResizeModeConverter : IValueConverter
        {
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Design")]
            internal static readonly BooleanToResizeModeConverter Instance = new BooleanToResizeModeConverter();

            private BooleanToResizeModeConverter()
            {
            }

            public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
            {
                return value is Boolean && (Boolean)value ?
                    ResizeMode.CanResize :
                    ResizeMode.NoResize;
            }

            public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
            {
                // Not reached through the ResizeMode binding, which is one-way.
                throw ExceptionBuilder.NotSupported();
            }
        }

        /// <summary>
        /// Maps the metadata's nullable size onto the window and back; fallback is the window's own
        /// size, captured when the binding was made.
        /// </summary>
        private class NullableDoubleConverter : IValueConverter
        {
            private readonly Window window;
            private Double fallback;

            internal NullableDoubleConverter(Window window, Double fallback)
            {
                this.window = window;
                this.fallback = fallback;
            }

            public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
            {
                // A boxed Double? with a value arrives as a boxed Double, which this test accepts.
                // Null fails the test and yields the fallback, for example NaN for a new Window.
                if (value is Double?)
                {
                    Double? nullable = (Double?)value;
                    if (nullable.HasValue)
                    {
                        return nullable.Value;
                    }
                }

                return fallback;
            }

            /// <summary>
            /// Before the window is visible, or for a NaN size, UnsetValue leaves the metadata
            /// value unchanged.
            /// </summary>
            public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
            {
                // Only return a value if the dimension has actually changed
                if (value is Double && window.IsVisible)
                {
                    Double sized = (Double)value;
                    if (!Double.IsNaN(sized))
                    {
                        return sized;
                    }
                }

                // Without this, when the dialog is swapped (e.g., Restore To Defaults), then the
                // view will associated with the model will suddenly get the width and height and
                // left and top properties of the previous dialog; this of course would be bad and
                // result in the dialog appearing off screen or too small, depending on its prior
                // size and location.

                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// Chooses SizeToContent from whether the bound width and height are fixed numbers.
        /// </summary>
        private class SizeToContentConverter : IMultiValueConverter
        {
            private readonly Window window;

            internal SizeToContentConverter(Window window)
            {
                this.window = window;
            }

            public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
            {
                if (window.IsVisible)
                {
                    // Once the Window is visible, the actual SizeToContent value must be used.
                    // Otherwise, the view model could bind to either the width and/or height value,
                    // and this could naively change the SizeToContent value setting as if the
                    // user had set the value.
                    return window.SizeToContent;
                }

                // Both fixed gives Manual. Width only gives Height, so the height follows the
                // content, and height only gives Width. Neither, or any count other than two,
                // gives WidthAndHeight.
                if (values.Length == 2)
                {
                    if (IsFixedDimension(values[0]) && IsFixedDimension(values[1]))
                    {
                        return SizeToContent.Manual;
                    }

                    if (IsFixedDimension(values[0]))
                    {
                        return SizeToContent.Height;
                    }

                    if (IsFixedDimension(values[1]))
                    {
                        return SizeToContent.Width;
                    }
                }

                return SizeToContent.WidthAndHeight;
            }

            /// <summary>
            /// A fixed dimension is a Double that is not NaN; null or NaN counts as automatic.
            /// </summary>
            private static Boolean IsFixedDimension(Object value)
            {
                return value is Double && !Double.IsNaN((Double)value);
            }

            /// <summary>
            /// Not reached through the one-way multi-binding; it always throws.
            /// </summary>
            public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
            {
                throw ExceptionBuilder.NotSupported();
            }
        }
    }
}
