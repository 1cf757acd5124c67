/*
 * Covers personal month plans, their details and month summaries against the database. Plan builds
 * an insert row and Add inserts it with a unique work item, then finds the new MonthPlanId by
 * reading the sponsor's plans for the month and selecting that work item. The tests edit, send,
 * evaluate, verify, return and delete plans, checking each list query's row count, and link
 * personal plans to department plans through the Source column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class UserMonthTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so this manager is not shared between
        /// tests.
        /// </summary>
        private readonly UserPlanMonth plans = new UserPlanMonth();

        /// <summary>个人月计划的增加值，列按 UserPlanMonth.field 的顺序；source 为所属部门月计划的编号</summary>
        private static object[] Plan(string workItem, string source, int month, string sponsor, string evaluator, string verifier)
        {
            // Index 1 holds the source, 4 the work item, 6 and 17 the sponsor, 9 the evaluator, 14
            // the month and 19 the verifier.
            return new object[] { DateTime.Now, source, DateTime.Today, DateTime.Today.AddDays(9), workItem, "部门", sponsor, "", "",
                evaluator, 0, 0, "", 0, month, "", 0, sponsor, 0, verifier };
        }

        private int Add(int month, string sponsor, string source = "", string evaluator = "eva", string verifier = "ver")
        {
            string workItem = Site.Unique("工作");
            plans.add(Plan(workItem, source, month, sponsor, evaluator, verifier));
            // Selecting by the unique work item finds the new row even when the sponsor has other
            // plans that month.
            return (int)plans.getMonthDateAndSponsor(new object[] { month, sponsor }).Select("WorkItem = '" + workItem + "'")[0]["MonthPlanId"];
        }

        [Fact]
        public void PersonalMonthPlansDetailsAndSummariesAreKept()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("li");
            int month = MonthTests.Month(DateTime.Today, DateTime.Today.AddDays(20));
            int id = Add(month, sponsor);
            Assert.Contains(id.ToString(), Site.Column(plans.get(), "MonthPlanId"));
            // Together with the plan from Add, the sponsor now has three drafts in the month.
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { Plan("a", "", month, sponsor, "e", "v"), Plan("b", "", month, sponsor, "e", "v") }));
            Assert.Equal(3, plans.getUserMonthPlan(new object[] { month, sponsor }).Tables[0].Rows.Count);
            Assert.Equal(3, plans.getDraftUserPlanMonth(new object[] { sponsor }).Rows.Count);
            // Setting PlanSendState to 1 on id splits the three into one sent and two unsent, and
            // only the sent one appears in the department's sent list.
            Assert.Equal(1, plans.edit("PlanSendState", new object[] { 1, id }));
            Assert.Single(plans.getPlanSendStateTrue(new object[] { sponsor, month }).Rows);
            Assert.Equal(2, plans.getPlanSendStateFalse(new object[] { sponsor, month }).Rows.Count);
            Assert.Single(plans.getSendUserPlanMonth(new object[] { sponsor, "部门", month }).Rows);

            Assert.Equal(1, plans.edit("MonthPlanId", new object[] { DateTime.Now, "来源", "eva2", 1, 0, "备注", 0, month, "", id }));
            Assert.Equal(1, plans.editUserPlanMonthContent(new object[] { "新的工作", "", DateTime.Today, DateTime.Today, "部门", sponsor, "", "", "", id }));
            Assert.Equal(1, plans.edit("EvaluatePeople", new object[] { "eva3", id }));
            // The note and the state come first, and the plan id is last, as in every edit array
            // in this test.
            Assert.Equal(1, plans.edit("CheckNote", "PlanSendState", new object[] { "请补充", 3, id }));
            DataRow row = plans.get("MonthPlanId", new object[] { id }).Rows[0];
            // The row combines Source from the MonthPlanId edit, WorkItem from the content edit,
            // EvaluatePeople from the single-column edit and the note with state 3.
            Assert.Equal(new object[] { "来源", "新的工作", "eva3", "请补充", 3 }, new[] { row["Source"], row["WorkItem"], row["EvaluatePeople"], row["CheckNote"], row["PlanSendState"] });
            Assert.Equal(1, plans.editUserMonthPlanByMonthPlanIdForAdmin(new object[] { "管理员改", "", DateTime.Today, DateTime.Today, "部门", sponsor, "", "", "", id }));
            Assert.Equal("管理员改", plans.getUserPlanMonthByMonthPlanId(new object[] { id }).Rows[0]["WorkItem"]);

            UserMonthPlanDetailManager details = new UserMonthPlanDetailManager();
            Func<string, object[]> detail = number => new object[] { id, number, DateTime.Today, DateTime.Today, "细项" + number, "部门", sponsor, "", "", "e", 0, 0, "" };
            Assert.Equal(3, details.addWithTransaction(new List<object[]> { detail("1"), detail("2"), detail("3") }));
            int first = (int)details.get("MonthPlanId", new object[] { id }).Rows[0]["Id"];
            // The edit row is the insert row with the work item changed and the detail Id appended
            // as the fourteenth value to pick the row.
            object[] edited = detail("1");
            edited[4] = "改";
            Array.Resize(ref edited, 14);
            edited[13] = first;
            Assert.Equal(1, details.edit("Id", edited));
            Assert.Equal("改", details.get("Id", new object[] { first }).Rows[0]["WorkItem"]);
            Assert.Equal(1, details.del("Id", new object[] { first }));
            // After one detail is deleted by Id, delWithTransaction removes the remaining two
            // through the plan id.
            Assert.Equal(2, details.delWithTransaction(new List<object[]> { new object[] { id } }));
            Assert.Empty(details.get("MonthPlanId", new object[] { id }).Rows);

            Assert.Equal(1, plans.del("MonthPlanId", new object[] { id }));
            // Deleting the plan from Add leaves the two from addWithTransaction.
            Assert.Equal(2, plans.getMonthDateAndSponsor(new object[] { month, sponsor }).Rows.Count);

            UserMonthSummary summaries = new UserMonthSummary();
            string department = Site.Unique("部门");
            Assert.Equal(1, summaries.add(new object[] { month, "上月总结", "本月总结", sponsor, 5, "", department }));
            // The summary is looked up by month and its unique department, so the Id is the one
            // just added.
            int summary = (int)summaries.get("MonthDate", "Department", new object[] { month, department }).Rows[0]["Id"];
            Assert.Equal(1, summaries.editMonthSummary(new object[] { "上月", "本月", summary }));
            Assert.Equal(1, summaries.editAttachmentPath(new object[] { "/a.doc", summary }));
            Assert.Equal(1, summaries.editPreAttachmentPath(new object[] { "/b.doc", summary }));
            row = summaries.GetSummaryById(new object[] { summary }).Rows[0];
            Assert.Equal(new object[] { "上月", "本月", "/a.doc", "/b.doc" }, new[] { row["PreMonthSummary"], row["MonthSummary"], row["AttachmentPath"], row["PreAttachmentPath"] });
        }

        [Fact]
        public void APersonalPlanPassesItsEvaluatorThenItsVerifier()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("li"), evaluator = Site.Unique("eva"), verifier = Site.Unique("ver");
            int id = Add(MonthTests.Month(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1)), sponsor, "", evaluator, verifier);
            // The sponsor sends with 1, so the plan waits in the evaluator's popup list and not
            // yet in the verifier's.
            Assert.Equal(1, plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } }));
            Assert.Single(plans.getUserPlanMonthNoVerifyAndNoEvaluateForPopUp(new object[] { evaluator, 0 }).Rows);
            Assert.Empty(plans.getUserPlanMonthNoVerifyAndNoEvaluate(new object[] { verifier, 1 }).Rows);

            Assert.Equal(1, plans.editWithTransaction("EvaluatePeople", new List<object[]> { new object[] { 1, evaluator, id } }));
            Assert.Empty(plans.getUserPlanMonthNoVerifyAndNoEvaluateForPopUp(new object[] { evaluator, 0 }).Rows);
            Assert.Single(plans.getUserPlanMonthNoVerifyAndNoEvaluate(new object[] { verifier, 1 }).Rows);
            Assert.Single(plans.getMonthPlanEvaluated(new object[] { evaluator }).Rows);

            // The verifier's 3 returns the plan to the sponsor; sending and evaluating again, then
            // verifying with 2, clears the return list and leaves it verified yet still incomplete
            // for the sponsor.
            Assert.Equal(1, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 3, verifier, id } }));
            Assert.Single(plans.getMonthPlanReturn(new object[] { sponsor }).Rows);
            plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } });
            Assert.Single(plans.getUserPlanMonthNoVerifyAndNoEvaluate(new object[] { evaluator, 0 }).Rows);
            plans.editWithTransaction("EvaluatePeople", new List<object[]> { new object[] { 1, evaluator, id } });
            Assert.Equal(1, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 2, verifier, id } }));
            Assert.Empty(plans.getMonthPlanReturn(new object[] { sponsor }).Rows);
            Assert.Single(plans.getUserPlanMonthVerifyedAndEvaluatedForPopUp(new object[] { verifier }).Rows);
            Assert.Single(plans.getNoCompleteUserMonthByUserName(new object[] { sponsor }).Rows);
        }

        [Fact]
        public void TheListsOfADepartmentPlanGiveOnlyItsPersonalPlansAndASplitPlanIsResolved()
        {
            Site.Open(userName: "system");
            int month = MonthTests.Month(DateTime.Today, DateTime.Today.AddDays(5));
            MonthPlanManager departmentPlans = new MonthPlanManager();
            // The random six-digit quarter number is the source of both department plans, so the
            // quarter query finds only personal plans linked to them.
            string quarterPlan = new Random().Next(100000, 999999).ToString(), department = Site.Unique("部门");
            foreach (string item in new[] { "甲", "乙" })
                departmentPlans.add(new object[] { 0, DateTime.Now, quarterPlan, DateTime.Today, DateTime.Today, item, department, "wang", "", "", "", 0, 0, "", 0, month, "", 0 });
            DataTable departmentList = departmentPlans.get("DepartmentMonthDate", new object[] { department, month });
            string first = departmentList.Rows[0]["MonthPlanId"].ToString(), second = departmentList.Rows[1]["MonthPlanId"].ToString();
            // a and b come from the first department plan and c from the second, while a fourth
            // has no source; the report list for first gives a and b, the quarter list a, b and c
            // in that order.
            int a = Add(month, "li", first), b = Add(month, "li", first), c = Add(month, "li", second);
            Add(month, "li", "");
            Assert.Equal(new[] { a.ToString(), b.ToString() }, Site.Column(plans.getUserMonthPlanByReport(new object[] { int.Parse(first) }), "MonthPlanId"));
            Assert.Equal(new[] { a.ToString(), b.ToString(), c.ToString() }, Site.Column(plans.getUserPlanMonthByQuarterPlanId(new object[] { int.Parse(quarterPlan) }), "MonthPlanId"));

            // IsUserMonthPlanResolve gives 0 until UserMonthPlanToUserWeekPlan has run for a, then
            // 1; b, never converted, stays 0.
            Assert.Equal(0, plans.IsUserMonthPlanResolve(new object[] { a }));
            Assert.Equal(1, plans.UserMonthPlanToUserWeekPlan(new object[] { a }));
            Assert.Equal(1, plans.IsUserMonthPlanResolve(new object[] { a }));
            Assert.Equal(0, plans.IsUserMonthPlanResolve(new object[] { b }));
        }
    }
}
