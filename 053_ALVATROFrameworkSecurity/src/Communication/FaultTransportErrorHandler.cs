namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Handles errors passing them back to the client.
    /// </summary>
    internal sealed class FaultTransportErrorHandler : IErrorHandler
    {
        /// <summary>Possible types of fault exceptions.</summary>
        private readonly IEnumerable<Type> faultExceptionTypes;

        /// <summary>Specifies whether error has been handled.</summary>
        private bool errorHandled;

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultTransportErrorHandler"/> class.
        /// </summary>
        /// <param name="supportedFaultExceptionTypes">Types of exceptions that can be send wrapped into a <see cref="MessageFault"/>.</param>
        public FaultTransportErrorHandler(IEnumerable<Type> supportedFaultExceptionTypes)
        {
            // A null list means every exception type is sent through the transport.
            this.faultExceptionTypes = supportedFaultExceptionTypes;
        }

        /// <summary>
        /// Enables error-related processing and returns a value that indicates whether the dispatcher aborts the session and the instance context in certain cases.
        /// </summary>
        /// <param name="error">The exception thrown during processing.</param>
        /// <returns> true if  should not abort the session (if there is one) and instance context if the instance context is not <see cref="T:System.ServiceModel.InstanceContextMode.Single" />; otherwise, false. The default is false.</returns>
        public bool HandleError(Exception error)
        {
            // Returns the flag set by the latest ProvideFault on this instance, which WCF calls
            // before HandleError. It is true only when this handler replaced the fault.
            return this.errorHandled;
        }

        /// <summary>
        /// Enables the creation of a custom <see cref="MessageFault"/> that is returned to the client, and possibly modification of the <see cref="T:System.ServiceModel.Dispatcher.IErrorHandler" /> instance.
        /// </summary>
        /// <param name="error">The <see cref="Exception"/> object thrown in the course of the service operation.</param>
        /// <param name="version"> The SOAP version of the message.</param>
        /// <param name="fault"> The SOAP fault that is returned to the client, or null to send a FaultException<ExceptionDetail>.</param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // Reset first, so that any early return reports the error as not handled.
            this.errorHandled = false;

            if (error is FaultException)
            {
                // Let framework send this fault exception.
                error = this.ExtractExceptionFromFaultDetail(error);
                // Only a FaultException<ExceptionDetail> whose detail names a loadable exception
                // type produces a replacement. Any other fault is left for the framework to send.
                if (error == null)
                {
                    return;
                }
            }

            // Errors outside the configured types keep the framework's default fault.
            if (!this.IsFaultExceptionSupported(error))
            {
                return;
            }

            // The outgoing fault is replaced with a message that wraps the exception.
            fault = ExceptionMessageHelper.CreateMessage(error, version);
            this.errorHandled = true;
        }

        /// <summary>
        ///     Extracts exception from fault detail information.
        /// </summary>
        /// <param name="error"> The exception thrown during processing. </param>
        /// <returns> Extracted exception. </returns>
        private Exception ExtractExceptionFromFaultDetail(Exception error)
        {
            var fault = error as FaultException<ExceptionDetail>;
            if (fault == null)
            {
                return null;
            }

            // Detail.Type is the type name the framework recorded for the original exception.
            var exceptionType = this.LoadType(fault.Detail.Type);
            if (exceptionType == null)
            {
                return null;
            }

            // A detail naming a type that is not an exception yields null, so the default fault is
            // kept.
            if (!typeof(Exception).IsAssignableFrom(exceptionType))
            {
                return null;
            }

            // The new instance comes from the parameterless constructor. The original message,
            // stack trace and inner exception are not carried into it.
            return this.CreateExceptionInstance(exceptionType);
        }

        /// <summary>
        /// Loads a type for the assembly qualified name.
        /// </summary>
        /// <param name="typeToLoad">Assembly qualified name of the type.</param>
        /// <returns>Loaded type or null if type could not be loaded.</returns>
        private Type LoadType(string typeToLoad)
        {
            // A null or empty name yields null, as does any failure below.
            if (string.IsNullOrEmpty(typeToLoad))
            {
                return null;
            }

            // Load failures become null, so ProvideFault falls back to the framework's fault
            // instead of throwing from the error handler.
            try
            {
                return Type.GetType(typeToLoad);
            }
            catch (TypeLoadException)
            {
                return null;
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (FileLoadException)
            {
                return null;
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Creates instance of the exception type. 
        /// </summary>
        /// <param name="exceptionType">Type of the exception to create.</param>
        /// <returns>Instance of the exception.</returns>
        private Exception CreateExceptionInstance(Type exceptionType)
        {
            try
            {
                // Needs an accessible parameterless constructor. Abstract types, types without
                // one, and constructors that throw all yield null.
                return Activator.CreateInstance(exceptionType) as Exception;
            }
            catch (MissingMethodException)
            {
            }
            catch (MemberAccessException)
            {
            }
            catch (TargetInvocationException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (TypeLoadException)
            {
            }

            return null;
        }

        /// <summary>
        /// Checks whether given type is supported for sending as MessageFault.
        /// </summary>
        /// <param name="exception">Exception to check.</param>
        /// <returns>True if exception of the given type is supported; false otherwise.</returns>
        private bool IsFaultExceptionSupported(Exception exception)
        {
            // Same rule as the client inspector: a null list accepts every type.
            if (this.faultExceptionTypes == null)
            {
                return true;
            }

            var exceptionType = exception.GetType();
            foreach (Type type in this.faultExceptionTypes)
            {
                // Matching includes subtypes, so listing a base exception type accepts all
                // exceptions derived from it.
                if (type.IsAssignableFrom(exceptionType))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
