namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
    /// <summary>
    /// Keys of a recent item's metadata.
    /// </summary>
    public enum ItemMetadataKey
    {
        /// <summary>The path of the item; two items with the same name and path are the same item.</summary>
        PATH
    }
}
