/*
 * Checks that day names map to the day enum exactly, with Sunday returned for any other text, and
 * that a zone from TimeZoneInfo.Create has zero offsets and both its time changes set to January,
 * first Sunday, at midnight.
 */
using EWS.EWS;
using Xunit;

namespace EWS.Tests
{
    /// <summary>
    /// The time zone records handed to the host.
    /// </summary>
    public class TimeZoneTests
    {
        [Fact]
        public void DayNamesMapExactlyAndAnythingElseIsSunday()
        {
            Assert.Equal(DayOfWeekType.Monday, TimeChangeInfo.ToDayOfWeekType("Monday"));
            Assert.Equal(DayOfWeekType.Saturday, TimeChangeInfo.ToDayOfWeekType("Saturday"));
            // Lowercase "monday" falls back to Sunday, so the match is case-sensitive.
            Assert.Equal(DayOfWeekType.Sunday, TimeChangeInfo.ToDayOfWeekType("monday"));
            Assert.Equal(DayOfWeekType.Sunday, TimeChangeInfo.ToDayOfWeekType(null));
        }

        [Fact]
        public void NeutralZoneHasBothChangesAtMidnightOfTheFirstSundayOfJanuary()
        {
            TimeZoneInfo zone = TimeZoneInfo.Create();

            Assert.Equal(0, zone.Offset);
            // The same checks run against both the Dst and the St change.
            foreach (TimeChangeInfo change in new TimeChangeInfo[] { zone.Dst, zone.St })
            {
                Assert.Equal(0, change.Offset);
                Assert.Equal(MonthNamesType.January, change.Month);
                Assert.Equal(DayOfWeekIndexType.First, change.DayOfWeekIndex);
                Assert.Equal(DayOfWeekType.Sunday, change.DayOfWeek);
                Assert.Equal(0, change.Hour + change.Minute + change.Second + change.Milliseconds);
            }
        }
    }
}
