namespace ALVATRO.GraphicalToolbox.DragDrop
{
    using System.Windows;

    /// <summary>
    /// Tracks the element a drop lands on and gives the item it stands for.
    /// </summary>
    public abstract class DropTargetTrackerBase : Freezable
    {
        /// <summary>
        /// Attaches the tracker to the element whose drops it tracks.
        /// </summary>
        public abstract void Attach(DependencyObject depObject);

        /// <summary>
        /// Gets the item under the cursor, or null when the cursor is not over the tracked element.
        /// </summary>
        public abstract object GetItem();
    }
}
