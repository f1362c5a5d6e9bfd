using System;

namespace ALVATRO.ToolPattern.Configuration.ConfigurationAccessor
{
    /// <summary>
    /// Marks a configuration section that is kept in plain text, that is, never protected
    /// (encrypted) in the configuration file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class UnprotectedAttribute : Attribute
    {
    }
}
