namespace ALVATRO.ToolPattern.ExceptionHandling
{
    /// <summary>
    /// Specifies how an exception should be handled.
    /// </summary>
    public enum HandlingPostAction
    {
        /// <summary>
        /// <para>Indicates that the policy should rethrowing the original exception.</para>
        /// <para>Calling context: this value should only used when executing or exception shielding, to indicate that the call stack should be unwound rather than continuing normal execution..</para>
        /// </summary>
        Rethrow,

        /// <summary>
        /// <para>Indicates that the policy has been threw a new exception and the caller should throw the handler exception which was created.</para>
        /// <para>Calling context: exception shielding.</para>
        /// </summary>
        Throw,

        /// <summary>
        /// <para>Indicates that an exception handler has dealt with the exception completely.</para>
        /// <para>Calling context: this value should only used when executing or exception shielding, to indicate that normal execution should continue as if no exception occurred.</para>
        /// </summary>
        Handled
    }
}
