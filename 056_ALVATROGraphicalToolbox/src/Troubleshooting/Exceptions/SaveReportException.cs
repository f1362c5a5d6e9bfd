namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a report cannot be stored; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class SaveReportException : Exception
    {
        public SaveReportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
