/*
 * Manages personal week plans in the same way as the month-plan class. Each method sends a named
 * data command with caller-supplied values through a private DataStructure and returns affected
 * rows, a DataTable or a DataSet. The generic overloads build the name from a base plus a suffix
 * picked by exact comparison of the field string with enum member names, falling back to the base
 * name when nothing matches. Batch methods send a whole list of value arrays in one transactional
 * call, and no other state is kept.
 */
using System.Data;
using System.Collections.Generic;
using IFactory;
using DAL;

namespace BLL
{
    /// <summary>
    /// 采用SQL Server作为数据源
    /// 此为行政部－周计划管理子系统的主要信息工作类
    /// </summary>
    public class UserPlanWeek
    {
        /// <summary>
        /// The only field, so methods keep no state between calls.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();

        /// <summary>
        /// 周计划主要信息字段
        /// </summary>
        public enum field
        {
            /// <summary>
            /// No method in this class tests admin or VerifyPeople. Passing either to
            /// editWithTransaction keeps the bare Update_UserWeekPlan name.
            /// </summary>
            admin,
            WeekPlanId,//周计划关键字
            CreateDate,//周计划创建日期
            Source,//周计划来源
            StartTime,//开始时间
            CompleteTime,//周计划完成时间
            WorkItem,//工作内容	
            MasterDepartment,//主要部门
            MasterPeople,//主要责任人
            SlaveDepartment,//次要部门
            SlaveDepartmentDuty,//次要部门责任
            EvaluatePeople,//评审人员
            PlanSendState,//是否发送
            IsConsensus,//员工与主管之间是否达成共识
            Remart,//备注
            IsDelete,//是否删除
            WeekDate,//周计划日期
            CheckNote,//驳回备注
            VerifyCircuitId,//相应审核流程号
            Sponsor,//发起人
            SponsorWeekDate,//发起人周期月度日期
            IsContinue,//是否续计划
            VerifyPeople//审核人
        }

