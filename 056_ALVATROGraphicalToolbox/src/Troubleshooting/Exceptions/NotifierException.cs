namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a report cannot be sent: the notifiers are not configured or a send failed.
    /// </summary>
    [Serializable]
    public class NotifierException : Exception
    {
        public NotifierException(string message)
            : base(message)
        {
        }
    }
}
