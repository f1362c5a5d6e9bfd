namespace ALVATRO.ToolPattern.Logging
{
    using System.Collections.Generic;

    /// <summary>
    /// The log context provides information at log level object containing runtime properties.
    /// </summary>
    /// <seealso cref="ILogRecord">ILogRecord - Log record type defines data structure for logging.</seealso>
    public interface ILogContext
    {
        /// <summary>
        /// Gets the name of the machine.
        /// </summary>
        /// <value>Name of console or network info.</value>
        string MachineName { get; }

        /// <summary>
        /// Gets the user domain.
        /// </summary>
        /// <value>Domain of logged on user or local one.</value>
        string UserDomainName { get; }

        /// <summary>
        /// Gets the name of the current logged on user.
        /// </summary>
        /// <value>Name of logged on user.</value>
        string UserName { get; }

        /// <summary>
        /// Thread in appdomain
        /// </summary>
        string DomainName { get; }

        /// <summary>
        /// Gets the name of the process.
        /// </summary>
        /// <value>Name of the process.</value>
        string ProcessName { get; }

        /// <summary>
        /// Gets the process id.
        /// </summary>
        /// <value>Id of the process.</value>
        int ProcessId { get; }

        /// <summary>
        /// Gets the name of the thread.
        /// </summary>
        /// <value>Name of the thread.</value>
        string ThreadName { get; }

        /// <summary>
        /// Gets the thread id.
        /// </summary>
        /// <value>The thread id.</value>
        int ThreadId { get; }

        /// <summary>
        /// Gets the managed id of the thread.
        /// </summary>
        /// <value>Managed id of the thread.</value>
        int ManagedThreadId { get; }

        /// <summary>
        /// Gets the collection of logging extensions.
        /// </summary>
        /// <value>Collection of logging extensions.</value>
        ICollection<ILogExtension> Extensions { get; }

        /// <summary>
        /// Refreshes the context.
        /// </summary>
        void Refresh();
    }
}
