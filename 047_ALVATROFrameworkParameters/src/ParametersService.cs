using System;
using System.Linq;
using ALVATRO.Framework.Parameters.Configuration;
using ALVATRO.Framework.Parameters.DomainModel;
using ALVATRO.Framework.Parameters.Exceptions;
using ALVATRO.Framework.Parameters.Repositories;
using ALVATRO.Framework.Parameters.Serialization;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Parameters.Contexts;

namespace ALVATRO.Framework.Parameters
{
	/// <summary>
	/// The parameter service.
	/// <para>
	/// This service can be used to retrieve and update <seealso cref="Parameter"></seealso> values.
	/// </para>
	/// </summary>
	public class ParametersService : IParametersService
	{
		private readonly IScopePriorityStrategyLocator scopePriorityStrategyLocator;
		private readonly IParametersServiceConfiguration parameterConfiguration;
		private readonly ISerializationHelper serializationHelper;

		/// <summary>
		/// Occurs after a parameter value has been changed.
		/// </summary>
		public event EventHandler<ParameterValueChangedEventArgs> ParameterValueChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParametersService"/> class.
		/// </summary>
		/// <param name="parameterConfiguration">The <seealso cref="IParametersServiceConfiguration"/> instance that holds the actual configuration.</param>
		/// <param name="scopePriorityStrategyLocator">The <seealso cref="IScopePriorityStrategyLocator"/> instance that provides the implementation of the Strategy pattern used by this <seealso cref="ParametersService"/>.</param>
		/// <param name="serializationHelper">The <seealso cref="ISerializationHelper"/> instance that provides the serialization/deserialization capabilities.</param>
		public ParametersService(IParametersServiceConfiguration parameterConfiguration,
			IScopePriorityStrategyLocator scopePriorityStrategyLocator,
			ISerializationHelper serializationHelper)
		{
			Requires.NotNull(parameterConfiguration, "parameterConfiguration");
			Requires.NotNull(scopePriorityStrategyLocator, "scopePriorityStrategyLocator");
			Requires.NotNull(serializationHelper, "serializationHelper");

			this.scopePriorityStrategyLocator = scopePriorityStrategyLocator;
			this.parameterConfiguration = parameterConfiguration;
			this.serializationHelper = serializationHelper;
		}

		/// <summary>
		/// Retrieves the value for the Parameter with the specified name. Context information can be specified optionally.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to retrieve.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <returns>The value for the specified parameter.</returns>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter.</exception>
		public object GetValue(string parameterName, IParameterContext[] contexts = null)
		{
			Requires.NotNullOrEmpty(parameterName, "parameterName");
			Parameter parameter = parameterConfiguration.GetParameterByName(parameterName);

			// Scopes are tried in the strategy's priority order, and the first scope whose
			// provider holds a value wins. For example, with User then Machine, a stored User
			// value hides any Machine value.
			foreach (ScopeBase scope in scopePriorityStrategyLocator.CurrentScopePriorityStrategy)
			{
				// The value id depends on the scope, so the same contexts can map to different ids
				// in each scope and are rebuilt per iteration.
				var valueId = this.GetValueId(scope.Name, contexts);

				object value;

				if (this.TryGetParameterValue(parameter, scope.Name, valueId, out value))
				{
					return value;
				}
			}

			// Reached when no scope in the strategy yields a stored value, including when no
			// provider supports the parameter in any scope.
			return parameter.DefaultValue;
		}

		/// <summary>
		/// Retrieves the value for the Parameter with the specified name. Context information can be specified optionally.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to retrieve.</param>
		/// <param name="scopeName">The name of the <see cref="ScopeBase"/> to retrieve the value for.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <returns>The value for the specified parameter in the specified scope.</returns>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> or <exref cref="scopeName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		public object GetValue(string parameterName, string scopeName, IParameterContext[] contexts = null)
		{
			bool isDefault;
			return this.GetValue(parameterName, scopeName, out isDefault, contexts);
		}

