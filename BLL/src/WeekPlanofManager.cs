/*
 * Weekly plan rows move through this class as named commands. Each method fixes or builds a name
 * starting with Select_, Insert_, Update_ or Del_ and passes it to a private DataStructure,
 * together with the caller's object array or, for the transactional variants, a list of arrays.
 * Reads return a DataTable or, for the whole-week, previous-week, continue and sub-department
 * views, a DataSet. Field strings are matched against the nested field enum, and the same field
 * can map to different names in different overloads, so each method's mapping must be checked on
 * its own. getPlanSort also uses WeekDateManager and runs a SQL function through SqlHelper
 * directly.
 */
using IFactory;
using Model;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DAL;

namespace BLL
{
    public class WeekPlanofManager : IBussinessLogic
    {
        public int add(object[] _value)
        {
            string _func = "Insert_WeekPlan";
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// 添加（事务）
        /// </summary>
        public int addWithTransaction(List<object[]> _valueList)
        {
            // Uses the same Insert_WeekPlan name as add but hands a list of value arrays to
            // getAffectRowsWithTransaction instead of one array.
            string _func = "Insert_WeekPlan";
            return dllDataStructure.getAffectRowsWithTransaction(_func, _valueList);
        }

        /// <summary>
        /// Only WeekPlanId adds ByWeekPlanId; any other field deletes through plain Del_WeekPlan
        /// with the values.
        /// </summary>
        public int del(string _field, object[] _value)
        {
            string _func = "Del_WeekPlan";
            if (_field == field.WeekPlanId.ToString())
            {
                _func += "ByWeekPlanId";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Same name rule as del, with the whole list sent to the transactional call.
        /// </summary>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            string _func = "Del_WeekPlan";
            if (_field == field.WeekPlanId.ToString())
            {
                _func += "ByWeekPlanId";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(_func, _valueList);
        }

        /// <summary>
        /// PlanSendState maps to Update_WeekPlanPlanSendStateByWeekPlanId, EvaluatePeople to
        /// Update_WeekPlanEvaluatePeopleByWeekPlanId, CheckNote to
        /// Update_WeekPlanCheckNoteByWeekPlanId and WeekPlanId to Update_WeekPlanByWeekPlanId.
        /// Unmatched fields send Update_WeekPlan.
        /// </summary>
        public int edit(string _field, object[] _value)
        {
            string _func = "Update_WeekPlan";
            if (_field == field.PlanSendState.ToString())
            {
                _func += "PlanSendStateByWeekPlanId";
            }
            else if (_field == field.WeekPlanId.ToString())
            {
                _func += "ByWeekPlanId";
            }
            else if (_field == field.EvaluatePeople.ToString())
            {
                _func += "EvaluatePeopleByWeekPlanId";
            }
            else if (_field == field.CheckNote.ToString())
            {
                _func += "CheckNoteByWeekPlanId";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Only the pair CheckNote then PlanSendState, in that order, selects the combined name;
        /// reversed or other pairs fall through to Update_WeekPlan.
        /// </summary>
        public int edit(string _field1, string _field2, object[] _value)
        {
            string _func = "Update_WeekPlan";
            if (_field1 == field.CheckNote.ToString() && _field2 == field.PlanSendState.ToString())
            {
                _func += "CheckNoteAndPlanSendStateByWeekPlanId";
            }
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// 多表关联的修改（事务）
        /// </summary>
        public int editWithTransaction(string _field, List<object[]> _valueList)
        {
            // Suffixes differ from edit for the same field. Here EvaluatePeople gives
            // Update_WeekPlanPlanSendStateByEvaluatePeople, VerifyPeople and Sponsor give the
            // matching PlanSendStateBy names, and admin gives Update_WeekPlanByPlanSendState.
            // WeekPlanId gives Update_WeekPlanNoEvaluateByWeekPlanId rather than ByWeekPlanId.
            string _func = "Update_WeekPlan";
            if (_field == field.PlanSendState.ToString())
            {
                _func += "PlanSendStateByWeekPlanId";
            }
            else if (_field == field.EvaluatePeople.ToString())
            {
                _func += "PlanSendStateByEvaluatePeople";
            }
            else if (_field == field.VerifyPeople.ToString())
            {
                _func += "PlanSendStateByVerifyPeople";
            }
            else if (_field == field.Sponsor.ToString())
            {
                _func += "PlanSendStateBySponsor";
            }
            else if (_field == field.admin.ToString())
            {
                _func += "ByPlanSendState";
            }
            else if (_field == field.CheckNote.ToString())
            {
                _func += "CheckNoteByWeekPlanId";
            }
            else if (_field == field.WeekPlanId.ToString())
            {
                _func += "NoEvaluateByWeekPlanId";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(_func, _valueList);
        }

        /// <summary>
        /// Only EvaluatePeople is recognised, mapping to Update_WeekPlanByEvaluatePeople, a
        /// different name from the one editWithTransaction picks for the same field.
        /// </summary>
        public int editWithTransaction1(string _field, List<object[]> _valueList)
        {
            string _func = "Update_WeekPlan";
            if (_field == field.EvaluatePeople.ToString())
            {
                _func += "ByEvaluatePeople";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(_func, _valueList);
        }

        //直接修改周计划具体内容
        public int editWeekPlanContentByWeekPlanId(object[] _value)
        {
            // The command name sent ends in ByMonthPlanId; the values are passed unchanged.
            string _func = "Update_WeekPlanContentByMonthPlanId";
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        //管理员修改周计划具体内容
        public int editWeekPlanContentByWeekPlanIdForAdmin(object[] _value)
        {
            // Same as the non-admin content edit but with the ForAdmin name, so the data side
            // decides what differs for administrators.
            string _func = "Update_WeekPlanContentByMonthPlanIdForAdmin";
            return this.dllDataStructure.getAffectRows(_func, _value);
        }

        public DataTable get()
        {
            string _func = "Select_WeekPlan";
            return this.dllDataStructure.getDataTable(_func);
        }


        /// <summary>
        /// 获取整周计划
        /// </summary>
        public DataSet getWeekPlan(object[] _value)
        {
            // Returns a DataSet through getDataSet rather than a DataTable, so callers read the
            // results from its Tables collection.
            string _func = "Select_WeekPlan" + "ByWeekDate";
            return this.dllDataStructure.getDataSet(_func, _value);
        }

        /// <summary>
        /// 汇总联动弹出框（获取上周周计划+上周创建的周任务）
        /// </summary>
        public DataSet getPreWeekPlan(object[] _value)
        {
            // Concatenating the parts yields Select_PreWeekPlan; the previous week is chosen only
            // by the values passed.
            string _func = "Select_" + "PreWeekPlan";
            return this.dllDataStructure.getDataSet(_func, _value);
        }

        /// <summary>
        /// 周计划推送以及弹出未完成弹出（获取上周周计划未完成的任务）
        /// </summary>
        public DataSet getPreWeekPlanNoComplete(object[] _value)
        {
            string _func = "Select_" + "PreWeekPlanNoComplete";
            return this.dllDataStructure.getDataSet(_func, _value);
        }

        /// <summary>
        /// 过滤出继续做的周任务
        /// </summary>
        public DataSet getWeekPlanContinue(object[] _value)
        {
            string _func = "Select_" + "WeekPlanContinue";
            return this.dllDataStructure.getDataSet(_func, _value);
        }

        //获取给予考核可查看的周计划（超级管理员）
        public DataTable getWeekPlanNoEvaluateAndNoVerify(object[] _value)
        {
            string _func = "Select_" + "WeekPlanNoEvaluateAndNoVerify";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        //弹出框获取需要考核领导可考核的周计划（超管+领导（点击新增）
        public DataTable getWeekPlanNoEvaluateAndNoVerifyForPopUp(object[] _value)
        {
            // Differs from getWeekPlanNoEvaluateAndNoVerify only by the ForPopUp name; both return
            // one DataTable.
            string _func = "Select_" + "WeekPlanNoEvaluateAndNoVerifyForPopUp";
            return this.dllDataStructure.getDataTable(_func, _value);
        }


        //获取当前考核领导一定可以查看到（考核过为id）的周计划（已考核完的周计划）
        //进入页面获取已评价周计划和单击新增只获取上周完成的周计划
        public DataTable getWeekPlanEvaluatedAndVerified(object[] _value)
        {
            string _func = "Select_" + "WeekPlanEvaluatedAndVerified";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        //弹出框二获取领导所有曾经考核的周计划（上周完成和新增）（领导）
        public DataTable getWeekPlanEvaluatedAndVerifiedForPopUp(object[] _value)
        {
            string _func = "Select_" + "WeekPlanEvaluatedAndVerifiedForPopUp";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// EvaluatePeople and VerifyPeople map to NoVerify names, for example
        /// Select_WeekPlanNoVerifyByEvaluatePeople, not plain By names. Unmatched fields query
        /// Select_WeekPlan with the values.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string _func = "Select_WeekPlan";
            if (_field == field.WeekPlanId.ToString())
            {
                _func += "ByWeekPlanId";
            }
            else if (_field == field.MasterDepartment.ToString())
            {
                _func += "ByMasterDepartment";
            }
            else if (_field == field.EvaluatePeople.ToString())
            {
                _func += "NoVerifyByEvaluatePeople";
            }
            else if (_field == field.VerifyPeople.ToString())
            {
                _func += "NoVerifyByVerifyPeople";
            }
            else if (_field == field.PlanSendState.ToString())
            {
                _func += "ByPlanSendState";
            }
            else if (_field == field.DepartmentWeekDate.ToString())
            {
                _func += "ByDepartmentWeekDate";
            }

            return this.dllDataStructure.getDataTable(_func, _value);
        }
        /// <summary>
        /// Three ordered pairs are recognised; for example, Sponsor then PlanSendState gives
        /// Select_WeekPlanNoSubmitBySponsorAndPlanSendState. Any other pair, or the same fields
        /// swapped, uses plain Select_WeekPlan.
        /// </summary>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string _func = "Select_WeekPlan";
            if (_field1 == field.Sponsor.ToString() && _field2 == field.PlanSendState.ToString())
            {
                _func += "NoSubmitBySponsorAndPlanSendState";
            }
            else if (_field1 == field.EvaluatePeople.ToString() && _field2 == field.PlanSendState.ToString())
            {
                _func += "NoVerifyByEvaluatePeopleAndPlanSendState";
            }
            else if (_field1 == field.EvaluatePeople.ToString() && _field2 == field.WeekPlanId.ToString())
            {
                _func += "ByEvaluatePeopleAndWeekPlanId";
            }
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// The state string chooses the name when the fields are Sponsor, MasterDepartment and
        /// WeekDate: "0" gives Select_WeekPlanNoSubmitByMasterDepartmentAndWeekDate and "1" gives
        /// Select_WeekPlanNoVerifyByMasterDepartmentAndWeekDate. Any other state, such as "2", or
        /// any other fields send plain Select_WeekPlan; Sponsor is checked but does not appear in
        /// either name.
        /// </summary>
        public DataTable get(string _field1, string _field2, string _field3, string _PlanSendState, object[] _value)
        {
            string _func = "Select_WeekPlan";
            if (_field1 == field.Sponsor.ToString() && _field2 == field.MasterDepartment.ToString()
                && _field3 == field.WeekDate.ToString() && _PlanSendState == "0")
            {
                _func += "NoSubmitByMasterDepartmentAndWeekDate";
            }
            else if (_field1 == field.Sponsor.ToString() && _field2 == field.MasterDepartment.ToString()
                && _field3 == field.WeekDate.ToString() && _PlanSendState == "1")
            {
                _func += "NoVerifyByMasterDepartmentAndWeekDate";
            }

            return this.dllDataStructure.getDataTable(_func, _value);
        }

        //获取已经被领导考核过的周计划
        public DataTable getWeekPlanEvaluated(object[] _value)
        {
            string _func = "Select_" + "WeekPlanEvaluated";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// Returns -1 for every id without a query.
        /// </summary>
        public int isExist(int _id)
        {
            return -1;
        }

        #region 周报表
        public DataTable getWeekPlanByPlanSendStateToReport(object[] _value)
        {
            string _func = "Select_WeekPlanByPlanSendStateToReport";
            return this.dllDataStructure.getDataTable(_func, _value);
        }



        /// <summary>
        /// The count comes back as a DataTable, not an int, so callers read it from the returned
        /// rows.
        /// </summary>
        public DataTable getWeekPlanCount(object[] _value)
        {
            string _func = "Select_WeekPlanCount";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// 获取子部门的轮值计划
        /// </summary>
        public DataSet getWeekSlaveDepartment(object[] _value)
        {
            string _func = "Select_WeekPlanBySlaveDepartment";
            return this.dllDataStructure.getDataSet(_func, _value);
        }
        #endregion

        #region 消息推送
        public DataTable getWeekPlanReturn(object[] _value)
        {
            string _func = "Select_WeekPlanRetrunBySponsor";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// 根据填报人获取未完成的计划周
        /// </summary>
        public DataTable getNoCompleteWeekByUserName(object[] _value)
        {
            string _func = "Select_NoCompleteWeekByUserName";
            return this.dllDataStructure.getDataTable(_func, _value);
        }
        #endregion

        /// <summary>
        /// 周报表打印
        /// </summary>
        public DataTable getWeekPlanByReport(object[] _value)
        {
            string _func = "Select_WeekPlanByReport";
            return this.dllDataStructure.getDataTable(_func, _value);
        }

        /// <summary>
        /// Resolves the week id to a date string with WeekDateManager.getWeekDateStart, which gives
        /// that week's WeekEndDay or today's date when no row exists. It then runs
        /// dbo.GetMonthWeekPlanSort with that string and returns the scalar as text. Example: id 12
        /// with no WeekDate row sends today's short date.
        /// </summary>
        public string getPlanSort(int WeekDateId)
        {
            WeekDateManager weekdatemanage = new WeekDateManager();
            string strWeekDateStart = weekdatemanage.getWeekDateStart(new object[] { WeekDateId });
            // The date goes in as a bound @WeekDate parameter on SqlHelper.connStr, and the
            // database receives the culture-dependent short date string, not a DateTime.
            return SqlHelper.ExecuteScalar(SqlHelper.connStr, CommandType.Text, "SELECT [dbo].[GetMonthWeekPlanSort] (@WeekDate)", new SqlParameter("@WeekDate", strWeekDateStart)).ToString();
        }

        /// <summary>
        /// One DataStructure per manager instance, shared by every method except getPlanSort's
        /// direct SqlHelper call.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();

        #region 成员定义
        /// <summary>
        /// Every lookup compares strings produced by ToString, so only member names matter, and
        /// renaming a member changes which caller strings match.
        /// </summary>
        public enum field
        {
            admin, WeekPlanId, CreateDate, Source, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,
            SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart, IsDelete, WeekDate, CheckNote, VerifyCircuitId, Sponsor,
            SponsorWeekDate, IsContinue, VerifyPeople, DepartmentWeekDate
        }
        #endregion     
    }
}
