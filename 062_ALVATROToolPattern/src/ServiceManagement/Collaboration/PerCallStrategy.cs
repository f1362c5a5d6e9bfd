/*
 * Each call resolves the session controller from the connector's service locator, builds a session
 * id from the operation inputs, gets or creates that session through SessionManager, and resolves
 * the service contract from the session's locator. The call therefore runs against a per-session
 * service. The id is kept in a field between JoinSession and LeaveSession, so LeaveSession must
 * follow JoinSession on the same instance.
 */
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    internal class PerCallStrategy : ISessionEstablishingStrategy
    {
        #region Private member

        private readonly SessionConnector sessionConnector;
        private string sessionId;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="sessionConnector">Session connector owning this strategy</param>
        internal PerCallStrategy(SessionConnector sessionConnector)
        {
            this.sessionConnector = sessionConnector;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Join Session private api
        /// </summary>
        /// <param name="instance">Service Interface</param>
        /// <param name="inputs">Parameters to the service operation</param>
        /// <returns>Session Service interface</returns>
        public object JoinSession(object instance, object[] inputs)
        {
            var controller = (SessionController)this.sessionConnector.ServiceLocator.GetInstance(this.sessionConnector.SessionController);
            // Stored so that LeaveSession detaches from the same session this call joined.
            this.sessionId = controller.BuildSessionId(inputs);
            var session = SessionManager.CreateSession(controller.SessionName, this.sessionId);
            var serviceLocator = controller.BuildSessionParameters(session);
            // The session is supplied under the Session type for this resolution before the
            // contract type is resolved.
            var service = serviceLocator.With(typeof(Session), session).GetInstance(this.sessionConnector.ServiceContractType);
            // The service is resolved and returned either way; only attaching the client depends
            // on the controller.
            if (controller.CanJoinSession(this.sessionConnector.OperationName))
            {
                SessionManager.JoinSession(this.sessionId);
            }

            return service;
        }

        /// <summary>
        /// Method to detach from Session
        /// </summary>
        public void LeaveSession()
        {
            // The controller is resolved again here, and its answer for the operation name decides
            // whether the client is detached.
            var controller = (SessionController)this.sessionConnector.ServiceLocator.GetInstance(this.sessionConnector.SessionController);
            if (controller.CanLeaveSession(this.sessionConnector.OperationName))
            {
                SessionManager.LeaveSession(this.sessionId);
            }
        }

        #endregion
    }
}
