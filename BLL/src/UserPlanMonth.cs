/*
 * Covers personal month plans: adding, deleting, editing, changing state and many lookups, each
 * mapped to a named data command run through a private DataStructure. Single-row methods call
 * getAffectRows, and batch methods pass a list of value arrays to getAffectRowsWithTransaction.
 * Queries return a DataTable or a DataSet, depending on the data call used. The generic edit, del
 * and get overloads build the name from a base plus a suffix picked by comparing the field string
 * with enum member names, while the named getters use fixed commands. No state is shared beyond
 * the DataStructure.
 */
using System.Data;
using System.Collections.Generic;
using IFactory;
using DAL;

namespace BLL
{
    /// <summary>
    /// 采用SQL Server作为数据源
    /// 此为行政部－月计划管理子系统的主要信息工作类
    /// </summary>
    public class UserPlanMonth
    {
        /// <summary>
        /// The single data-access object. There are no other fields, so methods keep no state
        /// between calls.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();

        /// <summary>
        /// 月计划主要信息字段
        /// </summary>
        public enum field
        {
            /// <summary>
            /// admin is tested only in editWithTransaction, where it selects
            /// Update_UserMonthPlanByPlanSendState.
            /// </summary>
            admin,
            MonthPlanId,//关键字
            CreateDate,//计划创建日期
            Source,//计划来源
            StartTime,//开始时间
            CompleteTime,//计划完成时间
            WorkItem,//工作内容	
            MasterDepartment,//主要部门
            MasterPeople,//主要责任人
            SlaveDepartment,//次要部门
            SlaveDepartmentDuty,//次要部门责任
            EvaluatePeople,//审批人员
            PlanSendState,//是否发送
            IsConsensus,//员工与主管之间是否达成共识
            Remart,//备注
            IsDelete,//是否删除
            MonthDate,//月计划日期
            CheckNote,//驳回备注
            VerifyCircuitIdL,//相应审核流程号
            Sponsor,//发起人
            SponsorMonthDate,//发起人月度日期
            IsContinue, //是否续计划
            VerifyPeople//审核人
        }
        /// <summary>
        /// 员工月计划添加
        /// </summary>
        /// <param name="_value"></param>
        public int add(object[] _value)
        {
            string _comName = "Insert_UserMonthPlan";
            // Returns the affected-row count from the data layer unchanged.
            int _result = dllDataStructure.getAffectRows(_comName, _value);
            return _result;
        }

