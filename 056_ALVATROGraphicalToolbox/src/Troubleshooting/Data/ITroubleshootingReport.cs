/*
 * Pairs an archive's bytes and name with gathering report text and mail messages.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a troubleshooting report.
    /// </summary>
    public interface ITroubleshootingReport
    {
        byte[] ArchiveContent { get; set; }
        string ArchiveName { get; set; }
        string GatheringReport { get; set; }
        /// <summary>
        /// There is no setter, so callers change this list in place instead of replacing it.
        /// </summary>
        List<IMailContent> Messages { get; }
    }
}
