/*
 * Describes a stored report by its creation date, file name and size in bytes.
 */
using System;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Data
{
    public interface ITroubleshootingReportInfo
    {
        DateTime CreationDate { get; set; }
        string FileName { get; set; }
        long FileSize { get; set; }
    }
}
