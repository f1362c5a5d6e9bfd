using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// A basic command that runs an Action but don t delegate a object.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1501:AvoidExcessiveInheritance",
        Justification = "Library does not allow to be sealed.")]
    public class RelayCommandWithNoParam :
        ICommand
    {
        #region Fields

        readonly Action _execute;
        /// <summary>
        /// Optional. When null, the command can always execute.
        /// </summary>
        readonly Func<Boolean> _canExecute;
        #endregion

        /// <summary>
        /// Create a <see cref="RelayCommand"/> with execution logic and can execute logic
        /// </summary>
        /// <param name="execute">Loggic execute. Cannot be null</param>
        /// <param name="canExecute">Indicate if the execution can occur.Can be null</param>
        public RelayCommandWithNoParam(Action execute, Func<Boolean> canExecute) : this(execute)
        {
            _canExecute = canExecute;
        }

        /// <summary>
        /// Constructor of the command.
        /// </summary>
        /// <param name="execute">Loggic execute. Cannot be null</param>
        public RelayCommandWithNoParam(Action execute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this._execute = execute;
        }

        [SuppressMessage(
            "Microsoft.Naming",
            "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "parameter",
            Justification = "The parameter is not used but is needed by interface.")]
        [DebuggerStepThrough]
        public Boolean CanExecute(Object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        ///<inheritDoc />
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers are forwarded to WPF's global requery event only when a predicate
                // exists. Without one CanExecute is constant, so the handler is dropped; removal
                // mirrors this test.
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        ///<inheritDoc />
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "parameter",
            Justification = "The parameter is not used but is needed by interface.")]
        public void Execute(Object parameter)
        {
            // Ignores the parameter and does not consult CanExecute, so callers that invoke it
            // directly bypass the predicate.
            this._execute();
        }
    }
}
