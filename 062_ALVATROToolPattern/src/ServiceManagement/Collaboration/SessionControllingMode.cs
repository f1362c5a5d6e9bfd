/*
 * Lists two session control modes, PerInstance and PerCall.
 */
namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    public enum SessionControllingMode
    {
        PerInstance,
        PerCall
    }
}
