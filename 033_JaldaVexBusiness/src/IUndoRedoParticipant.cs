namespace JaldaVex.Business
{
    /// <summary>
    /// Takes part in the global undo/redo: told of each state value that an undo or a redo commits.
    /// </summary>
    public interface IUndoRedoParticipant
    {
        void Undo(object state);

        void Redo(object state);
    }
}
