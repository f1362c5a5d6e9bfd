/*
 * Lightweight description of a stored report (creation time, file name and size), used to list
 * reports and to fetch the full report from the storage manager.
 */
using System;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Data
{
    [System.Serializable]
    public class TroubleshootingReportInfo : ITroubleshootingReportInfo
    {
        #region Properties

        public DateTime CreationDate { get; set; }

        public string FileName { get; set; }

        public long FileSize { get; set; }

        #endregion
    }
}
