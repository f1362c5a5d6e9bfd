using System;
using System.Reflection;

namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    /// Defines method and properties for an invocation.
    /// </summary>
    public interface IInvocation
    {
        /// <summary>
        /// Gets the type of the the target.
        /// </summary>
        Type TargetType { get; }

        /// <summary>
        /// Gets the method that was called on the target object.
        /// </summary>
        MethodBase Method { get; }

        /// <summary>
        /// Gets the target object.
        /// </summary>
        object Target { get; }

        /// <summary>
        /// Gets the arguments passed within the mehod.
        /// </summary>
        object[] Arguments { get; }
        /// <summary>
        /// Gets or sets the return value of the method.
        /// </summary>
        object ReturnValue { get; set; }

        /// <summary>
        /// Procceed to the invoke of the target method.
        /// </summary>
        void Proceed();
    }
}
