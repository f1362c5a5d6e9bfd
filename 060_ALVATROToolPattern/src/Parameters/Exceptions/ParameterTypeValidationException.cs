using System;

namespace ALVATRO.ToolPattern.Parameters.Exceptions
{
    /// <summary>
    /// Thrown by the parameters service when a value's type does not match the type of its parameter.
    /// </summary>
    [Serializable]
    public class ParameterTypeValidationException : Exception
    {
        public ParameterTypeValidationException(string message)
            : base(message)
        {
        }
    }
}
