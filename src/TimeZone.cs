/*
 * Describes a time zone as a base offset with a daylight and a standard transition rule. Each rule
 * gives a month, which occurrence of a weekday in it, a time of day and its own offset. Create on
 * each struct returns explicit start values for every field.
 */
namespace EWS
{
	using System;
	using System.Runtime.InteropServices;
	using global::EWS.EWS;

	[ComVisible(true)]
	public struct TimeChangeInfo
	{
		public int Offset;
		public MonthNamesType Month;
		public DayOfWeekIndexType DayOfWeekIndex;
		public DayOfWeekType DayOfWeek;
		public int Hour;
		public int Minute;
		public int Second;
		public int Milliseconds;

		public static DayOfWeekType ToDayOfWeekType(string daysOfWeek)
		{
			// Matches exact, case-sensitive English day names; any other text, null included, maps
			// to Sunday.
			switch (daysOfWeek)
			{
				case "Sunday":
					return DayOfWeekType.Sunday;
				case "Monday":
					return DayOfWeekType.Monday;
				case "Tuesday":
					return DayOfWeekType.Tuesday;
				case "Wednesday":
					return DayOfWeekType.Wednesday;
				case "Thursday":
					return DayOfWeekType.Thursday;
				case "Friday":
					return DayOfWeekType.Friday;
				case "Saturday":
					return DayOfWeekType.Saturday;
				default:
					return DayOfWeekType.Sunday;
			}
		}

		public static TimeChangeInfo Create()
		{
			TimeChangeInfo info = new TimeChangeInfo();

			info.Offset = 0;
			info.Month = MonthNamesType.January;
			info.DayOfWeekIndex = DayOfWeekIndexType.First;
			info.DayOfWeek = DayOfWeekType.Sunday;
			info.Hour = 0;
			info.Minute = 0;
			info.Second = 0;
			info.Milliseconds = 0;
			return info;
		}
	}

	[ComVisible(true)]
	public struct TimeZoneInfo
	{
		public int Offset;
		public TimeChangeInfo Dst;
		public TimeChangeInfo St;

		public static TimeZoneInfo Create ()
		{
			TimeZoneInfo info = new TimeZoneInfo();
			info.Offset = 0;
			info.Dst = TimeChangeInfo.Create();
			info.St = TimeChangeInfo.Create();
			return info;
		}
	}
}
