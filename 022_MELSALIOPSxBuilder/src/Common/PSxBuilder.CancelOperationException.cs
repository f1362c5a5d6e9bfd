/*
 * Exception type that adds no data or behavior beyond the base Exception.
 */
using System;

namespace MELSALIO.PSxBuilder.Common
{
    public class CancelOperationException : Exception
    {
        public CancelOperationException()
        {
        }
    }
}
