/*
 * Gathering report that logs action messages, optionally flagged as failures, writes itself to a
 * stream and exposes a FileName.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    using System.IO;

    public interface IGatheringReportGenerator
    {
        string FileName { get; }
        void LogAction(string actionMessage, bool failure);
        void LogAction(string actionMessage);
        void WriteReport(Stream targetStream);
    }
}
