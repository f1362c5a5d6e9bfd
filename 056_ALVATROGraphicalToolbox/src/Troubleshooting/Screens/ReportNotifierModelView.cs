/*
 * Screen model for the list of stored troubleshooting reports, letting the user export, send or
 * delete them. It exposes the storage manager's collection directly and hands exports to the
 * exporter service. Sending runs through a context resolved from the service locator. Deleting
 * removes reports through the manager, then raises a change notification for Reports.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    public class ReportNotifierModelView : ModelView, IReportNotifierModelView
    {
        #region Attributes

        private readonly IServiceLocator serviceLocator;
        private readonly IReportStorageManager reportManager;
        private readonly IReportExporterService reportExporterService;

        #endregion

        #region Properties

        public ObservableCollection<ITroubleshootingReportInfo> Reports
        {
            // This is the manager's own collection, not a copy, so the view sees the changes the
            // manager makes to it.
            get { return reportManager.Reports; }
        }

        #endregion

        #region Constructors

        public ReportNotifierModelView(IServiceLocator serviceLocator, IReportStorageManager reportManager, IReportExporterService reportExporterService)
        {
            ALVATRO.ToolPattern.Requires.NotNull(serviceLocator, "serviceLocator");
            ALVATRO.ToolPattern.Requires.NotNull(reportManager, "reportManager");
            ALVATRO.ToolPattern.Requires.NotNull(reportExporterService, "reportExporterService");
            this.serviceLocator = serviceLocator;
            this.reportManager = reportManager;
            this.reportExporterService = reportExporterService;
        }

        #endregion

        #region ModelView implementation

        public void ExportReports(string folderPath, IList<TroubleshootingReportInfo> reportsToSend)
        {
            // Hands the target folder and the selected report infos to the exporter service.
            reportExporterService.Export(folderPath, reportsToSend);
        }

        public void SendReports()
        {
            // Resolved at call time from the service locator; a ReportSendException from Execute
            // reaches the caller unhandled.
            var ctx = serviceLocator.GetInstance<ITroubleshootingContext>();
            ctx.Execute();
        }

        public void DeleteReports()
        {
            // Takes a snapshot first, so the loop does not enumerate the collection that Remove
            // may change.
            ITroubleshootingReportInfo[] reportsToDelete = Reports.ToArray();
            foreach (ITroubleshootingReportInfo reportToDelete in reportsToDelete)
            {
                reportManager.Remove(reportToDelete);
            }
            // Raised once, after all removals, so bound views refresh a single time.
            OnPropertyChanged("Reports");
        }

        public void DeleteReports(IList<TroubleshootingReportInfo> reportsToDelete)
        {
            // Only the listed reports are removed; the others stay in storage.
            foreach (TroubleshootingReportInfo reportToDelete in reportsToDelete)
            {
                reportManager.Remove(reportToDelete);
            }
            OnPropertyChanged("Reports");
        }

        #endregion
    }
}
