/*
 * Declares joining a session with an instance and untyped inputs, and leaving it.
 */
namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    internal interface ISessionEstablishingStrategy
    {
        object JoinSession(object instance, object[] inputs);
        void LeaveSession();
    }
}
