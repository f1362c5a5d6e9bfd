namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Interface for a segment field (position number)
    /// </summary>
    public interface ISegmentField
    {
        /// <summary>
        /// Gets or sets the segment index for the current instance
        /// </summary>
        int Index { get; set; }
    }
}
