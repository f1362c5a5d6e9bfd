/*
 * Wraps an action and an optional predicate as a WPF ICommand, casting the bound command parameter
 * to T before calling either one.
 */
using System;
using System.Windows.Input;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper
{
    /// <summary>
    /// A command running the given action with its parameter (of type T).
    /// </summary>
    public class CommandHelper<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public CommandHelper(Action<T> execute) : this(execute, null)
        {
        }

        public CommandHelper(Action<T> execute, Predicate<T> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached to CommandManager.RequerySuggested, so WPF asks CanExecute
            // again whenever it suggests a requery. The command raises no event of its own.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
