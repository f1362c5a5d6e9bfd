using System.ServiceModel;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    /// <summary>
    /// Per-instance strategy: the session id comes from the SessionInstanceExtension on the current
    /// WCF instance context, and the instance WCF supplies is used unchanged.
    /// </summary>
    public class PerInstanceStrategy : ISessionEstablishingStrategy
    {
        /// <summary>
        /// Alternate for attaching a session is using Session Manager. In case of WCF, we can get the client details header
        /// from Instance Context that WCF Runtime passes to all extensions.
        /// </summary>
        public object JoinSession(object instance, object[] inputs)
        {
            // Requires a current OperationContext with a SessionInstanceExtension attached;
            // without one the Find result is null and the next line fails.
            var instanceContextExtension = OperationContext.Current.InstanceContext.Extensions.Find<SessionInstanceExtension>();
            SessionManager.JoinSession(instanceContextExtension.SessionId);
            return instance;
        }

        public void LeaveSession()
        {

            // Same precondition as JoinSession: the extension must still be present on the
            // instance context.
            var instanceContextExtension = OperationContext.Current.InstanceContext.Extensions.Find<SessionInstanceExtension>();
            SessionManager.LeaveSession(instanceContextExtension.SessionId);
        }
    }
}
