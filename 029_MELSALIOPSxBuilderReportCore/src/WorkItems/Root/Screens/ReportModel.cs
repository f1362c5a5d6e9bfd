/*
 * Empty ModelView subclass that serves as the data model for the report screen.
 */
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Screens
{
    public class ReportModel
        : ModelView
    {
        public ReportModel()
        {
        }
    }
}
