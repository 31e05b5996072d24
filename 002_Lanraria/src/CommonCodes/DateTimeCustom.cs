/*
 * Converts dates to Korean day names and Sunday-based day numbers, computes week numbers within a
 * year or month, and finds a week's first and last date inside a month. Weeks start on Sunday
 * throughout. YearWeek counts from the year's first Sunday. MonthWeek, GetWeekStartDate and
 * GetWeekEndDate each walk the month day by day from the 1st, starting at week 1 and adding one at
 * every later Sunday, so they agree on which week a day falls in. All methods are static and keep
 * no state, and an invalid year, month or day makes the DateTime constructor or DaysInMonth throw
 * ArgumentOutOfRangeException.
 */
using System;

namespace Lanraria.CommonCodes
{
    public class DateTimeCustom
    {
        /// <summary>
        /// 날짜에 해당하는 요일 구하기
        /// </summary>
        /// <param name="dateTime">날짜</param>
        /// <returns></returns>
        public static string GetDayOfWeek(DateTime dateTime)
        {
            string dayOfWeek = string.Empty;

            // Maps each DayOfWeek member to its Korean name, from Sunday as 일요일 through Saturday
            // as 토요일.
            switch (dateTime.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    dayOfWeek = "일요일";
                    break;
                case DayOfWeek.Monday:
                    dayOfWeek = "월요일";
                    break;
                case DayOfWeek.Tuesday:
                    dayOfWeek = "화요일";
                    break;
                case DayOfWeek.Wednesday:
                    dayOfWeek = "수요일";
                    break;
                case DayOfWeek.Thursday:
                    dayOfWeek = "목요일";
                    break;
                case DayOfWeek.Friday:
                    dayOfWeek = "금요일";
                    break;
                case DayOfWeek.Saturday:
                    dayOfWeek = "토요일";
                    break;
            }
            return dayOfWeek;
        }

        /// <summary>
        /// 날짜에 해당하는 요일 구하기
        /// </summary>
        /// <param name="dateTime">날짜</param>
        /// <returns></returns>
        public static int GetDayOfWeekInteger(DateTime dateTime)
        {
            int dayOfWeek = 0;

            // Produces the same 0–6 numbering as the DayOfWeek enum itself, with Sunday as 0 and
            // Saturday as 6.
            switch (dateTime.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    dayOfWeek = 0;
                    break;
                case DayOfWeek.Monday:
                    dayOfWeek = 1;
                    break;
                case DayOfWeek.Tuesday:
                    dayOfWeek = 2;
                    break;
                case DayOfWeek.Wednesday:
                    dayOfWeek = 3;
                    break;
                case DayOfWeek.Thursday:
                    dayOfWeek = 4;
                    break;
                case DayOfWeek.Friday:
                    dayOfWeek = 5;
                    break;
                case DayOfWeek.Saturday:
                    dayOfWeek = 6;
                    break;
            }
            return dayOfWeek;
        }

        /// <summary>
        /// 년도로부터 몇주차인지 계산
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static int YearWeek(int year, int month, int day)
        {
            int weekofyear = 0;

            System.DateTime date = new System.DateTime(year, month, day);
            int dayOfWeekNum = 0;
            // Sunday is 0 through Saturday as 6, so subtracting this from DayOfYear steps back to
            // the Sunday that opens the date's week.
            if (date.DayOfWeek == System.DayOfWeek.Sunday)
                dayOfWeekNum = 0;
            if (date.DayOfWeek == System.DayOfWeek.Monday)
                dayOfWeekNum = 1;
            if (date.DayOfWeek == System.DayOfWeek.Tuesday)
                dayOfWeekNum = 2;
            if (date.DayOfWeek == System.DayOfWeek.Wednesday)
                dayOfWeekNum = 3;
            if (date.DayOfWeek == System.DayOfWeek.Thursday)
                dayOfWeekNum = 4;
            if (date.DayOfWeek == System.DayOfWeek.Friday)
                dayOfWeekNum = 5;
            if (date.DayOfWeek == System.DayOfWeek.Saturday)
                dayOfWeekNum = 6;

            // This is the day of the year of that week's Sunday, and it is zero or negative when
            // that Sunday falls in the previous year. Example: 1 Jan 2025 is a Wednesday, so 1 − 3
            // = −2 and the result is week 0.
            int dayOfYear = date.DayOfYear - dayOfWeekNum;

            // 주는 일요일부터: 작년에 시작한 주는 0주차, 올해 첫 일요일부터 1주차
            if (dayOfYear <= 0)
                weekofyear = 0;
            else
                weekofyear = (dayOfYear + 6) / 7;

            // The ceiling division above maps a first Sunday on any of days 1–7 to week 1. A
            // Sunday on day 5 gives (5 + 6) / 7 = 1, and the next one on day 12 gives 18 / 7 = 2.
            return weekofyear;
        }

