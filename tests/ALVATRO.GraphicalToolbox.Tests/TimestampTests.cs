/*
 * Checks timestamp conversion, formatting and resolution lookup against a fixed custom zone two
 * hours ahead of UTC, so results do not depend on the machine's zone. xUnit runs the constructor
 * before each test and Dispose after it. The constructor switches the thread to the invariant
 * culture, and Dispose restores the culture captured beforehand, because the time part of
 * formatted text follows the current culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ALVATRO.GraphicalToolbox.Timestamp;
using Xunit;

namespace ALVATRO.GraphicalToolbox.Tests
{
    public class TimestampTests : IDisposable
    {
        /// <summary>
        /// No adjustment rules are given, so the offset is exactly +2 hours all year.
        /// </summary>
        private static readonly TimeZoneInfo PlusTwo = TimeZoneInfo.CreateCustomTimeZone("Test+2", TimeSpan.FromHours(2), "Test+2", "Test+2");
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the culture that was
        /// current before it was overwritten.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public TimestampTests()
        {
            // The time part follows the current culture, the date part the formatter's FormatInfo.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }

        [Fact]
        public void A_utc_time_is_written_at_the_resolution_asked_for()
        {
            var utc = new DateTime(2020, 5, 1, 12, 34, 56, 789, DateTimeKind.Utc);
            var resolution = new TimestampResolutionProvider().GetResolutionByName("milliseconds");

            // Milliseconds resolution keeps .789. The time comes out as 12:34:56, the UTC input
            // itself, unlike ConvertToUTCString below, which shifts into the zone.
            Assert.Equal("05/01/2020 12:34:56.789", TimestampConverter.ConvertToString(utc, resolution, PlusTwo));
        }

        [Fact]
        public void The_days_resolution_writes_the_date_alone()
        {
            var utc = new DateTime(2020, 5, 1, 12, 34, 56, DateTimeKind.Utc);
            var resolution = new TimestampResolutionProvider().GetResolutionByName("days");

            Assert.Equal("05/01/2020", TimestampConverter.ConvertToString(utc, resolution, PlusTwo));
        }

        [Fact]
        public void The_shifted_time_is_written_in_the_time_zone()
        {
            var utc = new DateTime(2020, 5, 1, 23, 30, 0, DateTimeKind.Utc);
            var resolution = new TimestampResolutionProvider().GetResolutionByName("minutes");

            // 23:30 UTC plus two hours is 01:30 the next day, so the date rolls over to 05/02.
            Assert.Equal("05/02/2020 01:30", TimestampConverter.ConvertToUTCString(utc, resolution, PlusTwo));
        }

        [Fact]
        public void A_time_of_unspecified_kind_is_refused()
        {
            var unspecified = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Unspecified);

            // The constructor throws InvalidTimeZoneException for an Unspecified kind.
            Assert.Throws<InvalidTimeZoneException>(() => new LocalTimestamp(unspecified, PlusTwo));
        }

        [Fact]
        public void A_new_time_of_day_is_read_as_wall_time_in_the_zone()
        {
            var timestamp = new LocalTimestamp(new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc), PlusTwo);

            LocalTimestamp changed = timestamp.SetTimeOfDay(new TimeSpan(10, 0, 0));

            // 10:00 is read as wall time in the +2 zone, so the stored UTC value is 10 - 2 =
            // 08:00. DateTime equality ignores Kind, so Kind is asserted separately.
            Assert.Equal(new DateTime(2020, 5, 1, 8, 0, 0), changed.DateTime);
            Assert.Equal(DateTimeKind.Utc, changed.DateTime.Kind);
        }

        [Fact]
        public void A_new_date_keeps_the_wall_time_in_the_zone()
        {
            var timestamp = new LocalTimestamp(new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc), PlusTwo);

            LocalTimestamp changed = timestamp.SetDate(new DateTime(2020, 6, 10));

            // The wall time is 12:00 UTC + 2 = 14:00. Moving to 10 June keeps 14:00 there, which
            // is 12:00 UTC again.
            Assert.Equal(new DateTime(2020, 6, 10, 12, 0, 0), changed.DateTime);
        }

        [Fact]
        public void A_time_outside_utc_names_its_zone()
        {
            var formater = new TimestampFormater { FormatInfo = CultureInfo.InvariantCulture.DateTimeFormat };

            // The input is written unshifted, with six fractional digits (5 ms as .005000) and the
            // zone's name in parentheses.
            string text = formater.FormatWithTimeZoneValue(new DateTime(2020, 5, 1, 14, 0, 0, 5), PlusTwo);

            Assert.Equal("05/01/2020 14:00:00.005000 ( Test+2 )", text);
        }

        [Fact]
        public void Resolutions_go_from_the_finest_to_the_coarsest_and_are_found_by_exact_name()
        {
            var provider = new TimestampResolutionProvider();

            Assert.Equal(new[] { "microseconds", "milliseconds", "seconds", "minutes", "hours", "days" }, provider.GetTimestampResolutions().Select(r => r.Name));
            Assert.Equal("HH:mm:ss", provider.GetResolutionByName("seconds").TimeFormat);
            // Name lookup is case-sensitive: "Seconds" finds nothing and returns null rather than
            // throwing.
            Assert.Null(provider.GetResolutionByName("Seconds"));
        }
    }
}
