#region

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.WorkItems;

#endregion

namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    /// <summary>
    /// Troubleshooting work item controller
    /// which controls the lifetime of the troubleshooting feature.
    /// </summary>
    public class TroubleshootingWorkItemController : WorkItemController
    {
        #region Private fields

        /// <summary>
        /// Both are resolved in Start. They stay null until then, which is why Dispose checks them.
        /// </summary>
        private IReportNotifierScreenController reportController;
        private ITroubleshootingWizardScreenController troubleshootingController;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TroubleshootingWorkItemController"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public TroubleshootingWorkItemController(WorkItem workItem)
            : base(workItem)
        {
        }

        #endregion

        #region WorkItemController methods

        /// <summary>
        /// Gets invoked when controller has been started.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // The report notifier runs before the wizard controller. The wizard controller's Start
            // can block on its modal dialogs.
            reportController = WorkItem.GetService<IReportNotifierScreenController>();
            reportController.Execute();

            troubleshootingController = WorkItem.GetService<ITroubleshootingWizardScreenController>();
            troubleshootingController.Execute();
        }

        #endregion

        #region IController members

        /// <summary>
        /// Disposes the controller.
        /// </summary>
        /// <param name="disposing">True to dispose the object.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes in the reverse order of creation and clears each field, so a second
                // Dispose does nothing.
                if (troubleshootingController != null)
                {
                    troubleshootingController.Dispose();
                    troubleshootingController = null;
                }

                if (reportController != null)
                {
                    reportController.Dispose();
                    reportController = null;
                }
            }
        }

        /// <summary>
        /// Determines whether the controller can be disposed.
        /// </summary>
        /// <returns>True if the controller can be disposed.</returns>
        public override bool CanDispose()
        {
            // Always allows disposal; no state here has to be kept alive.
            return true;
        }

        #endregion
    }
}
