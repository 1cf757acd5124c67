/*
 * Total plan operations over DataStructure: add, delete, edit and read. Each maps either to a
 * fixed name or to a base name extended according to a field string. Single-array methods call
 * getAffectRows or getDataTable. List methods send the whole batch in one
 * getAffectRowsWithTransaction call. getTotalPlan is the only method that returns a DataSet. The
 * send-state batches come as a pair, CommitTotalPlan and RollBackTotalPlan, each with its own
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IFactory;
using DAL;
using Utility;

namespace BLL
{
    /// <summary>
    /// 总计划汇总
    /// </summary>
    public class TotalPlanMgr 
    {
        private DAL.DataStructure dllDataStructure = new DAL.DataStructure();
        /// <summary>
        /// The member names include the field strings tested below: TotalPlanId, CheckNote,
        /// TotalYear and WorkItem.
        /// </summary>
        public enum field
        {
            TotalPlanId,
            TotalPlanSortId,
            CreateDate,
            StartTime,
            CompleteTime,
            WorkItem,
            MasterDepartment,
            MasterPeople,
            SlaveDepartment,
            SlaveDepartmentDuty,
            EvaluatePeople,
            PlanSendState,
            Remart,
            TotalYear,
            CheckNote,
            VerifyPeople,
            VerifyCircuitId,
            AttachmentPath,
            IsComplete,
            NoCompleteCount
        }
        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int add(object[] _value)
        {
            string sql = "Insert_TotalPlan";
            return dllDataStructure.getAffectRows(sql, _value);
        }
        /// <summary>
        /// 管理员添加
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int addForAdmin(object[] _value)
        {
            // This is the same single-row call as add, but through Insert_TotalPlanForAdmin, so
            // the array must fit that name's parameter list.
            string sql = "Insert_TotalPlanForAdmin";
            return dllDataStructure.getAffectRows(sql, _value);
        }
        /// <summary>
        /// This uses the same name as add, with every array in the list sent in one batch call.
        /// </summary>
        public int addWithTransaction(List<Object[]> _valueList)
        {
            string sql = "Insert_TotalPlan";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }

        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int del(string _field, object[] _value)
        {
            // "TotalPlanId" gives Del_TotalPlanByTotalPlanId. Any other field, or null, leaves
            // Del_TotalPlan.
            string sql = "Del_TotalPlan";
            if (_field == "TotalPlanId")
            {
                sql += "ByTotalPlanId";
            }
            return dllDataStructure.getAffectRows(sql, _value);
        }

        /// <summary>
        /// This is the batch twin of del, with the same naming rule.
        /// </summary>
        public int delWithTransaction(string _field, List<Object[]> _valueList)
        {
            string sql = "Del_TotalPlan";
            if (_field == "TotalPlanId")
            {
                sql += "ByTotalPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field, object[] _value)
        {
            // The base here is Update_TotalPlanContent. "TotalPlanId" gives
            // Update_TotalPlanContentByTotalPlanId, and "CheckNote" gives
            // Update_TotalPlanContentByCheckNote. editWithTransaction instead builds
            // Update_TotalPlanByTotalPlanId, so single and batch edits with the same field reach
            // different names.
            string sql = "Update_TotalPlanContent";
            if (_field == "TotalPlanId")
            {
                sql += "ByTotalPlanId";
            }
            if (_field == "CheckNote")
            {
                sql += "ByCheckNote";
            }

            return dllDataStructure.getAffectRows(sql, _value);
        }

        /// <summary>
        /// 总计划通过
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int TotalPlanPass(List<object[]> _valueList)
        {
            // All arrays go to Update_TotalPlanPass in one batch call.
            string sql = "Update_TotalPlanPass";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }

        public int editWithTransaction(string _field, List<Object[]> _valueList)
        {
            string sql = "Update_TotalPlan";
            if (_field == "TotalPlanId")
            {
                sql += "ByTotalPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }

        public int CommitTotalPlan(List<object[]> _valueList)
        {
            string sql = "Update_TotalPlanPlanSendState";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }

        /// <summary>
        /// 撤销提交操作
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int RollBackTotalPlan(List<object[]> _valueList)
        {
            // The undo uses its own name, separate from CommitTotalPlan's
            // Update_TotalPlanPlanSendState, and also sends the whole list in one call.
            string sql = "Update_TotalPlanPlanSendStateRollBack";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 查询
        /// <summary>
        /// 获取月度总计划
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            // The parameterless overload runs Select_MonthPlan, not a Select_TotalPlan name, so it
            // shares no base with get(field, value).
            string sql = "Select_MonthPlan";
            return dllDataStructure.getDataTable(sql);
        }
        /// <summary>
        /// 获得年度计划
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            // At most one suffix can match. For example, "TotalYear" gives
            // Select_TotalPlanByTotalYear, "WorkItem" gives Select_TotalPlanByWorkItem, and any
            // other field keeps Select_TotalPlan.
            string sql = "Select_TotalPlan";

            if (_field == "TotalYear")
            {
                sql += "ByTotalYear";
            }
            if (_field == "TotalPlanId")
            {
                sql += "ByTotalPlanId";
            }
            if (_field == "WorkItem")
            {
                sql += "ByWorkItem";
            }
            return dllDataStructure.getDataTable(sql, _value);
        }

        /// <summary>
        /// 获取总经理批准满意的总计划单
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getTotalPlan(object[] _value)
        {
            // This uses the same name as get("TotalYear", v) but goes through getDataSet, so the
            // caller receives a DataSet instead of a DataTable.
            string sql = "Select_TotalPlanByTotalYear";
            return dllDataStructure.getDataSet(sql, _value);
        }



        /// <summary>
        /// 根据年份和部门查询年度计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getTotalPlanByYearAndDepartment(object[] _value)
        {
            string sql = "Select_TotalPlanByTotalYearAndDepartment";
            return dllDataStructure.getDataTable(sql, _value);
        }


        public DataTable getTotalPlanPending(object[] _value)
        {
            string sql = "Select_TotalPlanPending";

            return dllDataStructure.getDataTable(sql, _value);
        }
        public DataTable getTotalPlanProcessed(object[] _value)
        {
            string sql = "Select_TotalPlanProcessed";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// 根据年份和部门查询年度计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getTotalPlanDraftByYearAndDepartment(object[] _value)
        {
            // The Draft and Send variants share the year-and-department summary and differ only in
            // the select name they run.
            string sql = "Select_TotalPlanDraftByTotalYearAndDepartment";
            return dllDataStructure.getDataTable(sql, _value);
        }



        /// <summary>
        /// 根据年份和部门查询年度计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getTotalPlanSendByYearAndDepartment(object[] _value)
        {
            // This is the same call shape as the Draft variant, with
            // Select_TotalPlanSendByTotalYearAndDepartment.
            string sql = "Select_TotalPlanSendByTotalYearAndDepartment";
            return dllDataStructure.getDataTable(sql, _value);
        }


        /// <summary>
        /// 更新附件路径
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editAttachmentPath(object[] _value)
        {
            // This is a single-row update through Update_TotalPlanAttachmentPathByTotalPlanId.
            string sql = "Update_TotalPlanAttachmentPathByTotalPlanId";
            return dllDataStructure.getAffectRows(sql, _value);
        }

        /// <summary>
        /// Both this read and editTotalPlanSortId use names ending in ByQuarterPlanId, so their
        /// arrays identify a quarter plan rather than a total plan.
        /// </summary>
        public DataTable getTotalPlanPlanSendStateByQuarterPlanId(object[] _value)
        {
            string sql = "Select_TotalPlanPlanSendStateByQuarterPlanId";
            return dllDataStructure.getDataTable(sql, _value);
        }

        public int editTotalPlanSortId(object[] _value)
        {
            string sql = "Update_TotalPlanSortIdByQuarterPlanId";
            return dllDataStructure.getAffectRows(sql, _value);
        }

        #endregion
    }
}
