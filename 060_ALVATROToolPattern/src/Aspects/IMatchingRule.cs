using System;
using System.Reflection;

namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    /// Defines method and properties for matching rules.
    /// </summary>
    public interface IMatchingRule
    {
        /// <summary>
        /// Returns a value indicating whether the rule matches the target type and method.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="method">The target method.</param>
        bool Matches(Type targetType, MethodBase method);
    }
}
