using System.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    // Represents a command presented to the user to undo or redo an action.
    public interface IEditAction : IUndoable
    {
        // Gets the action name to be displayed to user.
        string DisplayName { get; }

        // The amount of time (in milliseconds) for batching related undoable items into a single action as it is executed.
        int BatchingTimeout { get; }

        // Called when the specified action has changed.
        void Changed(IUndoable undoable, object state);
    }
}
