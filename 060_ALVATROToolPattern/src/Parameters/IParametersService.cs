using System;

using ALVATRO.ToolPattern.Parameters.Contexts;

namespace ALVATRO.ToolPattern.Parameters
{
	/// <summary>
	/// Represents a parameters service.
	/// </summary>
	/// <remarks>An instance of the parameters service can be acquired through the Unity's IoC container.</remarks>
	/// <seealso cref="IParameterContext"/>
	public interface IParametersService
	{
		/// <summary>
		/// Occurs when one of the service's parameter values changes.
		/// </summary>
		event EventHandler<ParameterValueChangedEventArgs> ParameterValueChanged;

		/// <summary>
		/// Gets the value of type <see cref="object"/> of the specified parameter.
		/// </summary>
		/// <param name="parameterName">The name of the parameter whose value is to be fetched.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the value of the parameter.</param>
		/// <returns>The value of the parameter, or <see langword="null"/> if the parameter does not exist.</returns>
		object GetValue(string parameterName, IParameterContext[] contexts = null);

		/// <summary>
		/// Gets the value of type <see cref="object"/> of the specified parameter, limiting the search to the specified parameters scope.
		/// </summary>
		/// <param name="parameterName">The name of the parameter whose value is to be fetched.</param>
		/// <param name="scopeName">The name of the parameters scope in which the parameter is defined.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the value of the parameter.</param>
		/// <returns>The value of the parameter, or <see langword="null"/> if the parameter does not exist.</returns>
		object GetValue(string parameterName, string scopeName, IParameterContext[] contexts = null);

		/// <summary>
		/// Gets the value of type <see cref="object"/> of the specified parameter, limiting the search to the specified parameters scope.
		/// </summary>
		/// <param name="parameterName">The name of the parameter whose value is to be fetched.</param>
		/// <param name="scopeName">The name of the parameters scope in which the parameter is defined.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the value of the parameter.</param>
		/// <param name="isDefault"><see langword="True" /> if the parameters value retuned is the default one, or  <see langword="null"/> if the parameter does not exist.</param>
		/// <returns>The value of the parameter, or  <see langword="null"/> if the parameter does not exist.</returns>
		object GetValue(string parameterName, string scopeName, out bool isDefault, IParameterContext[] contexts = null);

		/// <summary>
		/// Gets the strongly typed value of the specified parameter.
		/// </summary>
		/// <typeparam name="T">The type of the value to be returned.</typeparam>
		/// <param name="parameterName">The name of the parameter whose value is to be fetched.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the value of the parameter.</param>
		/// <returns>The value of the parameter.</returns>
		/// <exception cref="ParameterNotFoundException">The parameter is not found. Use the non-generic version of the function if you don't want exception to be thrown if the parameter does not exist.</exception>
		T GetValue<T>(string parameterName, IParameterContext[] contexts = null);

		/// <summary>
		/// Gets the strongly typed value of the specified parameter, limiting the search to the specified parameters scope.
		/// </summary>
		/// <typeparam name="T">The type of the value to be returned.</typeparam>
		/// <param name="parameterName">The name of the parameter whose value is to be fetched.</param>
		/// <param name="scopeName">The name of the parameters scope in which the parameter is defined.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the value of the parameter.</param>
		/// <returns>The value of the parameter.</returns>
		/// <exception cref="ParameterNotFoundException">The parameter is not found. Use the non-generic version of the function if you don't want exception to be thrown if the parameter does not exist.</exception>
		T GetValue<T>(string parameterName, string scopeName, IParameterContext[] contexts = null);

		/// <summary>
		/// Gets the strongly typed value of the specified parameter, limiting the search to the specified parameters scope.
		/// </summary>
		/// <typeparam name="T">The type of the value to be returned.</typeparam>
		/// <param name="parameterName">The name of the parameter whose value is to be fetched.</param>
		/// <param name="scopeName">The name of the parameters scope in which the parameter is defined.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the value of the parameter.</param>
		/// <returns>The value of the parameter.</returns>
		/// <param name="isDefault"><see langword="True" /> if the parameters value retuned is the default one, or <see langword="null"/> if the parameter does not exist.</param>
		/// <exception cref="ParameterNotFoundException">The parameter is not found. Use the non-generic version of the function if you don't want exception to be thrown if the parameter does not exist.</exception>
		T GetValue<T>(string parameterName, string scopeName, out bool isDefault, IParameterContext[] contexts = null);

		/// <summary>
		/// Sets the value of the specified parameter.
		/// </summary>
		/// <typeparam name="T">The type of the value to be set.</typeparam>
		/// <param name="parameterName">The name of the parameter whose value is to be set.</param>
		/// <param name="value">The value to be set.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the scope where the value is to be set.</param>
		void SetValue<T>(string parameterName, T value, IParameterContext[] contexts = null);

		/// <summary>
		/// Sets the value of the specified parameter to the specified parameters scope.
		/// </summary>
		/// <typeparam name="T">The type of the value to be set.</typeparam>
		/// <param name="parameterName">The name of the parameter whose value is to be set.</param>
		/// <param name="scopeName">The name of the parameters scope in which to set the parameter value.</param>
		/// <param name="value">The value to be set.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to calculate the scope where the value is to be set.</param>
		/// <exception cref="ParameterNotFoundException">The parameter or the scope is not found.</exception>
		void SetValue<T>(string parameterName, string scopeName, T value, IParameterContext[] contexts = null);

		/// <summary>
		/// Resets the parameter value back to its default value.
		/// </summary>
		/// <param name="parameterName">The name of the parameter whose value is to be reset.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to determine the source scope of the value obtained after the reset.</param>
		void ResetValue(string parameterName, IParameterContext[] contexts = null);

		/// <summary>
		/// Resets the parameter value, in the scope of the parameter, back to its default value.
		/// </summary>
		/// <param name="parameterName">The name of the parameter whose value is to be reset.</param>
		/// <param name="scopeName">The name of the parameters scope in which to reset the parameter value.</param>
		/// <param name="contexts">The array of <see cref="IParameterContext"/>s to be used to determine the source scope of the value obtained after the reset.</param>
		void ResetValue(string parameterName, string scopeName, IParameterContext[] contexts = null);
	}
}
