/*
 * xUnit tests that run the BLL annual-planning managers against the database: strategic categories
 * and plans, yearly total plans with their commit, rollback and pass steps, and year introductions
 * and fishbone diagrams. Each test first calls Site.Open as "system", then makes its own rows
 * under keys from Site.Unique or a random number, so the exact row counts it asserts see only rows
 * it made. The totals field is used by both helpers and the total-plan tests; xUnit builds a new
 * class instance for each test, so no test sees another's instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class AnnualTests
    {
        private readonly TotalPlanMgr totals = new TotalPlanMgr();

        /// <summary>年度总计划的增加值，列按 TotalPlanMgr.field 的顺序</summary>
        private static object[] TotalPlan(string workItem, string department, string year, string verifier)
        {
            // Builds the 17 add values for a total plan; only the work item, department, year and
            // verifier vary, and every other value is fixed, so tests tell their plans apart by
            // those four.
            return new object[] { 1, DateTime.Now, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), workItem, department, "zhang",
                "财务部", "配合", "evaluator", 0, "备注", year, "", verifier, 1, "" };
        }

        /// <summary>
        /// Adds one plan, expects 1 affected row, then finds its TotalPlanId by looking the work
        /// item up and taking the first row, so the work item must not match any other plan.
        /// </summary>
        private int Add(string workItem, string department, string year, string verifier)
        {
            Assert.Equal(1, totals.add(TotalPlan(workItem, department, year, verifier)));
            return (int)totals.get("WorkItem", new object[] { workItem }).Rows[0]["TotalPlanId"];
        }

        [Fact]
        public void StrategicCategoriesAndPlansAreKept()
        {
            Site.Open(userName: "system");
            StrategicCategoryMgr categories = new StrategicCategoryMgr();
            string name = Site.Unique("分类");
            Assert.Equal(1, categories.add(new object[] { name }));
            // DataTable.Select builds its filter by pasting the name between single quotes, so the
            // name must not contain a quote.
            int id = (int)categories.get().Select("StrategicCategoryName = '" + name + "'")[0]["StrategicCategoryId"];
            Assert.Equal(1, categories.edit("StrategicCategoryId", new object[] { name + "改", id }));
            // delWithTransaction takes one parameter array per row to delete; one array here gives
            // 1, and the next line shows the row is gone.
            Assert.Equal(1, categories.delWithTransaction("StrategicCategoryId", new List<object[]> { new object[] { id } }));
            Assert.Empty(categories.get().Select("StrategicCategoryId = " + id));

            StrategicPlanMgr plans = new StrategicPlanMgr();
            // Random.Next excludes its upper bound, giving a key from 100000 to 999998 used as
            // StrategicPlanDate, so the count of 3 below sees only this run's plans.
            int date = new Random().Next(100000, 999999);
            object[] plan = { date, 1, "2024", DateTime.Now, new DateTime(2024, 1, 1), new DateTime(2024, 6, 30), "开拓市场", "市场部", "li" };
            Assert.Equal(1, plans.add(plan));
            // Adding the same values twice in one transaction gives 2 rows; with the single add
            // above that makes 3 rows for the date.
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { plan, plan }));
            DataTable list = plans.get("StrategicPlanDate", new object[] { date });
            Assert.Equal(3, list.Rows.Count);
            // The list is read once, so Rows[1] used later still names the second plan after the
            // first is deleted; deleting two of three leaves the 1 row checked at the end.
            int planId = (int)list.Rows[0]["StrategicPlanId"];
            // Update takes the nine add values followed by the plan id as the last value.
            Assert.Equal(1, plans.Update(new object[] { date, 2, "2024", DateTime.Now, new DateTime(2024, 1, 1), new DateTime(2024, 6, 30), "开拓新市场", "市场部", "li", planId }));
            Assert.Equal("开拓新市场", plans.get("StrategicPlanId", new object[] { planId }).Rows[0]["WorkItem"]);
            Assert.Equal(1, plans.del("StrategicPlanId", new object[] { planId }));
            Assert.Equal(1, plans.delWithTransaction("StrategicPlanId", new List<object[]> { new object[] { list.Rows[1]["StrategicPlanId"] } }));
            Assert.Equal(1, plans.get("StrategicPlanDate", new object[] { date }).Rows.Count);
        }

        [Fact]
        public void TotalPlansAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            string department = Site.Unique("部门"), year = Site.Unique("");
            int id = Add(Site.Unique("工作"), department, year, "boss");
            Add(Site.Unique("工作"), department, year, "boss");
            // addForAdmin is a second way in; the department and year lookup below counts all
            // three plans, two from add and one from addForAdmin.
            Assert.Equal(1, totals.addForAdmin(TotalPlan(Site.Unique("工作"), department, year, "boss")));
            Assert.Equal(3, totals.getTotalPlanByYearAndDepartment(new object[] { year, department }).Rows.Count);
            Assert.Equal(1, totals.get("TotalYear", new object[] { year }).Rows.Count);
            Assert.Equal(1, totals.getTotalPlan(new object[] { year }).Tables[0].Rows.Count);

            // Edits follow one pattern: the new values first and the key value last, here eight
            // values then the plan id.
            Assert.Equal(1, totals.edit("TotalPlanId", new object[] { new DateTime(2024, 2, 1), new DateTime(2024, 11, 30), "新的工作", department, "wang", "", "", "改", id }));
            Assert.Equal(1, totals.edit("CheckNote", new object[] { "请细化", id }));
            Assert.Equal(1, totals.editAttachmentPath(new object[] { "/upload/plan.doc", id }));
            DataRow row = totals.get("TotalPlanId", new object[] { id }).Rows[0];
            Assert.Equal("新的工作", row["WorkItem"]);
            Assert.Equal("请细化", row["CheckNote"]);
            Assert.Equal("/upload/plan.doc", row["AttachmentPath"]);
            // A full edit reuses all 17 add values and appends the id as an 18th, which
            // editWithTransaction keyed by TotalPlanId expects.
            object[] all = TotalPlan("全部改", department, year, "boss");
            Array.Resize(ref all, all.Length + 1);
            all[all.Length - 1] = id;
            Assert.Equal(1, totals.editWithTransaction("TotalPlanId", new List<object[]> { all }));
            Assert.Equal("全部改", totals.get("TotalPlanId", new object[] { id }).Rows[0]["WorkItem"]);

            Assert.Equal(1, totals.del("TotalPlanId", new object[] { id }));
            Assert.Empty(totals.get("TotalPlanId", new object[] { id }).Rows);
            // Deleting a row that is already gone returns 0 affected rows rather than failing.
            Assert.Equal(0, totals.del("TotalPlanId", new object[] { id }));
        }

        [Fact]
        public void ACommittedTotalPlanWaitsForItsVerifierUntilPassed()
        {
            Site.Open(userName: "system");
            // A unique verifier keeps the pending and processed lookups, which take only the
            // verifier, limited to this plan.
            string department = Site.Unique("部门"), year = Site.Unique(""), verifier = Site.Unique("boss");
            int id = Add(Site.Unique("工作"), department, year, verifier);
            List<object[]> plan = new List<object[]> { new object[] { id } };
            // Site.Column yields strings, so membership is tested against the id's string form.
            Func<DataTable, bool> has = table => Array.IndexOf(Site.Column(table, "TotalPlanId"), id.ToString()) >= 0;
            Assert.True(has(totals.getTotalPlanDraftByYearAndDepartment(new object[] { year, department })));
            Assert.False(has(totals.getTotalPlanPending(new object[] { verifier })));

            Assert.Equal(1, totals.CommitTotalPlan(plan));
            Assert.False(has(totals.getTotalPlanDraftByYearAndDepartment(new object[] { year, department })));
            Assert.True(has(totals.getTotalPlanSendByYearAndDepartment(new object[] { year, department })));
            Assert.True(has(totals.getTotalPlanPending(new object[] { verifier })));

            // Rollback returns a committed plan to draft, and passing a draft then affects 0 rows,
            // so a plan can only pass after it is committed.
            Assert.Equal(1, totals.RollBackTotalPlan(plan));
            Assert.True(has(totals.getTotalPlanDraftByYearAndDepartment(new object[] { year, department })));
            Assert.False(has(totals.getTotalPlanPending(new object[] { verifier })));
            Assert.Equal(0, totals.TotalPlanPass(plan));

            // The plan is committed again so it can pass; afterwards it moves from pending to
            // processed, and rolling back a passed plan affects 0 rows.
            totals.CommitTotalPlan(plan);
            Assert.Equal(1, totals.TotalPlanPass(plan));
            Assert.False(has(totals.getTotalPlanPending(new object[] { verifier })));
            Assert.True(has(totals.getTotalPlanProcessed(new object[] { verifier })));
            Assert.True(has(totals.get("TotalYear", new object[] { year })));
            Assert.Equal(0, totals.RollBackTotalPlan(plan));
        }

        [Fact]
        public void IntroductionsAndDiagramsAreSubmitted()
        {
            Site.Open(userName: "system");
            YearIntroduction introductions = new YearIntroduction();
            FishBoneDiagram diagrams = new FishBoneDiagram();
            string year = Site.Unique("");
            Assert.Equal(1, introductions.Add(new object[] { 7, year, "今年的重点", 0 }));
            Assert.Equal(1, diagrams.Add(new object[] { 7, year, "质量", "评价", 0 }));
            int introduction = (int)introductions.GetYearIntroductionByDepartmentAndYear(new object[] { 7, year }).Rows[0]["Id"];
            int diagram = (int)diagrams.GetFishBoneByDepartmentAndYear(new object[] { 7, year }).Rows[0]["Id"];
            // The same year with department 8 finds nothing, so the lookup filters on the
            // department as well as the year.
            Assert.Empty(introductions.GetYearIntroductionByDepartmentAndYear(new object[] { 8, year }).Rows);

            Assert.Equal(1, introductions.UploadAttachmentPath(new object[] { "/upload/a.doc", introduction }));
            Assert.Equal(1, diagrams.UploadAttachmentPath(new object[] { "/upload/b.doc", diagram }));
            Assert.Equal(1, introductions.SubmitYearIntroduction(new object[] { introduction }));
            Assert.Equal(1, diagrams.SubmitFishBoneDiagram(new object[] { diagram }));
            DataRow a = introductions.GetYearIntroductionById(new object[] { introduction }).Rows[0];
            DataRow b = diagrams.GetFishBoneById(new object[] { diagram }).Rows[0];
            // Submitting sets IsSummited to 1 and keeps the uploaded attachment path.
            Assert.Equal(new object[] { "/upload/a.doc", 1 }, new[] { a["AttachmentPath"], a["IsSummited"] });
            Assert.Equal(new object[] { "/upload/b.doc", 1 }, new[] { b["AttachmentPath"], b["IsSummited"] });

            Assert.Equal(1, introductions.DelYearIntroductionById(new object[] { introduction }));
            Assert.Equal(1, diagrams.DelFishBoneById(new object[] { diagram }));
            Assert.Empty(introductions.GetYearIntroductionById(new object[] { introduction }).Rows);
            Assert.Empty(diagrams.GetFishBoneByDepartmentAndYear(new object[] { 7, year }).Rows);
        }
    }
}
