/*
 * Holds one entry of SessionManager's session list: the id and name used for lookups, stored
 * beside the Session itself. Both strings are copied when the entry is built.
 */
namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    internal class SessionDetails
    {
        /// <summary>
        /// SessionId
        /// </summary>
        internal string SessionId { get; set; }

        /// <summary>
        /// SessionName
        /// </summary>
        internal string SessionName { get; set; }

        /// <summary>
        /// Session
        /// </summary>
        internal Session Session { get; set; }

        internal SessionDetails(string sessionId, string sessionName, Session session)
        {
            this.SessionId = sessionId;
            this.SessionName = sessionName;
            Session = session;
        }
    }
}
