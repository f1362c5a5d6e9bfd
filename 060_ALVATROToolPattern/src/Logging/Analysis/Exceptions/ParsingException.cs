/*
 * Defines an application exception for parsing failures, with a message and optionally the inner
 * exception that caused it.
 */
using System;

namespace ALVATRO.ToolPattern.Logging.Analysis.Exceptions
{
    public class ParsingException : ApplicationException
    {
        public ParsingException (string message)
            : base (message)
        { 
        }

        public ParsingException (string message, Exception innerException)
            : base (message, innerException)
        { 
        }
    }
}
