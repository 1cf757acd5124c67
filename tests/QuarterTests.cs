/*
 * Drives quarter plans through their life: adding, finding and editing them, linking them to total
 * plans, and submitting them for evaluation and verification. Each test first makes a quarter
 * period around today with Quarter and adds plans through Add, which builds the row with Plan and
 * recovers the new id. The workflow test shows how the state numbers passed to editWithTransaction
 * and editWithTransaction1 move a plan in and out of the sponsor's, evaluator's and verifier's
 * lists. Later tests cover plan sort numbering, plan details and the cooperating-department
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class QuarterTests
    {
        /// <summary>
        /// xUnit creates a fresh instance for each test, so every test gets its own manager.
        /// </summary>
        private readonly QuarterPlanofManager plans = new QuarterPlanofManager();

        /// <summary>今天所在的一个新季度周期</summary>
        private static int Quarter(string year)
        {
            // The quarter runs from 30 days before today to 30 days after, and its id is read back
            // through the year label. That label comes from Site.Unique in every caller, so
            // Rows[0] is the quarter just added.
            QuarterDateManager quarters = new QuarterDateManager();
            quarters.add(new object[] { "本季度", year, DateTime.Today.AddDays(-30), DateTime.Today.AddDays(30) });
            return (int)quarters.get("QuarterYear", new object[] { year }).Rows[0]["Quarter_Id"];
        }

        /// <summary>季度计划的增加值，列按 QuarterPlanofManager.field 的顺序</summary>
        private static object[] Plan(string workItem, string department, int quarter, string sponsor, string evaluator, string verifier)
        {
            // Fields by index: 2 work item, 3 department, 4 sponsor, 5 cooperating departments as
            // one comma-separated string, 7 evaluator, 8 a number, 11 quarter id, 13 sponsor
            // again, 15 verifier. PlanDetailsAndSlaveDepartments overwrites indexes 5 and 8.
            return new object[] { DateTime.Today, DateTime.Today.AddDays(20), workItem, department, sponsor, "财务部,人事部", "配合",
                evaluator, 0, 0, "", quarter, 1, sponsor, "", verifier, 0 };
        }

        private int Add(string department, int quarter, string sponsor, string evaluator, string verifier)
        {
            // The unique work item lets Add pick its own plan out of the sponsor's plans, through
            // a DataTable.Select filter on WorkItem.
            string workItem = Site.Unique("工作");
            Assert.Equal(1, plans.add(Plan(workItem, department, quarter, sponsor, evaluator, verifier)));
            DataTable list = plans.get("Sponsor", new object[] { sponsor });
            return (int)list.Select("WorkItem = '" + workItem + "'")[0]["QuarterPlanId"];
        }

        [Fact]
        public void QuarterPlansAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            string department = Site.Unique("部门"), sponsor = Site.Unique("zhang");
            int quarter = Quarter(Site.Unique(""));
            int id = Add(department, quarter, sponsor, "e", "v");
            // With the plan from Add, the department and quarter now hold three plans, and every
            // listing below is expected to return all three.
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { Plan("a", department, quarter, sponsor, "e", "v"), Plan("b", department, quarter, sponsor, "e", "v") }));
            Assert.Equal(3, plans.get("DepartmentQuarterDate", new object[] { department, quarter }).Rows.Count);
            Assert.Equal(3, plans.getDataSet("QuarterDate", new object[] { quarter }).Tables[0].Rows.Count);
            Assert.Equal(3, plans.getDataSet("MasterDepartment", new object[] { department }).Tables[0].Rows.Count);
            // getQuarterPlanCount returns the count in the first cell, converted because its
            // numeric type is not fixed by this code.
            Assert.Equal(3, Convert.ToInt32(plans.getQuarterPlanCount(new object[] { department, quarter }).Rows[0][0]));
            Assert.Equal(3, plans.get("Sponsor", "MasterDepartment", "QuarterDate", "0", new object[] { sponsor, department, quarter }).Rows.Count);

            // editQuartPlanContent takes the new content fields and the plan id last.
            Assert.Equal(1, plans.editQuartPlanContent(new object[] { "新的工作", "", DateTime.Today, DateTime.Today.AddDays(9), department, sponsor, "", "", "", id }));
            // Narrow edits take only their new values and then the id: VerifyPeople takes the
            // verifier; CheckNote takes a number and the note.
            Assert.Equal(1, plans.edit("VerifyPeople", new object[] { "v2", id }));
            Assert.Equal(1, plans.edit("CheckNote", new object[] { 0, "意见", id }));
            DataRow row = plans.get("QuarterPlanId", new object[] { id }).Rows[0];
            Assert.Equal(new object[] { "新的工作", "v2", "意见" }, new[] { row["WorkItem"], row["VerifyPeople"], row["CheckNote"] });
            object[] all = Plan("全部改", department, quarter, sponsor, "e", "v");
            // Array.Resize copies the 17 plan values into an array one longer, so the id can go in
            // the last slot for the full edit keyed on QuarterPlanId.
            Array.Resize(ref all, all.Length + 1);
            all[all.Length - 1] = id;
            Assert.Equal(1, plans.edit("QuarterPlanId", all));
            Assert.Equal("全部改", plans.get("QuarterPlanId", new object[] { id }).Rows[0]["WorkItem"]);

            TotalPlanMgr totals = new TotalPlanMgr();
            string total = Site.Unique("总计划");
            totals.add(new object[] { 1, DateTime.Now, DateTime.Today, DateTime.Today, total, department, sponsor, "", "", "e", 0, "", "2024", "", "v", 1, "" });
            int totalId = (int)totals.get("WorkItem", new object[] { total }).Rows[0]["TotalPlanId"];
            // Linking takes the total plan id then the quarter plan id. Afterwards the plan found
            // through the total plan has PlanSendState 2, and the reverse lookup from the quarter
            // plan returns the total plan.
            Assert.Equal(1, plans.editQuarterPlanWithTotalPlanByQuarterPlanId(new object[] { totalId, id }));
            Assert.Equal(2, plans.getQuarterPlanByTotalPlanId(new object[] { totalId }).Rows[0]["PlanSendState"]);
            Assert.Equal(totalId, totals.getTotalPlanPlanSendStateByQuarterPlanId(new object[] { id }).Rows[0]["TotalPlanId"]);
            // editTotalPlanSortId takes the new sort number and the quarter plan id, yet changes
            // the linked total plan's TotalPlanSortId.
            Assert.Equal(1, totals.editTotalPlanSortId(new object[] { 9, id }));
            Assert.Equal(9, totals.get("TotalPlanId", new object[] { totalId }).Rows[0]["TotalPlanSortId"]);
            // One key array deletes the quarter plan and its linked total plan, so it reports 2
            // rows.
            Assert.Equal(2, plans.delQuarterPlanWithTotalPlanByQuarterPlanId(new List<object[]> { new object[] { id } }));
            Assert.Empty(totals.get("TotalPlanId", new object[] { totalId }).Rows);
            Assert.Empty(plans.get("QuarterPlanId", new object[] { id }).Rows);

            // Plans "a" and "b" remain; deleting one leaves one.
            int other = (int)plans.get("DepartmentQuarterDate", new object[] { department, quarter }).Rows[0]["QuarterPlanId"];
            Assert.Equal(1, plans.del("QuarterPlanId", new object[] { other }));
            Assert.Equal(1, plans.get("DepartmentQuarterDate", new object[] { department, quarter }).Rows.Count);
        }

        [Fact]
        public void ASubmittedPlanWaitsForItsEvaluatorAndVerifier()
        {
            Site.Open(userName: "system");
            string sponsor = Site.Unique("zhang"), evaluator = Site.Unique("eva"), verifier = Site.Unique("ver");
            int quarter = Quarter(Site.Unique(""));
            int id = Add("部门", quarter, sponsor, evaluator, verifier);
            // Checks whether the plan's id is present in a table's QuarterPlanId column.
            Func<DataTable, bool> has = table => Array.IndexOf(Site.Column(table, "QuarterPlanId"), id.ToString()) >= 0;
            // Before submission the verifier's pop-up list is empty.
            Assert.Empty(plans.getQuarterPlanNoEvaluateAndNoVerifyForPopUp(new object[] { verifier }).Rows);

            // State 1 with the sponsor submits the plan: it then shows up for both the evaluator
            // and the verifier. The single-row checks rely on their names being unique.
            Assert.Equal(1, plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } }));
            Assert.True(has(plans.get("EvaluatePeople", new object[] { evaluator })));
            Assert.True(has(plans.get("VerifyPeople", new object[] { verifier })));
            Assert.Single(plans.getQuarterPlanNoEvaluateAndNoVerifyForPopUp(new object[] { evaluator }).Rows);
            Assert.Single(plans.getQuarterPlanNoEvaluateAndNoVerify(new object[] { verifier }).Rows);
            // State 2 with a name other than the plan's verifier changes no row, so the verifier's
            // name must match.
            Assert.Equal(0, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 2, "someone", id } }));

            // State 3 from the verifier sends the plan back to the sponsor's return list and out
            // of the verifier's pop-up list.
            Assert.Equal(1, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 3, verifier, id } }));
            Assert.True(has(plans.getQuarterPlanRetrun(new object[] { sponsor })));
            Assert.Empty(plans.getQuarterPlanNoEvaluateAndNoVerifyForPopUp(new object[] { verifier }).Rows);

            // Resubmits with state 1 so that the state 2 step below starts from a submitted plan.
            plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, sponsor, id } });
            // State 2 from the verifier takes the plan off the verifier's list and the return
            // list, but it stays among the sponsor's incomplete plans and appears in the quarter's
            // report list.
            Assert.Equal(1, plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 2, verifier, id } }));
            Assert.False(has(plans.get("VerifyPeople", new object[] { verifier })));
            Assert.Empty(plans.getQuarterPlanNoEvaluateAndNoVerifyForPopUp(new object[] { verifier }).Rows);
            Assert.False(has(plans.getQuarterPlanRetrun(new object[] { sponsor })));
            Assert.True(has(plans.getNoCompleteQuarterByUserName(new object[] { sponsor })));
            Assert.True(has(plans.getQuarterPlanByPlanSendStateToReport(new object[] { quarter })));

            // editWithTransaction1 with state 1, a result text and the evaluator marks the plan
            // evaluated. It moves to the evaluator's evaluated list, reaches the verifier's
            // evaluated-and-verified pop-up, and is no longer incomplete for the sponsor.
            Assert.Equal(1, plans.editWithTransaction1("EvaluatePeople", new List<object[]> { new object[] { 1, "完成", evaluator, id } }));
            Assert.False(has(plans.get("EvaluatePeople", new object[] { evaluator })));
            Assert.True(has(plans.getQuarterPlanEvaluated(new object[] { evaluator })));
            Assert.Single(plans.getQuarterPlanEvaluatedAndVerifiedForPopUp(new object[] { verifier }).Rows);
            Assert.False(has(plans.getNoCompleteQuarterByUserName(new object[] { sponsor })));
            // Keyed on QuarterPlanId with only the id, editWithTransaction puts the plan back on
            // the evaluator's pending list.
            Assert.Equal(1, plans.editWithTransaction("QuarterPlanId", new List<object[]> { new object[] { id } }));
            Assert.True(has(plans.get("EvaluatePeople", new object[] { evaluator })));
        }

        [Fact]
        public void PlanSortNumbersAYearsPlansInOrder()
        {
            Site.Open(userName: "system");
            int quarter = Quarter(Site.Unique(""));
            // getPlanSort gives the next number for the quarter as a string: "1" with no plans,
            // then "2" and "3" as plans are added. A quarter id that matches nothing ("-1") gives
            // an empty string.
            Assert.Equal("1", plans.getPlanSort(quarter.ToString()));
            Add("部门", quarter, "zhang", "e", "v");
            Assert.Equal("2", plans.getPlanSort(quarter.ToString()));
            Add("部门", quarter, "zhang", "e", "v");
            Assert.Equal("3", plans.getPlanSort(quarter.ToString()));
            Assert.Equal(string.Empty, plans.getPlanSort("-1"));
        }

        [Fact]
        public void PlanDetailsAndSlaveDepartments()
        {
            Site.Open(userName: "system");
            QuarterPlanDetailManager details = new QuarterPlanDetailManager();
            int quarter = Quarter(Site.Unique(""));
            string plan = Add("部门", quarter, "zhang", "e", "v").ToString();
            // A detail row holds the plan id as a string, the detail number at index 1 and its
            // work item at index 5.
            Func<string, object[]> detail = number => new object[] { plan, number, "", DateTime.Today, DateTime.Today, "细项" + number, "部门", "zhang", "", "", "e", 0, 0, "" };
            // MaxId is returned as a long and is 0 when the plan has no details.
            Assert.Equal(0L, details.getMaxIdByQuarterPlanId(new object[] { plan }).Rows[0]["MaxId"]);
            Assert.Equal(1, details.add(detail("1")));
            Assert.Equal(2, details.addWithTransaction(new List<object[]> { detail("2"), detail("10") }));
            // After numbers "1", "2" and "10", MaxId is 10, so it is a numeric maximum; compared
            // as text, "2" would win.
            Assert.Equal(10L, details.getMaxIdByQuarterPlanId(new object[] { plan }).Rows[0]["MaxId"]);
            DataTable list = details.get("QuarterPlanId", new object[] { plan });
            Assert.Equal(3, list.Rows.Count);
            int id = (int)list.Rows[0]["Id"];
            object[] edited = detail("1");
            edited[5] = "改";
            // A copy of detail "1" with a new work item, grown to 15 values so that the row Id can
            // go at index 14 for the edit keyed on Id.
            Array.Resize(ref edited, 15);
            edited[14] = id;
            Assert.Equal(1, details.edit("Id", edited));
            Assert.Equal("改", details.get("Id", new object[] { id }).Rows[0]["WorkItem"]);
            Assert.Equal(1, details.del("Id", new object[] { id }));
            // delWithTransaction keyed by plan id removes the two details left for that plan.
            Assert.Equal(2, details.delWithTransaction(new List<object[]> { new object[] { plan } }));
            Assert.Empty(details.get("QuarterPlanId", new object[] { plan }).Rows);

            string department = Site.Unique("部门"), user = Site.Unique("li");
            new DepartmentInfoManager().add(new object[] { department, 0, 0 });
            int departmentId = (int)new DepartmentInfoManager().get("DepartmentName", new object[] { department }).Rows[0]["DepartmentId"];
            // The user belongs to the new department and has real name "李", which
            // getQuarterSlaveDepartment takes together with the login name.
            new UserInfoManager().add(new object[] { user, "pw", "", departmentId, 0, "", "", "", 0, "李", 0, "", 0, 0, "" });
            object[] cooperating = Plan("配合的工作", "部门", quarter, "zhang", "e", "v");
            // The new department is listed among the cooperating departments and index 8 is set to
            // 2. The lookup then returns a DataSet with two tables, each holding one row.
            cooperating[5] = "财务部," + department;
            cooperating[8] = 2;
            plans.add(cooperating);
            DataSet slave = plans.getQuarterSlaveDepartment(new object[] { "李", user });
            Assert.Single(slave.Tables[0].Rows);
            Assert.Single(slave.Tables[1].Rows);
        }
    }
}
