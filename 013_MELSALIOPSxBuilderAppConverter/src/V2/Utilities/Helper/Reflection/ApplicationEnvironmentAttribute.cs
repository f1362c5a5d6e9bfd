/*
 * Parameterless marker attribute for classes; it may appear once per class and is not inherited by
 * subclasses.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection
{
    [AttributeUsage ( AttributeTargets.Class , AllowMultiple = false , Inherited =false )]
    public class ApplicationEnvironmentAttribute : Attribute
    {
        public ApplicationEnvironmentAttribute()
        {
        }
    }
}
