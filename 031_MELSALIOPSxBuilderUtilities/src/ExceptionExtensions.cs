using System;

namespace MELSALIO.PSxBuilder.Utilities
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Get the original (innermost) exception
        /// </summary>
        /// <param name="ex">Exception to analyze</param>
        /// <returns>Original exception</returns>
        public static Exception GetOriginalException(this Exception ex)
        {
            // Follows the InnerException chain recursively; an exception without an inner
            // exception is returned as is.
            if (ex.InnerException == null)
                return ex;

            return ex.InnerException.GetOriginalException();
        }
    }
}
