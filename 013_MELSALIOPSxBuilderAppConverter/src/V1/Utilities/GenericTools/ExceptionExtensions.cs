/*
 * Follows InnerException links recursively and returns the innermost exception, or the given one
 * when it has none.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools
{
    public static class ExceptionExtensions
    {
        public static Exception GetOriginalException(this Exception ex)
        {
            if (ex.InnerException == null)
                return ex;

            return ex.InnerException.GetOriginalException();
        }
    }
}
