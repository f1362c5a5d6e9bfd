namespace ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions
{
    using System;

    /// <summary>
    /// Raised when a data content provider cannot gather its data; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class DataContentProviderException : Exception
    {
        public DataContentProviderException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }
}
