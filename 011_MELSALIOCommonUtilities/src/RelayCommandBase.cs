/*
 * A non-generic command that takes object parameters. Without a canExecute predicate, CanExecute
 * always returns true and CanExecuteChanged subscriptions are ignored.
 */
using System;

namespace MELSALIO.Common.Utilities
{
    public class RelayCommandBase : GenericRelayCommand<object>
    {
        public RelayCommandBase(Action<object> execute) : this(execute, null) { }
        public RelayCommandBase(Action<object> execute, Predicate<object> canExecute) : base(execute, canExecute) { }
    }
}
