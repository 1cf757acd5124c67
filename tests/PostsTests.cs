/*
 * Covers the simpler reference tables: positions, jobs, holidays and approval chains. Each test
 * creates rows under names from Site.Unique, finds them through get or isExist, edits and deletes
 * them, and checks the counts each call returns. One test shows that a batch delete with a key of
 * the wrong type undoes the whole batch, and the approval-chain test clears every chain first so
 * that maxVerifyCircuitId counts only its own rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class PostsTests
    {
        [Fact]
        public void PositionsAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            PositionManager positions = new PositionManager();
            string name = Site.Unique("岗位");
            Assert.Equal(1, positions.add(new object[] { name }));
            int id = (int)positions.get("PositionName", new object[] { name }).Rows[0]["PositionId"];
            Assert.Equal(1, positions.edit("PositionId", new object[] { name + "改", id }));
            Assert.Equal(name + "改", positions.get("PositionId", new object[] { id }).Rows[0]["PositionName"]);
            Assert.Contains(id.ToString(), Site.Column(positions.get(), "PositionId"));
            Assert.Equal(1, positions.del("PositionId", new object[] { id }));
            // Deleting the same id a second time reports 0 rows.
            Assert.Equal(0, positions.del("PositionId", new object[] { id }));
            Assert.Empty(positions.get("PositionId", new object[] { id }).Rows);
        }

        [Fact]
        public void JobsAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            JobManager jobs = new JobManager();
            string name = Site.Unique("职务");
            // A job row is name, a number and a remark.
            Assert.Equal(1, jobs.add(new object[] { name, 3, "备注" + name }));
            int id = (int)jobs.get("JobName", new object[] { name }).Rows[0]["JobId"];
            Assert.Equal(1, jobs.get("JobRemark", new object[] { "备注" + name }).Rows.Count);
            // isExist keyed on JobId gives 1 for the new job and 0 for -1.
            Assert.Equal(1, jobs.isExist("JobId", new object[] { id }));
            Assert.Equal(0, jobs.isExist("JobId", new object[] { -1 }));
            Assert.Equal(1, jobs.edit("JobId", new object[] { name + "改", 3, "", id }));
            Assert.Equal(name + "改", jobs.get("JobId", new object[] { id }).Rows[0]["JobName"]);
            Assert.Equal(1, jobs.del("JobId", new object[] { id }));
            Assert.Empty(jobs.get("JobId", new object[] { id }).Rows);
            Assert.DoesNotContain(id.ToString(), Site.Column(jobs.get(), "JobId"));
        }

        [Fact]
        public void ARowOfTheWrongTypeRollsTheWholeDeletionBack()
        {
            Site.Open(userName: "system");
            JobManager jobs = new JobManager();
            string name = Site.Unique("职务");
            // Two jobs with the same name are accepted; both are then found by that name.
            jobs.add(new object[] { name, 0, "" });
            jobs.add(new object[] { name, 0, "" });
            List<object[]> ids = new List<object[]>();
            foreach (DataRow row in jobs.get("JobName", new object[] { name }).Rows) ids.Add(new object[] { row["JobId"] });
            // The string key between the two valid ids makes the batch return 0, and both jobs
            // remain, including the one listed before the bad key. The whole deletion is rolled
            // back rather than stopping partway.
            Assert.Equal(0, jobs.delWithTransaction("JobId", new List<object[]> { ids[0], new object[] { "not-an-int" }, ids[1] }));
            Assert.Equal(2, jobs.get("JobName", new object[] { name }).Rows.Count);
            Assert.Equal(2, jobs.delWithTransaction("JobId", ids));
            Assert.Empty(jobs.get("JobName", new object[] { name }).Rows);
        }

        [Fact]
        public void HolidaysAreAddedFoundAndDeleted()
        {
            Site.Open(userName: "system");
            HolidayMgr holidays = new HolidayMgr();
            string year = Site.Unique("");
            // A holiday row is year label, name, start day and end day; the fixed 2024 dates are
            // shared across runs, while the label is not.
            Assert.Equal(1, holidays.add(new object[] { year, "国庆", new DateTime(2024, 10, 1), new DateTime(2024, 10, 7) }));
            Assert.Equal(1, holidays.add(new object[] { year, "元旦", new DateTime(2024, 1, 1), new DateTime(2024, 1, 1) }));
            DataTable list = holidays.get("HolidayYear", new object[] { year });
            // The January holiday comes back first even though it was added second, so this list
            // is not in insertion order.
            Assert.Equal(new[] { "元旦", "国庆" }, Site.Column(list, "HolidayName"));
            // Other runs store holidays with the same start day, so only inclusion is checked.
            Assert.Contains("国庆", Site.Column(holidays.get("HolidayStartDay", new object[] { new DateTime(2024, 10, 1) }), "HolidayName"));
            Assert.Equal(1, holidays.del("HolidayId", new object[] { list.Rows[0]["HolidayId"] }));
            Assert.Equal(new[] { "国庆" }, Site.Column(holidays.get("HolidayYear", new object[] { year }), "HolidayName"));
        }

        [Fact]
        public void ApprovalChainsAreOrderedStepsOfVerifiers()
        {
            Site.Open(userName: "system");
            VerifyCircuitManager chains = new VerifyCircuitManager();
            // Deletes every chain in the table, from any run, so that maxVerifyCircuitId starts
            // again at 0.
            foreach (DataRow row in chains.get().Rows) chains.del("VerifyCircuitId", new object[] { row["VerifyCircuitId"] });
            Assert.Equal(0, chains.maxVerifyCircuitId());

            string department = Site.Unique("部门"), manager = Site.Unique("boss");
            // The department and its manager (isManager 1) give getVerifyCircuitIdByDepartment and
            // getSponsor something to link to chain 1.
            new DepartmentInfoManager().add(new object[] { department, 0, 0 });
            int departmentId = (int)new DepartmentInfoManager().get("DepartmentName", new object[] { department }).Rows[0]["DepartmentId"];
            new UserInfoManager().add(new object[] { manager, "pw", "经理", departmentId, 0, "", "", "", 1, "经理", 40, "男", 0, 0, "" });
            // A chain step is chain number, chain name, verifier user name and job name. Chain 1
            // gets two steps and chain 2 one step, so the largest chain number is 2.
            Assert.Equal(1, chains.add(new object[] { 1, "月计划审批", manager, "部门经理" }));
            Assert.Equal(1, chains.add(new object[] { 1, "月计划审批", "system", "总经理" }));
            Assert.Equal(1, chains.add(new object[] { 2, "周计划审批", "system", "总经理" }));
            Assert.Equal(2, chains.maxVerifyCircuitId());

            DataTable steps = chains.get("VerifyCircuitId", new object[] { 1 });
            Assert.Equal(new[] { manager, "system" }, Site.Column(steps, "VerifyPeople"));
            // "system" verifies two steps and "部门经理" names one job, which gives 3 in total.
            Assert.Equal(3, chains.get("VerifyPeople", new object[] { "system" }).Rows.Count + chains.get("JobName", new object[] { "部门经理" }).Rows.Count);
            // The department's manager verifies chain 1's first step, and the lookup by department
            // name returns chain 1's steps in order.
            Assert.Equal(new[] { manager, "system" }, Site.Column(chains.getVerifyCircuitIdByDepartment(new object[] { department }), "VerifyPeople"));
            // With chain 1 in place, getSponsor reports VerifyCircuitId 1 for the department,
            // where OrgTests sees 0.
            Assert.Equal(1, (int)new UserInfoManager().getSponsor(new object[] { departmentId }).Rows[0]["VerifyCircuitId"]);

            // An edit keyed on Id changes one step and takes the step's row Id last.
            Assert.Equal(1, chains.edit("Id", new object[] { 1, "月计划审批", "system", "总监", steps.Rows[1]["Id"] }));
            // An edit keyed on VerifyCircuitId renames every step of chain 1, so it reports 2
            // rows; the delete by chain also removes 2.
            Assert.Equal(2, chains.edit("VerifyCircuitId", new object[] { "部门月计划审批", 1 }));
            Assert.Equal(2, chains.get("VerifyCircuitName", new object[] { "部门月计划审批" }).Rows.Count);
            Assert.Equal(2, chains.del("VerifyCircuitId", new object[] { 1 }));
            Assert.Empty(chains.get("VerifyCircuitId", new object[] { 1 }).Rows);
        }
    }
}
