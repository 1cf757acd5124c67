/*
 * Tests department week plans (WeekPlanofManager) and week summaries (WeekSummary). It also
 * supplies Week, which the other test classes use to create week periods. The tests add plans
 * through Add and query them by week, department, sponsor and reviewer. They follow a plan through
 * sending, returning, resending, verification and evaluation, and check how unfinished plans from
 * one week carry into later weeks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class WeekTests
    {
        private readonly WeekPlanofManager plans = new WeekPlanofManager();

        /// <summary>一个新的周周期</summary>
        internal static int Week(DateTime start)
        {
            // Adds a week period running from start to six days later, under a year text from
            // Site.Unique, and reads its Week_Id back by that year.
            WeekDateManager weeks = new WeekDateManager();
            string year = Site.Unique("");
            weeks.add(new object[] { "周", "季度", "月", year, start, start.AddDays(6) });
            return (int)weeks.get("WeekYear", new object[] { year }).Rows[0]["Week_Id"];
        }

        /// <summary>周计划的增加值，列按 Model.WeekPlan 的顺序</summary>
        private static object[] Plan(string workItem, string department, int week, string sponsor, string evaluator, string verifier)
        {
            // The values are positional: department is at index 5, week at 14, verifier at 9 and
            // evaluator at 19. The sponsor appears at both 6 and 17, and the plan runs from today
            // to five days later.
            return new object[] { DateTime.Now, "月计划", DateTime.Today, DateTime.Today.AddDays(5), workItem, department, sponsor, "财务部", "配合",
                verifier, 0, 0, "", 0, week, "", 0, sponsor, 0, evaluator };
        }

        /// <summary>
        /// Checks that exactly one plan is inserted, then finds it among the department's plans for
        /// the week by its work-item text. The text is used in a Select filter, so it must not
        /// contain a single quote.
        /// </summary>
        private int Add(string department, int week, string sponsor, string evaluator = "eva", string verifier = "ver")
        {
            string workItem = Site.Unique("工作");
            Assert.Equal(1, plans.add(Plan(workItem, department, week, sponsor, evaluator, verifier)));
            return (int)plans.get("DepartmentWeekDate", new object[] { department, week }).Select("WorkItem = '" + workItem + "'")[0]["WeekPlanId"];
        }

        [Fact]
        public void WeekPlansAndSummariesAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            string department = Site.Unique("部门"), sponsor = Site.Unique("zhang");
            int week = Week(new DateTime(new Random().Next(2100, 9000), 1, 1));
            int id = Add(department, week, sponsor);
            // Together with the plan from Add, the week holds 3 plans, and the count query returns
            // that number in its first cell.
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { Plan("a", department, week, sponsor, "e", "v"), Plan("b", department, week, sponsor, "e", "v") }));
            Assert.Equal(3, plans.getWeekPlan(new object[] { week }).Tables[0].Rows.Count);
            Assert.Equal(3, plans.get("MasterDepartment", new object[] { department }).Rows.Count);
            Assert.Equal(3, Convert.ToInt32(plans.getWeekPlanCount(new object[] { department, week }).Rows[0][0]));
            Assert.Equal(3, plans.get("Sponsor", "MasterDepartment", "WeekDate", "0", new object[] { sponsor, department, week }).Rows.Count);

            // The full edit keyed by WeekPlanId sets Source and the evaluator. The two
            // single-column edits after it overwrite the evaluator and the note, which is why the
            // row shows eva3 and 意见2.
            Assert.Equal(1, plans.edit("WeekPlanId", new object[] { DateTime.Now, "来源", "eva2", 0, 1, "备注", 0, week, "意见", id }));
            Assert.Equal(1, plans.editWeekPlanContentByWeekPlanId(new object[] { "新的工作", "", DateTime.Today, DateTime.Today, department, sponsor, "", "", "", id }));
            Assert.Equal(1, plans.edit("EvaluatePeople", new object[] { "eva3", id }));
            Assert.Equal(1, plans.edit("CheckNote", new object[] { "意见2", id }));
            DataRow row = plans.get("WeekPlanId", new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "来源", "新的工作", "eva3", "意见2" }, new[] { row["Source"], row["WorkItem"], row["EvaluatePeople"], row["CheckNote"] });
            Assert.Equal(1, plans.editWeekPlanContentByWeekPlanIdForAdmin(new object[] { "管理员改", "", DateTime.Today, DateTime.Today, department, sponsor, "", "", "", id }));
            Assert.Equal("管理员改", plans.get("WeekPlanId", new object[] { id }).Rows[0]["WorkItem"]);
            Assert.Equal(1, plans.del("WeekPlanId", new object[] { id }));
            List<object[]> rest = new List<object[]>();
            // The remaining ids are collected as one-value key rows, and delWithTransaction
            // returns the number of plans it deleted, 2 here.
            foreach (DataRow r in plans.get("DepartmentWeekDate", new object[] { department, week }).Rows) rest.Add(new object[] { r["WeekPlanId"] });
            Assert.Equal(2, rest.Count);
            Assert.Equal(2, plans.delWithTransaction("WeekPlanId", rest));
            Assert.Empty(plans.get("MasterDepartment", new object[] { department }).Rows);

            WeekSummary summaries = new WeekSummary();
            // The summary row has the same shape as a personal summary: week, both summary texts,
            // sponsor, a number, attachment and department.
            Assert.Equal(1, summaries.add(new object[] { week, "上周小结", "本周小结", sponsor, 3, "", department }));
            int summary = (int)summaries.get("WeekDate", "Department", new object[] { week, department }).Rows[0]["Id"];
            Assert.Equal(1, summaries.editWeekSummary(new object[] { "上周", "本周", summary }));
            Assert.Equal(1, summaries.editAttachmentPath(new object[] { "/a.doc", summary }));
            Assert.Equal(1, summaries.editPreAttachmentPath(new object[] { "/b.doc", summary }));
            row = summaries.GetSummaryById(new object[] { summary }).Rows[0];
            Assert.Equal(new object[] { "上周", "本周", "/a.doc", "/b.doc" }, new[] { row["PreWeekSummary"], row["WeekSummary"], row["AttachmentPath"], row["PreAttachmentPath"] });
        }

        [Fact]
        public void ASubmittedWeekPlanWaitsForItsEvaluatorAndVerifier()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("zhang"), evaluator = Site.Unique("eva"), verifier = Site.Unique("ver");
            // The plan names its own evaluator and verifier, so their lists contain only this
            // plan.
            int week = Week(DateTime.Today.AddDays(-3));
            int id = Add("部门", week, sponsor, evaluator, verifier);
            // Sending with state 1 puts the plan in the evaluator's pop-up list and the verifier's
            // list, and in the evaluator's list of plans with state 1.
            Assert.Equal(1, plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } }));
            Assert.Single(plans.getWeekPlanNoEvaluateAndNoVerifyForPopUp(new object[] { evaluator }).Rows);
            Assert.Single(plans.get("VerifyPeople", new object[] { verifier }).Rows);
            Assert.Single(plans.get("EvaluatePeople", "PlanSendState", new object[] { evaluator, 1 }).Rows);

            // The verifier returns the plan with state 3, so it shows in the sponsor's return
            // list.
            Assert.Equal(1, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 3, verifier, id } }));
            Assert.Single(plans.getWeekPlanReturn(new object[] { sponsor }).Rows);
            Assert.Single(plans.get("Sponsor", "PlanSendState", new object[] { sponsor, 3 }).Rows);
            // The sponsor resends the plan by setting a note and state 1 together; the verifier
            // then accepts it with state 2.
            plans.edit("CheckNote", "PlanSendState", new object[] { "重交", 1, id });
            Assert.Equal(1, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 2, verifier, id } }));
            Assert.Empty(plans.getWeekPlanNoEvaluateAndNoVerify(new object[] { verifier }).Rows);
            Assert.Empty(plans.get("VerifyPeople", new object[] { verifier }).Rows);
            // An accepted plan is still incomplete for the sponsor, and it appears in both report
            // queries for its week.
            Assert.Single(plans.getNoCompleteWeekByUserName(new object[] { sponsor }).Rows);
            Assert.Single(plans.getWeekPlanByReport(new object[] { "部门", week }).Rows);
            Assert.Single(plans.getWeekPlanByPlanSendStateToReport(new object[] { week }).Rows);

            // editWithTransaction1 takes an extra value after the state, here 完成. After this
            // evaluation the plan no longer counts as incomplete.
            Assert.Equal(1, plans.editWithTransaction1("EvaluatePeople", new List<object[]> { new object[] { 1, "完成", evaluator, id } }));
            Assert.Single(plans.getWeekPlanEvaluated(new object[] { evaluator }).Rows);
            Assert.Single(plans.getWeekPlanEvaluatedAndVerifiedForPopUp(new object[] { verifier }).Rows);
            Assert.Empty(plans.getNoCompleteWeekByUserName(new object[] { sponsor }).Rows);
        }

        [Fact]
        public void ThePreviousWeeksUnfinishedPlansAreTheOnesNotCompleted()
        {
            Site.Open(userName: "system");
            DateTime start = new DateTime(new Random().Next(2100, 9000), 5, 1);
            int first = Week(start), second = Week(start.AddDays(7)), third = Week(start.AddDays(14));
            // getPlanSort returns the next sort number as text: "1" for a week with no plans and
            // "3" after two plans are added.
            Assert.Equal("1", plans.getPlanSort(first));
            int done = Add("部门", first, "zhang"), open = Add("部门", first, "zhang");
            Assert.Equal("3", plans.getPlanSort(first));
            // Both plans are given state 2, but only done is then evaluated with 1.
            foreach (int id in new[] { done, open }) plans.edit("PlanSendState", new object[] { 2, id });
            plans.editWithTransaction1("EvaluatePeople", new List<object[]> { new object[] { 1, "", "eva", done } });
            DataSet previous = plans.getPreWeekPlan(new object[] { second });
            Assert.Equal(2, previous.Tables[0].Rows.Count);
            // Looking back from the second week, both first-week plans are found, but only the
            // unevaluated one counts as unfinished.
            Assert.Equal(new[] { open.ToString() }, Site.Column(plans.getPreWeekPlanNoComplete(new object[] { second }).Tables[0], "WeekPlanId"));
            // The week before third holds no plans, so nothing is unfinished there.
            Assert.Empty(plans.getPreWeekPlanNoComplete(new object[] { third }).Tables[0].Rows);
            // Continuation from the third week still carries open from two weeks back, while done
            // is left out.
            string[] continued = Site.Column(plans.getWeekPlanContinue(new object[] { third }).Tables[0], "WeekPlanId");
            Assert.Contains(open.ToString(), continued);
            Assert.DoesNotContain(done.ToString(), continued);
        }
    }
}
