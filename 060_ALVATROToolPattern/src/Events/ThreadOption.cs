namespace ALVATRO.ToolPattern.Events
{
    /// <summary>
    /// The <see cref="ThreadOption"/> enumeration is used to specify the thread of execution
    /// when invoking an event subscription.
    /// </summary>
    /// <seealso cref="EventBroker"/>
    public enum ThreadOption
    {
        /// <summary>
        /// Specifies an event handler is executed synchronously on same thread that raised it.
        /// </summary>
        Publisher,
        /// <summary>
        /// Specifies an event handler is executed asynchronously on any available System.Threading.ThreadPool thread.
        /// </summary>
        Background,
        /// <summary>
        /// Specifies an event handler is executed on user interface thread.
        /// </summary>
        UserInterface
    }
}
