// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// The handling of one exception type in a policy: its handler chain, then its post-handling action.
    /// </summary>
    public class ExceptionPolicyEntry
    {
        private readonly IList<IExceptionHandler> handlers;

        public ExceptionPolicyEntry(Type exceptionType, PostHandlingAction postHandlingAction, IEnumerable<IExceptionHandler> handlers)
        {
            if (exceptionType == null)
            {
                throw new ArgumentNullException("exceptionType");
            }

            if (handlers == null)
            {
                throw new ArgumentNullException("handlers");
            }

            ExceptionType = exceptionType;
            PostHandlingAction = postHandlingAction;
            this.handlers = handlers.ToList();
        }

        public Type ExceptionType { get; private set; }

        public PostHandlingAction PostHandlingAction { get; private set; }

        /// <summary>
        /// Runs the handlers in order, each on the exception the previous one returned; answers whether
        /// the caller should rethrow. With <see cref="ExceptionHandling.PostHandlingAction.ThrowNewException"/>
        /// the exception the chain ended with is thrown.
        /// </summary>
        public bool Handle(Exception exceptionToHandle)
        {
            if (exceptionToHandle == null)
            {
                throw new ArgumentNullException("exceptionToHandle");
            }

            Guid handlingInstanceId = Guid.NewGuid();
            Exception chainException = exceptionToHandle;
            foreach (IExceptionHandler handler in handlers)
            {
                try
                {
                    chainException = handler.HandleException(chainException, handlingInstanceId);
                }
                catch (Exception ex)
                {
                    throw new ExceptionHandlingException(string.Format("The handler {0} failed on {1}.", handler.GetType().Name, exceptionToHandle.GetType().Name), ex);
                }
            }

            switch (PostHandlingAction)
            {
                case PostHandlingAction.None:
                    return false;
                case PostHandlingAction.ThrowNewException:
                    if (chainException == null)
                    {
                        throw new ExceptionHandlingException(string.Format("The handlers of {0} returned no exception to throw.", exceptionToHandle.GetType().Name));
                    }

                    throw chainException;
                default:
                    return true;
            }
        }
    }
}
