using System;

namespace ALVATRO.ToolPattern.ServiceModel.Exceptions
{
    /// <summary>
    /// Represents an error occured during the data service
    /// </summary>
    public class DataServiceException : ApplicationException
    {
        /// <summary>
        /// Service which throwed the exception
        /// </summary>
        public ServiceBase Service { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ALVATRO.ToolPattern.ServiceModel.DataServiceException class with a reference to the service which have thrown the error.
        /// </summary>
        /// <param name="service">The data service the error was declared by.</param>
        public DataServiceException(ServiceBase service)
        {
            // The service is stored as given with no null check, so Service can be null when a
            // caller passes none.
            Service = service;
        }
        /// <summary>
        /// Initializes a new instance of the ALVATRO.ToolPattern.ServiceModel.DataServiceException class with a reference to the service 
        /// which have thrown the error and the specified error message.
        /// </summary>
        /// <param name="service">The data service the error was declared by.</param>
        /// <param name="message">The error message.</param>
        public DataServiceException(ServiceBase service, string message)
            : base(message)
        {
            // Same rule as the other constructors: the service reference is kept unchecked and may
            // be null.
            Service = service;
        }

        /// <summary>
        /// Initializes a new instance of the ALVATRO.ToolPattern.ServiceModel.DataServiceException class with a reference to the service 
        /// which have thrown the error, the specified error message and a reference to the inner exception that is the cause of 
        /// this exception.
        /// </summary>
        /// <param name="service">The data service the error was declared by.</param>
        /// <param name="message">The error message.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is
        /// raised in a catch block that handles the inner exception.</param>
        public DataServiceException(ServiceBase service, string message, Exception innerException)
            : base(message, innerException)
        {
            // The inner exception goes to the base class. The service is kept alongside it so a
            // handler can tell which data service raised the error.
            Service = service;   
        }
    }
}
