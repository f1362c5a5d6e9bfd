/*
 * Timing settings for report notifications; RecentlyAsked is nullable, so it may hold no time.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    using System;

    public interface IReportNotifierSettings
    {
        DateTime? RecentlyAsked { get; set; }
        TimeSpan RemindIn { get; set; }
        TimeSpan CheckEvery { get; set; }
    }
}