        /// <summary>
        /// 월에서 몇주차인지 계산
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static int MonthWeek(int year, int month, int day)
        {
            int weekofmonth =0;

            // Walks the month from the 1st. The 1st is always week 1 and each later Sunday opens a
            // new week, so in a month that starts on a Saturday the 1st is week 1 and the 2nd is
            // week 2.
            System.DateTime tmpDate = new System.DateTime(year, month, 1);
            int daycount = System.DateTime.DaysInMonth(year, month);

            for (int i = 0; i < daycount; i++)
            {
                System.DateTime test = tmpDate.AddDays(i);

                if (i == 0) weekofmonth = 1;
                else if (test.DayOfWeek == System.DayOfWeek.Sunday)
                    weekofmonth++;

                // Stops on the requested day. If day exceeds the month's length, the loop runs out
                // and the last day's week number is returned.
                if (test.Day == day)
                    break;
            }

            return weekofmonth;
        }

        /// <summary>
        /// 해당월 해당주차에 해당하는 시작일 구하기
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="week"></param>
        /// <returns></returns>
        public static DateTime GetWeekStartDate(int year, int month, int week)
        {
            int weekofmonth = 0;

            //시작날짜
            System.DateTime StartDate = new System.DateTime(year, month, 1);
            // Uses the same week counting as MonthWeek. The loop breaks on the first day whose
            // count equals the requested week, which is the 1st for week 1 and the opening Sunday
            // for later weeks.
            System.DateTime TestStartDate = new System.DateTime(year, month, 1);
            int daycount = System.DateTime.DaysInMonth(year, month);

            for (int i = 0; i < daycount; i++)
            {
                TestStartDate = StartDate.AddDays(i);

                if (i == 0) weekofmonth = 1;
                else if (TestStartDate.DayOfWeek == System.DayOfWeek.Sunday)
                    weekofmonth++;

                if (week == weekofmonth)
                    break;
            }

            // If week is zero, negative or beyond the month's last week, no day matches and the
            // last day of the month is returned.
            return TestStartDate;
        }

        /// <summary>
        /// 해당월 해당주차에 해당하는 종료일 구하기
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="week"></param>
        /// <returns></returns>
        public static DateTime GetWeekEndDate(int year, int month, int week)
        {
            int weekofmonth = 0;

            //끝나는 날짜
            System.DateTime EndDate = new System.DateTime(year, month, 1);
            System.DateTime TestEndDate = new System.DateTime(year, month, 1);
            int daycount = System.DateTime.DaysInMonth(year, month);

            // Today plus 90 days, read from the device clock, is a third stopping point, so the
            // result depends on when the method runs.
            System.DateTime sysTime = System.DateTime.Now.AddDays(90);

            for (int i = 0; i < daycount; i++)
            {
                TestEndDate = EndDate.AddDays(i);
                if (i == 0) weekofmonth = 1;
                else if (TestEndDate.DayOfWeek == System.DayOfWeek.Sunday)
                    weekofmonth++;

                // && binds tighter than ||, so every branch requires the requested week. The walk
                // stops on that week's Saturday, on the month's last day, or on the date 90 days
                // ahead, whichever comes first.
                if (week == weekofmonth && (TestEndDate.DayOfWeek == System.DayOfWeek.Saturday)
                    || (week == weekofmonth && TestEndDate.Day == daycount)
                    || (week == weekofmonth && TestEndDate.Date == sysTime.Date))
                    break;
            }

            // As in GetWeekStartDate, a week that never occurs leaves the month's last day.
            return TestEndDate;
        }
    }
}
