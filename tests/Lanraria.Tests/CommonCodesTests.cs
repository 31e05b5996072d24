/*
 * Checks DateTimeCustom's week arithmetic and Util.GetBibleContents labels against fixed expected
 * values. Only the week-end test reads today's date, and it uses that date only to pick a future
 * date to check.
 */
using System;
using Lanraria.CommonCodes;
using Xunit;

namespace Lanraria.Tests
{
    // The calendar and Bible-label rules of the app's common codes.
    public class CommonCodesTests
    {
        /// <summary>
        /// Weeks count from the year's first Sunday, and days before that Sunday are week 0. For
        /// example, 1 Jan 2024 is a Monday, so it is week 0, and Sunday 7 Jan starts week 1.
        /// </summary>
        [Theory]
        [InlineData(2023, 1, 1, 1)]   // the year starts on a Sunday
        [InlineData(2023, 1, 8, 2)]
        [InlineData(2024, 1, 1, 0)]   // a Monday: its week began last year
        [InlineData(2024, 1, 7, 1)]
        public void YearWeekCountsWeeksFromTheFirstSunday(int year, int month, int day, int week)
        {
            Assert.Equal(week, DateTimeCustom.YearWeek(year, month, day));
        }

        [Fact]
        public void WeekEndDateIsTheWeeksSaturdayWhateverTheDateToday()
        {
            DateTime limit = DateTime.Now.AddDays(90);
            // The year starts past the 90-day limit, so the chosen date lies in the future. Feb 29
            // is skipped in non-leap years because the DateTime constructor would throw.
            for (int year = limit.Year + 1; ; year++)
            {
                if (limit.Month == 2 && limit.Day == 29 && !DateTime.IsLeapYear(year))
                    continue;
                DateTime day = new DateTime(year, limit.Month, limit.Day);
                // A Saturday or a month's last day is its own week end, which would make end > day
                // fail, so such dates are passed over.
                if (day.DayOfWeek == DayOfWeek.Saturday || day.Day == DateTime.DaysInMonth(year, day.Month))
                    continue;
                DateTime end = DateTimeCustom.GetWeekEndDate(year, day.Month, DateTimeCustom.MonthWeek(year, day.Month, day.Day));
                Assert.True(end > day);
                Assert.True(end.DayOfWeek == DayOfWeek.Saturday || end.Day == DateTime.DaysInMonth(year, day.Month));
                return;
            }
        }

        [Fact]
        public void PsalmLabelIsTheWholePsalmOrTheVerseRange()
        {
            // A range from verse 1 to verse 1 of one psalm labels the whole psalm, and the string
            // overload gives the same labels as the int one.
            Assert.Equal("23편", Util.GetBibleContents("시", 23, 1, 23, 1));
            Assert.Equal("23편1~6절", Util.GetBibleContents("시", 23, 1, 23, 6));
            Assert.Equal("23편", Util.GetBibleContents("시", "23", "1", "23", "1"));
            Assert.Equal("23편1~24편3절", Util.GetBibleContents("시", "23", "1", "24", "3"));
            Assert.Equal("3장-4장", Util.GetBibleContents("창", "3", "1", "4", "1"));
        }
    }
}
