namespace ALVATRO.ToolPattern.Presentation.Screens
{
    using System;

    /// <summary>
    /// Marks a screen view of which more than one instance can be shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class GenericInstanceAttribute : Attribute
    {
    }
}
