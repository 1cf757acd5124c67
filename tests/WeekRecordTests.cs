/*
 * Tests week meeting records (WeekMeetRecord), week handshakes between departments
 * (WeekHandShakeManager) and week reminders (Week_RemindofManager) against the database opened by
 * Site.Open as "system". The meeting and handshake tests use a random six-digit number directly as
 * the WeekDate. The reminder test sets up a department, a user in it, and week periods made by
 * WeekTests.Week. Each test adds rows, checks the filtered queries, edits the rows and deletes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class WeekRecordTests
    {
        [Fact]
        public void WeekMeetingRecordsAreKept()
        {
            Site.Open(userName: "system");
            WeekMeetRecord meetings = new WeekMeetRecord();
            // The random number is stored as WeekDate, and the meeting time is shifted by that
            // many minutes so it varies along with the week.
            int week = new Random().Next(100000, 999999);
            DateTime time = new DateTime(2025, 7, 1).AddMinutes(week);
            // The values are the meeting time, the title text, the attachment path and the week.
            Assert.Equal(1, meetings.add(new object[] { time, "周例会", "/w.doc", week }));
            int id = (int)meetings.get("WeekDate", new object[] { week }).Rows[0]["MeetId"];
            Assert.Contains(id.ToString(), Site.Column(meetings.get("MeetTime", new object[] { time }), "MeetId"));
            // This edit is keyed by MeetTime, with the new content first and the time as the key.
            // The count of 1 shows one record had that time.
            Assert.Equal(1, meetings.edit("MeetTime", new object[] { "改过的纪要", "", time }));
            Assert.Equal("改过的纪要", meetings.getbyid(new object[] { id }).Rows[0]["MeetContent"]);
            // The stored record is listed with MeetType '周' in the full list.
            Assert.Single(meetings.get().Select("MeetType = '周' AND MeetId = " + id));
            Assert.Equal(1, meetings.del("MeetId", new object[] { id }));
            Assert.Empty(meetings.getbyid(new object[] { id }).Rows);
        }

        [Fact]
        public void WeekHandShakesFilterOnConsensus()
        {
            Site.Open(userName: "system");
            WeekHandShakeManager handShakes = new WeekHandShakeManager();
            int week = new Random().Next(100000, 999999);
            // Both handshakes share the week. The fourth value is the consensus flag: 0 for the
            // first handshake and 1 for the second, so at first only the 人事部 handshake counts as
            // agreed.
            handShakes.add(new object[] { "市场部", "财务部", "报销", 0, week, "" });
            handShakes.add(new object[] { "市场部", "人事部", "面试", 1, week, "" });
            // The first row for the week is taken to be the 财务部 handshake, and the full edit below
            // overwrites it with those values in any case.
            int first = (int)handShakes.get("WeekDate", new object[] { week }).Rows[0]["HandShakeId"];
            Assert.Equal(new[] { "人事部" }, Site.Column(handShakes.getWeekHandkShakeByWeekDateAndIsConsensus(new object[] { week, 1 }), "Participant"));
            // The full edit rewrites every field by HandShakeId and sets consensus to 1. After
            // that both handshakes are agreed and none are left in the list for flag 0.
            Assert.Equal(1, handShakes.edit("HandShakeId", new object[] { "市场部", "财务部", "报销", 1, week, "", first }));
            // This method takes the id first and the content second, the reverse of the other
            // edits.
            Assert.Equal(1, handShakes.editWeekHandShakeContent(new object[] { first, "差旅报销" }));
            // The MeetingContent edit does not change HandShakeContents, as the check on the next
            // line shows.
            Assert.Equal(1, handShakes.edit("MeetingContent", new object[] { "周会定", first }));
            Assert.Equal("差旅报销", handShakes.get("HandShakeId", new object[] { first }).Rows[0]["HandShakeContents"]);
            Assert.Equal(2, handShakes.getWeekHandkShakeByWeekDateAndIsConsensus(new object[] { week, 1 }).Rows.Count);
            Assert.Empty(handShakes.getWeekHandkShakeByWeekDateAndIsConsensus(new object[] { week, 0 }).Rows);
            Assert.Equal(1, handShakes.del("HandShakeId", new object[] { first }));
            // delWithTransaction takes a list of key rows; here it deletes the one remaining
            // handshake, leaving the week empty.
            Assert.Equal(1, handShakes.delWithTransaction(new List<object[]> { new object[] { handShakes.get("WeekDate", new object[] { week }).Rows[0]["HandShakeId"] } }));
            Assert.Empty(handShakes.get("WeekDate", new object[] { week }).Rows);
        }

        [Fact]
        public void ThePreviousWeeksRemindersAreThoseOfTheWeekBeforeIt()
        {
            Site.Open(userName: "system");
            Week_RemindofManager reminders = new Week_RemindofManager();
            string department = Site.Unique("部门"), user = Site.Unique("li"), sponsor = Site.Unique("zhang");
            // The user is created in the new department, so reminders can be found by user name
            // through that department; the department id goes in at index 3.
            new DepartmentInfoManager().add(new object[] { department, 0, 0 });
            int departmentId = (int)new DepartmentInfoManager().get("DepartmentName", new object[] { department }).Rows[0]["DepartmentId"];
            new UserInfoManager().add(new object[] { user, "pw", "", departmentId, 0, "", "", "", 0, "李", 0, "", 0, 0, "" });
            DateTime start = new DateTime(new Random().Next(2100, 9000), 1, 1);
            // last and now are consecutive weeks in a random far-off year, and today is a week
            // containing today's date.
            int last = WeekTests.Week(start), now = WeekTests.Week(start.AddDays(7)), today = WeekTests.Week(DateTime.Today);
            // The reminder values are 0, sponsor, department, week, the previous week's reminder,
            // and this week's reminder.
            Assert.Equal(1, reminders.add(new object[] { 0, sponsor, department, last, "", "上周的提醒" }));
            Assert.Equal(1, reminders.add(new object[] { 0, sponsor, department, now, "上周的提醒", "本周的提醒" }));
            Assert.Equal(1, reminders.add(new object[] { 0, sponsor, department, today, "", "今天的提醒" }));
            // TheWeekRemind of the previous week's row is returned, not the previous-week text
            // stored on the now row.
            Assert.Equal(new[] { "上周的提醒" }, Site.Column(reminders.getPreWeekRemind(new object[] { now }), "TheWeekRemind"));
            Assert.Equal(new[] { "本周的提醒" }, Site.Column(reminders.getTheWeekRemind(new object[] { now }), "TheWeekRemind"));
            // All three reminders share the department, but only the one in today's week is found
            // for the user.
            Assert.Equal(new[] { "今天的提醒" }, Site.Column(reminders.getWeekRemindByUser(new object[] { user }), "TheWeekRemind"));
            Assert.Equal(3, reminders.get("PlanSponsor", new object[] { sponsor }).Rows.Count);
            Assert.Single(reminders.get("DepartmentName", "WeekDate", new object[] { department, last }).Rows);

            int id = (int)reminders.get("DepartmentName", "WeekDate", new object[] { department, today }).Rows[0]["RemindId"];
            Assert.Equal(1, reminders.edit("RemindId", new object[] { sponsor, department, today, "", "改过的提醒", id }));
            Assert.Equal("改过的提醒", reminders.get("RemindId", new object[] { id }).Rows[0]["TheWeekRemind"]);
            Assert.Equal(1, reminders.del("RemindId", new object[] { id }));
            // Once today's reminder is deleted, the user has no reminders left.
            Assert.Empty(reminders.getWeekRemindByUser(new object[] { user }).Rows);
        }
    }
}
