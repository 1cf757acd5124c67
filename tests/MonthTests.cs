/*
 * xUnit tests for monthly plans kept by MonthPlanManager: adding, finding, editing and deleting;
 * the send, return, evaluate and complete states; the previous month's unfinished plans; splitting
 * into week plans; and plan details. Month makes a fresh month period per call and is also used by
 * MonthRecordTests. Tests keep to their own rows through unique departments, sponsors and
 * evaluators, or through periods in random far-future years. Plan and Add build and insert single
 * plans, while batch adds and detail rows use their own value layouts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class MonthTests
    {
        private readonly MonthPlanManager plans = new MonthPlanManager();

        /// <summary>一个新的月周期</summary>
        internal static int Month(DateTime start, DateTime end)
        {
            // Adds a period under a unique year string and reads its Month_Id back by that year,
            // taking the first row.
            MonthDateManager months = new MonthDateManager();
            string year = Site.Unique("");
            months.add(new object[] { "月", "季度", year, start, end });
            return (int)months.get("MonthYear", new object[] { year }).Rows[0]["Month_Id"];
        }

        /// <summary>月计划的增加值：MonthPlanId,CreateDate,Source,...,MonthDate,CheckNote,VerifyCircuitId</summary>
        private static object[] Plan(string workItem, string department, int month, string sponsor, string evaluator, int chain)
        {
            // 18 add values: id 0 first, then the creation time, source and a ten-day span from
            // today; the month is the sixteenth value and the chain id the last.
            return new object[] { 0, DateTime.Now, "季度计划", DateTime.Today, DateTime.Today.AddDays(9), workItem, department, sponsor,
                "财务部", "配合", evaluator, 0, 0, "", 0, month, "", chain };
        }

        private int Add(string department, int month, string sponsor, string evaluator = "", int chain = 0)
        {
            string workItem = Site.Unique("工作");
            Assert.Equal(1, plans.add(Plan(workItem, department, month, sponsor, evaluator, chain)));
            // The id is found among the department's plans for the month by the unique work item,
            // taking the first match.
            return (int)plans.get("DepartmentMonthDate", new object[] { department, month }).Select("WorkItem = '" + workItem + "'")[0]["MonthPlanId"];
        }

        [Fact]
        public void MonthPlansAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            string department = Site.Unique("部门"), sponsor = Site.Unique("zhang");
            int month = Month(DateTime.Today, DateTime.Today.AddDays(27));
            VerifyCircuitManager chains = new VerifyCircuitManager();
            // A chain id one above the current maximum starts a new chain; its two steps supply
            // the evaluator "eva" and verifier "ver", which the plan gets below although its own
            // evaluator is empty.
            int chain = chains.maxVerifyCircuitId() + 1;
            chains.add(new object[] { chain, "月计划", "eva", "经理" });
            chains.add(new object[] { chain, "月计划", "ver", "总经理" });
            int id = Add(department, month, sponsor, "", chain);
            DataRow row = plans.get("MonthPlanId", new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "eva", "ver", sponsor }, new[] { row["EvaluatePeople"], row["VerifyPeople"], row["Sponsor"] });
            // The batch layout differs from Plan: 20 values with no leading id and extra values
            // after the chain id.
            object[] more = { DateTime.Now, "", DateTime.Today, DateTime.Today, "批量", department, sponsor, "", "", "v", 0, 0, "", 0, month, "", 0, sponsor, 0, "e" };
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { more, more }));
            Assert.Equal(3, plans.get("DepartmentMonthDate", new object[] { department, month }).Rows.Count);
            Assert.Equal(3, plans.getMonthPlan(new object[] { month }).Tables[0].Rows.Count);
            Assert.Equal(3, Convert.ToInt32(plans.getMonthPlanCount(new object[] { department, month }).Rows[0][0]));
            // After three plans in the month the highest sort number is 3.
            Assert.Equal(3, plans.getPlanSortMax(new object[] { month }));
            // All three plans by the sponsor still have send state 0.
            Assert.Equal(3, plans.get("Sponsor", "PlanSendState", new object[] { sponsor, 0 }).Rows.Count);

            // This edit takes nine values and the plan id last; later edits each change one
            // column, and the row read back shows every change, including the Remart column as it
            // is named.
            Assert.Equal(1, plans.edit("MonthPlanId", new object[] { DateTime.Now, "来源", "eva2", 0, 1, "备注", 0, month, "意见", id }));
            Assert.Equal(1, plans.editMonthPlanByMonthPlanId(new object[] { "新的工作", "意见2", DateTime.Today, DateTime.Today, department, sponsor, "", "", "", id }));
            Assert.Equal(1, plans.editMonthPlanByMonthPlanIdForAdmin(new object[] { "管理员备注", id }));
            Assert.Equal(1, plans.edit("EvaluatePeople", new object[] { "eva3", id }));
            Assert.Equal(1, plans.editWithTransaction("CheckNote", new List<object[]> { new object[] { "意见3", id } }));
            row = plans.get("MonthPlanId", new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "来源", "新的工作", "管理员备注", "eva3", "意见3" }, new[] { row["Source"], row["WorkItem"], row["Remart"], row["EvaluatePeople"], row["CheckNote"] });

            Assert.Equal(1, plans.del("MonthPlanId", new object[] { id }));
            Assert.Empty(plans.get("MonthPlanId", new object[] { id }).Rows);
            List<object[]> rest = new List<object[]>();
            // The delete list is built from the rows still present, so the expected count matches
            // whatever is left.
            foreach (DataRow r in plans.get("DepartmentMonthDate", new object[] { department, month }).Rows) rest.Add(new object[] { r["MonthPlanId"] });
            Assert.Equal(rest.Count, plans.delWithTransaction("MonthPlanId", rest));
            Assert.Empty(plans.get("DepartmentMonthDate", new object[] { department, month }).Rows);
        }

        [Fact]
        public void ASubmittedMonthPlanWaitsForItsEvaluatorAndVerifier()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("zhang"), evaluator = Site.Unique("eva");
            int month = Month(DateTime.Today.AddDays(-3), DateTime.Today.AddDays(3));
            int id = Add("部门", month, sponsor, evaluator);
            // Send state 1 by the sponsor puts the plan in the evaluator's pending lists.
            Assert.Equal(1, plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } }));
            Assert.Single(plans.getMonthPlanNoEvaluateAndNoVerifyForPopUp(new object[] { evaluator }).Rows);
            Assert.Single(plans.get("EvaluatePeople", new object[] { evaluator }).Rows);
            Assert.Single(plans.get("EvaluatePeople", "PlanSendState", new object[] { evaluator, 1 }).Rows);
            Assert.Single(plans.get("Sponsor", "MasterDepartment", "MonthDate", "1", new object[] { sponsor, "部门", month }).Rows);

            // State 3 from the evaluator returns the plan to the sponsor and takes it off the
            // evaluator's pop-up list.
            Assert.Equal(1, plans.editWithTransaction("EvaluatePeople", new List<object[]> { new object[] { 3, evaluator, id } }));
            Assert.Single(plans.getMonthPlanReturn(new object[] { sponsor }).Rows);
            Assert.Empty(plans.getMonthPlanNoEvaluateAndNoVerifyForPopUp(new object[] { evaluator }).Rows);
            // Resending sets a check note and send state 1 in one two-column edit.
            plans.edit("CheckNote", "PlanSendState", new object[] { "重交", 1, id });
            // State 2 clears both the pending and returned lists, while the plan still counts as
            // not complete for the sponsor.
            Assert.Equal(1, plans.editWithTransaction("EvaluatePeople", new List<object[]> { new object[] { 2, evaluator, id } }));
            Assert.Empty(plans.getMonthPlanNoEvaluateAndNoVerify(new object[] { evaluator }).Rows);
            Assert.Empty(plans.getMonthPlanReturn(new object[] { sponsor }).Rows);
            Assert.Single(plans.getNoCompleteMonthByUserName(new object[] { sponsor }).Rows);
            Assert.Single(plans.getMonthPlanByReport(new object[] { "部门", month }).Rows);

            // editWithTransaction1 takes four values, a value of 1, a text, the evaluator and the
            // id; afterwards the plan is evaluated and no longer incomplete.
            Assert.Equal(1, plans.editWithTransaction1("EvaluatePeople", new List<object[]> { new object[] { 1, "完成", evaluator, id } }));
            Assert.Single(plans.getMonthPlanEvaluated(new object[] { evaluator }).Rows);
            Assert.Single(plans.getMonthPlanEvaluatedAndVerifiedForPopUp(new object[] { evaluator }).Rows);
            Assert.Empty(plans.getNoCompleteMonthByUserName(new object[] { sponsor }).Rows);
        }

        [Fact]
        public void ThePreviousMonthsUnfinishedPlansAreTheOnesNotCompleted()
        {
            Site.Open(userName: "system");
            // Three consecutive periods in a random year: 1–31 January, 1–28 February and 1–31
            // March.
            DateTime start = new DateTime(new Random().Next(2100, 9000), 1, 1);
            int first = Month(start, start.AddDays(30)), second = Month(start.AddMonths(1), start.AddMonths(1).AddDays(27));
            int third = Month(start.AddMonths(2), start.AddMonths(2).AddDays(30));
            // Three plans go in the first period; done and open get send state 2, only done is
            // then completed, and draft stays at its initial state 0.
            int done = Add("部门", first, "zhang", "eva"), open = Add("部门", first, "zhang", "eva"), draft = Add("部门", first, "zhang", "eva");
            foreach (int id in new[] { done, open }) plans.edit("PlanSendState", new object[] { 2, id });
            plans.editWithTransaction1("EvaluatePeople", new List<object[]> { new object[] { 1, "", "eva", done } });
            Add("部门", second, "zhang", "eva");

            // The previous-month lookup for the second period returns all three plans of the
            // first.
            Assert.Equal(3, plans.getPreMonthPlan(new object[] { second }).Tables[0].Rows.Count);
            // Only open is listed as unfinished; done is completed and draft was never sent.
            Assert.Equal(new[] { open.ToString() }, Site.Column(plans.getPreMonthPlanNoComplete(new object[] { second }).Tables[0], "MonthPlanId"));
            // The third period's previous month is the second, whose one plan was never sent, so
            // nothing is unfinished.
            Assert.Empty(plans.getPreMonthPlanNoComplete(new object[] { third }).Tables[0].Rows);
            string[] continued = Site.Column(plans.getMonthPlanContinue(new object[] { third }).Tables[0], "MonthPlanId");
            Assert.Contains(open.ToString(), continued);
            Assert.DoesNotContain(done.ToString(), continued);
            Assert.DoesNotContain(draft.ToString(), continued);
            // The first period has no earlier period holding open, so open doesn't continue into
            // it.
            Assert.DoesNotContain(open.ToString(), Site.Column(plans.getMonthPlanContinue(new object[] { first }).Tables[0], "MonthPlanId"));
        }

        [Fact]
        public void ASplitPlanIsResolvedAndPlansAreNumberedInOrder()
        {
            Site.Open(userName: "system");
            DateTime start = new DateTime(new Random().Next(2100, 9000), 3, 1);
            int month = Month(start, start.AddDays(30));
            // getPlanSort gives the next sort number as text: "1" for an empty period and "2"
            // after one plan.
            Assert.Equal("1", plans.getPlanSort(month));
            int id = Add("部门", month, "zhang");
            Assert.Equal("2", plans.getPlanSort(month));
            Assert.Equal(0, plans.IsMonthPlanResolve(new object[] { id }));
            // Splitting into week plans turns the resolve flag from 0 to 1; an id of -1 affects
            // nothing and returns 0.
            Assert.Equal(1, plans.MonthPlanToWeekPlan(new object[] { id }));
            Assert.Equal(1, plans.IsMonthPlanResolve(new object[] { id }));
            Assert.Equal(0, plans.MonthPlanToWeekPlan(new object[] { -1 }));

            MonthPlanDetailManager details = new MonthPlanDetailManager();
            // A detail has 13 values: the plan id first, its number second and the work item
            // fifth.
            Func<string, object[]> detail = number => new object[] { id, number, DateTime.Today, DateTime.Today, "细项" + number, "部门", "zhang", "", "", "e", 0, 0, "" };
            Assert.Equal(3, details.addWithTransaction(new List<object[]> { detail("1"), detail("2"), detail("3") }));
            DataTable list = details.get("MonthPlanId", new object[] { id });
            Assert.Equal(3, list.Rows.Count);
            int first = (int)list.Rows[0]["Id"];
            object[] edited = detail("1");
            edited[4] = "改";
            // The edit takes the 13 detail values with the Id appended as the fourteenth.
            Array.Resize(ref edited, 14);
            edited[13] = first;
            Assert.Equal(1, details.edit("Id", edited));
            Assert.Equal("改", details.get("Id", new object[] { first }).Rows[0]["WorkItem"]);
            Assert.Equal(1, details.del("Id", new object[] { first }));
            // Deleting by MonthPlanId removes the two details left.
            Assert.Equal(2, details.del("MonthPlanId", new object[] { id }));
            Assert.Empty(details.get("MonthPlanId", new object[] { id }).Rows);
            Assert.Equal(2, details.addWithTransaction(new List<object[]> { detail("4"), detail("5") }));
            // The one parameter array holds the plan id, yet 2 rows are deleted, so this delete
            // matches on the plan id, not the detail id.
            Assert.Equal(2, details.delWithTransaction(new List<object[]> { new object[] { id } }));
            Assert.Empty(details.get("MonthPlanId", new object[] { id }).Rows);
        }
    }
}
