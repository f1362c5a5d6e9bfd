using System;

namespace ALVATRO.ToolPattern.Parameters.Exceptions
{
    /// <summary>
    /// Thrown by the parameters service when no parameter of the given name is configured.
    /// </summary>
    [Serializable]
    public class ParameterNotFoundException : Exception
    {
        public ParameterNotFoundException(string message)
            : base(message)
        {
        }
    }
}
