/*
 * Checks three per-quarter record managers: quarter summaries, meeting records and hand-shakes
 * between departments. Each test adds a couple of rows keyed by something unique to the run, finds
 * them by one or two columns, edits fields by id or by another key, and checks that deleted rows
 * drop out of every lookup.
 */
using System;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class QuarterRecordTests
    {
        [Fact]
        public void QuarterSummariesAreFoundByQuarterAndDepartment()
        {
            Site.Open(userName: "system");
            QuarterSummary summaries = new QuarterSummary();
            string department = Site.Unique("部门");
            // A summary row is quarter id, previous summary, current summary, user, a number, an
            // attachment path and department.
            Assert.Equal(1, summaries.add(new object[] { 5, "上季小结", "本季小结", "zhang", 3, "", department }));
            Assert.Equal(1, summaries.add(new object[] { 6, "", "下一季", "zhang", 3, "", department }));
            // The two-column get matches quarter 5 and the department, so only the first summary
            // is returned; quarter 7 has none.
            DataTable found = summaries.get("QuarterDate", "Department", new object[] { 5, department });
            Assert.Equal(new[] { "本季小结" }, Site.Column(found, "QuarterSummary"));
            int id = (int)found.Rows[0]["Id"];
            Assert.Empty(summaries.get("QuarterDate", "Department", new object[] { 7, department }).Rows);
            // Each partial edit takes its new values and then the summary id. The last check shows
            // an id that matches no row (-1) reports 0.
            Assert.Equal(1, summaries.editQuarterSummary(new object[] { "上季", "本季", id }));
            Assert.Equal(1, summaries.editAttachmentPath(new object[] { "/a.doc", id }));
            Assert.Equal(1, summaries.editPreAttachmentPath(new object[] { "/b.doc", id }));
            DataRow row = summaries.GetSummaryById(new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "上季", "本季", "/a.doc", "/b.doc" }, new[] { row["PreQuarterSummary"], row["QuarterSummary"], row["AttachmentPath"], row["PreAttachmentPath"] });
            Assert.Equal(0, summaries.editQuarterSummary(new object[] { "", "", -1 }));
        }

        [Fact]
        public void QuarterMeetingRecordsAreKept()
        {
            Site.Open(userName: "system");
            MeetRecord meetings = new MeetRecord();
            // A random quarter number keeps this run's meetings apart from earlier runs.
            int quarter = new Random().Next(100000, 999999);
            // The minute offset also spreads meeting times across runs: quarter 123456 gives 456
            // minutes, so 5 Mar 2024 07:36.
            DateTime time = new DateTime(2024, 3, 5).AddMinutes(quarter % 1000);
            // A meeting row is time, content, attachment path and quarter.
            Assert.Equal(1, meetings.add(new object[] { time, "季度会议", "/m.doc", quarter }));
            Assert.Equal(1, meetings.add(new object[] { time.AddDays(1), "第二次", "", quarter }));
            DataTable list = meetings.get("QuarterDate", new object[] { quarter });
            Assert.Equal(new[] { "季度会议", "第二次" }, Site.Column(list, "MeetContent"));
            int id = (int)list.Rows[0]["MeetId"];
            // Looking up by MeetTime with only the date (midnight) still finds the meeting held at
            // 07:36, so the match is by day.
            Assert.Contains(id.ToString(), Site.Column(meetings.get("MeetTime", new object[] { time.Date }), "MeetId"));
            // The edit keyed on MeetTime takes content, path and the exact time. It changes one
            // row, since the second meeting is a day later.
            Assert.Equal(1, meetings.edit("MeetTime", new object[] { "改过的纪要", "/n.doc", time }));
            Assert.Equal("改过的纪要", meetings.getByID(new object[] { id }).Rows[0]["MeetContent"]);
            Assert.Equal(1, meetings.del("MeetId", new object[] { id }));
            Assert.Empty(meetings.getByID(new object[] { id }).Rows);
            Assert.DoesNotContain(id.ToString(), Site.Column(meetings.get(), "MeetId"));
        }

        [Fact]
        public void AHandShakeIsAgreedOnlyOnceItsConsensusIsSet()
        {
            Site.Open(userName: "system");
            HandShakeManager handShakes = new HandShakeManager();
            string sponsor = Site.Unique("市场部");
            // A hand-shake row is sponsor, participant, content and IsConsensus; only the second
            // starts with consensus 1.
            Assert.Equal(1, handShakes.add(new object[] { sponsor, "财务部", "季度预算", 0 }));
            Assert.Equal(1, handShakes.add(new object[] { sponsor, "人事部", "招聘", 1 }));
            DataTable all = handShakes.get("Sponsor", new object[] { sponsor });
            // Row 0 is taken to be the first hand-shake added, the one without consensus that the
            // edit below switches to 1.
            int id = (int)all.Rows[0]["HandShakeId"];
            Assert.Equal(new[] { "人事部" }, Site.Column(handShakes.get("Sponsor", "IsConsensus", new object[] { sponsor, 1 }), "Participant"));
            // An edit keyed on HandShakeId takes every field with the id last; after it both rows
            // have consensus 1 and none 0.
            Assert.Equal(1, handShakes.edit("HandShakeId", new object[] { sponsor, "财务部", "季度预算", 1, id }));
            Assert.Equal(2, handShakes.get("Sponsor", "IsConsensus", new object[] { sponsor, 1 }).Rows.Count);
            Assert.Empty(handShakes.get("Sponsor", "IsConsensus", new object[] { sponsor, 0 }).Rows);
            Assert.Contains(id.ToString(), Site.Column(handShakes.get("Participant", new object[] { "财务部" }), "HandShakeId"));
            Assert.Equal(1, handShakes.del("HandShakeId", new object[] { id }));
            Assert.Equal(1, handShakes.get("Sponsor", new object[] { sponsor }).Rows.Count);
            Assert.DoesNotContain(id.ToString(), Site.Column(handShakes.get(), "HandShakeId"));
        }
    }
}
