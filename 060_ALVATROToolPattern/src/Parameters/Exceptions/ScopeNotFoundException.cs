using System;

namespace ALVATRO.ToolPattern.Parameters.Exceptions
{
    /// <summary>
    /// Thrown by the parameters service when no scope of the given name is configured, or no provider stores the parameter in it.
    /// </summary>
    [Serializable]
    public class ScopeNotFoundException : Exception
    {
        public ScopeNotFoundException(string message)
            : base(message)
        {
        }
    }
}
