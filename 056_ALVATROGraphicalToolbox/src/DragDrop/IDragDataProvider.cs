namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// Represents an object that provides the data of a drag operation to a <see cref="IDragDataConsumer"/>.
    /// </summary>
    public interface IDragDataProvider
    {
        /// <summary>
        /// Provides the data delivered through the drag and drop operation.
        /// </summary>
        object ProvideData();

        /// <summary>
        /// Removes the data from its original parent when the drag operation moved it.
        /// </summary>
        void UnparentData(object data);

        /// <summary>
        /// Gets the format of the data the provider provides.
        /// </summary>
        string GetFormat();
    }
}
