using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection
{

    /// <summary>
    /// Marks an assembly whose types TypeHelper scans. One per assembly.
    /// </summary>
    [AttributeUsage ( AttributeTargets.Assembly , AllowMultiple = false )]
    public sealed class TypeLookupAttribute : Attribute
    {
        public TypeLookupAttribute()
        {

        }
    }
}
