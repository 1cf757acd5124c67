/*
 * Turns quarter plan operations into stored procedure names and runs them through one
 * DataStructure helper. These include inserts, deletes, state changes during submission,
 * evaluation and verification, and filtered lookups. Most methods build the name from a base such
 * as "Update_QuarterPlan" plus a suffix chosen by field strings, so a field that matches no case
 * runs the bare base procedure with the caller's values. Transactional variants take a list of
 * value arrays. getPlanSort chains calls: it asks QuarterDateManager for the quarter's row, then
 * runs a scalar SQL function on that row's QuarterYear through SqlHelper.
 */
using System;
using System.Collections.Generic;
using IFactory;
using DAL;
using System.Data;

namespace BLL
{
    public class QuarterPlanofManager:IBussinessLogic
    {
        /// <summary>
        /// 枚举类，列举数据库表字段名称
        /// </summary>
        public enum field
        { 
            /// <summary>
            /// Some members, such as admin, SponsorandQuarterDate, DepartmentQuarterDate and All,
            /// name lookup modes rather than single columns. Methods match field strings equal to
            /// these names.
            /// </summary>
            admin ,
            QuarterPlanId,
            StartTime  ,
            CompleteTime ,
            WorkItem  ,
            MasterDepartment ,
            MasterPeople  ,
            SlaveDepartment ,
            SlaveDepartmentDuty  ,
            EvaluatePeople ,
            PlanSendState  ,
            IsConsensus  ,
            Remart,
            QuarterDate,
            VerifyCircuitId,
            Sponsor,
            CheckNote,
            VerifyPeople,
            SponsorandQuarterDate,
            DepartmentQuarterDate,
            All,
            StrategicPlanId
        }
        /// <summary>
        /// 数据库操作类
        /// </summary>
        DataStructure dllDataStructure = new DataStructure();

