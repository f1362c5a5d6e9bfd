/*
 * Callback contract that receives a DockingState value through OnDockingStateChanged.
 */
namespace ALVATRO.ToolPattern.Presentation.Docking
{
    public interface IDockingStateAware
    {
        void OnDockingStateChanged(DockingState state);
    }
}
