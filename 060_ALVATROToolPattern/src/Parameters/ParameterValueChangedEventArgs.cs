using System;

using ALVATRO.ToolPattern.Parameters.Contexts;

namespace ALVATRO.ToolPattern.Parameters
{
	/// <summary>
	/// Arguments of <see cref="IParametersService.ParameterValueChanged"/>: which parameter changed,
	/// in which scope and for which contexts.
	/// </summary>
	public class ParameterValueChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="parameterName">The name of the parameter whose value changed.</param>
		/// <param name="scopeName">The name of the scope the value changed in.</param>
		/// <param name="contexts">The contexts of the changed value; may be <c>null</c>.</param>
		public ParameterValueChangedEventArgs(string parameterName, string scopeName, IParameterContext[] contexts)
		{
			ParameterName = parameterName;
			ScopeName = scopeName;
			Contexts = contexts;
		}

		public string ParameterName { get; private set; }

		public string ScopeName { get; private set; }

		public IParameterContext[] Contexts { get; private set; }
	}
}
