using System;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Flags an assembly as eligible to be searched for loose types
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class TypeLookupAttribute : Attribute
    {
        /// <summary>
        /// Only assemblies carrying this are scanned by TypeHelper lookups.
        /// </summary>
        public TypeLookupAttribute()
        { }
    }
}
