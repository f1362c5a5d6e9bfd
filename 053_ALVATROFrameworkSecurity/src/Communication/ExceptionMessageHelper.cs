namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Helper class for handling exception in wcf message.
    /// </summary>
    internal static class ExceptionMessageHelper
    {
        /// <summary>
        /// Creates a fault <see cref="Message"/> for the specified exception.
        /// </summary>
        /// <param name="exception">
        ///     Exception being sent.
        /// </param>
        /// <param name="version">
        ///     The <see cref="MessageVersion"/> for the fault message.
        /// </param>
        /// <returns>
        ///     New <see cref="Message"/> object as a wrapper of the exception.
        /// </returns>
        public static Message CreateMessage(Exception exception, MessageVersion version)
        {
            var transport = new ExceptionTransportFault(exception);
            if (transport == null)
            {
                return null;
            }

            // The fault is built by reflection as FaultException<T>, where T is the runtime type
            // of the transport object.
            var faultType = typeof(FaultException<>).MakeGenericType(transport.GetType());
            // The exception message becomes the fault reason text.
            var fault = (FaultException)Activator.CreateInstance(faultType, transport, exception.Message);
            var messageFault = fault.CreateMessageFault();
            // The message action is taken from the fault, so it follows the generic fault type.
            return Message.CreateMessage(version, messageFault, fault.Action);
        }

        /// <summary>
        /// Will extract <see cref="Exception"/> from a <see cref="Message"/>.
        /// </summary>
        public static Exception ExtractException(ref Message message)
        {
            Exception exception = null;

            // A message can be read only once, so it is buffered first. One copy is parsed for the
            // fault, and a fresh copy replaces the caller's message. Int32.MaxValue removes the
            // buffer size limit.
            using (MessageBuffer buffer = message.CreateBufferedCopy(Int32.MaxValue))
            {
                try
                {
                    MessageFault messageFault = MessageFault.CreateFault(buffer.CreateMessage(), Int32.MaxValue);
                    
                    // A fault with no detail cannot carry the transport, so null is returned for
                    // it.
                    if (messageFault.HasDetail)
                    {
                        // A detail that does not deserialize as ExceptionTransportFault throws
                        // SerializationException. That exception is swallowed and the method
                        // returns null.
                        var transport = messageFault.GetDetail<ExceptionTransportFault>();
                        exception = transport.Exception;
                    }
                }
                catch (SerializationException)
                {
                }
                finally
                {
                    // This runs on every path, including failed parsing, so the caller always gets
                    // back a readable message.
                    message = buffer.CreateMessage();
                    buffer.Close();
                }
            }

            return exception;
        }
    }
}
