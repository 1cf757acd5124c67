/*
 * Tests the quarter, month and week period managers and the period checks in Authentication. Dates
 * come from D, which moves a nominal year onto the random base year Y, and each test uses a year
 * label from Site.Unique. Together these keep the periods of one run from overlapping those of
 * earlier runs on the same database. The tests add periods, find them by label, name, date or id,
 * edit and delete them, and check the previous-period lookups and whether given dates fall within
 * a stored period.
 */
using System;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class PeriodTests
    {
        /// <summary>
        /// Returns the key from the last row of a table. The tests use it on per-year lists where
        /// the last row is the second period added.
        /// </summary>
        private static int Id(DataTable table, string column) { return (int)table.Rows[table.Rows.Count - 1][column]; }

        /// <summary>每次运行各不相同的年份，同一数据库上多次运行的周期互不相遇</summary>
        private static readonly int Y = new Random().Next(2100, 9000);

        /// <summary>
        /// Keeps the month and day and shifts the year so that nominal 2061 maps to Y. With Y =
        /// 3000, D(2061, 1, 1) is 1 Jan 3000 and D(2064, 1, 1) is 1 Jan 3003. Because Y stays below
        /// 9000, the largest nominal year used (2064) lands no later than 9002, inside DateTime's
        /// range.
        /// </summary>
        private static DateTime D(int year, int month, int day) { return new DateTime(Y + year - 2061, month, day); }

        [Fact]
        public void QuarterPeriodsAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            QuarterDateManager quarters = new QuarterDateManager();
            string year = Site.Unique("");
            // A quarter row is name, year label, start day and end day.
            Assert.Equal(1, quarters.add(new object[] { "第一季度", year, D(2061, 1, 1), D(2061, 3, 31) }));
            Assert.Equal(1, quarters.add(new object[] { "第二季度", year, D(2061, 4, 1), D(2061, 6, 30) }));
            DataTable list = quarters.get("QuarterYear", new object[] { year });
            // Within one year label the quarters come back in the order they were added.
            Assert.Equal(new[] { "第一季度", "第二季度" }, Site.Column(list, "QuarterName"));
            int first = (int)list.Rows[0]["Quarter_Id"], second = (int)list.Rows[1]["Quarter_Id"];
            Assert.Equal(year, quarters.get("Quarter_Id", new object[] { first }).Rows[0]["QuarterYear"]);
            Assert.Contains(second.ToString(), Site.Column(quarters.get("QuarterStartDay", new object[] { D(2061, 4, 1) }), "Quarter_Id"));
            Assert.Contains(first.ToString(), Site.Column(quarters.get("QuarterName", new object[] { "第一季度" }), "Quarter_Id"));
            // GetQuarterDateByIds takes a single comma-separated string. The space after a comma
            // and the "x" entry do not prevent the two numeric ids from matching, and a string
            // with no valid id returns no rows.
            Assert.Equal(2, quarters.GetQuarterDateByIds(new object[] { first + ", " + second + ",x" }).Rows.Count);
            Assert.Empty(quarters.GetQuarterDateByIds(new object[] { "x" }).Rows);
            // An edit keyed on Quarter_Id takes every field with the id last; here only the end
            // day moves, to 29 June.
            Assert.Equal(1, quarters.edit("Quarter_Id", new object[] { "第二季度", year, D(2061, 4, 1), D(2061, 6, 29), second }));
            Assert.Equal(D(2061, 6, 29), quarters.get("Quarter_Id", new object[] { second }).Rows[0]["QuarterEndDay"]);
            Assert.Equal(1, quarters.del("Quarter_Id", new object[] { second }));
            Assert.Equal(new[] { "第一季度" }, Site.Column(quarters.get("QuarterYear", new object[] { year }), "QuarterName"));
            // The deleted id no longer matches, so only the first quarter comes back.
            Assert.Equal(1, quarters.GetQuarterDateByIds(new object[] { first + "," + second }).Rows.Count);
            Assert.DoesNotContain(second.ToString(), Site.Column(quarters.get(), "Quarter_Id"));
            // StrategicDateBll.get lists the quarter years, including this run's label.
            Assert.Contains(year, Site.Column(new StrategicDateBll().get(), "QuarterYear"));
        }

        [Fact]
        public void MonthAndWeekPeriodsAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            MonthDateManager months = new MonthDateManager();
            WeekDateManager weeks = new WeekDateManager();
            string year = Site.Unique("");
            // A month row adds the quarter name after the month name: month, quarter, year label,
            // start, end.
            Assert.Equal(1, months.add(new object[] { "一月", "第一季度", year, D(2062, 1, 1), D(2062, 1, 31) }));
            Assert.Equal(1, months.add(new object[] { "二月", "第一季度", year, D(2062, 2, 1), D(2062, 2, 28) }));
            // The second month added ends up last in the per-year list, so Id returns the February
            // row.
            int month = Id(months.get("MonthYear", new object[] { year }), "Month_Id");
            Assert.Equal("二月", months.getbyid(new object[] { month }).Rows[0]["MonthName"]);
            Assert.Equal(2, months.getMonthDate("MonthYear", "QuarterName", new object[] { year, "第一季度" }).Rows.Count);
            // Despite its name, getMonthDateStart is expected to return the month's end day (28
            // Feb) as a short date string.
            Assert.Equal(D(2062, 2, 28).ToShortDateString(), months.getMonthDateStart(new object[] { month }));
            // With a range of 15 Jan to 1 Mar, only February comes back; January, which starts
            // before the range, is left out.
            Assert.Equal(new[] { "二月" }, Site.Column(months.getMonthDateByStartDateEndDate(new object[] { D(2062, 1, 15), D(2062, 3, 1) }), "MonthName"));
            Assert.Equal(1, months.edit("Month_Id", new object[] { "2月", "第一季度", year, D(2062, 2, 1), D(2062, 2, 28), month }));
            // Other runs may leave months named "2月", so the rows are filtered by this month's id
            // before the single match is checked.
            Assert.Single(months.get("MonthName", new object[] { "2月" }).Select("Month_Id = " + month));
            Assert.Equal(1, months.del("Month_Id", new object[] { month }));
            Assert.Equal(1, months.get("MonthYear", new object[] { year }).Rows.Count);

            // A week row is week, quarter, month, year label, start, end.
            Assert.Equal(1, weeks.add(new object[] { "第一周", "第一季度", "一月", year, D(2062, 1, 1), D(2062, 1, 7) }));
            Assert.Equal(1, weeks.add(new object[] { "第二周", "第一季度", "一月", year, D(2062, 1, 8), D(2062, 1, 14) }));
            int week = Id(weeks.get("WeekYear", new object[] { year }), "Week_Id");
            Assert.Equal("第二周", weeks.getbyid(new object[] { week }).Rows[0]["WeekName"]);
            Assert.Equal(2, weeks.getWeekDate("WeekYear", "QuarterName", "MonthName", new object[] { year, "第一季度", "一月" }).Rows.Count);
            // As with months, getWeekDateStart is expected to return the week's end day, 14 Jan.
            Assert.Equal(D(2062, 1, 14).ToShortDateString(), weeks.getWeekDateStart(new object[] { week }));
            // With a range of 5 to 20 Jan, only the second week comes back; the first week starts
            // before the range.
            Assert.Equal(new[] { "第二周" }, Site.Column(weeks.getWeekDateByStartDateEndDate(new object[] { D(2062, 1, 5), D(2062, 1, 20) }), "WeekName"));
            Assert.Equal(1, weeks.edit("Week_Id", new object[] { "第2周", "第一季度", "一月", year, D(2062, 1, 8), D(2062, 1, 14), week }));
            Assert.Equal("第2周", weeks.get("Week_Id", new object[] { week }).Rows[0]["WeekName"]);
            Assert.Equal(1, weeks.del("Week_Id", new object[] { week }));
            Assert.Empty(weeks.get("Week_Id", new object[] { week }).Rows);
            Assert.Equal(1, weeks.get("WeekYear", new object[] { year }).Rows.Count);
        }

        [Fact]
        public void ThePreviousPeriodEndsBeforeThePeriodStarts()
        {
            Site.Open(userName: "system");
            QuarterDateManager quarters = new QuarterDateManager();
            MonthDateManager months = new MonthDateManager();
            WeekDateManager weeks = new WeekDateManager();
            string year = Site.Unique("");
            // Q0 is placed in 1753, long before every other period these tests add, so no stored
            // quarter ends before it starts and the lookup returns 0.
            quarters.add(new object[] { "Q0", year, new DateTime(1753, 1, 1), new DateTime(1753, 3, 31) });
            quarters.add(new object[] { "Q1", year, D(2064, 1, 1), D(2064, 3, 31) });
            quarters.add(new object[] { "Q2", year, D(2064, 4, 1), D(2064, 6, 30) });
            DataTable q = quarters.get("QuarterYear", new object[] { year });
            Assert.Equal(0, quarters.getPreQuarterDate(new object[] { q.Rows[0]["Quarter_Id"] }));
            // The quarter before Q2 is Q1, which ends on 31 Mar, the day before Q2 starts. Rows
            // are indexed in insertion order: 0 is Q0, 1 is Q1, 2 is Q2.
            Assert.Equal((int)q.Rows[1]["Quarter_Id"], quarters.getPreQuarterDate(new object[] { q.Rows[2]["Quarter_Id"] }));
            months.add(new object[] { "M1", "Q1", year, D(2064, 1, 1), D(2064, 1, 31) });
            months.add(new object[] { "M2", "Q1", year, D(2064, 2, 1), D(2064, 2, 28) });
            DataTable m = months.get("MonthYear", new object[] { year });
            Assert.Equal((int)m.Rows[0]["Month_Id"], months.getPreMonthDate(new object[] { m.Rows[1]["Month_Id"] }));
            weeks.add(new object[] { "W1", "Q1", "M1", year, D(2064, 1, 1), D(2064, 1, 7) });
            weeks.add(new object[] { "W2", "Q1", "M1", year, D(2064, 1, 8), D(2064, 1, 14) });
            DataTable w = weeks.get("WeekYear", new object[] { year });
            Assert.Equal((int)w.Rows[0]["Week_Id"], weeks.getPreWeekDate(new object[] { w.Rows[1]["Week_Id"] }));
            // An id that matches no row (-1) gives 0 for both months and weeks.
            Assert.Equal(0, months.getPreMonthDate(new object[] { -1 }));
            Assert.Equal(0, weeks.getPreWeekDate(new object[] { -1 }));
        }

        [Fact]
        public void ADateBelongsToThePeriodsAroundIt()
        {
            Site.Open(userName: "system");
            string year = Site.Unique("");
            new QuarterDateManager().add(new object[] { "第三季度", year, D(2063, 7, 1), D(2063, 9, 30) });
            Authentication auth = new Authentication();
            // IsExistSystemCycle is true when both dates lie within the named quarter of the given
            // year label, here the quarter's exact bounds. It is false when the start is one day
            // early, when the quarter name differs, or when the year label differs.
            Assert.True(auth.IsExistSystemCycle(D(2063, 7, 1), D(2063, 9, 30), year, "第三季度"));
            Assert.False(auth.IsExistSystemCycle(D(2063, 6, 30), D(2063, 8, 1), year, "第三季度"));
            Assert.False(auth.IsExistSystemCycle(D(2063, 7, 2), D(2063, 8, 1), year, "第二季度"));
            Assert.False(auth.IsExistSystemCycle(D(2063, 7, 2), D(2063, 8, 1), "1999", "第三季度"));

            MonthDateManager months = new MonthDateManager();
            WeekDateManager weeks = new WeekDateManager();
            months.add(new object[] { "七月", "第三季度", year, D(2063, 7, 1), D(2063, 7, 31) });
            weeks.add(new object[] { "第一周", "第三季度", "七月", year, D(2063, 7, 1), D(2063, 7, 7) });
            // A time of 18:00 on a month's last day still counts as inside the month, while the
            // day after does not. The week check expects the same at the week's last day and the
            // day after.
            Assert.True(months.IsEditMonthSummary(new object[] { D(2063, 7, 31).AddHours(18) }));
            Assert.False(months.IsEditMonthSummary(new object[] { D(2063, 8, 1) }));
            Assert.True(weeks.IsEditWeekSummary(new object[] { D(2063, 7, 7) }));
            Assert.False(weeks.IsEditWeekSummary(new object[] { D(2063, 7, 8) }));

            DateTime today = DateTime.Today;
            // The periods added around today make the no-argument getQuarterDate, getMonthDate and
            // getWeekDate include this run's year label. The month spans today alone and the week
            // ends today.
            new QuarterDateManager().add(new object[] { "本季度", year, today.AddDays(-1), today.AddDays(1) });
            months.add(new object[] { "本月", "本季度", year, today, today });
            weeks.add(new object[] { "本周", "本季度", "本月", year, today.AddDays(-6), today });
            Assert.Contains(year, Site.Column(new QuarterDateManager().getQuarterDate(), "QuarterYear"));
            Assert.Contains(year, Site.Column(months.getMonthDate(), "MonthYear"));
            Assert.Contains(year, Site.Column(weeks.getWeekDate(), "WeekYear"));
        }
    }
}
