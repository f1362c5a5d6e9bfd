/*
 * Builds the parameter-related exceptions, with messages formatted from the Messages resource
 * strings so that each error always uses the same wording.
 */
using System;
using ALVATRO.ToolPattern.Parameters.Exceptions;

namespace ALVATRO.Framework.Parameters.Exceptions
{
    public static class ExceptionFactory
    {
        public static ParameterNotFoundException ParameterNotFound(string parameterName)
        {
            return new ParameterNotFoundException(string.Format(Messages.ParameterNotFound, parameterName));
        }

        public static ScopeNotFoundException ScopeNotFound(string scopeName)
        {
            return new ScopeNotFoundException(string.Format(Messages.ScopeNotFound, scopeName));
        }

        public static ParameterTypeValidationException TypeValidationFailed(string parameterName, Type parameterType, Type valueType)
        {
            // The format arguments go in as {0} the value type name, {1} the parameter name and
            // {2} the parameter type name; a null type throws NullReferenceException.
            return new ParameterTypeValidationException(string.Format(Messages.WrongValueType, valueType.Name, parameterName, parameterType.Name));
        }

        public static InvalidParameterNameException InvalidParameterName(string parameterName)
        {
            return new InvalidParameterNameException(string.Format(Messages.InvalidParameterName, parameterName));
        }

        public static ProviderNotFoundException ProviderNotFound(string parameterName, string scopeName)
        {
            // This method throws the exception it builds rather than returning it, so the call
            // itself raises ProviderNotFoundException.
            throw new ProviderNotFoundException(string.Format(Messages.ProviderNotFound, parameterName, scopeName));
        }
    }
}
