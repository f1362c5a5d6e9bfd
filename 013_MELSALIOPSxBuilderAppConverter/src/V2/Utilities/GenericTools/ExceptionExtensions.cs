using System;
using log4net;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.GenericTools
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns the original (first) exception along the chain of InnerExceptions.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Exception GetOriginalException(this Exception ex)
        {
            // Walks the InnerException chain to its innermost exception. Recursion depth equals
            // the chain length. A null receiver throws NullReferenceException.
            if (ex.InnerException == null)
                return ex;

            return GetOriginalException(ex.InnerException);
        }
    }
}