        /// <summary>
        /// 个人月计划添加,采用批处理方式
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            string _comName = "Insert_UserMonthPlan";
            // Uses the same insert command as add, sent once with the whole list.
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        
        /// <summary>
        /// 删除个人月计划
        /// </summary>
        /// <param name="_field">删除条件字段类型</param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int del(string _field,object[] _value)
        {
            string _comName = "Del_UserMonthPlan";
            // MonthPlanId gives Del_UserMonthPlanByMonthPlanId, and any other field keeps
            // Del_UserMonthPlan.
            if (_field==field.MonthPlanId.ToString ())
            {
                _comName += "ByMonthPlanId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 删除个人月计划,采用批处理方式
        /// </summary>
        /// <param name="_field">删除条件字段类型</param>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int delWithTransaction(string _field,List<object[]> _valueList)
        {
            string _comName = "Del_UserMonthPlan";
            // Chooses the name the same way as del, so single and batch deletes use the same
            // command.
            if (_field == field.MonthPlanId.ToString())
            {
                _comName += "ByMonthPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 修改月计划是否已发送及驳回原因
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field,object[] _value)
        {
            string _comName = "Update_UserMonthPlan";
            // Four exclusive checks each add a complete suffix. For example, PlanSendState gives
            // Update_UserMonthPlanPlanSendStateByMonthPlanId and MonthPlanId gives
            // Update_UserMonthPlanByMonthPlanId; unmatched fields keep Update_UserMonthPlan.
            if (_field == field.PlanSendState.ToString())
            {
                _comName += "PlanSendStateByMonthPlanId";
            }
            if (_field == field.MonthPlanId.ToString())
            {
                _comName += "ByMonthPlanId";
            }
            if (_field == field.EvaluatePeople.ToString())
            {
                _comName += "EvaluatePeopleByMonthPlanId";
            }
            if (_field == field.CheckNote.ToString())
            {
                _comName += "CheckNoteByMonthPlanId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }
        /// <summary>
        /// 修改月计划是否已发送及驳回原因
        /// </summary>
        /// <param name="_field1"></param>
        /// <param name="_field2"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field1, string _field2, object[] _value)
        {
            string _comName = "Update_UserMonthPlan";
            // Only the exact pair CheckNote then PlanSendState yields
            // Update_UserMonthPlanCheckNoteAndPlanSendStateByMonthPlanId, the same command
            // editUserPlanMonthByEvaluatePeople uses. Any other pair or order keeps the bare name.
            if (_field1 == field.CheckNote.ToString() && _field2 == field.PlanSendState.ToString())
            {
                _comName += "CheckNoteAndPlanSendStateByMonthPlanId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }
        /// <summary>
        /// 修改个人月计划详细工作内容
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editUserPlanMonthContent(object[] _value)
        {
            string _comName = "Update_UserMonthPlanContentByMonthPlanId";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改计划,采用批处理方式
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int editWithTransaction(string _field, List<object[]> _valueList)
        {
            string _comName = "Update_UserMonthPlan";
            // The suffixes here are not uniform. EvaluatePeople, VerifyPeople and Sponsor each
            // give a PlanSendStateBy name; for example, Sponsor gives
            // Update_UserMonthPlanPlanSendStateBySponsor. admin gives
            // Update_UserMonthPlanByPlanSendState.
            if (_field == field.PlanSendState.ToString())
            {
                _comName += "PlanSendStateByMonthPlanId";
            }
            if (_field == field.EvaluatePeople.ToString())
            {
                _comName += "PlanSendStateByEvaluatePeople";
            }
            if (_field==field.VerifyPeople.ToString())
            {
                _comName += "PlanSendStateByVerifyPeople";
            }
            if (_field == field.Sponsor.ToString())
            {
                _comName += "PlanSendStateBySponsor";
            }
            if (_field==field.admin.ToString ())
            {
                _comName += "ByPlanSendState";
            }
            // CheckNote reuses the name the single-row edit builds, so batch and single note
            // updates share one command.
            if (_field == field.CheckNote.ToString())
            {
                _comName += "CheckNoteByMonthPlanId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 查询个人月计划项
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            // No filter values are sent, because the parameterless getDataTable overload is used.
            string _comName = "Select_UserMonthPlan";
            return dllDataStructure.getDataTable(_comName);
        }

        /// <summary>
        /// 根据审批人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(true:已经提交、未被审核的；false:公司级之外的主管审核未提交的)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserPlanMonthNoVerifyAndNoEvaluate(object[] _value)
        {
            // Forwards the values untouched. This class applies no filtering of its own to the
            // returned table.
            string _comName = "Select_UserMonthPlanNoEvaluateAndNoVerify";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 根据审批人、审核人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(true:已经提交、未被审核的；false:公司级之外的主管审核未提交的)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserPlanMonthNoVerifyAndNoEvaluateForPopUp(object[] _value)
        {
            // Differs from getUserPlanMonthNoVerifyAndNoEvaluate only in the command name sent.
            string _comName = "Select_UserMonthPlanNoEvaluateAndNoVerifyForPopUp";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 根据审批人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(True：员工的主管级已审核，等待经理级审核；False:员工级及之外的主管级尚未审核)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserPlanMonthVerifyedAndEvaluated(object[] _value)
        {
            string _comName = "Select_UserMonthPlanEvaluatedAndVerified";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 根据审批人、发起人、审核状态、月计划日期查询月计划信息
        /// 审核状态(True：员工的主管级已审核，等待经理级审核；False:员工级及之外的主管级尚未审核)
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserPlanMonthVerifyedAndEvaluatedForPopUp(object[] _value)
        {
            // Differs from getUserPlanMonthVerifyedAndEvaluated only in the command name sent.
            string _comName = "Select_UserMonthPlanEvaluatedAndVerifiedForPopUp";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 编辑月计划评审意见
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editUserPlanMonthByEvaluatePeople(object[] _value)
        {
            // Fixed to the CheckNote-and-PlanSendState update, so calling this matches
            // edit("CheckNote", "PlanSendState", value).
            string _comName = "Update_UserMonthPlanCheckNoteAndPlanSendStateByMonthPlanId";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 按条件查询已经发送
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSendUserPlanMonth(object[] _value)
        {
            string _comName = "Select_UserMonthPlanNoVerifyBySponsorAndMasterDepartmentAndMonthDate";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询执行发起人月度日期查询
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthDateAndSponsor(object[] _value)
        {
            string _comName = "Select_UserMonthPlanByMonthDateAndSponsor";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 查询还在草稿箱里的月计划
        /// 草稿箱月计划：发起人有效、月计划没有被计划评审通过
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getDraftUserPlanMonth(object[] _value)
        {
            string _comName = "Select_UserMonthPlanBySponsor";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 根据月计划编号返回月计划信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserPlanMonthByMonthPlanId(object[] _value)
        {
            // The fixed command equals what get("MonthPlanId", value) builds, so both run the same
            // lookup.
            string _comName = "Select_UserMonthPlanByMonthPlanId";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 查询已经被评估的月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanEvaluated(object[] _value)
        {
            string _comName = "Select_UserMonthPlanEvaluated";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 获取上月计划信息（月日期、发起人）
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getPreUserMonthPlan(object[] _value)
        {
            string _comName = "Select_UserPreMonthPlan";
            // Uses getDataSet instead of getDataTable, so callers receive a DataSet and read the
            // table from its Tables collection.
            return dllDataStructure.getDataSet(_comName, _value);
        }

        /// <summary>
        /// 根据月日期及发起人获取月计划信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getUserMonthPlan(object[] _value)
        {
            string _comName = "Select_UserMonthPlanByMonthDate";
            return dllDataStructure.getDataSet(_comName, _value);
        }
        /// <summary>
        /// 获取上月未完成计划信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getPreUserMonthPlanNoComplete(object[] _value)
        {
            string _comName = "Select_PreUserMonthPlanNoComplete";
            return dllDataStructure.getDataSet(_comName, _value);
        }
        /// <summary>
        /// 获取续计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataSet getUserMonthPlanContinue(object[] _value)
        {
            string _comName = "Select_UserMonthPlanContinue";
            return dllDataStructure.getDataSet(_comName, _value);
        }
        /// <summary>
        /// 判断计划是否被完结
        /// 查到数据为完结，未查到数据为未完结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int IsUserMonthPlanResolve(object[] _value)
        {
            string _comName = "SELECT_IsUserMonthPlanResolve";
            // Returns the matching row count rather than a bool. Callers should test for a
            // non-zero value, because the count can exceed 1 if several rows match.
            return dllDataStructure.getDataTable(_comName, _value).Rows.Count;
        }

        /// <summary>
        /// 按月计划编号查询
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string _comName = "Select_UserMonthPlan";
            // Only MonthPlanId adds a suffix. Any other field runs the bare Select_UserMonthPlan
            // with the caller's values.
            if (_field == field.MonthPlanId.ToString())
            {
                _comName += "ByMonthPlanId";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 查询发送状态的人员计划（True）
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getPlanSendStateTrue(object[] _value)
        {
            string _comName = "Select_UserPlanByPlanSendStateTrue";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 查询发送状态的人员计划（False）
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getPlanSendStateFalse(object[] _value)
        {
            string _comName = "Select_UserPlanByPlanSendStateFalse";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 管理员修改个人月计划详细工作内容
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editUserMonthPlanByMonthPlanIdForAdmin(object[] _value)
        {
            string _comName = "Update_UserMonthPlanContentByMonthPlanIdForAdmin";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改月计划状态，使其成为周计划参考
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int UserMonthPlanToUserWeekPlan(object[] _value)
        {
            string _comName = "Update_UserMonthPlanToUserWeekPlanByUserMonthPlanId";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_field1"></param>
        /// <param name="_field2"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field1,string _field2, object[] _value)
        {
            string _comName = "Select_UserMonthPlan";
            // Requires EvaluatePeople first and MonthPlanId second. The reversed order does not
            // match and falls back to Select_UserMonthPlan.
            if (_field1 == field.EvaluatePeople.ToString() && _field2 == field.MonthPlanId.ToString())
            {
                _comName += "ByEvaluatePeopleAndMonthPlanId";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 取月计划未提交计划的个人计划编号与姓名
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getNoCompleteUserMonthByUserName(object[] _value)
        {
            string _comName = "Select_NoCompleteUserMonthByUserName";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询已被驳回的个人计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthPlanReturn(object[] _value)
        {
            string _comName = "Select_UserMonthPlanRetrunBySponsor";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 根据上级部门计划编号查询个人计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserMonthPlanByReport(object[] _value)
        {
            string _comName = "Select_UserMonthPlanByReport";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 根据季计划编号查询月计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getUserPlanMonthByQuarterPlanId(object[] _value)
        {
            string _comName = "Select_UserMonthPlanByQuarterPlanId";
            // Uses a fixed command, and the quarter plan id comes in the caller's array.
            return dllDataStructure.getDataTable(_comName, _value);
        }

    }
}
