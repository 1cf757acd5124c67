/*
 * Manages the detail rows of a monthly plan through stored procedures run by a DataStructure
 * instance. Batch insert and batch delete send a list of parameter arrays to the transactional
 * call under one procedure name. Single-row edit, get and del add a ById or ByMonthPlanId suffix
 * when the field string matches and otherwise use the base name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
namespace BLL
{
    public class MonthPlanDetailManager
    {
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// Member names are the field strings compared in edit, get and del; only Id and
        /// MonthPlanId are matched.
        /// </summary>
        public enum field { Id, MonthPlanId, MonthDetailPlanId ,StartTime, CompleteTime,WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,SlaveDepartmentDuty, EvaluatePeople,PlanSendState, 
                            IsConsensus, Remart, IsDelete}

        /// <summary>
        /// 摘要：增加内容
        /// </summary>
        /// <param name="_valueList">对应参数数组列表</param>
        /// <returns>1 完成增加，-1 未增加</returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            // The same insert procedure name is used for every array in the list.
            string sSql = "Insert_MonthPlanDetail";
            return dllDataStructure.getAffectRowsWithTransaction(sSql, _valueList); //返回增加成功条数  
        }

        /// <summary>
        /// 摘要：删除内容
        /// </summary>
        /// <param name="_valueList">对应参数数组列表</param>
        /// <returns>1 删除成功，-1 删除失败</returns>
        public int delWithTransaction(List<object[]> _valueList)
        {
            // This uses the base delete name with no suffix, the same procedure del runs when its
            // field is not "Id".
            string sSql = "Del_MonthPlanDetail";
            return dllDataStructure.getAffectRowsWithTransaction(sSql, _valueList);
        }

        /// <summary>
        /// 摘要：编辑当前数据
        /// </summary>
        /// <param name="_value">对应参数的数组</param>
        /// <returns>1更新成功， -1 更新失败</returns>
        public int edit(string _field,object[] _value)
        {
            string sSql = "Update_MonthPlanDetail";
            // "Id" gives Update_MonthPlanDetailById; any other field runs the base update with the
            // same array.
            if (_field == "Id")
            {
                sSql += "ById";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：根据条件选择查询视图
        /// </summary>
        /// <param name="_field">对应视图查询条件</param>
        /// <param name="_value">对应视图查询转入参数数组</param>
        /// <returns>视图数据表</returns>
        public DataTable get(string _field, object[] _value)
        {
            string sSql = "Select_MonthPlanDetail";
            // The two tests check different strings, so at most one suffix is added; "MonthPlanId"
            // gives Select_MonthPlanDetailByMonthPlanId.
            if (_field == "MonthPlanId")
            {
                sSql += "ByMonthPlanId";
            }
            if (_field == "Id")
            {
                sSql += "ById";
            }
            return dllDataStructure.getDataTable(sSql, _value);
        }
        /// <summary>
        /// 摘要：根据编号删除当前数据
        /// </summary>
        /// <param name="_value">对应‘编号’的参数数组</param>
        /// <returns>1 删除成功， -1 删除失败，  -1 出错</returns>
        public int del(string _field, object[] _value)
        {
            string sSql = "Del_MonthPlanDetail";
            if (_field == "Id")
            {
                sSql += "ById";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }
    }
}
