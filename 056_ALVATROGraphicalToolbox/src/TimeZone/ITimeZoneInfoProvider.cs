namespace ALVATRO.GraphicalToolbox.TimeZone
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Gives the time zones a view can show.
    /// </summary>
    public interface ITimeZoneInfoProvider
    {
        IEnumerable<TimeZoneInfo> GetTimeZoneInfos();

        TimeZoneInfo GetTimeZoneInfoById(string timeZoneId);
    }
}
