namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// Represents an object that can accept data supplied by a <see cref="IDragDataProvider"/>.
    /// </summary>
    public interface IDragDataConsumer
    {
        /// <summary>
        /// Determines whether data of the specified format can be accepted.
        /// </summary>
        bool AcceptDataFormat(string format);

        /// <summary>
        /// Picks the format to take from the formats offered.
        /// </summary>
        string FindPreferredDataFormat(string[] formats);

        /// <summary>
        /// Determines whether the specified data can be accepted.
        /// </summary>
        bool AcceptData(object data);
    }
}
