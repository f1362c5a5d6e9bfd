/*
 * Keeps reports in an observable collection, with operations to save, load and remove a report.
 * Save returns an ITroubleshootingReportInfo for the saved report.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    using System.Collections.ObjectModel;

    using ALVATRO.GraphicalToolbox.Troubleshooting.Data;

    public interface IReportStorageManager
    {
        ObservableCollection<ITroubleshootingReportInfo> Reports { get; }
        ITroubleshootingReportInfo Save(ITroubleshootingReport report);
        ITroubleshootingReport GetReport(ITroubleshootingReportInfo reportInfo);
        void Remove(ITroubleshootingReportInfo reportInfo);
     }
}
