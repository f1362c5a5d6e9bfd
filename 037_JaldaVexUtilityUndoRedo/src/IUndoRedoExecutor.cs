namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// Reusable interface for undo/redo behaviors.
    /// </summary>
    public interface IUndoRedoExecutor
    {
        /// <summary>
        /// Executes the specified count.
        /// </summary>
        /// <param name="count">The count.</param>
        void Execute(int count);
    }
}
