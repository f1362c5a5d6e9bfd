namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when reports cannot be exported; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class ReportExportException : Exception
    {
        public ReportExportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
