namespace ALVATRO.ToolPattern.Presentation.Commands
{
    using System;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// Routed command model base
    /// </summary>
    public abstract class RoutedCommandModelBase : IRoutedCommandModel, INotifyPropertyChanged
    {
        #region properties

        private readonly ICommand routedCommand;
        public ICommand RoutedCommand
        {
            get
            {
                // The check runs on every read, so holders of this model cannot reach the command
                // once it is disposed.
                this.ThrowIfDisposed();
                return routedCommand;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
        /// </value>
        protected bool IsDisposed { get; private set; }

        #endregion

        #region events

        /// <summary>
        /// Occurs when [can execute event].
        /// </summary>
        public event CanExecuteRoutedEventHandler CanExecuteEvent;

        /// <summary>
        /// Occurs when [execute event].
        /// </summary>
        public event ExecutedRoutedEventHandler ExecutedEvent;

        #endregion

        #region constructor, destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RoutedCommandModelBase"/> class.
        /// </summary>
        protected RoutedCommandModelBase(ICommand command)
        {
            // The parameterless constructor passes a new RoutedCommand, so each instance gets its
            // own command.
            routedCommand = command;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoutedCommandModelBase"/> class.
        /// </summary>
        protected RoutedCommandModelBase() : this(new RoutedCommand())
        {
        }


        #endregion




        #region virtual methods      
        public virtual void RaiseCanExecuteChanged()
        {
            // This asks WPF to requery every routed command, such as bound buttons. The line below
            // then notifies anyone subscribed directly to this instance's CanExecuteChanged.
            CommandManager.InvalidateRequerySuggested();

            if( CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty) ;
            }
        }

        /// <summary>
        /// Called when this instance can be executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        public virtual void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Availability defaults to true and the event is marked handled before subscribers
            // run, so the command is enabled unless a subscriber sets CanExecute to false. Marking
            // it handled stops the query from routing further up the element tree.
            e.CanExecute = true;
            e.Handled = true;
            this.OnCanExecute(e);
        }

        /// <summary>
        /// Called when this instance can be executed.
        /// </summary>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            if (this.CanExecuteEvent != null)
            {
                // All subscribers receive the same event args, so the last one to set CanExecute
                // decides the result.
                this.CanExecuteEvent(this, e);
            }
        }


        /// <summary>
        /// Called when this instance has executed.
        /// </summary>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnExecuted(ExecutedRoutedEventArgs e)
        {
            if (this.ExecutedEvent != null)
            {
                this.ExecutedEvent(this, e);
            }
        }

        /// <summary>
        /// Called when this instance has executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        public virtual void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The routed sender is dropped, so ExecutedEvent subscribers always see this model as
            // the sender.
            this.OnExecuted(e);
        }

        #endregion


        #region IDisposable
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        /// <remarks>
        /// Important, Inheritance nodes; make sure to call  <c>Dispose</c> by <c>base</c> class
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // This only sets the flag. Overrides must call the base method, or the instance never
            // reports itself as disposed. Calling it twice has no further effect.
            this.IsDisposed = true;
        }

        /// <summary>
        /// Throws if disposed.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (this.IsDisposed)
            {
                throw ExceptionBuilder.ObjectDisposed(this);
            }
        }
        #endregion

        #region ICommand
        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public virtual bool CanExecute(object parameter)
        {
            // Direct ICommand callers are always told yes. Availability for routed use is decided
            // in OnCanExecute instead.
            return true;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public virtual void Execute(object parameter)
        {
            // This reads through the RoutedCommand property rather than the field, so executing
            // after disposal throws.
            RoutedCommand.Execute(parameter);
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        #endregion


        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Event.Raise(this.PropertyChanged, this, e);
        }
        #endregion
    }
}
