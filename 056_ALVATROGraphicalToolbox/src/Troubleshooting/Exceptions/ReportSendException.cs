namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when the stored reports cannot be sent; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class ReportSendException : Exception
    {
        public ReportSendException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
