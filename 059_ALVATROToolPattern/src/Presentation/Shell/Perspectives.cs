namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using Common;
    using ComponentModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Represents a list of perspectives.
    /// </summary>
    public class Perspectives : PropertyChangedBase, ICommand
    {
        /// <summary>
        /// The current list of perspectives.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Design")]
        public static readonly Perspectives Current = new Perspectives();

        private readonly ObservableCollection<Perspective> perspectives;
        private readonly ReadOnlyObservableCollection<Perspective> wrapper;
        private readonly Application application;

        private Perspective active;
        private ICommand command;

        private Perspectives()
        {
            // The mutable list stays private. Callers get only the read-only wrapper, which still
            // passes on change notifications.
            this.perspectives = new ObservableCollection<Perspective>();
            this.wrapper = new ReadOnlyObservableCollection<Perspective>(this.perspectives);
            this.application = Application.Current;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Gets a value indicating whether is enabled.
        /// </summary>
        /// <value>A value indicating whether is enabled.</value>
        public bool IsEnabled
        {
            // The command is enabled while at least one perspective is registered. This is
            // re-announced only when the list goes between empty and non-empty.
            get { return this.perspectives.Count > 0; }
        }

        /// <summary>
        /// Gets the perspectives.
        /// </summary>
        /// <value>The list of perspectives.</value>
        public ReadOnlyCollection<Perspective> Items
        {
            get { return this.wrapper; }
        }

        /// <summary>
        /// Gets the active perspective.
        /// </summary>
        /// <value>the active perspective.</value>
        public Perspective Active
        {
            get { return this.active; }
        }

        /// <summary>
        /// Gets or sets the command to invoke when this button is pressed. 
        /// </summary>
        /// <value>A command to invoke when this button is pressed.</value>
        public ICommand Command
        {
            get
            {
                return this.command;
            }

            set
            {
                this.command = value;
                this.OnPropertyChanged("Command");
            }
        }

        /// <summary>
        /// Adds the specified perspective to the list.
        /// </summary>
        /// <param name="perspective">The perspective to add.</param>
        public static void Add(Perspective perspective)
        {
            Requires.NotNull(perspective, "perspective");
            Current.PrivateAdd(perspective);
        }

        /// <summary>
        /// Removes the specified perspective from the list.
        /// </summary>
        /// <param name="perspective">The perspective to remove.</param>
        public static void Remove(Perspective perspective)
        {
            Requires.NotNull(perspective, "perspective");
            Current.PrivateRemove(perspective);
        }

        private void PrivateAdd(Perspective perspective)
        {
            bool notify;

            // Without an Application, for example in a host with no WPF application, the
            // collection is changed directly on the calling thread.
            if (this.application == null || this.application.CheckAccess())
            {
                lock (this.perspectives)
                {
                    this.perspectives.Add(perspective);
                    // Only the first item moves IsEnabled from false to true, so only that add
                    // raises change notifications.
                    notify = this.perspectives.Count == 1;
                }
            }
            else
            {
                // Off the UI thread, the collection is changed on the dispatcher thread,
                // because it can be bound to UI elements. The Count check runs there too, so
                // it sees that same change.
                notify = this.application.Dispatcher.Invoke(
                    new Func<bool>(
                        () =>
                        {
                            lock (this.perspectives)
                            {
                                this.perspectives.Add(perspective);
                                return this.perspectives.Count == 1;
                            }
                        }));
            }

            // Notifications are raised after the lock is released.
            if (notify)
            {
                this.OnPropertyChanged("IsEnabled");
                Event.Raise(this.CanExecuteChanged, this);
            }
        }

        private void PrivateRemove(Perspective perspective)
        {
            bool notify;

            if (this.application == null || this.application.CheckAccess())
            {
                lock (this.perspectives)
                {
                    // Notifies only when an item was actually removed and the list became empty.
                    // Removing an item that is not in the list does nothing.
                    notify = this.perspectives.Remove(perspective) && (this.perspectives.Count == 0);
                    this.ClearActive(perspective);
                }
            }
            else
            {
                notify = this.application.Dispatcher.Invoke(
                    new Func<bool>(
                        () =>
                        {
                            lock (this.perspectives)
                            {
                                bool empty = this.perspectives.Remove(perspective) && (this.perspectives.Count == 0);
                                this.ClearActive(perspective);
                                return empty;
                            }
                        }));
            }

            if (notify)
            {
                this.OnPropertyChanged("IsEnabled");
                Event.Raise(this.CanExecuteChanged, this);
            }
        }

        /// <summary>
        /// A removed perspective that was active is no longer active, so Active goes back to null.
        /// </summary>
        private void ClearActive(Perspective perspective)
        {
            if (perspective == this.active)
            {
                Perspective(perspective).IsActive = false;
                this.active = null;
                this.OnPropertyChanged("Active");
            }
        }
        
        /// <summary>
        /// A command parameter is runnable only if it is a Perspective that is already in the list.
        /// Any other value, or null, gives false.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        {
            var perspective = parameter as Perspective;
            return (perspective != null) && this.perspectives.Contains(perspective);
        }

        /// <summary>
        /// Parameters that are not a Perspective are ignored. The activation result is discarded
        /// here.
        /// </summary>
        void ICommand.Execute(object parameter)
        {
            var perspective = parameter as Perspective;
            if (perspective != null)
            {
                this.PrivateActivate(perspective);
            }
        }

        /// <summary>
        /// Close any active component and activate the specified perspective.
        /// </summary>
        /// <param name="perspective">The perspective to activate.</param>
        /// <returns>true if the specified perspective becomes active.</returns>
        public static bool Activate(Perspective perspective)
        {
            Requires.NotNull(perspective, "perspective");
            return Current.PrivateActivate(perspective);
        }

        /// <summary>
        /// Activation goes through two veto points, first the outgoing perspective and then the
        /// incoming one, and both share one CancelEventArgs and the same rollback and commit lists.
        /// Each side can add undo work to cancel and finishing work to accept. Asking for the
        /// perspective that is already active, or one not in the list, returns false and calls
        /// neither side.
        /// </summary>
        private bool PrivateActivate(Perspective perspective)
        {
            lock (this.perspectives)
            {
                if (this.perspectives.Contains(perspective) && (perspective != this.active))
                {
                    CancelEventArgs args = new CancelEventArgs();
                    List<Action> cancel = new List<Action>();
                    List<Action> accept = new List<Action>();

                    // Before the first activation, or after the active one was removed, there is no
                    // active perspective, so a null object stands in and the veto and IsActive steps
                    // need no null checks.
                    IPerspective inactive = Perspective(this.active) ?? NullPerspective.Instance;
                    inactive.OnInactivating(args, cancel, accept);
                    // On a veto, every rollback action registered so far runs in registration
                    // order, and the active perspective stays unchanged.
                    if (args.Cancel)
                    {
                        for (int i = 0; i < cancel.Count; i++)
                        {
                            cancel[i]();
                        }

                        return false;
                    }

                    // If the incoming side vetoes, the rollback list can also hold actions the
                    // outgoing side added, so its preparation is undone as well.
                    Perspective(perspective).OnActivating(args, cancel, accept);
                    if (args.Cancel)
                    {
                        for (int i = 0; i < cancel.Count; i++)
                        {
                            cancel[i]();
                        }

                        return false;
                    }

                    // State changes only after both sides agree. The old perspective is cleared
                    // before the new one is set, so the two are never active together.
                    inactive.IsActive = false;
                    this.active = perspective;
                    Perspective(perspective).IsActive = true;
                    this.OnPropertyChanged("Active");

                    // Commit actions run after Active has changed and been announced, so they see
                    // the new state. All of this happens inside the lock.
                    for (int i = 0; i < accept.Count; i++)
                    {
                        accept[i]();
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the same instance typed as IPerspective, so the veto hooks and IsActive setter
        /// are called through that interface.
        /// </summary>
        private static IPerspective Perspective(Perspective perspective)
        {
            return perspective;
        }

        private sealed class NullPerspective : IPerspective
        {
            [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Design")]
            internal static readonly NullPerspective Instance = new NullPerspective();

            public bool IsActive
            {
                get { return false; }
                set { }
            }

            private NullPerspective()
            {
            }

            public void OnInactivating(CancelEventArgs e, List<Action> cancel, List<Action> accept)
            {
            }

            public void OnActivating(CancelEventArgs e, List<Action> cancel, List<Action> accept)
            {
            }
        }
    }
}