		/// <summary>
		/// Retrieves the value for the Parameter with the specified name.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to retrieve.</param>
		/// <param name="scopeName">The name of the <see cref="ScopeBase"/> to retrieve the value for.</param>
		/// <param name="isDefault">Indicating whether the returned value corresponds to the default value because no explicit value could be retrieved.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <returns>The value for the specified parameter in the specified scope.</returns>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> or <exref cref="scopeName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		public object GetValue(string parameterName, string scopeName, out bool isDefault,
			IParameterContext[] contexts = null)
		{
			Requires.NotNullOrEmpty(parameterName, "parameterName");
			Requires.NotNullOrEmpty(scopeName, "scopeName");

			ValueId valueId = this.GetValueId(scopeName, contexts);

			object objectValue;
			Parameter parameter = parameterConfiguration.GetParameterByName(parameterName);

			if (this.TryGetParameterValue(parameter, scopeName, valueId, out objectValue))
			{
				isDefault = false;
				return objectValue;
			}

			// A missing value is not an error here: the caller gets the default and isDefault
			// tells the two cases apart.
			isDefault = true;
			const string message = "Could not retrieve value for parameter '{0}' and scope '{1}'";
			Logger.Information(LogConstants.LogSource, 5u,
				string.Format(message, parameterName, scopeName), string.Empty);

			return parameter.DefaultValue;
		}


		/// <summary>
		/// Retrieves the value for the Parameter with the specified name.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to retrieve.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <typeparam name="T">The type of the value to retrieve.</typeparam>
		/// <returns>The value for the specified parameter.</returns>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/>is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter.</exception>
		/// <exception cref="InvalidCastException">The retrieved value cannot be cast to {<typeparamref name="T"/>}.</exception>
		public T GetValue<T>(string parameterName, IParameterContext[] contexts = null)
		{
			return CastResult<T>(this.GetValue(parameterName, contexts));
		}

		/// <summary>
		/// Retrieves the value for the Parameter with the specified name.
		/// </summary>
		/// <typeparam name="T">The type of the value to retrieve.</typeparam>
		/// <param name="parameterName">Name of the parameter to retrieve.</param>
		/// <param name="scopeName">Thename of the <see cref="ScopeBase"/> to retrieve the value for.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <returns>The value for the specified parameter in the specified scope.</returns>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> or <exref cref="scopeName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		/// <exception cref="InvalidCastException">THe retrieved value cannot be cast to {<typeparamref name="T"/>}.</exception>
		public T GetValue<T>(string parameterName, string scopeName, IParameterContext[] contexts = null)
		{
			return CastResult<T>(this.GetValue(parameterName, scopeName, contexts));
		}

		/// <summary>
		/// Also retrieves the <see cref="bool">information whether the value is the default value</see> of the <see cref="Parameter"/>.
		/// </summary>
		/// <typeparam name="T">The type of the value to retrieve.</typeparam>
		/// <param name="parameterName">Name of the parameter to retrieve.</param>
		/// <param name="isDefault">Indicating whether the default value was retrieved.</param>
		/// <param name="scopeName">Thename of the <see cref="ScopeBase"/> to retrieve the value for.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <returns>The value for the specified parameter in the specified scope.</returns>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> or <exref cref="scopeName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		/// <exception cref="InvalidCastException">THe retrieved value cannot be cast to {<typeparamref name="T"/>}.</exception>
		public T GetValue<T>(string parameterName, string scopeName, out bool isDefault,
			IParameterContext[] contexts = null)
		{
			return CastResult<T>(this.GetValue(parameterName, scopeName, out isDefault, contexts));
		}

		private static T CastResult<T>(object result)
		{
			// A null result, such as a null default value, would throw on unboxing to a value
			// type, so default(T) is returned instead. For example, GetValue<int> gives 0.
			if (typeof (T).IsValueType && (result == null))
			{
				return default(T);
			}

			// Reference and nullable types pass null through; a stored value of another type
			// throws InvalidCastException.
			return (T) result;
		}

