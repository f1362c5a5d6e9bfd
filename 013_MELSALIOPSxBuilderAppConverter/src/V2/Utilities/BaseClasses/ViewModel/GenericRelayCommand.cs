using System;
using System.Diagnostics;
using System.Windows.Input;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
	/// <summary>
	/// A command whose sole purpose is to
	/// relay its functionality to other
	/// objects by invoking delegates. The
	/// default return value for the CanExecute
	/// method is 'true'.
	/// </summary>
	public class GenericRelayCommand<T> : ICommand
	{
		/// <summary>
		/// When this is null, CanExecute always returns true and the command never subscribes to
		/// requery events.
		/// </summary>
		private readonly Predicate<T> _canExecute;

		private readonly Action<T> _execute;

		public GenericRelayCommand(Action<T> execute)
			: this(execute, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GenericRelayCommand{T}"/> class. 
		/// </summary>
		/// <param name="execute">Execute method that should be called when this command is executed.</param>
		/// <param name="canExecute">Method reference that should be used during a request for the possibility to execute this command.</param>
		/// <exception cref="T:System.ArgumentNullException">If <paramref name="execute"/> is <see langword="null"/>.</exception>
		public GenericRelayCommand(Action<T> execute, Predicate<T> canExecute)
		{
			if (execute == null)
				throw new ArgumentNullException("execute");

			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			[DebuggerStepThrough]
			add
			{
				// Handlers are forwarded to CommandManager.RequerySuggested, which WPF raises on
				// input and focus changes. Without a predicate, listeners are not attached at all.
				if (_canExecute != null)
					CommandManager.RequerySuggested += value;
			}
			[DebuggerStepThrough]
			remove
			{
				if (_canExecute != null)
					CommandManager.RequerySuggested -= value;
			}
		}

		[DebuggerStepThrough]
		public bool CanExecute(object parameter)
		{
			// The cast throws InvalidCastException for a parameter of the wrong type, and for null
			// when T is a value type.
			return _canExecute == null || _canExecute((T)parameter);
		}

		public void Execute(object parameter)
		{
			_execute((T)parameter);
		}
	}
}