        /// <summary>
        /// 插入
        /// </summary>
        /// <returns></returns>
        public int add(object[] _value)
        {
            string procName = "Insert_QuarterPlan";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            string procName = "Insert_QuarterPlan";
            // Same procedure as add, applied to the whole list through the transactional helper.
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            string procName = "Del_QuarterPlan";
            // "QuarterPlanId" gives Del_QuarterPlanByQuarterPlanId; any other field runs plain
            // Del_QuarterPlan over the list.
            if (_field == "QuarterPlanId")
            {
                procName += "ByQuarterPlanId";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public int del(string _field, object[] _value)
        {
            string procName = "Del_QuarterPlan";
            if (_field == "QuarterPlanId")
            {
                procName += "ByQuarterPlanId";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public int editWithTransaction(string _field, List<object[]> _valueList)
        {
            string procName = "Update_QuarterPlan";
            // A suffix can itself begin with "PlanSendState". "PlanSendState" gives
            // Update_QuarterPlanPlanSendStateByQuarterPlanId, and "EvaluatePeople" gives
            // Update_QuarterPlanPlanSendStateByEvaluatePeople.
            if (_field == "PlanSendState")
            {
                procName += "PlanSendStateByQuarterPlanId";
            }
            if (_field == "EvaluatePeople")
            {
                procName += "PlanSendStateByEvaluatePeople";
            }
            if (_field == "VerifyPeople")
            {
                procName += "PlanSendStateByVerifyPeople";
            }
            if (_field == "Sponsor")
            {
                procName += "PlanSendStateBySponsor";
            }
            // "admin" gives Update_QuarterPlanByPlanSendState. Here "QuarterPlanId" selects
            // Update_QuarterPlanNoEvaluateByQuarterPlanId, not the ByQuarterPlanId procedure that
            // edit uses for the same string.
            if (_field == "admin")
            {
                procName += "ByPlanSendState";
            }
            if (_field == "QuarterPlanId")
            {
                procName += "NoEvaluateByQuarterPlanId";
            }
            if (_field == "CheckNote")
            {
                procName += "PlanSendStateAndCheckNoteByQuarterPlanId";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public int editWithTransaction1(string _field, List<object[]> _valueList)
        {
            string procName = "Update_QuarterPlan";
            // For the same "EvaluatePeople" string, this method reaches
            // Update_QuarterPlanByEvaluatePeople, while editWithTransaction reaches the
            // PlanSendState procedure. The caller picks the method to pick the update.
            if (_field == "EvaluatePeople")
            {
                procName += "ByEvaluatePeople";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public int edit(string _field, object[] _value)
        {
            string procName = "Update_QuarterPlan";
            // "PlanSendState" and "CheckNote" give the same names as in editWithTransaction.
            // "QuarterPlanId" gives Update_QuarterPlanByQuarterPlanId, and "VerifyPeople" gives
            // Update_QuarterPlanVerifyPeopleByQuarterPlanId.
            if (_field == "PlanSendState")
            {
                procName += "PlanSendStateByQuarterPlanId";
            }
            if (_field == "QuarterPlanId")
            {
                procName += "ByQuarterPlanId";
            }
            if (_field == "VerifyPeople")
            {
                procName += "VerifyPeopleByQuarterPlanId";
            }
            if (_field == "CheckNote")
            {
                procName += "PlanSendStateAndCheckNoteByQuarterPlanId";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 更新(审批备注和计划状态)
        /// </summary>
        /// <returns></returns>
        public int edit(string _field1, string _field2, object[] _value)
        {
            string procName = "Update_QuarterPlan";
            // Field order matters. ("CheckNote", "PlanSendState") gives
            // Update_QuarterPlanCheckNoteAndPlanSendStateByQuarterPlanId, which is a different
            // procedure from the PlanSendStateAndCheckNote one reached by edit("CheckNote", ...).
            // Any other pair runs bare Update_QuarterPlan.
            if (_field1 == "CheckNote" && _field2 == "PlanSendState")
            {
                procName += "CheckNoteAndPlanSendStateByQuarterPlanId";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 重新设置季度计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editQuartPlanContent(object[] _value)
        {
            // Calls a fixed procedure with no field selection; the values pass through unchanged.
            string procName = "Update_QuarterPlanContentByQuarterPlanId";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 获取季度计划
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            string procName = "Select_QuarterPlan";
            return this.dllDataStructure.getDataTable(procName);
        }

        /// <summary>
        /// 获取季度计划
        /// </summary>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string procName = "Select_QuarterPlan";
            // Some fields map to state-filtered queries rather than plain column lookups.
            // "EvaluatePeople" gives Select_QuarterPlanNoEvaluateByEvaluatePeople, and
            // "VerifyPeople" gives Select_QuarterPlanNoVerifyByVerifyPeople.
            if(_field == "QuarterPlanId")
            {
                procName += "ByQuarterPlanId";
            }
            if (_field == "DepartmentQuarterDate")
            {
                procName += "ByDepartmentQuarterDate";
            }
            if (_field == "Sponsor")
            {
                procName += "BySponsor";
            }
            if (_field == "EvaluatePeople")
            {
                procName += "NoEvaluateByEvaluatePeople";
            }
            if (_field == "VerifyPeople")
            {
                procName += "NoVerifyByVerifyPeople";
            }
            if (_field == "PlanSendState")
            {
                procName += "ByPlanSendState";
            }
            if (_field == "StrategicPlanId")
            {
                procName += "ByStrategicPlanId";
            }
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 根据时间,部门,和计划ID获取该时间 该部门 该计划的季度计划
        /// </summary>
        /// <param name="_value">部门id,时间,计划ID</param>
        /// <returns></returns>
        public DataTable getStrategicPlanResolve(object[] _value)
        {
            // Reaches the combined department, date and strategic plan filter directly, which the
            // single-field get overload cannot select.
            string procName = "Select_QuarterPlanByDepartmentQuarterDateStrategicPlanId";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取季度计划数据集
        /// </summary>
        /// <returns></returns>
        public DataSet getDataSet(string _field, object[] _value)
        {
            string procName = "Select_QuarterPlan";
            // Returns a DataSet instead of a table, so callers index its tables themselves. Only
            // "QuarterDate" and "MasterDepartment" add a suffix.
            if (_field == "QuarterDate")
            {
                procName += "ByQuarterDate";
            }
            if (_field == "MasterDepartment")
            {
                procName += "ByMasterDepartment";
            }
            return this.dllDataStructure.getDataSet(procName, _value);
        }

        /// <summary>
        /// 获取季度计划
        /// </summary>
        /// <returns></returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string procName = "Select_QuarterPlan";
            // Only the pair ("EvaluatePeople", "QuarterPlanId"), in that order, adds a suffix; any
            // other pair runs bare Select_QuarterPlan.
            if (_field1 == "EvaluatePeople" && _field2 == "QuarterPlanId")
            {
                procName += "ByEvaluatePeopleAndQuarterPlanId";
            }
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取被评价的季度计划数据
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanEvaluated(object[] _value)
        {
            string procName = "Select_QuarterPlanEvaluated";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取未评价未审核的季度计划数据
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanNoEvaluateAndNoVerify(object[] _value)
        {
            // The ForPopUp variant below differs only in the procedure it calls; both take the
            // caller's value array unchanged.
            string procName = "Select_QuarterPlanNoEvaluateAndNoVerify";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取未评价未审核的季度计划数据
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanNoEvaluateAndNoVerifyForPopUp(object[] _value)
        {
            string procName = "Select_QuarterPlanNoEvaluateAndNoVerifyForPopUp";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取已评价已的季度计划数据
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanEvaluatedAndVerified(object[] _value)
        {
            string procName = "Select_QuarterPlanEvaluatedAndVerified";
            // Pairs with the ForPopUp method below in the same way as the NoEvaluateAndNoVerify
            // pair above.
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取已评价已审核的季度计划数据
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanEvaluatedAndVerifiedForPopUp(object[] _value)
        {
            string procName = "Select_QuarterPlanEvaluatedAndVerifiedForPopUp";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取季度计划
        /// </summary>
        /// <returns></returns>
        public DataTable get(string _field1, string _field2, string _field3, string _PlanSendState, object[] _value)
        {
            string procName = "Select_QuarterPlan";
            // All three field names must match exactly, and _PlanSendState then picks the
            // procedure. "0" gives Select_QuarterPlanNoSubmitByMasterDepartmentAndQuarterDate and
            // "1" gives Select_QuarterPlanNoVerifyByMasterDepartmentAndQuarterDate. Any other
            // state or combination runs bare Select_QuarterPlan.
            if (_field1 == "Sponsor" && _field2 == "MasterDepartment" && _field3 == "QuarterDate" && _PlanSendState == "0")
            {
                procName += "NoSubmitByMasterDepartmentAndQuarterDate";
            }
            if (_field1 == "Sponsor" && _field2 == "MasterDepartment" && _field3 == "QuarterDate" && _PlanSendState == "1")
            {
                procName += "NoVerifyByMasterDepartmentAndQuarterDate";
            } 
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 判断唯一
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public int isExist(int _id)
        {
            return -1;
        }

        /// <summary>
        /// 查询中心计划执行统计时使用
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanByPlanSendStateToReport(object[] _value)
        {
            string procName = "Select_QuarterPlanByPlanSendStateToReport";
            // Fixed procedure used for the plan execution statistics report; the values pass
            // through unchanged.
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        public DataTable getQuarterPlanCount(object[] _value)
        {
            string procName = "Select_QuarterPlanCount";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        public DataSet getQuarterSlaveDepartment(object[] _value)
        { 
            string procName = "Select_QuarterPlanBySlaveDepartment";
            // Returns a DataSet, like getDataSet, rather than a single table.
            return this.dllDataStructure.getDataSet(procName, _value);
        }

        public DataTable getQuarterPlanRetrun(object[] _value)
        {
            // Calls Select_QuarterPlanRetrunBySponsor; the method name and the procedure name
            // share the same spelling.
            string procName = "Select_QuarterPlanRetrunBySponsor";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取对应总部计划的数据
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getQuarterPlanByTotalPlanId(object[] _value)
        {
            string procName = "Select_QuarterPlanByTotalPlanId";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 通过季度计划在总部计划时审批完成修改状态
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editQuarterPlanWithTotalPlanByQuarterPlanId(object[] _value)
        {
            string procName = "Update_QuarterPlanWithTotalPlanByQuarterPlanId";
            // Updates through a single value array, whereas the matching delete below takes a list
            // and runs transactionally.
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 通过季度计划在总部计划时审批完成修改状态
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int delQuarterPlanWithTotalPlanByQuarterPlanId(List<object[]> _value)
        {
            string procName = "Del_QuarterPlanWithTotalPlanByQuarterPlanId";
            // All arrays in the list go to the transactional helper under one procedure name.
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _value);
        }

        /// <summary>
        /// 根据用户名获取该用户没有完成的季度计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getNoCompleteQuarterByUserName(object[] _value)
        {
            string procName = "Select_NoCompleteQuarterByUserName";
            // Fixed procedure; the user name travels inside the value array.
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        ///  根据当前日期获取年份，获取该年份中的策划排序
        /// </summary>
        /// <returns>该年份的策略计划排版参考数</returns>
        public string getPlanSort(string QuarterDateId)
        {
            QuarterDateManager dllQuarterDate = new QuarterDateManager();
            // QuarterDateId must be numeric text, or Convert.ToInt32 throws FormatException; a
            // null string converts to 0.
            DataTable dtQuarterDate = dllQuarterDate.get("Quarter_Id", new object[] { Convert.ToInt32(QuarterDateId) });
            // When no quarter row matches the id, the method returns string.Empty and never runs
            // the sort function.
            if (dtQuarterDate.Rows.Count > 0)
            {
                // Each single quote in QuarterYear is doubled so the year text stays one SQL
                // string literal. The query reads SELECT [dbo].[GetQuarterPlanSort] ('<year>'),
                // and the scalar result is turned into text with ToString, which throws if it
                // comes back null.
                return SqlHelper.ExecuteScalar(SqlHelper.connStr, CommandType.Text, "SELECT [dbo].[GetQuarterPlanSort] ('" + dtQuarterDate.Rows[0]["QuarterYear"].ToString().Replace("'", "''") + "')").ToString();
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
