using System;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Creates command models that call the given handlers.
    /// </summary>
    public static class CommandModelFactory
    {
        /// <summary>
        /// Creates a command model, always available, that calls <paramref name="executed"/>.
        /// </summary>
        public static ICommandModel Create<T>(EventHandler<ExecutedEventArgs<T>> executed)
        {
            return Create<T>(null, executed);
        }

        /// <summary>
        /// Creates a command model that asks <paramref name="canExecute"/> whether it is available
        /// and calls <paramref name="executed"/>.
        /// </summary>
        public static ICommandModel Create<T>(EventHandler<CanExecuteEventArgs<T>> canExecute, EventHandler<ExecutedEventArgs<T>> executed)
        {
            Requires.NotNull(executed, "executed");

            return new DelegateCommandModel<T>(canExecute, executed);
        }

        private sealed class DelegateCommandModel<T> : CommandModelBase<T>
        {
            private EventHandler<CanExecuteEventArgs<T>> canExecute;
            private EventHandler<ExecutedEventArgs<T>> executed;

            internal DelegateCommandModel(EventHandler<CanExecuteEventArgs<T>> canExecute, EventHandler<ExecutedEventArgs<T>> executed)
            {
                this.canExecute = canExecute;
                this.executed = executed;
            }

            protected override void OnCanExecute(CanExecuteEventArgs<T> e)
            {
                Event.Raise(canExecute, this, e);
            }

            protected override void OnExecuted(ExecutedEventArgs<T> e)
            {
                Event.Raise(executed, this, e);
            }

            protected override void Dispose(bool disposing)
            {
                // Drops the handlers, so a disposed model no longer keeps their owner alive.
                canExecute = null;
                executed = null;
                base.Dispose(disposing);
            }
        }
    }
}
