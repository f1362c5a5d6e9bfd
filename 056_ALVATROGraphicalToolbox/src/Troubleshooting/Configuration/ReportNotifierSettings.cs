/*
 * Keeps the reminder state for report notification: when the user was last asked, how long to wait
 * before asking again and how often to check. RemindIn defaults to one day and CheckEvery to five
 * minutes.
 */
using System;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    [System.Serializable]
    public class ReportNotifierSettings : IReportNotifierSettings
    {
        #region Properties

        public DateTime? RecentlyAsked { get; set; }

        public TimeSpan RemindIn { get; set; }

        public TimeSpan CheckEvery { get; set; }

        #endregion

        #region Constructor

        public ReportNotifierSettings()
        {
            // The arguments are days, hours, minutes and seconds, so this is one day; CheckEvery
            // below is five minutes.
            RemindIn = new TimeSpan(1, 0, 0, 0);
            CheckEvery = new TimeSpan(0, 0, 5, 0);
        }

        #endregion

        #region Equals and GetHashCode implementation

        public bool Equals(ReportNotifierSettings other)
        {
            if (ReferenceEquals(null, other)) return false;
            // Only RecentlyAsked and RemindIn take part, so two settings that differ only in
            // CheckEvery are equal. Two null RecentlyAsked values compare equal.
            return RecentlyAsked == other.RecentlyAsked
                && RemindIn == other.RemindIn;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj.GetType() == typeof(ReportNotifierSettings) && Equals((ReportNotifierSettings)obj);
        }

        public override int GetHashCode()
        {
            // With no RecentlyAsked value, the hash falls back to RemindIn.
            if (RecentlyAsked == null) return RemindIn.GetHashCode();
            return RecentlyAsked.Value.GetHashCode();
        }

        #endregion
    }
}
