/*
 * Maps month-plan operations onto stored procedures. Each method picks a procedure name, often by
 * appending a suffix chosen from a field-name string, and hands the caller's positional value
 * array, or a list of such arrays, to one shared DataStructure instance. Writes return the row
 * count from getAffectRows or getAffectRowsWithTransaction, reads return a DataTable or DataSet,
 * and a few methods reduce a result to a single int. Callers must order each array to match the
 * chosen procedure's parameters, since nothing here checks the layout. getPlanSort alone goes
 * around DataStructure, asking MonthDateManager for a start date and calling a SQL scalar function
 * through SqlHelper.
 */
using System;
using System.Collections.Generic;
using DAL;
using System.Data;
using System.Data.SqlClient;
using Model;
namespace BLL
{
    /// <summary>
    /// 月计划业务处理
    /// </summary>
    public class MonthPlanManager:IFactory.IBussinessLogic
    {
        //实例化数据库操作类
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 字段名定义
        /// </summary>
        public enum field
        {
            /// <summary>
            /// The member names are the strings the methods compare _field against, so
            /// field.MonthPlanId.ToString() selects the ByMonthPlanId variants. admin is not a plan
            /// column; it is recognised only by editWithTransaction, where it selects
            /// Update_MonthPlanByPlanSendState.
            /// </summary>
            admin,
            MonthPlanId,
            CreateDate,
            Source,
            StartTime,
            CompleteTime,
            WorkItem,
            MasterDepartment,
            MasterPeople,
            SlaveDepartment,
            SlaveDepartmentDuty,
            EvaluatePeople,
            PlanSendState,
            IsConsensus,
            Remart,
            IsDelete,
            MonthDate,
            CheckNote,
            VerifyCircuitIdL,
            Sponsor,
            SponsorMonthDate,
            IsContinue,
            VerifyPeople,
            /// <summary>
            /// DepartmentMonthDate is matched only by get(string, object[]), which turns it into
            /// Select_MonthPlanByDepartmentMonthDate.
            /// </summary>
            DepartmentMonthDate,
            PlanStep
        }
        /// <summary>
        /// 添加月计划
        /// </summary>
        /// <param name="_value">MonthPlanId,CreateDate,Source,StartTime,CompleteTime,WorkItem,MasterDepartment,MasterPeople,SlaveDepartment,SlaveDepartmentDuty,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,VerifyCircuitId</param>
        /// <returns>返回1则插入成功，否则返回-1</returns> 
        public int add(object[] _value)
        {
            // The procedure name is fixed, with no field switch, and _value is passed positionally
            // in the order listed in the param doc above.
            string storedProceduresName = "Insert_MonthPlan";         
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 添加月计划
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            string storedProceduresName = "Insert_MonthPlanForAdd";
            // The batch path uses its own procedure, Insert_MonthPlanForAdd, not the
            // Insert_MonthPlan used by add. The whole list goes to one call, so every array in it
            // must fit that procedure's parameter layout.
            return dllDataStructure.getAffectRowsWithTransaction(storedProceduresName, _valueList);
        }
        /// <summary>
        /// 根据计划Id删除月计划信息
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">MonthPlanId</param>
        /// <returns>返回1则删除成功，否则返回-1</returns>
        public int del(string _field, object[] _value)
        {
            string storedProceduresName = "Del_MonthPlan";
            // The comparison is exact and case-sensitive. Any _field other than "MonthPlanId"
            // leaves the bare name Del_MonthPlan, which is then called as is with _value.
            if (_field == "MonthPlanId")
            {
                storedProceduresName += "ByMonthPlanId";
            }
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 批量删除月计划
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            string storedProceduresName = "Del_MonthPlan";
            // The name is chosen the same way as in del, so single deletes and batch deletes by
            // MonthPlanId both reach Del_MonthPlanByMonthPlanId.
            if (_field == "MonthPlanId")
            {
                storedProceduresName += "ByMonthPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(storedProceduresName, _valueList);
        }
        /// <summary>
        /// 根据计划Id更新月计划
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,MonthPlanId</param>
        /// <returns>返回1则更新成功，否则返回-1</returns>
        public int edit(string _field, object[] _value)
        {
            string storedProceduresName = "Update_MonthPlan";
            // The four checks test distinct literals, so at most one suffix is appended. For
            // example, "CheckNote" gives Update_MonthPlanCheckNoteByMonthPlanId, and an
            // unrecognised field leaves the bare Update_MonthPlan.
            if (_field == "PlanSendState")
            {
                storedProceduresName += "PlanSendStateByMonthPlanId";
            }
            if (_field == "MonthPlanId")
            {
                storedProceduresName += "ByMonthPlanId";
            }
            if (_field == "EvaluatePeople")
            {
                storedProceduresName += "EvaluatePeopleByMonthPlanId";
            }
            if (_field == "CheckNote")
            {
                storedProceduresName += "CheckNoteByMonthPlanId";
            }
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 将月计划转化为周计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int MonthPlanToWeekPlan(object[] _value)
        {
            // The conversion itself runs inside the procedure. This method only passes _value
            // through and returns the affected-row count.
            string storedProceduresName = "Update_MonthPlanToWeekPlanByMonthPlanId";
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 检查该月计划是否已经退回并解决
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int IsMonthPlanResolve(object[] _value)
        {
            string storedProceduresName = "SELECT_IsMonthPlanResolve";
            // The number returned is the row count of the procedure's result set. The rows'
            // contents are not inspected here.
            return dllDataStructure.getDataTable(storedProceduresName, _value).Rows.Count; //返回1代表以解决，返回0代表未解决
        }
        /// <summary>
        /// 根据计划Id更新月计划
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,MonthPlanId</param>
        /// <returns>返回1则更新成功，否则返回-1</returns>
        public int edit(string _field1,string _field2, object[] _value)
        {
            string storedProceduresName = "Update_MonthPlan";
            // Both names must match, in this order. A swapped pair, or any other pair, falls
            // through to the bare Update_MonthPlan.
            if (_field1 == "CheckNote" 
                && _field2 == "PlanSendState")
            {
                storedProceduresName += "CheckNoteAndPlanSendStateByMonthPlanId";
            }          
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据计划Id更新月计划
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,MonthPlanId</param>
        /// <returns>返回1则更新成功，否则返回-1</returns>
        public int editWithTransaction(string _field, List<object[]> _valueList)
        {
            string storedProceduresName = "Update_MonthPlan";
            // Suffixes here differ from edit for the same field: "MonthPlanId" gives
            // Update_MonthPlanNoEvaluateByMonthPlanId, and "EvaluatePeople" gives
            // Update_MonthPlanPlanSendStateByEvaluatePeople. A batch edit and a single edit with
            // the same _field therefore run different procedures.
            if (_field == "PlanSendState")
            {
                storedProceduresName += "PlanSendStateByMonthPlanId";
            }
            if (_field == "EvaluatePeople")
            {
                storedProceduresName += "PlanSendStateByEvaluatePeople";
            }
            if (_field == "VerifyPeople")
            {
                storedProceduresName += "PlanSendStateByVerifyPeople";
            }
            if (_field == "Sponsor")
            {
                storedProceduresName += "PlanSendStateBySponsor";
            }
            // admin is the only name checked here that is not a plan column. It appends
            // ByPlanSendState, giving Update_MonthPlanByPlanSendState.
            if (_field == "admin")
            {
                storedProceduresName += "ByPlanSendState";
            }
            if (_field == "MonthPlanId")
            {
                storedProceduresName += "NoEvaluateByMonthPlanId";
            }
            if (_field == "CheckNote")
            {
                storedProceduresName += "CheckNoteByMonthPlanId";
            }          
            return dllDataStructure.getAffectRowsWithTransaction(storedProceduresName, _valueList);
        }
        /// <summary>
        /// 根据计划Id更新月计划
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,MonthPlanId</param>
        /// <returns>返回1则更新成功，否则返回-1</returns>
        public int editWithTransaction1(string _field, List<object[]> _valueList)
        {
            string storedProceduresName = "Update_MonthPlan";
            // Unlike editWithTransaction, "EvaluatePeople" here yields
            // Update_MonthPlanByEvaluatePeople. Any other field runs the bare Update_MonthPlan
            // over every array in the list.
            if (_field == "EvaluatePeople")
            {
                storedProceduresName += "ByEvaluatePeople";
            }
            return dllDataStructure.getAffectRowsWithTransaction(storedProceduresName, _valueList);
        }
        /// <summary>
        /// 修改月计划内容
        /// </summary>
        /// <param name="_value">WorkItem,CheckNote...Remart.MonthPlanId</param>
        /// <returns></returns>
        public int editMonthPlanByMonthPlanId(object[] _value)
        {
            // Values follow the order in the param doc, with MonthPlanId last, so the procedure
            // can find the row to change.
            string storedProceduresName = "Update_MonthPlanContentByMonthPlanId";
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 更改备注
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editMonthPlanByMonthPlanIdForAdmin(object[] _value)
        {
            // This uses a separate ForAdmin procedure. The layout of _value is whatever that
            // procedure expects, and it is not checked here.
            string storedProceduresName = "Update_MonthPlanContentByMonthPlanIdForAdmin";
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取月计划表所有信息
        /// </summary>
        /// <returns>月计划表DataTable</returns>
        public DataTable get()
        {
            string storedProceduresName = "Select_MonthPlan";
            // No parameters are passed, so this overload only works with a procedure that takes
            // none.
            return dllDataStructure.getDataTable(storedProceduresName);
        }
        /// <summary>
        /// 根据月时间获取月计划
        /// </summary>
        /// <param name="_value">月时间：MonthDateId eg:201407(月时间表示MonthDateId)</param>
        /// <returns></returns>
        public DataSet getMonthPlan(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanByMonthDate";
            // _value carries the month key, e.g. 201407. A DataSet is returned, so the procedure's
            // result may hold more than one table.
            return dllDataStructure.getDataSet(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据月时间获取前一月的计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getPreMonthPlan(object[] _value)
        {
            string storedProceduresName = "Select_PreMonthPlan";
            // The month in _value is passed unchanged; stepping back to the previous month is left
            // to the procedure.
            return dllDataStructure.getDataSet(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据月时间获取前一月未完成的计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getPreMonthPlanNoComplete(object[] _value)
        {
            string storedProceduresName = "Select_PreMonthPlanNoComplete";
            return dllDataStructure.getDataSet(storedProceduresName, _value);
        }
        /// <summary>
        /// 递归获取某月之前未完成的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getMonthPlanContinue(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanContinue";
            // Any walk over earlier months happens inside Select_MonthPlanContinue; this method
            // makes a single call.
            return dllDataStructure.getDataSet(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取未被评估和待审核的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanNoEvaluateAndNoVerify(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanNoEvaluateAndNoVerify";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取未被评估和待审核的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanNoEvaluateAndNoVerifyForPopUp(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanNoEvaluateAndNoVerifyForPopUp";
            // This ForPopUp variant is the one PopupManager.getEvaluateMonthPlan calls with the
            // user name as its only value, counting the rows.
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取已经被评估和已经被审核的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanEvaluatedAndVerified(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanEvaluatedAndVerified";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取已经被评估和已经被审核的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanEvaluatedAndVerifiedForPopUp(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanEvaluatedAndVerifiedForPopUp";
            // PopupManager.getVerifyMonthPlan calls this ForPopUp variant with the user name and
            // uses only the row count.
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据指定的条件获取月计划数据
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">字段值</param>
        /// <returns>月计划表DataTable</returns>
        public DataTable get(string _field, object[] _value)
        {
            string storedProceduresName = "Select_MonthPlan";
            // The six checks test distinct literals, so at most one suffix applies.
            // "EvaluatePeople" and "VerifyPeople" select NoVerify procedures rather than plain
            // filters, e.g. Select_MonthPlanNoVerifyByVerifyPeople. Any unmatched field runs
            // Select_MonthPlan with _value.
            if (_field == "MonthPlanId")
            {
                storedProceduresName += "ByMonthPlanId";
            }
            if (_field == "EvaluatePeople")
            {
                storedProceduresName += "NoVerifyByEvaluatePeople";
            }
            if (_field == "VerifyPeople")
            {
                storedProceduresName += "NoVerifyByVerifyPeople";
            }
            if (_field == "MonthDate")
            {
                storedProceduresName += "ByMonthDate";
            }
            if (_field == "DepartmentMonthDate")
            {
                storedProceduresName += "ByDepartmentMonthDate";
            }
            if (_field == "PlanSendState")
            {
                storedProceduresName += "ByPlanSendState";
            }
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据指定的条件获取月计划数据
        /// </summary>
        /// <param name="_field1">字段名</param>
        /// <param name="_field2">字段名</param>
        /// <param name="_value">字段值</param>
        /// <returns>月计划表DataTable</returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string StoreProceduresName = "Select_MonthPlan";
            // Only three ordered pairs are recognised. Sponsor with PlanSendState selects a
            // NoSubmit procedure, and EvaluatePeople with PlanSendState selects a NoVerify one.
            // Any other pair runs the bare Select_MonthPlan.
            if (_field1 == "Sponsor" && _field2 == "PlanSendState")
            {
                StoreProceduresName += "NoSubmitBySponsorAndPlanSendState";
            }
            if (_field1 == "EvaluatePeople" && _field2 == "PlanSendState")
            {
                StoreProceduresName += "NoVerifyByEvaluatePeopleAndPlanSendState";
            }
            if (_field1 == "EvaluatePeople" && _field2 == "MonthPlanId")
            {
                StoreProceduresName += "ByEvaluatePeopleAndMonthPlanId";
            }
            return dllDataStructure.getDataTable(StoreProceduresName, _value);
        }
        /// <summary>
        /// 根据指定的条件获取月计划数据
        /// </summary>
        /// <param name="_field1">字段名</param>
        /// <param name="_field2">字段名</param>
        /// <param name="_value">字段值</param>
        /// <returns>月计划表DataTable</returns>
        public DataTable get(string _field1, string _field2, string _field3, string _PlanSendState, object[] _value)
        {
            string StoreProceduresName = "Select_MonthPlan";
            // _PlanSendState only picks the procedure and is not sent to it. "0" gives
            // Select_MonthPlanNoSubmitByMasterDepartmentAndMonthDate and "1" gives the NoVerify
            // variant. Any other value or field set runs the bare Select_MonthPlan with _value.
            if (_field1 == "Sponsor" && _field2 == "MasterDepartment" && _field3 == "MonthDate" && _PlanSendState == "0")
            {
                StoreProceduresName += "NoSubmitByMasterDepartmentAndMonthDate";
            }
            if (_field1 == "Sponsor" && _field2 == "MasterDepartment" && _field3 == "MonthDate" && _PlanSendState == "1")
            {
                StoreProceduresName += "NoVerifyByMasterDepartmentAndMonthDate";
            }
            return dllDataStructure.getDataTable(StoreProceduresName, _value);
        }
        /// <summary>
        /// 获取月计划被审核通过
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanEvaluated(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanEvaluated";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 判断月计划是否已经存在
        /// </summary>
        /// <param name="_id">月计划Id</param>
        /// <returns>始终返回-1</returns> 
        public int isExist(int _id)
        {
            return -1;
        }
        /// <summary>
        /// 获取月计划，根据计划建立状态审核通过
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanByPlanSendStateToReport(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanByPlanSendStateToReport";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 统计当月部门的月计划数
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanCount(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanCount";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取月计划协同部门已经审核通过的
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getMonthSlaveDepartment(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanBySlaveDepartment";
            // The whole DataSet is returned. PopupManager counts table 1 when there is more than
            // one table, otherwise table 0.
            return dllDataStructure.getDataSet(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取月计划被退回
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanReturn(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanRetrunBySponsor";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// PopupManager.getNoCompleteMonthPlan calls this with the user name and counts the
        /// returned rows.
        /// </summary>
        public DataTable getNoCompleteMonthByUserName(object[] _value)
        {
            string storedProceduresName = "Select_NoCompleteMonthByUserName";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 查找该部门被审核过的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanByReport(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanByReport";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 获得当前月计划序号
        /// </summary>
        /// <param name="MonthDateId"></param>
        /// <returns></returns>
        public string getPlanSort(int MonthDateId)
        {
            // A new MonthDateManager is created on each call and turns MonthDateId into the
            // month's start date string.
            MonthDateManager getMonthDate = new MonthDateManager();
            string strMonthDateStart = getMonthDate.getMonthDateStart(new object[] { MonthDateId });
            // The start date is bound as @MonthDateStart to the scalar function
            // GetMonthWeekPlanSort, with null replaced by an empty string. The scalar result is
            // returned as text.
            return SqlHelper.ExecuteScalar(SqlHelper.connStr, CommandType.Text, "SELECT [dbo].[GetMonthWeekPlanSort] (@MonthDateStart)", new SqlParameter("@MonthDateStart", strMonthDateStart ?? string.Empty)).ToString();
        }
        /// <summary>
        /// 获得当前序号最大月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int getPlanSortMax(object[] _value)
        {
            string storedProceduresName = "Select_MonthPlanSortIdMax";
            // Only the first cell of the first row is read; any other columns or rows are ignored.
            DataTable dt = dllDataStructure.getDataTable(storedProceduresName, _value);
            // An empty result gives 0. Otherwise the cell is converted through its string form, so
            // a stored 12 returns 12.
            if (dt.Rows.Count > 0)
            {
                return Convert.ToInt32(dt.Rows[0][0].ToString());
            }
            else
            {
                return 0;
            }
        }
    }
}
