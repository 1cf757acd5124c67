/*
 * Maps month-plan detail operations onto named data commands sent through a private DataStructure.
 * Inserts and deletes can go as batches through the transactional call, while edit, get and del
 * build a command name from a base plus a suffix chosen by the field string. A field string with
 * no matching branch leaves the base name unchanged, and the caller's values are forwarded as
 * given.
 */
using System.Data;
using System.Collections.Generic;
using IFactory;
using DAL;

namespace BLL
{
    /// <summary>
    /// 采用SQL Server作为数据源
    /// 此为行政部－月计划管理子系统的明细信息工作类
    /// </summary>
    public class UserMonthPlanDetailManager
    {
        /// <summary>
        /// The only state, which every method uses.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 月计划明细字段
        /// </summary>
        public enum field
        {
            /// <summary>
            /// Only Id and MonthPlanId are tested by the methods below. The other members select no
            /// suffix.
            /// </summary>
            Id,//关键字
            MonthPlanId,//主计划编号
            MonthDetailPlanId,//计划子编号
            StartTime,//任务开始时间
            CompleteTime,//任务完成时间
            WorkItem,//工作内容	
            MasterDepartment,//主要部门
            MasterPeople,//主要责任人
            SlaveDepartment,//次要部门
            SlaveDepartmentDuty,//次要部门责任
            EvaluatePeople,//审批人员
            PlanSendState,//是否发送
            IsConsensus,//员工与主管之间是否达成共识
            Remart,//备注
            IsDelete//是否删除
        }

        /// <summary>
        /// 添加计划明细信息
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            // Sends one command name for the whole list, so every entry in it goes to the same
            // insert command.
            string _comName = "Insert_UserMonthPlanDetail";
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 删除部门计划明细
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int delWithTransaction(List<object[]> _valueList)
        {
            string _comName = "Del_UserMonthPlanDetail";
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 编辑个人计划明细
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field,object[] _value)
        {
            string _comName = "Update_UserMonthPlanDetail";
            // Id gives Update_UserMonthPlanDetailById, and any other value keeps the bare update
            // name.
            if (_field==field.Id .ToString ())
            {
                _comName += "ById";
            }           
            return dllDataStructure.getAffectRows(_comName, _value);
        }
        /// <summary>
        /// 查询某项计划的细化计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string _comName = "Select_UserMonthPlanDetail";
            // MonthPlanId gives ByMonthPlanId and Id gives ById. The two checks are exclusive, so
            // the name never carries both suffixes.
            if (_field==field.MonthPlanId.ToString ())
            {
                _comName += "ByMonthPlanId";
            }
            if (_field==field.Id.ToString ())
            {
                _comName += "ById";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int del(string _field,object[] _value)
        {
            string _comName = "Del_UserMonthPlanDetail";
            // This single-call form switches to Del_UserMonthPlanDetailById when the field is Id.
            // delWithTransaction always uses Del_UserMonthPlanDetail.
            if (_field==field.Id.ToString ())
            {
                _comName += "ById";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }
    }
}
