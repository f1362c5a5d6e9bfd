/*
 * Shows dialog view models in windows and keeps each window and its view model linked so that
 * closing either one closes the other. Show picks or creates a window, records the link in both
 * directions in two weak tables, binds window properties to the dialog metadata and then shows the
 * window. Owned dialogs go through a queue that holds them until the shell has a root window to be
 * their owner. The closing handlers unhook one side before closing the other, so neither close
 * runs twice, and they restore the link when the view model refuses to close.
 */
namespace JaldaVex.Business
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;
    using JaldaVex.Business.Interfaces;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.Presentation.Dialogs;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using ALVATRO.ToolPattern.WorkItems;

    public class JaldaVexDialogManager : IJaldaVexDialogManager, IController
    {
        #region Object Stores

        /// <summary>
        /// ConditionalWeakTable keeps an entry only while its key object is alive, so a window or
        /// view model that is dropped without closing leaves nothing behind; both tables are static
        /// and shared by every manager instance.
        /// </summary>
        private static ConditionalWeakTable<IDialogViewModel, Window> viewmodelTable = new ConditionalWeakTable<IDialogViewModel, Window>();
        private static ConditionalWeakTable<Window, IDialogViewModel> windowTable = new ConditionalWeakTable<Window, IDialogViewModel>();

        #endregion
        #region Object Store Accessors

        private static IDialogViewModel GetDialog(Window window)
        {
            IDialogViewModel dialog = null;

            windowTable.TryGetValue(window, out dialog);
            return dialog;
        }

        /// <summary>
        /// ConditionalWeakTable.Add throws when the key already has an entry, so a window must be
        /// detached before it is attached again.
        /// </summary>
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

            viewmodelTable.TryGetValue(dialog, out window);
            return window;
        }

        /// <summary>
        /// Same rule for view models: showing one that is still linked to a window fails here.
        /// </summary>
        private static void SetWindow(IDialogViewModel dialog, Window window)
        {
            viewmodelTable.Add(dialog, window);
        }

        private static void ClearWindow(IDialogViewModel dialog)
        {
            viewmodelTable.Remove(dialog);
        }
        #endregion

        #region IController Members

        /// <summary>
        /// Present only to satisfy IController: there is no work item, and Execute throws whatever
        /// ExceptionBuilder.NotSupported returns.
        /// </summary>
        public WorkItem WorkItem
        {
            get { return null; }
        }

        public void Execute()
        {
            throw ExceptionBuilder.NotSupported();
        }
        #endregion
        #region Queued Dialog Manager

        /// <summary>
        /// Holds owned windows until the shell has a root window to own them; entries are
        /// Tuple&lt;Window, bool&gt; pairs of window and modal flag, drained in arrival order.
        /// </summary>
        private class DialogQueue : Queue
        {
            private readonly IShell shell;
            private Window owner;

            internal DialogQueue(IShell shell)
            {
                Requires.NotNull(shell, "shell");

                this.shell = shell;
                this.Initialize();
            }

            /// <summary>
            /// If the root already exists, nothing is ever queued; otherwise the Started handler
            /// waits for it.
            /// </summary>
            private void Initialize()
            {
                this.owner = this.shell.Root;

                if (this.owner == null)
                {
                    this.shell.Started += this.OnShellStarted;
                }
            }

            private void OnShellStarted(object sender, EventArgs e)
            {
                this.owner = this.shell.Root;

                // If Started fires while Root is still null, the handler stays subscribed and the
                // queued windows wait for the next Started.
                if (this.owner != null)
                {
                    this.shell.Started -= this.OnShellStarted;

                    while (this.Count > 0)
                    {
                        Tuple<Window, bool> entry = (Tuple<Window, bool>)this.Dequeue();
                        Window window = entry.Item1;

                        window.Owner = this.owner;
                        // Each held window is shown as it was requested; a modal one makes the
                        // loop wait for it to close before showing the next.
                        if (entry.Item2)
                        {
                            window.ShowDialog();
                        }
                        else
                        {
                            window.Show();
                        }
                    }
                }
            }

            /// <summary>
            /// Overload that takes the modal flag: when an owner is known the window is shown at
            /// once, otherwise it is stored with its flag for OnShellStarted.
            /// </summary>
            public void Enqueue(Object obj, bool modal)
            {
                if (this.owner != null)
                {
                    Window window = (Window)obj;

                    window.Owner = this.owner;

                    if (modal)
                    {
                        window.ShowDialog();
                    }
                    else
                    {
                        window.Show();
                    }
                }
                else
                {
                    base.Enqueue(Tuple.Create((Window)obj, modal));
                }
            }
        }
        #endregion

        private readonly DialogQueue queue;

        public JaldaVexDialogManager(IShell shell)
        {
            Requires.NotNull(shell, "shell");
            queue = new DialogQueue(shell);
        }

        public void Show(IDialogViewModel dialog, bool modal)
        {
            Requires.NotNull(dialog, "dialog");
            
            // The view model is cast to ViewModel here and below, so one that is not a ViewModel
            // throws InvalidCastException.
            Window window = ProvideWindow(dialog);

            // Both links are recorded before the window is shown, because ShowDialog blocks and
            // the close handlers need the links already in place.
            Attach(window, dialog);
            Attach(dialog, window);
            Show(window, Dialog.GetMetadata((DependencyObject)((ViewModel)dialog).View), modal);
        }

        private static Window ProvideWindow(IDialogViewModel dialog)
        {
            // A view that is already a Window is used as it is; any other view is wrapped by
            // making the view model the Content of a new DialogWindow.
            if (!(((ViewModel)dialog).View is Window))
            {
                return new DialogWindow { Content = dialog };
            }
            else
            {
                return (Window)((ViewModel)dialog).View;
            }
        }

        #region Binding and Event Handling

        private static void Attach(Window window, IDialogViewModel dialog)
        {
            SetDialog(window, dialog);
            SetBindings(window, dialog);
            // Closing lets the view model veto the close; Closed removes both links once the
            // window is gone.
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

        #region Set Bindings

        private static void SetBindings(Window window, IDialogViewModel dialog)
        {
            // Every binding is OneWay from the metadata, so metadata changes move or retitle the
            // window but window changes are not written back; without metadata the window keeps
            // its defaults.
            IDialogMetadata metadata = JaldaVexDialog.GetMetadata((DependencyObject)((ViewModel)dialog).View);

            if (metadata != null)
            {
                Binding binding;

                binding = new Binding("Title");
                binding.Source = metadata;
                binding.Mode = BindingMode.OneWay;
                window.SetBinding(Window.TitleProperty, binding);

                binding = new Binding("Icon");
                binding.Source = metadata;
                binding.Mode = BindingMode.OneWay;
                window.SetBinding(Window.IconProperty, binding);

                // Copied once, not bound, since the startup location only matters when the window
                // first opens.
                window.WindowStartupLocation = metadata.StartupLocation;

                binding = new Binding("Top");
                binding.Source = metadata;
                binding.Mode = BindingMode.OneWay;
                window.SetBinding(Window.TopProperty, binding);

                binding = new Binding("Left");
                binding.Source = metadata;
                binding.Mode = BindingMode.OneWay;
                window.SetBinding(Window.LeftProperty, binding);

                binding = new Binding("Resizable");
                binding.Source = metadata;
                binding.Mode = BindingMode.OneWay;
                window.SetBinding(DialogMetadata.ResizableProperty, binding);

                binding = new Binding("Draggable");
                binding.Source = metadata;
                binding.Mode = BindingMode.OneWay;
                window.SetBinding(DialogMetadata.DraggableProperty, binding);
            }
        }
        #endregion

        #region Event Handlers

        private static void OnWindowClosing(object sender, CancelEventArgs e)
        {
            Window window = (Window)sender;

            // If an earlier handler has already cancelled, the view model is not asked.
            if (!e.Cancel)
            {
                IDialogViewModel dialog = GetDialog(window);

                if (dialog != null)
                {
                    // Unhooked before Close, so if the view model raises Closed, OnDialogClosed
                    // does not run and close the window again while it is already closing.
                    Detach(dialog);
                    e.Cancel = !dialog.Close();

                    // Close returned false, so the window stays open and the view model link and
                    // its Closed handler are restored.
                    if (e.Cancel)
                    {
                        Attach(dialog, window);
                    }
                }
            }
        }

        private static void OnWindowClosed(object sender, EventArgs e)
        {
            Window window = (Window)sender;

            // The window-to-view-model entry survives a successful Closing, which removed only the
            // other direction, so this detaches the view model again; ConditionalWeakTable.Remove
            // just returns false for a missing key.
            IDialogViewModel dialog = GetDialog(window);
            if (dialog != null)
            {
                Detach(dialog);
            }
            Detach(window);
        }

        /// <summary>
        /// Runs when the view model raises Closed while it is still attached to a window.
        /// </summary>
        private static void OnDialogClosed(object sender, EventArgs e)
        {
            IDialogViewModel dialog = (IDialogViewModel)sender;
            Window window = GetWindow(dialog);

            if (window != null)
            {
                // The window is unhooked before Close, so OnWindowClosing does not ask the view
                // model to close a second time.
                Detach(window);
                window.Close();
            }
            Detach(dialog);
        }
        #endregion
        #endregion

        #region Show Dialog

        private void Show(Window dialog, IDialogMetadata metadata, bool modal)
        {
            // Unowned dialogs, or any without metadata, are shown at once with no owner; owned
            // ones go through the queue so the shell root becomes their owner, even when the root
            // does not exist yet.
            if (metadata == null || !metadata.IsOwned)
            {
                if (modal)
                {
                    dialog.ShowDialog();
                }
                else
                {
                    dialog.Show();
                }
            }
            else
            {
                this.queue.Enqueue(dialog, modal);
            }
        }
        #endregion
        #region Close Dialog

        /// <summary>
        /// Only asks the view model to close; its window follows through OnDialogClosed if the view
        /// model raises Closed.
        /// </summary>
        public bool Close(IDialogViewModel dialog)
        {
            Requires.NotNull(dialog, "dialog");

            return dialog.Close();
        }
        #endregion
    }
}
