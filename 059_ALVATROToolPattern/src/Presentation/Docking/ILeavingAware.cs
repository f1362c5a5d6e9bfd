/*
 * Implementers may set Cancel on the passed CancelEventArgs to veto leaving.
 */
namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System.ComponentModel;

    public interface ILeavingAware
    {
        void OnLeaving(CancelEventArgs e);
    }
}
