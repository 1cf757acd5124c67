/*
 * Drives special plans and the department reports through their life against the database, with
 * names from Site.Unique so other data cannot change the counts. The first test adds two special
 * plans, gives one a detail, edits, submits, returns, evaluates and verifies it, then deletes
 * both. The second builds a department tree and month plans in a random far-off year and checks
 * that reports, creation logs and hand-shakes count only the chosen departments, months and plans.
 * The third follows popup counts for a freshly added user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class SpecialReportTests
    {
        [Fact]
        public void SpecialPlansGoThroughTheirEvaluator()
        {
            Site.Open(userName: "system");
            SpecialPlan plans = new SpecialPlan();
            string department = Site.Unique("部门"), evaluator = Site.Unique("eva");
            // Both rows share department and evaluator, so the later department and evaluator
            // queries see exactly these two plans.
            Func<string, object[]> plan = item => new object[] { department, item, DateTime.Today, DateTime.Today.AddDays(30), "wang", "zhang", evaluator, "ver" };
            Assert.Equal(2, plans.addWithTransaction(new List<object[]> { plan("专项一"), plan("专项二") }));
            DataTable list = plans.GetSpecialPlanByDepartment(new object[] { department });
            // id is taken from the first row and other from the second; only id gets a detail, an
            // attachment and the evaluation.
            int id = (int)list.Rows[0]["Id"], other = (int)list.Rows[1]["Id"];
            Assert.Equal(1, plans.addWithTransactionForResolve(new List<object[]> { new object[] { id, "细项", DateTime.Today, DateTime.Today, "wang", evaluator } }));
            int detail = (int)plans.GetSpecialPlanDetailBySpecialId(new object[] { id }).Rows[0]["Id"];
            Assert.Equal(department, plans.GetSpecialPlanDetailBySpecialIdForList(new object[] { id }).Rows[0]["Department"]);
            Assert.Equal(1, plans.EditSpecialPlanById(new object[] { "专项一改", DateTime.Today, DateTime.Today, "li", id }));
            Assert.Equal(1, plans.EditSpecialPlanDetailById(new object[] { "细项改", DateTime.Today, DateTime.Today, "li", detail }));
            Assert.Equal(1, plans.UploadAttachmentPath(new object[] { "/s.doc", id }));
            Assert.Equal("细项改", plans.GetSpecialPlanDetailById(new object[] { detail }).Rows[0]["WorkItem"]);
            Assert.Equal("/s.doc", plans.GetSpecialPlanById(new object[] { id }).Rows[0]["AttachmentPath"]);

            Assert.Equal(2, plans.SubmitWithTransaction(new List<object[]> { new object[] { id }, new object[] { other } }));
            Assert.Equal(1, plans.SubmitDetailWithTransaction(new List<object[]> { new object[] { detail } }));
            Assert.Equal(2, plans.getSpecialPlanNoEvaluateAndNoVerify(new object[] { evaluator }).Rows.Count);
            // After both were submitted, withdrawing other leaves it as the department's single
            // plan in state 0.
            Assert.Equal(1, plans.UnSubmitWithTransaction(new List<object[]> { new object[] { other } }));
            Assert.Single(plans.GetSpecialPlanByDepartmentAndState(new object[] { department, 0 }).Rows);
            // Returning the detail with a note sets its PlanSendState to 3.
            Assert.Equal(1, plans.EditSpecialPlanDetailReturnByIdWithTranscation(new List<object[]> { new object[] { "再细", detail } }));
            Assert.Equal(3, plans.GetSpecialPlanDetailById(new object[] { detail }).Rows[0]["PlanSendState"]);

            // Once the evaluator approves id, it leaves the waiting list and shows as evaluated,
            // but is listed as verified only after EditSpecialPlanEvaluate records 2.
            Assert.Equal(1, plans.EditSpecialPlanOkByIdWithTranscation(new List<object[]> { new object[] { 1, evaluator, id } }));
            Assert.Empty(plans.getSpecialPlanNoEvaluateAndNoVerify(new object[] { evaluator }).Rows);
            Assert.Single(plans.getSpecialPlanEvaluated(new object[] { evaluator }).Rows);
            Assert.Empty(plans.getSpecialPlanEvaluatedAndVerified(new object[] { evaluator }).Rows);
            Assert.Equal(1, plans.EditSpecialPlanEvaluate(new object[] { "通过", 2, id }));
            Assert.Single(plans.getSpecialPlanEvaluatedAndVerified(new object[] { evaluator }).Rows);
            // DelDetailById takes the special plan id and removes its detail; DelById is then used
            // once with one array and once with a list.
            Assert.Equal(1, plans.DelDetailById(new object[] { id }));
            Assert.Empty(plans.GetSpecialPlanDetailBySpecialId(new object[] { id }).Rows);
            Assert.Equal(1, plans.DelById(new object[] { other }));
            Assert.Equal(1, plans.DelById(new List<object[]> { new object[] { id } }));
            Assert.Empty(plans.GetSpecialPlanByDepartment(new object[] { department }).Rows);
        }

        [Fact]
        public void ReportsAndLogsShowOnlyVerifiedPlansOfTheChosenDepartmentsAndPeriod()
        {
            Site.Open(userName: "system");
            DepartmentInfoManager departments = new DepartmentInfoManager();
            string center = Site.Unique("中心"), sales = Site.Unique("销售"), other = Site.Unique("其它");
            departments.add(new object[] { center, 0, 0 });
            departments.add(new object[] { sales, 0, (int)departments.get("DepartmentName", new object[] { center }).Rows[0]["DepartmentId"] });
            // A random year from 2100 to 8999 keeps these months apart from real plans and earlier
            // runs; the three spans cover days 0–30, 31–58 and 59–89 from January 1.
            DateTime start = new DateTime(new Random().Next(2100, 9000), 1, 1);
            int january = MonthTests.Month(start, start.AddDays(30)), february = MonthTests.Month(start.AddDays(31), start.AddDays(58));
            int march = MonthTests.Month(start.AddDays(59), start.AddDays(89));
            MonthPlanManager plans = new MonthPlanManager();
            // p[2] lands in the twelfth column: the reports count the four plans with 2 and skip
            // the February sales plan with 1, so January–February for sales and other gives 3, and
            // center's child sales gives 2 there and 3 through March.
            foreach (object[] p in new[] { new object[] { sales, january, 2 }, new object[] { sales, february, 2 }, new object[] { sales, february, 1 },
                                           new object[] { other, february, 2 }, new object[] { sales, march, 2 } })
                plans.add(new object[] { 0, DateTime.Now, "", DateTime.Today, DateTime.Today, "工作", p[0], "zhang", "", "", "", p[2], 0, "", 0, p[1], "", 0 });

            ReportManager reports = new ReportManager();
            Assert.Equal(3, reports.getMonthDepartmentByDepartmentNames(january, february, "'" + sales + "', '" + other + "'").Tables[0].Rows.Count);
            Assert.Equal(2, reports.getMonthDepartmentByCenterNames(january, february, center).Tables[0].Rows.Count);
            Assert.Equal(3, reports.getMonthCenterAll(january, march, center).Tables[0].Rows.Count);
            DataSet february_ = reports.getMonthReport(february);
            Assert.Equal(2, february_.Tables[0].Select("MasterDepartment IN ('" + sales + "', '" + other + "')").Length);
            // The count column comes back as a long, hence 1L.
            Assert.Equal(1L, february_.Tables[1].Select("MasterDepartment = '" + sales + "'")[0]["PlanCount"]);

            SystemLog log = new SystemLog();
            // Both February sales plans have sponsor "zhang", yet the log holds one row, so the
            // plan with 1 is left out; center has no plans of its own and gets none.
            DataTable created = log.getMonthPlanTrueLog(new object[] { sales, february });
            Assert.Equal(new[] { "zhang" }, Site.Column(created, "Sponsor"));
            Assert.Contains("月", Site.Column(log.getSystemLog(new object[] { created.Rows[0]["PlanId"] }), "PlanType"));
            Assert.Empty(log.getMonthPlanTrueLog(new object[] { center, february }).Rows);

            MonthHandShakeManager handShakes = new MonthHandShakeManager();
            handShakes.add(new object[] { sales, other, "协作", 1, february, "" });
            Assert.Single(reports.getMonthHandShake(february).Rows);
            Assert.Empty(reports.getMonthHandShake(march).Rows);
        }

        [Fact]
        public void PopupCountsFollowThePlansThatWaitForTheSignedInUser()
        {
            string user = Site.Unique("boss");
            Site.Open(userName: user);
            new UserInfoManager().add(new object[] { user, "pw", "", 0, 0, "", "", "", 1, "王经理", 40, "男", 0, 0, "" });
            PopupManager popup = new PopupManager();
            Assert.Equal("王经理", popup.getRealName());
            Assert.Equal(0, popup.getEvaluateWeekPlan());
            Assert.Equal("", popup.getPopupInfo());

            int week = WeekTests.Week(DateTime.Today.AddDays(-1));
            WeekPlanofManager plans = new WeekPlanofManager();
            string item = Site.Unique("工作");
            plans.add(new object[] { DateTime.Now, "", DateTime.Today, DateTime.Today, item, "部门", "zhang", "", "", user, 0, 0, "", 0, week, "", 0, "zhang", 0, "eva" });
            int id = (int)plans.get("DepartmentWeekDate", new object[] { "部门", week }).Select("WorkItem = '" + item + "'")[0]["WeekPlanId"];
            // user sits in the tenth column, so once the sponsor sends with 1 the plan counts once
            // for the popup, and the verifier step with 2 takes it off again.
            plans.editWithTransaction("Sponsor", new List<object[]> { new object[] { 1, "zhang", id } });
            Assert.Equal(1, popup.getEvaluateWeekPlan());
            Assert.Contains("1条部门周计划待审核", popup.getPopupInfo());
            plans.editWithTransaction("VerifyPeople", new List<object[]> { new object[] { 2, user, id } });
            Assert.Equal(0, popup.getEvaluateWeekPlan());
        }
    }
}
