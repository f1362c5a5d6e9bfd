namespace MELSALIO.Common.ExcelLibray
{
    /// <summary>
    /// Extent of the values of a worksheet.
    /// </summary>
    public class SLWorksheetStatistics
    {
        /// <summary>
        /// Index of the last row holding a value (0 for an empty sheet).
        /// </summary>
        public int NumberOfRows { get; internal set; }

        /// <summary>
        /// Index of the last column holding a value (0 for an empty sheet).
        /// </summary>
        public int NumberOfColumns { get; internal set; }
    }
}
