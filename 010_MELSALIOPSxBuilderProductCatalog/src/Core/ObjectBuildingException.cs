/*
 * Exception for object-building failures whose message is built with String.Format from a format
 * string and arguments, optionally wrapping the underlying cause.
 */
using System;

namespace MELSALIO.PSxBuilder.ProductCatalog.Core
{
    public class ObjectBuildingException : Exception
    {
        public ObjectBuildingException(string format, params object[] arguments)
            : base(String.Format(format, arguments))
        { }

        public ObjectBuildingException(System.Exception innerException, string format, params object[] arguments)
                    : base(String.Format(format, arguments), innerException)
        { }
    }
}
