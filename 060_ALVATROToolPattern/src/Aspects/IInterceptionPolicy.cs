using System;
using System.Reflection;

namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    /// Defines method and properties for interception policies.
    /// </summary>
    public interface IInterceptionPolicy
    {
        /// <summary>
        /// Gets the name of the policy.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets a value indicating the policy is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets a collection of interceptors.
        /// </summary>
        IInterceptor[] Interceptors { get; }

        /// <summary>
        /// Occurs when it changed.
        /// </summary>
        event EventHandler Changed;

        /// <summary>
        /// Returns a value indicating whether the policy matches the target type and method.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="method">The target method.</param>
        bool Matches(Type targetType, MethodBase method);
    }
}
