namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a stored report cannot be removed; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class RemoveReportException : Exception
    {
        public RemoveReportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
