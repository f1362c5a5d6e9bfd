using CommonServiceLocator;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    /// <summary>
    /// Class responsible for controlling a session based on operation invoked on the service
    /// </summary>
    public abstract class SessionController
    {
        /// <summary>
        /// Name of Custom Session used to decide scoping of session
        /// </summary>
        public abstract string SessionName { get; }

        /// <summary>
        /// Method to Generate UniqueId of each session.
        /// </summary>
        /// <param name="inputs">Parameters to the service operation</param>
        /// <returns>Unique SessionId</returns>
        public abstract string BuildSessionId(object[] inputs);

        /// <summary>
        /// Method to provide custom session parameters that are available in session context
        /// </summary>
        /// <param name="session">Session constructed by session manager</param>
        /// <returns>Service Locator of session containing per session instances</returns>
        public virtual IServiceLocator BuildSessionParameters(Session session)
        {
            // By default the session itself is the locator, so services resolve from the session's
            // child container.
            return session;
        }

        /// <summary>
        /// Defines when to join the session based on Operation
        /// </summary>
        /// <param name="operationName">ServiceOperation invoked</param>
        /// <returns>Join session or not</returns>
        public virtual bool CanJoinSession(string operationName)
        {
            // Default joins for every operation; override to join only on selected operation
            // names.
            return true;
        }

        /// <summary>
        /// Defines when to leave the session based on Operation
        /// </summary>
        /// <param name="operationName">ServiceOperation invoked</param>
        /// <returns>Can Leave session or not</returns>
        public virtual bool CanLeaveSession(string operationName)
        {
            // Default leaves after every operation, which with the per-call flow means each client
            // is attached only for the duration of a call.
            return true;
        }
    }
}