		/// <summary>
		/// Stores the value for the specified parameter in the most specific scope in the current Scope Priority Strategy. Context information can be specified optionally.
		/// The type of the value is enforced against the Parameter's type.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to update.</param>
		/// <param name="value">The new value.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <typeparam name="T">The expected type for <paramref name="value"/>, and the type of the created/updated parameter value is enfored against this type.</typeparam>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/>or is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter name.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		/// <exception cref="WrongValueTypeException"><paramref name="value"/>is not of the type defined for the Parameter.</exception>
		public void SetValue<T>(string parameterName, T value, IParameterContext[] contexts = null)
		{
			Requires.NotNullOrEmpty(parameterName, "parameterName");

			// The first scope in the current strategy is treated as the most specific one. An
			// empty strategy makes First throw InvalidOperationException.
			ScopeBase scope = scopePriorityStrategyLocator.CurrentScopePriorityStrategy.First();
			ValueId valueId = this.GetValueId(scope.Name, contexts);

			this.SetParameterValue(parameterName, scope.Name, valueId, value);
		}


		/// <summary>
		/// Stores the value for the specified parameter in the specified scope. Context information can be specified optionally.
		/// <p>
		/// The type of the value is enforced against the <see cref="Parameter"/>'s type.
		/// </p>
		/// </summary>
		///  <param name="parameterName">Name of the parameter to update.</param>
		///  <param name="scopeName">Name of the <see cref="ScopeBase"/>.</param>
		///  <param name="value">The new value.</param>
		///  <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		///  <typeparam name="T">The expected type for <paramref name="value"/>, and the type of the created/updated parameter value is enfored against this type.</typeparam>
		///  <exception cref="ArgumentException"><exref cref="parameterName"/> or <exref cref="scopeName"/>is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		///  <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter name.</exception>
		///  <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		///  <exception cref="WrongValueTypeException"><paramref name="value"/>is not of the type defined for the Parameter.</exception>
		public void SetValue<T>(string parameterName, string scopeName, T value, IParameterContext[] contexts = null)
		{
			Requires.NotNullOrEmpty(parameterName, "parameterName");
			Requires.NotNullOrEmpty(scopeName, "scopeName");

			ValueId valueId = this.GetValueId(scopeName, contexts);

			this.SetParameterValue(parameterName, scopeName, valueId, value);
		}

		/// <summary>
		/// Removes a stored value for a <see cref="Parameter"/> in the most specific <see cref="ScopeBase"/> in the current <see cref="IScopePriorityStrategy"/>. Context information can be specified optionally.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to remove.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter name.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		public void ResetValue(string parameterName, IParameterContext[] contexts = null)
		{
			Requires.NotNullOrEmpty(parameterName, "parameterName");

			// This uses the same most-specific-scope rule as SetValue, so a reset undoes what that
			// SetValue stored.
			var scope = scopePriorityStrategyLocator.CurrentScopePriorityStrategy.First();
			var valueId = this.GetValueId(scope.Name, contexts);

			this.ResetValue(parameterName, scope.Name, valueId);
		}

		/// <summary>
		/// Removes a stored value for the specified <see cref="Parameter"/> in the specified scope. Context information can be specified optionally.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to remove.</param>
		/// <param name="scopeName">Name of the scope.</param>
		/// <param name="contexts">Optional contexts for retrieving the parameter value.</param>
		/// <exception cref="ArgumentException"><exref cref="parameterName"/> or <exref cref="scopeName"/> is a <see langword="null"/> reference (Nothing in Visual Basic) or empty.</exception>
		/// <exception cref="ParameterNotFoundException"><exref cref="parameterName"/>is no valid parameter name.</exception>
		/// <exception cref="ScopeNotFoundException"><exref cref="scopeName"/>is no valid scope name.</exception>
		public void ResetValue(string parameterName, string scopeName, IParameterContext[] contexts = null)
		{
			Requires.NotNullOrEmpty(parameterName, "parameterName");
			Requires.NotNullOrEmpty(scopeName, "scopeName");

			var valueId = this.GetValueId(scopeName, contexts);

			this.ResetValue(parameterName, scopeName, valueId);
		}

