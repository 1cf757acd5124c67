/*
 * Builds a per-user notification summary. Each count method creates the relevant plan or reminder
 * manager, queries it with a user name and returns the number of rows. getPopupInfo runs these
 * counts in a fixed order and, for the ones tied to a message, concatenates an HTML link carrying
 * the count into one string, each link targeting the fmain frame and ending in a line break. Most
 * counts use objUserInfo.UserName from the shared field, while the special-plan and reminder
 * counts create a new UserInfo on each call. The slave-department counts also need getRealName,
 * which looks the user up through dllUserInfoManager.
 */
using System;
using System.Data;
using DAL;
using Model;


namespace BLL
{
    public class PopupManager
    {
        /// <summary>
        /// Used only by getRealName to look up the user row by user name.
        /// </summary>
        UserInfoManager dllUserInfoManager = new UserInfoManager();
        /// <summary>
        /// Created once per PopupManager. Its UserName is the single query value for most of the
        /// count methods below.
        /// </summary>
        UserInfo objUserInfo = new UserInfo(); 
        /// <summary>
        /// 获取真实姓名
        /// </summary>
        /// <returns></returns>
        public string getRealName()
        {
            // Stays empty when no user row matches, and that empty name is then passed on by the
            // slave-department counts.
            string StrName = "";
            // The enum member's name, "UserName", is used as the lookup field string. Only the
            // RealName of the first matching row is read.
            DataTable dt = dllUserInfoManager.get(UserInfoManager.field.UserName.ToString(), new Object[] { objUserInfo.UserName });
            if (dt.Rows.Count > 0)
                StrName = dt.Rows[0]["RealName"].ToString();
            return StrName;
        }
        /// <summary>
        /// 获取年计划通知
        /// </summary>
        /// <returns></returns>
        public int getEvaluateQuarterPlan()
        {
            QuarterPlanofManager quarterPlan = new QuarterPlanofManager();
            // Only the row count is used; an empty table gives 0.
            DataTable dt = quarterPlan.getQuarterPlanNoEvaluateAndNoVerifyForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取月计划通知
        /// </summary>
        /// <returns></returns>
        public int getEvaluateMonthPlan()
        {
            MonthPlanManager monthPlan = new MonthPlanManager();
            DataTable dt = monthPlan.getMonthPlanNoEvaluateAndNoVerifyForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取周计划通知
        /// </summary>
        /// <returns></returns>
        public int getEvaluateWeekPlan()
        {
            WeekPlanofManager weekPlan = new WeekPlanofManager();
            DataTable dt = weekPlan.getWeekPlanNoEvaluateAndNoVerifyForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取年计划被审核通过
        /// </summary>
        /// <returns></returns>
        public int getVerifyQuarterPlan()
        {
            QuarterPlanofManager quarterPlan = new QuarterPlanofManager();
            DataTable dt = quarterPlan.getQuarterPlanEvaluatedAndVerifiedForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取月计划被审核通过
        /// </summary>
        /// <returns></returns>
        public int getVerifyMonthPlan()
        {
            MonthPlanManager monthPlan = new MonthPlanManager();
            DataTable dt = monthPlan.getMonthPlanEvaluatedAndVerifiedForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取周计划被审核通过
        /// </summary>
        /// <returns></returns>
        public int getVerifyWeekPlan()
        {
            WeekPlanofManager weekPlan = new WeekPlanofManager();
            DataTable dt = weekPlan.getWeekPlanEvaluatedAndVerifiedForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取年计划协同部门通知
        /// </summary>
        /// <returns></returns>
        public int getQuarterSlaveDepartment()
        {
            QuarterPlanofManager quarterPlan = new QuarterPlanofManager();            
            // The real name comes first and the user name second, in the order the procedure takes
            // them.
            DataSet ds = quarterPlan.getQuarterSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName });
            DataTable dt = new DataTable();
            // With two or more tables the second one is counted, otherwise the first. The counted
            // table comes from a new call with the same arguments; ds only decides which index to
            // take.
            if (ds.Tables.Count > 1)
                dt = quarterPlan.getQuarterSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName }).Tables[1];
            else
                dt = quarterPlan.getQuarterSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName }).Tables[0];
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取月计划协同部门通知
        /// </summary>
        /// <returns></returns>
        public int getMonthSlaveDepartment()
        {
            MonthPlanManager monthPlan = new MonthPlanManager();
            DataSet ds = monthPlan.getMonthSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName });
            DataTable dt = new DataTable();
            // Same table choice as getQuarterSlaveDepartment: table 1 when present, otherwise
            // table 0.
            if (ds.Tables.Count > 1)
                dt = monthPlan.getMonthSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName }).Tables[1];
            else
                dt = monthPlan.getMonthSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName }).Tables[0];
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取周计划协同部门通知
        /// </summary>
        /// <returns></returns>
        public int getWeekSlaveDepartment()
        {
            WeekPlanofManager weekPlan = new WeekPlanofManager();
            DataSet ds = weekPlan.getWeekSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName });
            DataTable dt = new DataTable();
            // Same table choice as the quarter and month versions above.
            if (ds.Tables.Count > 1)
                dt = weekPlan.getWeekSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName }).Tables[1];
            else
                dt = weekPlan.getWeekSlaveDepartment(new Object[] { getRealName(), objUserInfo.UserName }).Tables[0];
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取年计划被退回
        /// </summary>
        /// <returns></returns>
        public int getQuarterPlanReturn()
        {
            QuarterPlanofManager quarterPlan = new QuarterPlanofManager();
            DataTable dt = quarterPlan.getQuarterPlanRetrun(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取月计划被退回
        /// </summary>
        /// <returns></returns>
        public int getMonthPlanReturn()
        {
            MonthPlanManager monthPlan = new MonthPlanManager();
            DataTable dt = monthPlan.getMonthPlanReturn(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取周计划被退回
        /// </summary>
        /// <returns></returns>
        public int getWeekPlanRetrun()
        {
            WeekPlanofManager weekPlan = new WeekPlanofManager();
            DataTable dt = weekPlan.getWeekPlanReturn(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取员工月计划被退回
        /// </summary>
        /// <returns></returns>
        public int getUserMonthPlanRetrun()
        {
            UserPlanMonth userMonth = new UserPlanMonth();
            DataTable dt = userMonth.getMonthPlanReturn(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
         /// <summary>
        /// 获取员工周计划被退回
        /// </summary>
        /// <returns></returns>
        public int getUserWeekPlanRetrun()
        {
            UserPlanWeek userWeek = new UserPlanWeek();
            DataTable dt = userWeek.getWeekPlanReturn(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取员工月计划
        /// </summary>
        /// <returns></returns>
        public int getUserMonthPlan()
        {
            UserPlanMonth monthPlan = new UserPlanMonth();
            // The trailing 0 is passed to the procedure as given, after the user name.
            DataTable dt = monthPlan.getUserPlanMonthNoVerifyAndNoEvaluateForPopUp(new Object[] { objUserInfo.UserName,0 });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取员工周计划
        /// </summary>
        /// <returns></returns>
        public int getUserWeekPlan()
        {
            UserPlanWeek weekPlan = new UserPlanWeek();
            DataTable dt = weekPlan.getUserWeekPlanNoEvaluateAndNoVerifyForPopUp(new Object[] { objUserInfo.UserName,0 });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取员工月计划
        /// </summary>
        /// <returns></returns>
        public int getVerifyUserMonthPlan()
        {
            UserPlanMonth monthPlan = new UserPlanMonth();
            // Unlike getVerifyUserWeekPlan, only the user name is passed here, without a trailing
            // 0.
            DataTable dt = monthPlan.getUserPlanMonthVerifyedAndEvaluatedForPopUp(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取员工周计划
        /// </summary>
        /// <returns></returns>
        public int getVerifyUserWeekPlan()
        {
            UserPlanWeek weekPlan = new UserPlanWeek(); 
            // The user name is followed by 0, matching the layout used in getUserWeekPlan.
            DataTable dt = weekPlan.getUserWeekPlanEvaluatedAndVerifiedForPopUp(new Object[] { objUserInfo.UserName,0 });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取未完成员工月计划
        /// </summary>
        /// <returns></returns>
        public int getNoCompleteUserMonthPlan()
        {
            UserPlanMonth monthPlan = new UserPlanMonth();
            DataTable dt = monthPlan.getNoCompleteUserMonthByUserName(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取未完成员工周计划
        /// </summary>
        /// <returns></returns>
        public int getNoCompleteUserWeekPlan()
        {
            UserPlanWeek weekPlan = new UserPlanWeek();
            DataTable dt = weekPlan.getNoCompleteUserWeekByUserName(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取未完成年计划
        /// </summary>
        /// <returns></returns>
        public int getNoCompleteQuarterPlan()
        {
            QuarterPlanofManager quarterPlan = new QuarterPlanofManager();
            DataTable dt = quarterPlan.getNoCompleteQuarterByUserName(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取未完成月计划
        /// </summary>
        /// <returns></returns>
        public int getNoCompleteMonthPlan()
        {
            MonthPlanManager monthPlan = new MonthPlanManager();
            DataTable dt = monthPlan.getNoCompleteMonthByUserName(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取未完成周计划
        /// </summary>
        /// <returns></returns>
        public int getNoCompleteWeekPlan()
        {
            WeekPlanofManager weekPlan = new WeekPlanofManager();
            DataTable dt = weekPlan.getNoCompleteWeekByUserName(new Object[] { objUserInfo.UserName });
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取特殊计划
        /// </summary>
        /// <returns></returns>
        public int getSpecialPlan()
        {
            // A fresh UserInfo supplies the user name here instead of the shared objUserInfo
            // field.
            UserInfo user = new UserInfo();
            Object[] obj = { user.UserName };
            DataTable dt = new SpecialPlan().getSpecialPlanNoEvaluateAndNoVerify(obj);
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取被评估通过特殊计划
        /// </summary>
        /// <returns></returns>
        public int getNoVerifySpecialPlan()
        {
            UserInfo user = new UserInfo();
            Object[] obj = { user.UserName };
            DataTable dt = new SpecialPlan().getSpecialPlanEvaluatedAndVerified(obj);
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取月计划提醒
        /// </summary>
        /// <returns></returns>
        public int getMonthRemind()
        {
            UserInfo user = new UserInfo();
            Object[] obj = { user.UserName };
            // Counts the rows from Month_RemindofManager.getMonthRemindByUser for that user name.
            DataTable dt = new Month_RemindofManager().getMonthRemindByUser(obj);
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取周计划提醒
        /// </summary>
        /// <returns></returns>
        public int getWeekRemind()
        {
            UserInfo user = new UserInfo();
            Object[] obj = { user.UserName };
            // Same pattern as getMonthRemind, but against the week reminder manager.
            DataTable dt = new Week_RemindofManager().getWeekRemindByUser(obj);
            return dt.Rows.Count;
        }
        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public string getPopupInfo()
        {
            // Starts empty, so when every count is zero an empty string is returned.
            string content = "";
            // Each test calls its count method, and a passing test calls it again to put the
            // number into the message.
            if (getEvaluateQuarterPlan() > 0)
            {
                // For example, a count of 2 adds one link to NoEvaluateQuarterPlan.aspx whose text
                // contains 2, followed by <br/>.
                content = content + "<a href='/QuarterPlan/NoEvaluateQuarterPlan.aspx' target='fmain'>您本年有" + getEvaluateQuarterPlan() + "条部门年计划待审核！</a><br/>";
            }
            if (getEvaluateMonthPlan() > 0)
            {
                content = content + "<a href='/Month/NoVerifyMonthPlan.aspx' target='fmain'>您本月有" + getEvaluateMonthPlan() + "条部门月计划待审核！</a><br/>";
            }
            if (getEvaluateWeekPlan() > 0)
            {
                content = content + "<a href='/Week/NoEvaluateWeekPlan.aspx' target='fmain'>您本周有" + getEvaluateWeekPlan() + "条部门周计划待审核！</a><br/>";
            }
            if (getUserMonthPlan() > 0)
            {
            }
            if (getUserWeekPlan() > 0)
            {
                content = content + "<a href='/UserPlanWeek/EvaluateUserPlanWeek.aspx' target='fmain'>您本周有" + getUserWeekPlan() + "条员工周计划待审核！</a><br/>";
            }
            if (getVerifyUserMonthPlan() > 0)
            {
            }
            if (getVerifyUserWeekPlan() > 0)
            {
                // This link and the department-week one below both add type=0&PreWeekDate=1 to
                // their pages. The count shown comes from the evaluated-and-verified queries.
                content = content + "<a href='/UserPlanWeek/EvaluateUserPlanWeek.aspx?type=0&PreWeekDate=1' target='fmain'>您上周有" + getVerifyUserWeekPlan() + "条员工周计划待评估！</a><br/>";
            }
            if (getVerifyQuarterPlan() > 0)
            {
            }
            if (getVerifyMonthPlan() > 0)
            {
            }
            if (getVerifyWeekPlan() > 0)
            {
                content = content + "<a href='/Week/NoEvaluateWeekPlan.aspx?type=0&PreWeekDate=1' target='fmain'>您上周有" + getVerifyWeekPlan() + "条部门周计划待评估！</a><br/>";
            }
            if (getQuarterSlaveDepartment() > 0)
            {
            }
            if (getMonthSlaveDepartment() > 0)
            {
            }
            if (getWeekSlaveDepartment() > 0)
            {
                // The count comes from getWeekSlaveDepartment, so it follows the same
                // first-or-second-table choice.
                content = content + "<a href='/Week/WeekPlanSlaveDepartment.aspx' target='fmain'>您本周有" + getWeekSlaveDepartment() + "条部门周计划需要配合！</a><br/>";
            }
            if (getNoCompleteUserMonthPlan() > 0)
            {
            }
            if (getNoCompleteUserWeekPlan() > 0)
            {
                content = content + "<a href='/UserPlanWeek/UserPlanWeekList.aspx' target='fmain'>您本周有" + getNoCompleteUserWeekPlan() + "条员工周计划需要完成！</a><br/>";
            }
            if (getNoCompleteQuarterPlan() > 0)
            {
            }
            if (getNoCompleteMonthPlan() > 0)
            {
            }
            if (getNoCompleteWeekPlan() > 0)
            {
                // The count comes from WeekPlanofManager.getNoCompleteWeekByUserName for the
                // shared user name.
                content = content + "<a href='/Week/SendWeekPlan.aspx' target='fmain'>您本周有" + getNoCompleteWeekPlan() + "条部门周计划需要完成！</a><br/>";
            }
            if (getQuarterPlanReturn() > 0)
            {
            }
            if (getMonthPlanReturn() > 0)
            {
            }
            if (getWeekPlanRetrun() > 0)
            {
                content = content + "<a href='/Week/DraftWeekPlan.aspx' target='fmain'>您本周有" + getWeekPlanRetrun() + "条部门周计划退回！</a><br/>";
            }
            if (getUserMonthPlanRetrun() > 0)
            {
            }
            if (getUserWeekPlanRetrun() > 0)
            {
                content = content + "<a href='/UserPlanWeek/DraftUserWeekPlan.aspx' target='fmain'>您本周有" + getUserWeekPlanRetrun() + "条员工周计划退回！</a><br/>";
            }
            if (getSpecialPlan() > 0)
            {
            }
            if (getNoVerifySpecialPlan() > 0)
            {
            }
            if (getMonthRemind() > 0)
            {
            }
            if (getWeekRemind() > 0)
            {
                // The reminder count uses the fresh-UserInfo user name, not objUserInfo.
                content = content + "<a href='/Week/AddWeekRemind.aspx?param=bind' target='fmain'>您有" + getWeekRemind() + "条周工作提醒！</a><br/>";
            }
            // Links appear in the order of the checks above, whatever their counts.
            return content;
        }
    }
}
