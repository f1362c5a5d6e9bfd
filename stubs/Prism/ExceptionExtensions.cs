// Stand-in for Prism (the outside WPF composition library), written for this project:
// the list of exception types that only wrap the exception of interest (container and locator failures).
using System;
using System.Collections.Generic;

namespace Prism
{
    public static class ExceptionExtensions
    {
        private static readonly List<Type> frameworkExceptionTypes = new List<Type>();

        /// <summary>Registers an exception type that the composition framework wraps others in; each type once.</summary>
        public static void RegisterFrameworkExceptionType(Type frameworkExceptionType)
        {
            if (frameworkExceptionType == null) throw new ArgumentNullException(nameof(frameworkExceptionType));
            if (!typeof(Exception).IsAssignableFrom(frameworkExceptionType))
                throw new ArgumentException(frameworkExceptionType.FullName + " is no exception type.", nameof(frameworkExceptionType));

            lock (frameworkExceptionTypes)
            {
                if (!frameworkExceptionTypes.Contains(frameworkExceptionType))
                    frameworkExceptionTypes.Add(frameworkExceptionType);
            }
        }
    }
}
