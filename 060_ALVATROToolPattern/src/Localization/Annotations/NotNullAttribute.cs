using System;

namespace ALVATRO.ToolPattern.Localization.Annotations
{
    /// <summary>
    /// Marks a parameter, field or return value that is never null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue | AttributeTargets.Method)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