		private void SetParameterValue<T>(string parameterName, string scopeName, ValueId valueId, T value)
		{
			Parameter parameter = parameterConfiguration.GetParameterByName(parameterName);
			ScopeBase scope = parameterConfiguration.GetScopeByName(scopeName);

			IParametersProvider providerFor = this.parameterConfiguration.GetProviderFor(parameter, scope);

			// A missing provider is reported as ScopeNotFound, even though the scope itself
			// resolved.
			if (providerFor == null)
			{
				throw ExceptionFactory.ScopeNotFound(scopeName);
			}

			// Compares against the static type T, not the runtime type of value. For example,
			// SetValue<object> on a string parameter is rejected even when the value is a string.
			if (!parameter.Type.IsAssignableFrom(typeof (T)))
			{
				throw ExceptionFactory.TypeValidationFailed(parameterName, parameter.Type, typeof (T));
			}

			// Both the live object and its serialized form are handed to the provider; a null
			// value serializes to null.
			var updatedValue = new Value
			{
				Parameter = parameter,
				Scope = scope,
				ValueId = valueId,
				ObjectValue = value,
				SerializedValue = serializationHelper.Serialize(value)
			};

			providerFor.SetValue(updatedValue);
			// Raised only after the provider accepted the value, so a throwing provider raises no
			// change event.
			this.OnParameterValueChanged(updatedValue);
		}

		private bool TryGetParameterValue(Parameter parameter, string scopeName, ValueId valueId, out object value)
		{
			ScopeBase scope = parameterConfiguration.GetScopeByName(scopeName);
			IParametersProvider providerFor = this.parameterConfiguration.GetProviderFor(parameter, scope);
			if (providerFor != null)
			{
				Value foundValue = providerFor.GetValue(parameter, scope, valueId);
				if (foundValue != null)
				{
					// The object value held by the provider is ignored; the result is always
					// rebuilt from the serialized bytes, so each read returns a fresh instance.
					value = serializationHelper.Deserialize(foundValue.SerializedValue);
					// A found entry counts as a hit even if it deserializes to null, so
					// lower-priority scopes are then not consulted.
					return true;
				}
			}
			value = null;
			return false;
		}

		private void ResetValue(string parameterName, string scopeName, ValueId valueId)
		{
			Parameter parameter = parameterConfiguration.GetParameterByName(parameterName);
			ScopeBase scope = parameterConfiguration.GetScopeByName(scopeName);

			IParametersProvider providerFor = this.parameterConfiguration.GetProviderFor(parameter, scope);

			if (providerFor == null)
			{
				throw ExceptionFactory.ScopeNotFound(scopeName);
			}

			// There is no ObjectValue or SerializedValue here; the provider only needs the
			// identity of the entry to remove.
			var updatedValue = new Value
			{
				Parameter = parameter,
				Scope = scope,
				ValueId = valueId,
			};

			providerFor.ResetValue(updatedValue);
			// Raised after a reset as well, so listeners see removals as value changes.
			this.OnParameterValueChanged(updatedValue);
		}

		private ValueId GetValueId(string scopeName, IParameterContext[] contexts)
		{
			// Throws ScopeNotFound through the configuration for an unknown scope name, before any
			// provider is looked up.
			return parameterConfiguration.GetScopeByName(scopeName).CreateValueId(contexts);
		}

		/// <summary>
		/// Raises the <see cref="ParameterValueChanged"/> event.
		/// </summary>
		/// <param name="value">The value.</param>
		protected virtual void OnParameterValueChanged(Value value)
		{
			Event.Raise(this.ParameterValueChanged, this, new ParameterValueChangedEventArgs(value.Parameter.Name,
				value.Scope.Name, value.ValueId.Contexts));
		}
	}
}
