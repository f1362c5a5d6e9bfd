// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// One link of a handler chain: gets the exception the previous handler returned and returns the
    /// exception for the next one.
    /// </summary>
    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId);
    }

    /// <summary>
    /// What a policy entry does after its handlers ran.
    /// </summary>
    public enum PostHandlingAction
    {
        /// <summary>The exception is dealt with: the caller goes on.</summary>
        None,

        /// <summary>The caller is told to rethrow the original exception.</summary>
        NotifyRethrow,

        /// <summary>The exception returned by the last handler is thrown.</summary>
        ThrowNewException
    }

    /// <summary>
    /// A handler failed, or a policy was told to throw the exception of a chain that gave none.
    /// </summary>
    [Serializable]
    public class ExceptionHandlingException : Exception
    {
        public ExceptionHandlingException()
        {
        }

        public ExceptionHandlingException(string message)
            : base(message)
        {
        }

        public ExceptionHandlingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ExceptionHandlingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
