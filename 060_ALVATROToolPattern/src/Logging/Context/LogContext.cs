using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;

namespace ALVATRO.ToolPattern.Logging.Context
{
    /// <summary>
    /// Gathers context information to be included in the log recording, as configured.
    /// </summary>
    [Serializable]
    public class LogContext : ILogContext
    {
        #region Member Variables
        /// <summary>
        /// The static constructor captures these once per AppDomain, so later changes, such as a
        /// machine rename, are not reflected.
        /// </summary>
        private static readonly String machineName;
        private static readonly String userDomainName;
        private static readonly String userName;
        private static readonly String domainName;
        private static readonly String processName;
        private static readonly Int32 processId;

        /// <summary>
        /// Created on first access through Extensions.
        /// </summary>
        private ICollection<ILogExtension> _extensions;
        #endregion

        #region Static Constructor
        static LogContext()
        {
            machineName = Environment.MachineName;
            userDomainName = Environment.UserDomainName;
            userName = Environment.UserName;
            // This holds the AppDomain friendly name, not a network domain name.
            domainName = AppDomain.CurrentDomain.FriendlyName;

            Process currentProcess = Process.GetCurrentProcess();

            processName = currentProcess.ProcessName;
            processId = currentProcess.Id;
        }
        #endregion

        #region ILogContext Members
        /// <summary>
        /// Gets or sets the name of the machine on which the logged event originated.
        /// </summary>
        public String MachineName { get; set; }

        /// <summary>
        /// Gets or sets the user domain name at the time the logged event was produced.
        /// </summary>
        public String UserDomainName { get; set; }

        /// <summary>
        /// Gets or sets the name of the user under which the logged event was produced.
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// Gets or sets the name of the application domain in which the logged event was produced.
        /// </summary>
        public String DomainName { get; set; }

        /// <summary>
        /// Gets or sets the name of the process in which the logged event was produced.
        /// </summary>
        public String ProcessName { get; set; }

        /// <summary>
        /// Gets or sets the Id of the process from which the logged event was produced.
        /// </summary>
        public Int32 ProcessId { get; set; }

        /// <summary>
        /// Gets or sets the name of the thread within the process in which the logged event was produced.
        /// </summary>
        public String ThreadName { get; set; }

        /// <summary>
        /// Gets or sets the unmanaged System.Threading.Thread.ManagedThreadId of the thread
        /// within the process in which the logged event was produced.
        /// </summary>
        public Int32 ThreadId { get; set; }

        /// <summary>
        /// Gets or sets the managed System.Threading.Thread.ManagedThreadId of the thread
        /// within the process in which the logged event was produced.
        /// </summary>
        public Int32 ManagedThreadId { get; set; }

        /// <summary>
        /// Gets the collection of log context extensions.
        /// <seealso cref="Logging.Context.ILogContext"/>
        /// </summary>
        public ICollection<ILogExtension> Extensions
        {
            get
            {
                // Callers always get a collection and never null.
                if (_extensions == null)
                    _extensions = new Collection<ILogExtension>();

                return _extensions;
            }
        }
        #endregion

        #region Operations

        /// <summary>
        /// Copies the process-wide values into instance properties so that a serialized context
        /// carries them. Thread values come from the calling thread, so call this on the thread
        /// that logs the event.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand)]
        public void Refresh()
        {

            MachineName = machineName;
            UserDomainName = userDomainName;
            UserName = userName;
            DomainName = domainName;
            ProcessName = processName;
            ProcessId = processId;

            Thread currentThread = Thread.CurrentThread;

            ThreadName = currentThread.Name;
            // This is the native OS thread ID, which differs from ManagedThreadId. The cast from
            // uint wraps any value above Int32.MaxValue into a negative number.
            ThreadId = (Int32)GetCurrentThreadId();
            ManagedThreadId = currentThread.ManagedThreadId;
        }
        #endregion

        /// <summary>
        /// Imports the native function from Kernel32.dll.
        /// </summary>
        [DllImport("Kernel32.Dll")]
        static extern uint GetCurrentThreadId();

    }
}
