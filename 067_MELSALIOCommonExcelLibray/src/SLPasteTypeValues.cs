namespace MELSALIO.Common.ExcelLibray
{
    /// <summary>
    /// What SLDocument.CopyCell pastes.
    /// </summary>
    public enum SLPasteTypeValues
    {
        /// <summary>
        /// Only the widths of the source columns, given to the target columns.
        /// </summary>
        Width,

        /// <summary>
        /// The cells with their contents and the source formatting.
        /// </summary>
        FormatSource
    }
}