        /// <summary>
        /// 个人周计划添加
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int add(object[] _value)
        {
            string _comName = "Insert_UserWeekPlan";
            // Returns the data layer's affected-row count directly.
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 个人周计划添加,采用批处理方式
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            string _comName = "Insert_UserWeekPlan";
            // Uses the same insert command as add, sent once for the whole list.
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 删除个人周计划
        /// </summary>
        /// <param name="_field">删除条件字段类型</param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int del(string _field,object[] _value)
        {
            string _comName = "Del_UserWeekPlan";
            // WeekPlanId gives Del_UserWeekPlanByWeekPlanId, and other fields keep
            // Del_UserWeekPlan.
            if (_field == field.WeekPlanId.ToString())
            {
                _comName += "ByWeekPlanId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }
        /// <summary>
        /// 删除个人周计划,采用批处理方式
        /// </summary>
        /// <param name="_field">删除条件字段类型</param>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            string _comName = "Del_UserWeekPlan";
            // Chooses the name the same way as del, so single and batch deletes use the same
            // command.
            if (_field == field.WeekPlanId.ToString())
            {
                _comName += "ByWeekPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 修改周计划是否已发送及驳回原因
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field, object[] _value)
        {
            string _comName = "Update_UserWeekPlan";
            // The checks are exclusive; for example, CheckNote gives
            // Update_UserWeekPlanCheckNoteByWeekPlanId. Unlike the month-plan edit, this method
            // has no EvaluatePeople branch, so that field keeps the bare name.
            if (_field == field.PlanSendState.ToString())
            {
                _comName += "PlanSendStateByWeekPlanId";
            }
            if (_field == field.WeekPlanId.ToString())
            {
                _comName += "ByWeekPlanId";
            }
            if (_field == field.CheckNote.ToString())
            {
                _comName += "CheckNoteByWeekPlanId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改个人周计划详细工作内容
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editUserWeekPlanByWeekPlanIdForAdmin(object[] _value)
        {
            // Uses a separate command from editWeekPlanContentByWeekPlanId below, although both
            // take only the caller's array.
            string _comName = "Update_UserWeekPlanContentByWeekPlanIdForAdmin";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改周计划是否已发送及驳回原因
        /// </summary>
        /// <param name="_field1"></param>
        /// <param name="_field2"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field1, string _field2, object[] _value)
        {
            string _comName = "Update_UserWeekPlan";
            // Only CheckNote followed by PlanSendState adds the combined suffix. Other pairs, or
            // the same pair in the other order, keep Update_UserWeekPlan.
            if (_field1 == field.CheckNote.ToString() && _field2 == field.PlanSendState.ToString())
            {
                _comName += "CheckNoteAndPlanSendStateByWeekPlanId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 审批人修改个周计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editWeekPlanContentByWeekPlanId(object[] _value)
        {
            string _comName = "Update_UserWeekPlanContentByWeekPlanId";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改计划,采用批处理方式
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int editWithTransaction(string _field, List<object[]> _valueList)
        {
            string _comName = "Update_UserWeekPlan";
            // Sponsor and EvaluatePeople give PlanSendStateBy plus that name, for example
            // Update_UserWeekPlanPlanSendStateBySponsor. CheckNote reuses the single-row edit
            // name.
            if (_field == field.PlanSendState.ToString())
            {
                _comName += "PlanSendStateByWeekPlanId";
            }
            if (_field == field.Sponsor.ToString())
            {
                _comName += "PlanSendStateBySponsor";
            }
            if (_field == field.EvaluatePeople.ToString())
            {
                _comName += "PlanSendStateByEvaluatePeople";
            }
            if (_field == field.CheckNote.ToString())
            {
                _comName += "CheckNoteByWeekPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 查询个人周计划
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            string _comName = "Select_UserWeekPlan";
            // Uses the parameterless overload, so no filter values are sent.
            return dllDataStructure.getDataTable(_comName);
        }

        /// <summary>
        /// 按周计划编号查询
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string _comName = "Select_UserWeekPlan";
            // Only WeekPlanId adds a suffix, and any other field runs the bare
            // Select_UserWeekPlan.
            if (_field == field.WeekPlanId.ToString())
            {
                _comName += "ByWeekPlanId";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_field1"></param>
        /// <param name="_field2"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field1,string _field2,object[] _value)
        {
            string _comName = "Select_UserWeekPlan";
            // Order matters: EvaluatePeople must come first and WeekPlanId second, or the bare
            // name is used.
            if (_field1 == field.EvaluatePeople.ToString() && _field2 == field.WeekPlanId.ToString())
            {
                _comName += "ByEvaluatePeopleAndWeekPlanId";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询执行者周
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanBySponsorAndWeekDate(object[] _value)
        {
            string _comName = "Select_UserWeekPlanBySponsorandWeekDate";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 查询还在草稿箱里的周计划
        /// 草稿箱周计划：发起人有效、周计划没有被保存
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getDraftPlanUserPlanWeek(object[] _value)
        {
            string _comName = "Select_UserWeekPlanBySponsor";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 根据发起人、审批人、审核状态、周计划日期查询周计划信息
        /// 审核状态(true:已经提交、未被审核的；false:公司级之外的主管审核未提交的)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSendUserPlanWeek(object[] _value)
        {
            // Uses a fixed command, and the filter values come only from the caller's array.
            string _comName = "Select_UserWeekPlanSended";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 根据计划执行主管、审批人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(true:已经提交、未被审核的；false:公司级之外的主管审核未提交的)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanNoEvaluateAndNoVerify(object[] _value)
        {
            string _comName = "Select_UserWeekPlanNoEvaluateAndNoVerify";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 根据计划执行主管、审批人、审核人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(true:已经提交、未被审核的；false:公司级之外的主管审核未提交的)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanNoEvaluateAndNoVerifyForPopUp(object[] _value)
        {
            string _comName = "Select_UserWeekPlanNoEvaluateAndNoVerifyForPopUp";
            // Differs from getUserWeekPlanNoEvaluateAndNoVerify only in the command name sent.
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 根据计划执行主管、审批人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(True：员工的主管级已审核，等待经理级审核；False:员工级及之外的主管级尚未审核)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanEvaluatedAndVerified(object[] _value)
        {
            string _comName = "Select_UserWeekPlanEvaluatedAndVerified";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 根据计划执行主管、审批人、审核人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(True：员工的主管级已审核，等待经理级审核；False:员工级及之外的主管级尚未审核)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanEvaluatedAndVerifiedForPopUp(object[] _value)
        {
            string _comName = "Select_UserWeekPlanEvaluatedAndVerifiedForPopUp";
            // Differs from getUserWeekPlanEvaluatedAndVerified only in the command name sent.
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 查询已经被评估的周计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getEvaluatedUserPlanWeek(object[] _value)
        {
            string _comName = "Select_UserWeekPlanEvaluated";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 获取上周计划信息（月日期、发起人）
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getPreUserWeekPlan(object[] _value)
        {
            string _comName = "Select_UserPreWeekPlan";
            // Returns a DataSet from getDataSet rather than a DataTable, so callers read the table
            // from its Tables collection.
            return dllDataStructure.getDataSet(_comName, _value);
        }

        /// <summary>
        /// 根据周日期及发起人获取周计划信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getUserWeekPlan(object[] _value)
        {
            string _comName = "Select_UserWeekPlanByWeekDate";
            return dllDataStructure.getDataSet(_comName, _value);
        }

        /// <summary>
        /// 上周未完成计划信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getPreWeekPlanNoComplete(object[] _value)
        {
            string _comName = "Select_PreUserWeekPlanNoComplete";
            // Also returns a DataSet, like the other previous-week and continuation lookups in
            // this class.
            return dllDataStructure.getDataSet(_comName, _value);
        }
        /// <summary>
        /// 获取续计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getUserWeekPlanContinue(object[] _value)
        {
            string _comName = "Select_UserWeekPlanContinue";
            return dllDataStructure.getDataSet(_comName, _value);
        }

        /// <summary>
        /// 取周计划未提交计划的个人计划编号与姓名
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getNoCompleteUserWeekByUserName(object[] _value)
        {
            string _comName = "Select_NoCompleteUserWeekByUserName";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询已被驳回的个人计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getWeekPlanReturn(object[] _value)
        {
            string _comName = "Select_UserWeekPlanRetrunBySponsor";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 根据上级部门计划编号查询个人计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserWeekPlanByReport(object[] _value)
        {
            string _comName = "Select_UserWeekPlanByReport";
            return dllDataStructure.getDataTable(_comName, _value);
        }
    }
}
