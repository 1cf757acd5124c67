/*
 * Maps insert, delete, update and select requests for quarter plan detail rows onto stored
 * procedures, handing the caller's value arrays to one DataStructure helper. The field string
 * picks a procedure suffix, and an unrecognized field keeps the base name. List variants of insert
 * and delete use the transactional call. getMaxIdByQuarterPlanId returns the procedure's table
 * rather than a number, so callers read the value out of it.
 */
using System.Collections.Generic;
using IFactory;
using DAL;
using System.Data;

namespace BLL
{
    public class QuarterPlanDetailManager:IBussinessLogic
    {
        /// <summary>
        /// 枚举类，列举数据库表字段名称
        /// </summary>
        public enum field
        { 
            /// <summary>
            /// The methods compare plain strings equal to these member names, such as
            /// "QuarterPlanId" or "Id".
            /// </summary>
            Id ,
            QuarterPlanId  ,
            QuarterDetailPlanId ,
            MonthPlanId ,
            StartTime ,
            CompleteTime ,
            WorkItem ,
            MasterDepartment ,
            MasterPeople ,
            SlaveDepartment ,
            SlaveDepartmentDuty ,
            EvaluatePeople ,
            PlanSendState ,
            IsConsensus ,
            Remart ,
            IsDelete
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
            string procName = "Insert_QuarterPlanDetail";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            string procName = "Insert_QuarterPlanDetail";
            // Sends the whole list through the transactional helper, using the same procedure as
            // add.
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public int delWithTransaction(List<object[]> _valueList)
        {
            // Takes no field argument, so every list runs against plain Del_QuarterPlanDetail.
            // del, by contrast, can switch to Del_QuarterPlanDetailById.
            string procName = "Del_QuarterPlanDetail";
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public int del(string _field, object[] _value)
        {
            string procName = "Del_QuarterPlanDetail";
            // "Id" gives Del_QuarterPlanDetailById; any other field, null included, runs the base
            // procedure.
            if (_field == "Id")
            {
                procName += "ById";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public int edit(string _field, object[] _value)
        {
            string procName = "Update_QuarterPlanDetail";
            // Same rule as del: only "Id" adds the ById suffix.
            if (_field == "Id")
            {
                procName += "ById";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            string procName = "Select_QuarterPlanDetail";
            return this.dllDataStructure.getDataTable(procName);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string procName = "Select_QuarterPlanDetail";
            // "QuarterPlanId" gives Select_QuarterPlanDetailByQuarterPlanId and "Id" gives
            // Select_QuarterPlanDetailById. Other fields query the base procedure but still pass
            // the values.
            if (_field == "QuarterPlanId")
            {
                procName += "ByQuarterPlanId";
            }
            if (_field == "Id")
            {
                procName += "ById";
            }
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string procName = "Select_QuarterPlanDetail";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        /// <summary>
        /// 根据QuarterPlanId获取最大的明细序号
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMaxIdByQuarterPlanId(object[] _value)
        {
            // The result comes back as a DataTable, so callers extract the number from its first
            // row.
            string procName = "Select_QuarterPlanDetailMaxIdByQuarterPlanId";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        public int isExist(int _id)
        {
            return -1;
        }
    }
}
