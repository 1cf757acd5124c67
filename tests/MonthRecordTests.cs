/*
 * xUnit tests for monthly records kept by the BLL: month summaries, meeting records, hand-shakes
 * between departments and monthly reminders. The summary and reminder tests first add a department
 * and a user in it through DepartmentInfoManager and UserInfoManager, because their rows are then
 * looked up by department or by user rather than by the sponsor stored in them. Keys from
 * Site.Unique or a random number keep each test's lookups to its own rows, and reminder periods
 * come from MonthTests.Month.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class MonthRecordTests
    {
        [Fact]
        public void AMonthSummaryIsFoundByItsMonthAndTheSponsorsDepartment()
        {
            Site.Open(userName: "system");
            string department = Site.Unique("部门"), sponsor = Site.Unique("zhang");
            new DepartmentInfoManager().add(new object[] { department, 0, 0 });
            // The department's id is read back by name and given to the new user as the fourth
            // value, linking the user to the department.
            int departmentId = (int)new DepartmentInfoManager().get("DepartmentName", new object[] { department }).Rows[0]["DepartmentId"];
            new UserInfoManager().add(new object[] { sponsor, "pw", "", departmentId, 0, "", "", "", 0, "张", 0, "", 0, 0, "" });
            MonthSummary summaries = new MonthSummary();
            // The summary stores the sponsor and month 11 but no department; the lookup below
            // still finds it by department, going through the sponsor's department.
            Assert.Equal(1, summaries.add(new object[] { 11, "上月小结", "本月小结", sponsor, 8 }));
            DataTable found = summaries.get("MonthDate", "Department", new object[] { 11, department });
            Assert.Equal(new[] { "本月小结" }, Site.Column(found, "MonthSummary"));
            Assert.Empty(summaries.get("MonthDate", "Department", new object[] { 12, department }).Rows);
            int id = (int)found.Rows[0]["Id"];
            // editMonthSummary takes the previous and current month text, then the id last.
            Assert.Equal(1, summaries.editMonthSummary(new object[] { "上月", "本月", id }));
            Assert.Equal(1, summaries.editAttachmentPath(new object[] { "/a.doc", id }));
            Assert.Equal(1, summaries.editPreAttachmentPath(new object[] { "/b.doc", id }));
            DataRow row = summaries.GetSummaryById(new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "上月", "本月", "/a.doc", "/b.doc" }, new[] { row["PreMonthSummary"], row["MonthSummary"], row["AttachmentPath"], row["PreAttachmentPath"] });
        }

        [Fact]
        public void MonthMeetingRecordsAreKept()
        {
            Site.Open(userName: "system");
            MonthMeetRecord meetings = new MonthMeetRecord();
            // The random number serves as MonthDate, and the meeting time is shifted by that many
            // minutes, so both keys differ between runs; e.g. 123456 minutes is about 85.7 days,
            // giving 25 August 2025 around 17:36.
            int month = new Random().Next(100000, 999999);
            DateTime time = new DateTime(2025, 6, 1).AddMinutes(month);
            Assert.Equal(1, meetings.add(new object[] { time, "月度会议", "/m.doc", month }));
            int id = (int)meetings.get("MonthDate", new object[] { month }).Rows[0]["MeetId"];
            Assert.Contains(id.ToString(), Site.Column(meetings.get("MeetTime", new object[] { time }), "MeetId"));
            // The edit keyed by MeetTime takes the new content, an empty value, then the time as
            // the key.
            Assert.Equal(1, meetings.edit("MeetTime", new object[] { "改过的纪要", "", time }));
            Assert.Equal("改过的纪要", meetings.getbyid(new object[] { id }).Rows[0]["MeetContent"]);
            Assert.Contains(id.ToString(), Site.Column(meetings.get(), "MeetId"));
            Assert.Equal(1, meetings.del("MeetId", new object[] { id }));
            Assert.Empty(meetings.getbyid(new object[] { id }).Rows);
        }

        [Fact]
        public void MonthHandShakesFilterOnConsensus()
        {
            Site.Open(userName: "system");
            MonthHandShakeManager handShakes = new MonthHandShakeManager();
            int month = new Random().Next(100000, 999999);
            // Three hand-shakes in one random month, only the second with consensus 1.
            Assert.Equal(1, handShakes.add(new object[] { "市场部", "财务部", "预算", 0, month, "" }));
            Assert.Equal(1, handShakes.add(new object[] { "市场部", "人事部", "招聘", 1, month, "" }));
            Assert.Equal(1, handShakes.add(new object[] { "市场部", "行政部", "场地", 0, month, "" }));
            DataTable all = handShakes.get("MonthDate", new object[] { month });
            // The first returned row is taken to be the first one added.
            int first = (int)all.Rows[0]["HandShakeId"];
            Assert.Equal(new[] { "人事部" }, Site.Column(handShakes.getMonthHandkShakeByMonthDateAndIsConsensus(new object[] { month, 1 }), "Participant"));
            // The edit sets consensus to 1 on the first hand-shake, so the consensus lookup later
            // returns two participants, in that order.
            Assert.Equal(1, handShakes.edit("HandShakeId", new object[] { "市场部", "财务部", "预算", 1, month, "", first }));
            // Unlike the edit calls, editMonthHandShakeContent takes the id first and the content
            // second.
            Assert.Equal(1, handShakes.editMonthHandShakeContent(new object[] { first, "全年预算" }));
            Assert.Equal(1, handShakes.edit("MeetingContent", new object[] { "会上商定", first }));
            DataRow row = handShakes.get("HandShakeId", new object[] { first }).Rows[0];
            Assert.Equal(new object[] { "全年预算", "会上商定", 1 }, new[] { row["HandShakeContents"], row["MeetingContent"], row["IsConsensus"] });
            Assert.Equal(new[] { "财务部", "人事部" }, Site.Column(handShakes.getMonthHandkShakeByMonthDateAndIsConsensus(new object[] { month, 1 }), "Participant"));
            Assert.Equal(1, handShakes.del("HandShakeId", new object[] { first }));
            // The other two rows go in one transaction, one array each, returning 2 and leaving
            // the month empty.
            Assert.Equal(2, handShakes.delWithTransaction(new List<object[]> { new object[] { all.Rows[1]["HandShakeId"] }, new object[] { all.Rows[2]["HandShakeId"] } }));
            Assert.Empty(handShakes.get("MonthDate", new object[] { month }).Rows);
        }

        [Fact]
        public void ThePreviousMonthsRemindersAreThoseOfTheMonthBeforeIt()
        {
            Site.Open(userName: "system");
            Month_RemindofManager reminders = new Month_RemindofManager();
            string department = Site.Unique("部门"), user = Site.Unique("li"), sponsor = Site.Unique("zhang");
            new DepartmentInfoManager().add(new object[] { department, 0, 0 });
            int departmentId = (int)new DepartmentInfoManager().get("DepartmentName", new object[] { department }).Rows[0]["DepartmentId"];
            new UserInfoManager().add(new object[] { user, "pw", "", departmentId, 0, "", "", "", 0, "李", 0, "", 0, 0, "" });
            // Start is 1 January of a random year from 2100 to 8999; last spans 1–31 January and
            // now spans 1–28 February (start plus 31 and plus 58 days).
            DateTime start = new DateTime(new Random().Next(2100, 9000), 1, 1);
            int last = MonthTests.Month(start, start.AddDays(30)), now = MonthTests.Month(start.AddDays(31), start.AddDays(58));
            // A period covering only today holds the reminder that the user lookup is expected to
            // return, not those of the other two periods.
            int today = MonthTests.Month(DateTime.Today, DateTime.Today);
            Assert.Equal(1, reminders.add(new object[] { 0, sponsor, department, last, "", "上月的提醒" }));
            Assert.Equal(1, reminders.add(new object[] { 0, sponsor, department, now, "上月的提醒", "本月的提醒" }));
            Assert.Equal(1, reminders.add(new object[] { 0, sponsor, department, today, "", "今天的提醒" }));
            // For period now, the previous-month lookup returns the reminder of period last, and
            // the current-month lookup returns now's own.
            Assert.Equal(new[] { "上月的提醒" }, Site.Column(reminders.getPreMonthRemind(new object[] { now }), "TheMonthRemind"));
            Assert.Equal(new[] { "本月的提醒" }, Site.Column(reminders.getTheMonthRemind(new object[] { now }), "TheMonthRemind"));
            Assert.Empty(reminders.getPreMonthRemind(new object[] { -1 }).Rows);
            Assert.Equal(new[] { "今天的提醒" }, Site.Column(reminders.getMonthRemindByUser(new object[] { user }), "TheMonthRemind"));
            Assert.Equal(3, reminders.get("PlanSponsor", new object[] { sponsor }).Rows.Count);
            Assert.Equal(3, reminders.get("DepartmentName", new object[] { department }).Rows.Count);
            // Filtering on department and period together leaves only the single reminder of
            // period last.
            Assert.Single(reminders.get("DepartmentName", "MonthDate", new object[] { department, last }).Rows);

            int id = (int)reminders.get("DepartmentName", "MonthDate", new object[] { department, today }).Rows[0]["RemindId"];
            // The edit keyed by RemindId takes sponsor, department, period, previous and current
            // text, then the id last.
            Assert.Equal(1, reminders.edit("RemindId", new object[] { sponsor, department, today, "", "改过的提醒", id }));
            Assert.Equal("改过的提醒", reminders.get("RemindId", new object[] { id }).Rows[0]["TheMonthRemind"]);
            Assert.Equal(1, reminders.del("RemindId", new object[] { id }));
            // With today's reminder deleted, the user lookup is empty.
            Assert.Empty(reminders.getMonthRemindByUser(new object[] { user }).Rows);
        }
    }
}
