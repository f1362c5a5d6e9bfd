/*
 * Declares a session with an id and a name. ClientDetailsHeader entries are attached to it and
 * detached from it, and all of them can be listed.
 */
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    public interface ISession
    {
        string SessionId { get; }
        string SessionName { get; }

        void AttachClient(ClientDetailsHeader clientSessionDetails);
        void DetachClient(ClientDetailsHeader clientSessionDetails);

        ICollection<ClientDetailsHeader> GetAllClients();
    }
}
