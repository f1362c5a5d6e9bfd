using System;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Marks the decorated object as being part of the SE.Common.ApplicationEnvirnonment service
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ApplicationEnvironmentAttribute : Attribute
    {
        /// <summary>
        /// Not inherited, so subclasses of a marked class are not themselves marked.
        /// </summary>
        public ApplicationEnvironmentAttribute()
        { }
    }
}
