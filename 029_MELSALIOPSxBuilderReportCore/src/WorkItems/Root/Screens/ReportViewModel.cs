/*
 * Binds ReportModel to the report screen by closing DefaultViewModel over that model type. The
 * constructor passes the single-screen controller and the model instance to the base class and
 * adds no state or logic of its own.
 */
using MELSALIO.Common.Utilities;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;

namespace MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Screens
{
    public class ReportViewModel
        : DefaultViewModel<ReportModel>
    {
        #region Constructors
        /// <summary>
        /// Initializes the view model adapter.
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="modelView"></param>
        public ReportViewModel(SingleScreenController controller, ReportModel modelView)
            : base(controller, modelView)
        {
        }
        #endregion
    }
}
