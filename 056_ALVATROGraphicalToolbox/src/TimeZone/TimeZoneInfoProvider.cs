/*
 * Supplies time zones from the operating system, either all of them as a sequence or one looked up
 * by its id.
 */
using System;
using System.Collections.Generic;

namespace ALVATRO.GraphicalToolbox.TimeZone
{
	public class TimeZoneInfoProvider : ITimeZoneInfoProvider
	{
		public IEnumerable<TimeZoneInfo> GetTimeZoneInfos()
		{
			return TimeZoneInfo.GetSystemTimeZones();
		}

        public TimeZoneInfo GetTimeZoneInfoById(string timeZoneId)
		{
			TimeZoneInfo result;
			try
			{
				result = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
			}
			catch (InvalidTimeZoneException)
			{
				// A zone whose system data is invalid yields null instead of propagating
				// InvalidTimeZoneException.
				result = null;
			}
			return result;
		}
	}
}
