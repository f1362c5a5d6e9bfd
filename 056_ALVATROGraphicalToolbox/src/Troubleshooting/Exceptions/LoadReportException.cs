namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a stored report cannot be read.
    /// </summary>
    [Serializable]
    public class LoadReportException : Exception
    {
        public LoadReportException(string message)
            : base(message)
        {
        }

        public LoadReportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
