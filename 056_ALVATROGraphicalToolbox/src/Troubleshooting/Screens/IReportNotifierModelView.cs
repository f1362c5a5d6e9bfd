/*
 * View model for stored troubleshooting reports, with an observable Reports collection and
 * operations to export, delete and send reports. The export method and the delete overload that
 * takes a list accept the concrete TroubleshootingReportInfo type, not the interface that Reports
 * holds.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Data;

    public interface IReportNotifierModelView
    {
        ObservableCollection<ITroubleshootingReportInfo> Reports { get; }

        void ExportReports(string folderPath, IList<TroubleshootingReportInfo> reportsToSend);

        void DeleteReports();

        void DeleteReports(IList<TroubleshootingReportInfo> reportsToDelete);

        void SendReports();
    }
}
