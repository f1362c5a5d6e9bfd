using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Builds the exceptions the tool pattern throws, formatting their messages in the current culture.
    /// </summary>
    public static class ExceptionBuilder
    {
        /// <summary>
        /// Factory methods that return exceptions without throwing them, so callers write "throw
        /// ExceptionBuilder.X(...)". Messages pass through Format, which fills placeholders in the
        /// current culture only when arguments are given.
        /// </summary>
        public static NotSupportedException NotSupported()
        {
            return new NotSupportedException();
        }

        public static NotSupportedException NotSupported(string message, params object[] args)
        {
            return new NotSupportedException(Format(message, args));
        }

        public static InvalidOperationException InvalidOperation(string message, params object[] args)
        {
            return new InvalidOperationException(Format(message, args));
        }

        public static NotImplementedException NotImplemented()
        {
            return new NotImplementedException();
        }

        public static NotImplementedException NotImplemented(string message, params object[] args)
        {
            return new NotImplementedException(Format(message, args));
        }

        public static ArgumentException ArgumentNotValid(string parameterName, string message, params object[] args)
        {
            // The message is formatted, but the parameter name is passed as given.
            return new ArgumentException(Format(message, args), parameterName);
        }

        public static ArgumentException ArgumentNotExpectedType(string parameterName, Type expectedType)
        {
            // The parameter name and the expected type fill Messages.ArgumentNotExpectedType, and
            // the parameter name is also kept on the exception.
            return new ArgumentException(Format(Messages.ArgumentNotExpectedType, parameterName, expectedType), parameterName);
        }

        public static ArgumentOutOfRangeException ArgumentOutOfRange(string parameterName)
        {
            // Only the parameter name is passed, so the message is the framework's default one.
            return new ArgumentOutOfRangeException(parameterName);
        }

        /// <summary>A member that a derived class was expected to override was called on the base.</summary>
        public static NotImplementedException NotOverridden(string memberName)
        {
            return new NotImplementedException(Format(Messages.MemberNotOverridden, memberName));
        }

        public static ObjectDisposedException ObjectDisposed(object instance)
        {
            // The disposed object's full type name becomes the exception's object name, so
            // instance must not be null.
            return new ObjectDisposedException(instance.GetType().FullName);
        }

        public static KeyNotFoundException KeyNotFound(object key)
        {
            return new KeyNotFoundException(Format(Messages.KeyNotFound, key));
        }

        public static FileNotFoundException FileNotFound(string fileName)
        {
            // The file name fills the message and is also kept in the exception's FileName
            // property.
            return new FileNotFoundException(Format(Messages.FileNotFound, fileName), fileName);
        }

        private static string Format(string message, params object[] args)
        {
            // With no arguments the message is returned unformatted, so a message holding literal
            // braces, such as "use {x}", does not make string.Format throw. With arguments, ("{0}
            // of {1}", "a", 2) gives "a of 2".
            return args == null || args.Length == 0 ? message : string.Format(CultureInfo.CurrentCulture, message, args);
        }
    }
}
