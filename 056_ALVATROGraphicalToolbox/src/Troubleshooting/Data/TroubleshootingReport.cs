/*
 * Bundles one stored troubleshooting report: the archive bytes and file name, a text account of
 * what was gathered, and the mails that go with it.
 */
using System.Collections.Generic;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Data
{
    [System.Serializable]
    public class TroubleshootingReport : ITroubleshootingReport
    {
        private List<IMailContent> messages;

        #region Properties

        public byte[] ArchiveContent { get; set; }

        public string ArchiveName { get; set; }

        public string GatheringReport { get; set; }

        public List<IMailContent> Messages
        {
            // Created on first read and never replaced, so every caller adds messages to this same
            // list.
            get { return messages ?? (messages = new List<IMailContent>()); }
        }

        #endregion
    }
}
