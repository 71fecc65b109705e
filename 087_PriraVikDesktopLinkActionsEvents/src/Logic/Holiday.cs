/*
 * Computes the dates of six US federal holidays for a given year and gathers them for the current
 * year onward. New Year's Day, Independence Day and Christmas are fixed dates passed through
 * AdjustForWeekendHoliday. Memorial Day, Labor Day and Thanksgiving are found by walking to a
 * weekday, so they need no adjustment. HolidaysForNextTenYears formats the dates as string rows
 * for display, and Holidays returns raw dates for this year and next, which TimeLogicItem scans.
 * Both properties read DateTime.Now and rebuild their result on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Logic
{
    /// <summary>
    /// https://en.wikipedia.org/wiki/Federal_holidays_in_the_United_States
    /// </summary>
    public static class Holiday
    {
        public static DataTable HolidaysForNextTenYears
        {
            get
            {
                // Read once, so every row is based on the same starting year.
                int CurrentYear = DateTime.Now.Year;
                DataTable dt = new DataTable();
                // Columns are added by name only, so they hold strings; each row is the holiday
                // name, the weekday name of the adjusted date and the date formatted as
                // yyyy-MM-dd.
                dt.Columns.Add("Holiday");
                dt.Columns.Add("Day Of Week");
                dt.Columns.Add("Celebration Date");
                // i runs from 0 to 10, so eleven years (the current one plus ten) are produced
                // with six rows each, 66 rows in all, ordered by year and then by the fixed
                // holiday order below.
                for (int i = 0; i < 11; i++)
                {
                    // The weekday is taken after the weekend adjustment, so for the fixed-date
                    // holidays it is never Saturday or Sunday.
                    DateTime dtTemp = NewYearsDay(CurrentYear + i);
                    dt.Rows.Add(
                        new string[] { "New Year's Day", dtTemp.DayOfWeek.ToString(), dtTemp.ToString("yyyy-MM-dd") });
                    dtTemp = MemorialDay(CurrentYear + i);
                    dt.Rows.Add(
                        new string[] { "Memorial Day", dtTemp.DayOfWeek.ToString(), dtTemp.ToString("yyyy-MM-dd") });
                    dtTemp = IndependenceDay(CurrentYear + i);
                    dt.Rows.Add(
                        new string[] { "Independence Day", dtTemp.DayOfWeek.ToString(), dtTemp.ToString("yyyy-MM-dd") });
                    dtTemp = LaborDay(CurrentYear + i);
                    dt.Rows.Add(
                        new string[] { "Labor Day", dtTemp.DayOfWeek.ToString(), dtTemp.ToString("yyyy-MM-dd") });
                    dtTemp = Thanksgiving(CurrentYear + i);
                    dt.Rows.Add(
                        new string[] { "Thanksgiving", dtTemp.DayOfWeek.ToString(), dtTemp.ToString("yyyy-MM-dd") });
                    dtTemp = Christmas(CurrentYear + i);
                    dt.Rows.Add(
                        new string[] { "Christmas", dtTemp.DayOfWeek.ToString(), dtTemp.ToString("yyyy-MM-dd") });
                }
                return dt;
            }
        }

        public static List<DateTime> Holidays
        {
            get
            {
                int CurrentYear = DateTime.Now.Year;
                List<DateTime> dts = new List<DateTime>();
                // Two years, current and next, give twelve dates. Next year matters because a New
                // Year's Day that falls on a Saturday moves back to December 31, which lies in the
                // current year.
                for (int i = 0; i < 2; i++)
                {
                    DateTime dtTemp = NewYearsDay(CurrentYear + i);
                    dts.Add(dtTemp);
                    dtTemp = MemorialDay(CurrentYear + i);
                    dts.Add(dtTemp);
                    dtTemp = IndependenceDay(CurrentYear + i);
                    dts.Add(dtTemp);
                    dtTemp = LaborDay(CurrentYear + i);
                    dts.Add(dtTemp);
                    dtTemp = Thanksgiving(CurrentYear + i);
                    dts.Add(dtTemp);
                    dtTemp = Christmas(CurrentYear + i);
                    dts.Add(dtTemp);
                }
                return dts;
            }
        }
        /// <summary>
        /// New Year's Day	January 1
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime NewYearsDay(int year)
        {
            // A January 1 on a Saturday moves back to December 31 of year - 1, so the result can
            // fall in the preceding year.
            DateTime new_year = AdjustForWeekendHoliday(new DateTime(year, 1, 1).Date);
            return new_year;
        }

        /// <summary>
        /// Christmas	December 25
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime Christmas(int year)
        {
            DateTime christmas = AdjustForWeekendHoliday(new DateTime(year, 12, 25).Date);
            return christmas;
        }

        /// <summary>
        /// Labor Day	September	First Monday
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime LaborDay(int year)
        {
            // Starts at the 1st and steps forward at most six days; if the 1st is a Thursday, four
            // steps reach Monday the 5th. The result always lies between the 1st and the 7th.
            DateTime labor_day = new DateTime(year, 9, 1);
            DayOfWeek dayweek = labor_day.DayOfWeek;
            while (dayweek != DayOfWeek.Monday)
            {
                labor_day = labor_day.AddDays(1);
                dayweek = labor_day.DayOfWeek;
            }
            return labor_day.Date;
        }

        /// <summary>
        /// Independence Day	July 4
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime IndependenceDay(int year)
        {
            DateTime independence_day = AdjustForWeekendHoliday(new DateTime(year, 7, 4).Date);
            return independence_day;
        }

        /// <summary>
        /// Thanksgiving	November	Fourth Thursday
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime Thanksgiving(int year)
        {
            // Days 1 to 30 are filtered to Thursdays; the first Thursday is day 1 to 7, so
            // ElementAt(3), the fourth, is day 22 to 28 and always exists.
            int day = Enumerable.Range(1, 30).Where(d =>
                new DateTime(year, 11, d).DayOfWeek == DayOfWeek.Thursday).ElementAt(3);// Thanksgiving (fourth Thursday in November)
            DateTime thanks = new DateTime(year, 11, day);
            return thanks.Date;
        }

        /// <summary>
        /// Memorial Day	May	Last Monday
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DateTime MemorialDay(int year)
        {
            // Walks back from May 31 at most six days, so the result is always between the 25th
            // and the 31st; if the 31st is a Wednesday, two steps back reach Monday the 29th.
            DateTime memorial_day = new DateTime(year, 5, 31);
            DayOfWeek dayweek = memorial_day.DayOfWeek;
            while (dayweek != DayOfWeek.Monday)
            {
                memorial_day = memorial_day.AddDays(-1);
                dayweek = memorial_day.DayOfWeek;
            }
            return memorial_day.Date;
        }
        /// <summary>
        /// Check if Holiday falls on weekend
        /// </summary>
        /// <param name="holiday"></param>
        /// <returns></returns>
        public static DateTime AdjustForWeekendHoliday(DateTime holiday)
        {
            // Saturday moves to the preceding Friday and Sunday to the following Monday; a weekday
            // is returned unchanged.
            if (holiday.DayOfWeek == DayOfWeek.Saturday)
            {
                return holiday.AddDays(-1);
            }
            else if (holiday.DayOfWeek == DayOfWeek.Sunday)
            {
                return holiday.AddDays(1);
            }
            else
            {
                return holiday;
            }
        }
    }
}
