namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// The result of a drag operation, passed to the DragDropCompleted command.
    /// </summary>
    public enum DragResult
    {
        /// <summary>No result is known yet.</summary>
        Unknown,

        /// <summary>The user cancelled the drag.</summary>
        Cancelled,

        /// <summary>The data was dropped nowhere that accepted it.</summary>
        Failed,

        /// <summary>A drop target accepted the data.</summary>
        Copy
    }
}
