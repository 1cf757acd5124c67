/*
 * Tests personal week plans (UserPlanWeek) and personal week summaries (UserWeekSummary) against
 * the database opened by Site.Open as user "system". Each test makes a new week period with
 * WeekTests.Week and inserts plans through Add, which returns each plan's WeekPlanId. The tests
 * then change PlanSendState with edit or editWithTransaction and check which query lists the plan
 * afterwards. In these tests, 1 marks a sent plan, 3 a returned one and 2 an accepted one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class UserWeekTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// UserPlanWeek.
        /// </summary>
        private readonly UserPlanWeek plans = new UserPlanWeek();

        /// <summary>个人周计划的增加值，列按 UserPlanWeek.field 的顺序；source 为所属部门周计划的编号</summary>
        private static object[] Plan(string workItem, string source, int week, string sponsor, string evaluator)
        {
            // The values are positional: source is at index 1, work item at 4, evaluator at 9 and
            // week at 14. The sponsor appears at both 6 and 17. The plan runs from today to four
            // days later.
            return new object[] { DateTime.Now, source, DateTime.Today, DateTime.Today.AddDays(4), workItem, "部门", sponsor, "", "",
                evaluator, 0, 0, "", 0, week, "", 0, sponsor, 0, "" };
        }

        /// <summary>
        /// Inserts one plan, reads back the sponsor's plans for that week and picks out the new one
        /// by its work-item text. The text is spliced into a DataTable.Select filter, so it must
        /// not contain a single quote. Indexing [0] throws if the insert left no matching row.
        /// </summary>
        private int Add(int week, string sponsor, string source = "", string evaluator = "eva")
        {
            string workItem = Site.Unique("工作");
            plans.add(Plan(workItem, source, week, sponsor, evaluator));
            // The cast to int requires WeekPlanId to come back as an int column.
            return (int)plans.getUserWeekPlanBySponsorAndWeekDate(new object[] { sponsor, week }).Select("WorkItem = '" + workItem + "'")[0]["WeekPlanId"];
        }

        [Fact]
        public void PersonalWeekPlansAndSummariesAreKept()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("li");
            int week = WeekTests.Week(DateTime.Today);
            int id = Add(week, sponsor);
            // addWithTransaction returns the number of rows inserted, 2 here. Together with the
            // plan from Add, the week now holds 3 plans, and all 3 start out among the sponsor's
            // drafts.
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { Plan("a", "", week, sponsor, "e"), Plan("b", "", week, sponsor, "e") }));
            Assert.Equal(3, plans.getUserWeekPlan(new object[] { week, sponsor }).Tables[0].Rows.Count);
            Assert.Equal(3, plans.getDraftPlanUserPlanWeek(new object[] { sponsor }).Rows.Count);
            // The last value is the key (WeekPlanId) and the earlier values are the new column
            // values. Sending this plan with state 1 moves it from the drafts (3 down to 2) to the
            // sent list.
            Assert.Equal(1, plans.edit("PlanSendState", new object[] { 1, id }));
            Assert.Single(plans.getSendUserPlanWeek(new object[] { sponsor, week }).Rows);
            Assert.Equal(2, plans.getDraftPlanUserPlanWeek(new object[] { sponsor }).Rows.Count);

            // The row check below shows the second value lands in Source and the third in
            // EvaluatePeople.
            Assert.Equal(1, plans.edit("WeekPlanId", new object[] { DateTime.Now, "来源", "eva2", 1, 0, "备注", 0, week, "", id }));
            Assert.Equal(1, plans.editWeekPlanContentByWeekPlanId(new object[] { "新的工作", "", DateTime.Today, DateTime.Today, "部门", sponsor, "", "", "", id }));
            // The two-column form sets CheckNote and PlanSendState together. State 3 with a note
            // is the state the returned-plan queries look for.
            Assert.Equal(1, plans.edit("CheckNote", "PlanSendState", new object[] { "请补充", 3, id }));
            DataRow row = plans.get("WeekPlanId", new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "来源", "新的工作", "eva2", "请补充", 3 }, new[] { row["Source"], row["WorkItem"], row["EvaluatePeople"], row["CheckNote"], row["PlanSendState"] });
            Assert.Equal(1, plans.editUserWeekPlanByWeekPlanIdForAdmin(new object[] { "管理员改", "", DateTime.Today, DateTime.Today, "部门", sponsor, "", "", "", id }));
            Assert.Equal("管理员改", plans.get("WeekPlanId", new object[] { id }).Rows[0]["WorkItem"]);
            Assert.Equal(1, plans.del("WeekPlanId", new object[] { id }));
            Assert.Empty(plans.get("WeekPlanId", new object[] { id }).Rows);
            // Site.Column yields strings, so the id is compared as text.
            Assert.DoesNotContain(id.ToString(), Site.Column(plans.get(), "WeekPlanId"));

            UserWeekSummary summaries = new UserWeekSummary();
            string department = Site.Unique("部门");
            // The unique department makes the (week, department) lookup on the next line return
            // only this summary.
            Assert.Equal(1, summaries.add(new object[] { week, "上周总结", "本周总结", sponsor, 5, "", department }));
            int summary = (int)summaries.get("WeekDate", "Department", new object[] { week, department }).Rows[0]["Id"];
            Assert.Equal(1, summaries.editWeekSummary(new object[] { "上周", "本周", summary }));
            Assert.Equal(1, summaries.editAttachmentPath(new object[] { "/a.doc", summary }));
            Assert.Equal(1, summaries.editPreAttachmentPath(new object[] { "/b.doc", summary }));
            row = summaries.GetSummaryById(new object[] { summary }).Rows[0];
            // Each edit writes only its own column: editWeekSummary sets PreWeekSummary then
            // WeekSummary, and the two attachment edits set AttachmentPath and PreAttachmentPath.
            Assert.Equal(new object[] { "上周", "本周", "/a.doc", "/b.doc" }, new[] { row["PreWeekSummary"], row["WeekSummary"], row["AttachmentPath"], row["PreAttachmentPath"] });
        }

        [Fact]
        public void APersonalWeekPlanWaitsForItsEvaluator()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("li"), evaluator = Site.Unique("eva");
            // The week starts two days ago, and the plan names its own evaluator so the
            // evaluator's lists contain only this plan.
            int id = Add(WeekTests.Week(DateTime.Today.AddDays(-2)), sponsor, "", evaluator);
            // The single value row {1, sponsor, id} sends the plan. The count of 1 shows exactly
            // one plan changed, and the plan then waits in the evaluator's pop-up list.
            Assert.Equal(1, plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } }));
            Assert.Single(plans.getUserWeekPlanNoEvaluateAndNoVerifyForPopUp(new object[] { evaluator, 0 }).Rows);
            // The evaluator sets state 3, which returns the plan: it shows up in the sponsor's
            // return list and leaves the evaluator's pending list.
            Assert.Equal(1, plans.editWithTransaction("EvaluatePeople", new List<object[]> { new object[] { 3, evaluator, id } }));
            Assert.Single(plans.getWeekPlanReturn(new object[] { sponsor }).Rows);
            Assert.Empty(plans.getUserWeekPlanNoEvaluateAndNoVerify(new object[] { evaluator, 0 }).Rows);

            // The plan is resent before the evaluator's second decision; the result of this call
            // is not checked.
            plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } });
            // State 2 is acceptance: the plan leaves both the pending list and the return list and
            // appears in the evaluated lists.
            Assert.Equal(1, plans.editWithTransaction("EvaluatePeople", new List<object[]> { new object[] { 2, evaluator, id } }));
            Assert.Empty(plans.getUserWeekPlanNoEvaluateAndNoVerifyForPopUp(new object[] { evaluator, 0 }).Rows);
            Assert.Empty(plans.getWeekPlanReturn(new object[] { sponsor }).Rows);
            Assert.Single(plans.getEvaluatedUserPlanWeek(new object[] { evaluator }).Rows);
            Assert.Single(plans.getUserWeekPlanEvaluatedAndVerifiedForPopUp(new object[] { evaluator, 0 }).Rows);
            Assert.Single(plans.get("EvaluatePeople", "WeekPlanId", new object[] { evaluator, id }).Rows);
            // An accepted plan still counts among the sponsor's incomplete plans.
            Assert.Single(plans.getNoCompleteUserWeekByUserName(new object[] { sponsor }).Rows);
        }

        [Fact]
        public void ADepartmentPlansListAndThePreviousWeeksUnfinishedPlans()
        {
            Site.Open(userName: "system");
            // A random year between 2100 and 9000 keeps these weeks away from weeks near today;
            // second is the week after first.
            DateTime start = new DateTime(new Random().Next(2100, 9000), 6, 1);
            int first = WeekTests.Week(start), second = WeekTests.Week(start.AddDays(7));
            string sponsor = Site.Unique("li"), departmentPlan = new Random().Next(100000, 999999).ToString();
            // Two plans point at the department plan number given as source, and a third plan has
            // no source.
            int open = Add(first, sponsor, departmentPlan), draft = Add(first, sponsor, departmentPlan);
            Add(first, sponsor, "");
            // Only open is given state 2; draft keeps the state it was inserted with.
            plans.edit("PlanSendState", new object[] { 2, open });
            // Assert.Equal compares the arrays in order, so the report must list open before
            // draft.
            Assert.Equal(new[] { open.ToString(), draft.ToString() }, Site.Column(plans.getUserWeekPlanByReport(new object[] { int.Parse(departmentPlan) }), "WeekPlanId"));
            // Looking back from the second week returns all 3 plans of the first week. Only the
            // state-2 plan counts as unfinished or continued.
            Assert.Equal(3, plans.getPreUserWeekPlan(new object[] { second, sponsor }).Tables[0].Rows.Count);
            Assert.Equal(new[] { open.ToString() }, Site.Column(plans.getPreWeekPlanNoComplete(new object[] { second, sponsor }).Tables[0], "WeekPlanId"));
            Assert.Equal(new[] { open.ToString() }, Site.Column(plans.getUserWeekPlanContinue(new object[] { second, sponsor }).Tables[0], "WeekPlanId"));
            // No week before first holds plans for this sponsor, so the result is empty.
            Assert.Empty(plans.getPreWeekPlanNoComplete(new object[] { first, sponsor }).Tables[0].Rows);
        }
    }
}
