using System;

namespace ALVATRO.ToolPattern.Parameters.Exceptions
{
    /// <summary>
    /// Thrown by the parameters service when no provider stores a parameter in a scope.
    /// </summary>
    [Serializable]
    public class ProviderNotFoundException : Exception
    {
        public ProviderNotFoundException(string message)
            : base(message)
        {
        }
    }
}
