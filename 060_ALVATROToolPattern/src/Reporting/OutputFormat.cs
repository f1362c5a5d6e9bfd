namespace ALVATRO.ToolPattern.Reporting
{
    /// <summary>
    /// Defines the output formats fort the reporting service.
    /// </summary>
    public enum OutputFormat
    {
        /// <summary>
        /// Selects the output document format passed to IReportingService.Render.
        /// </summary>
        DocX,
        PDF,
        HTML,
        /// <summary>
        /// Excel workbook, rendered by the reporting service (052).
        /// </summary>
        Excel
    }
}
