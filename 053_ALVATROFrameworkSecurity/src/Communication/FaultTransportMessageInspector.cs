namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Exchanges messages with client application.
    /// </summary>
    internal sealed class FaultTransportMessageInspector : IClientMessageInspector
    {
        /// <summary>
        ///     Possible types of fault exceptions.
        /// </summary>
        private readonly IEnumerable<Type> faultExceptionTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultTransportMessageInspector"/> class.
        /// </summary>
        /// <param name="supportedFaultExceptionTypes">Types of exceptions that can be send wrapped into a <see cref="MessageFault"/>.</param>
        public FaultTransportMessageInspector(IEnumerable<Type> supportedFaultExceptionTypes)
        {
            this.faultExceptionTypes = supportedFaultExceptionTypes;
        }

        /// <summary>
        /// Enables inspection or modification of a message after a reply message is received but prior to passing it back to the client application.
        /// </summary>
        /// <param name="reply"> The message to be transformed into types and handed back to the client application. </param>
        /// <param name="correlationState"> Correlation state data. </param>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Normal replies pass through untouched. Only faults are inspected.
            if (!reply.IsFault)
            {
                return;
            }

            // Passed by ref because the helper consumes the reply and puts a fresh copy in its
            // place.
            Exception exception = ExceptionMessageHelper.ExtractException(ref reply);
            if (exception != null && this.IsFaultExceptionSupported(exception))
            {
                // Throwing here gives the caller the exception type carried in the fault instead
                // of a FaultException. Faults that are unreadable or of unsupported types continue
                // as normal fault replies.
                throw exception;
            }
        }

        /// <summary>
        /// Checks whether given type is supported for sending as <see cref="MessageFault"/>.
        /// </summary>
        /// <param name="exception">Exception to check.</param>
        /// <returns>True if exception of the given type is supported; false otherwise.</returns>
        private bool IsFaultExceptionSupported(Exception exception)
        {
            if (this.faultExceptionTypes == null)
            {
                return true;
            }

            var exceptionType = exception.GetType();
            foreach (Type type in this.faultExceptionTypes)
            {
                // Matching includes subtypes, the same as on the service side.
                if (type.IsAssignableFrom(exceptionType))
                {
                    return true;
                }
            }

            return false;
        }

        #region IClientMessageInspector Members

        /// <summary>
        /// Enables inspection or modification of a message before a request message is sent to a service.
        /// </summary>
        /// <param name="request"> The message to be sent to the service. </param>
        /// <param name="channel"> The wcf client object channel. </param>
        /// <returns> The object that is returned as the correlationState argument of the  <see cref="AfterReceiveReply"/> method. </returns>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // No correlation state is used, so AfterReceiveReply always receives null.
            return null;
        }

        #endregion
    }
}
