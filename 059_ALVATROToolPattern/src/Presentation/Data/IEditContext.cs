using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    // Represents the context of an edition command.
    public interface IEditContext : INotifyPropertyChanged
    {
        // Maximum number of undoable items
        int MaxItems
        {
            get;
            // The setter is part of the contract, so callers may change the limit at run time.
            set;
        }

        // Boolean value indicating whether the action can be un-done.
        bool CanUndo
        {
            // Changes to this value are announced by UndoChanged.
            get;
        }

        // Boolean value indicating whether an action can be re-done.
        bool CanRedo
        {
            // Changes to this value are announced by RedoChanged.
            get;
        }

        // Name of the action that will on the undo stack of the active filer if undo is called when the stack is not empty.
        IEnumerable<string> UndoActions
        {
            // Only enumeration is promised, with no count or indexer, so callers must enumerate to
            // inspect the names.
            get;
        }

        // Name of the action that will on the redo stack of the active filer if redo is called when the stack is not empty.
        IEnumerable<string> RedoActions
        {
            // Only enumeration is promised, as for UndoActions.
            get;
        }

        // Occurs when the undo state of the current filter context has changed.
        event EventHandler UndoChanged;

        // Occurs when the redo state of the current filter context has changed.
        event EventHandler RedoChanged;

        // Indicates that a generic action has been executed and that it should be undone at laterv.
        void Executed(IEditAction action, object state);

        // Called by an IUndoable item to indicate that it is no longer undoable.
        void Release(IEditAction action);

        // Undo all changes made to all stacks.
        void ClearHistory();

        // Undo the last action in the stack. Return true if the action was undone.
        bool Undo();

        // Redo the last undone action. Return true if the action was re-done.
        bool Redo();
    }
}
