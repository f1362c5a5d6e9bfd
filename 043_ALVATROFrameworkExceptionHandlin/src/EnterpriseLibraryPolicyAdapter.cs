using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using ALVATRO.ToolPattern.ExceptionHandling;

namespace ALVATRO.Framework.ExceptionHandling
{
    /// <summary>
    ///		This class allows to use Microsoft exceptionPolicy inside ALVATRO one.
    /// </summary>
    public class EnterpriseLibraryPolicyAdapter : IExceptionPolicy
    {
        private readonly ExceptionPolicyImpl exceptionPolicy;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnterpriseLibraryPolicyAdapter"/> class.
        /// </summary>
        /// <param name="exceptionPolicy">The exception policy.</param>
        public EnterpriseLibraryPolicyAdapter(ExceptionPolicyImpl exceptionPolicy)
        {
            this.exceptionPolicy = exceptionPolicy;
        }

        ///<inheritDocs />
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Design concern")]
        public HandlingResult Handle(Exception exception)
        {
            try
            {
                // True means the policy asks for the exception to be rethrown, so it is reported
                // as not handled.
                var rethrowNeeded = exceptionPolicy.HandleException(exception);
                if(rethrowNeeded)
	            {
                    return HandlingResult.NotHandledResult();
	            }

                return HandlingResult.HandledResult();
            }
            catch (Exception ex)
            {
                // An exception thrown while the policy is handling, including one it throws on
                // purpose as a replacement, is passed back as relayed and not allowed to
                // propagate.
                return HandlingResult.RelayedResult(ex);
            }
        }
    }
}
