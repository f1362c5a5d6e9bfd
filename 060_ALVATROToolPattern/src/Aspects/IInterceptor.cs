namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    /// Defines method and properties for a interceptor.
    /// </summary>
    public interface IInterceptor
    {
        /// <summary>
        /// Gets a number which represent the priority of the interceptor.
        /// </summary>
        /// <remarks>
        /// The priority is useful for sorting interceptors in a interception policy.
        /// </remarks>
        int Priority { get; }

        /// <summary>
        /// Intercepts the specified invocation.
        /// </summary>
        /// <param name="invocation">The invocation.</param>
        void Intercept(IInvocation invocation);
    }
}
