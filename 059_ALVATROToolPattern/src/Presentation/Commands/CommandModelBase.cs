using System;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Base of the command models whose parameter is a <typeparamref name="T"/>: Execute and
    /// CanExecute go through the virtual OnExecuted and OnCanExecute methods.
    /// </summary>
    public abstract class CommandModelBase<T> : PropertyChangedBase, ICommandModel
    {
        public event EventHandler CanExecuteChanged;

        protected bool IsDisposed { get; private set; }

        public bool CanExecute(object parameter)
        {
            CanExecuteEventArgs<T> e = new CanExecuteEventArgs<T>(ToParameter(parameter));
            OnCanExecute(e);
            return e.CanExecute;
        }

        public void Execute(object parameter)
        {
            ThrowIfDisposed();
            OnExecuted(new ExecutedEventArgs<T>(ToParameter(parameter)));
        }

        public void RaiseCanExecuteChanged()
        {
            Event.Raise(CanExecuteChanged, this, EventArgs.Empty);
        }

        /// <summary>
        /// Decides whether the command can execute; by default it can.
        /// </summary>
        protected virtual void OnCanExecute(CanExecuteEventArgs<T> e)
        {
        }

        /// <summary>
        /// Called when the command executes; by default calls <see cref="OnExecuted(T)"/> with
        /// the parameter.
        /// </summary>
        protected virtual void OnExecuted(ExecutedEventArgs<T> e)
        {
            OnExecuted(e.Parameter);
        }

        /// <summary>
        /// Called when the command executes with <paramref name="parameter"/>.
        /// </summary>
        protected virtual void OnExecuted(T parameter)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw ExceptionBuilder.ObjectDisposed(this);
            }
        }

        private static T ToParameter(object parameter)
        {
            // A missing parameter gives the default value, so value-type commands accept null.
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
