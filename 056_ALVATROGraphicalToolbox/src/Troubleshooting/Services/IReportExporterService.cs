/*
 * Exports a list of concrete TroubleshootingReportInfo entries to a location given as a string.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    using System.Collections.Generic;

    using ALVATRO.GraphicalToolbox.Troubleshooting.Data;

    public interface IReportExporterService
    {
        void Export(string location, IList<TroubleshootingReportInfo> reportsToSend);
    }
}
