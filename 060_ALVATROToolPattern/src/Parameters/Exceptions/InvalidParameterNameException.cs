using System;

namespace ALVATRO.ToolPattern.Parameters.Exceptions
{
    /// <summary>
    /// Thrown by the parameters service when a parameter is given without a valid name.
    /// </summary>
    [Serializable]
    public class InvalidParameterNameException : Exception
    {
        public InvalidParameterNameException(string message)
            : base(message)
        {
        }
    }
}
