/*
 * Stores reports and finds them by their info objects. Unlike the storage manager interface, it
 * lists reports as a plain sequence, not an observable collection.
 */
using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public interface IReportStorageProvider
    {
        ITroubleshootingReportInfo Save(ITroubleshootingReport report);
        IEnumerable<ITroubleshootingReportInfo> GetReportsInfo();
        ITroubleshootingReport GetReport(ITroubleshootingReportInfo reportInfo);
        void Remove(ITroubleshootingReportInfo reportInfo);
    }
}
