/*
 * Business methods for special plans and their detail rows. Each one pairs a fixed name with one
 * DataStructure call. Methods that take List<object[]> pass the whole list to
 * getAffectRowsWithTransaction in a single call, one array per row. Methods that take one object[]
 * use getAffectRows or getDataTable. Plan rows and detail rows have separate methods, for example
 * Insert_SpecialPlan and Insert_SpecialPlanDetail, so a change meant for both takes two calls, and
 * nothing in this class ties those calls together.
 */
using System.Collections.Generic;
using System.Data;
using DAL;
using Utility;

namespace BLL
{
    /// <summary>
    /// 专项计划评估表
    /// </summary>
    public class SpecialPlan
    {
        /// <summary>
        /// One DataStructure instance per SpecialPlan object is shared by every method; no other
        /// state is kept.
        /// </summary>
        private DAL.DataStructure dllDataStructure = new DataStructure();
        #region 添加

        /// <summary>
        /// 添加专项计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int addWithTransaction(List<object[]> _valueList)
        {
            // Each array in _valueList is one plan row. The whole list goes to the data layer in
            // one call, so an empty list is forwarded as well.
            string sql = "Insert_SpecialPlan";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }

        /// <summary>
        /// 添加专项计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int addWithTransactionForResolve(List<object[]> _valueList)
        {
            // This writes detail rows through Insert_SpecialPlanDetail rather than plan rows, so
            // each array must fit that name's parameter list.
            string sql = "Insert_SpecialPlanDetail";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int SubmitWithTransaction(List<object[]> _valueList)
        {
            // This changes plan rows only. Detail rows are changed by SubmitDetailWithTransaction,
            // so submitting a plan together with its details takes both calls.
            string sql = "Update_SpecialPlanStateById";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int SubmitDetailWithTransaction(List<object[]> _valueList)
        {
            // This is the detail-row twin of SubmitWithTransaction, sent as one batch.
            string sql = "Update_SpecialPlanDetailStateById";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int UnSubmitWithTransaction(List<object[]> _valueList)
        {
            // The undo path uses its own name, Update_SpecialPlanUnSubmitById, so its arrays
            // follow that parameter list rather than the submit one.
            string sql = "Update_SpecialPlanUnSubmitById";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除专项计划
        /// </summary>
        /// <param name="_field"></param>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int DelByIdWithTransaction(List<object[]> _valueList)
        {
            // Deletion runs an Update_ name. This method and both DelById overloads below use the
            // same Update_SpecialPlanById and differ only in batch versus single-row calls.
            string sql = "Update_SpecialPlanById";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 查询
        /// <summary>
        /// 部门查询
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable GetSpecialPlanByDepartment(object[] _value)
        {
            string sql = "Select_SpecialPlanByDepartment";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// This uses the same pattern as GetSpecialPlanByDepartment, but the array must match the
        /// parameters of Select_SpecialPlanByDepartmentAndState.
        /// </summary>
        public DataTable GetSpecialPlanByDepartmentAndState(object[] _value)
        {
            string sql = "Select_SpecialPlanByDepartmentAndState";

            return dllDataStructure.getDataTable(sql, _value);
        }
        
        /// <summary>
        /// 根据专项计划Id得到专项计划的具体细节
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable GetSpecialPlanDetailBySpecialId(object[] _value)
        {
            string sql = "Select_SpecialPlanDetailBySpecialPlanId";

            return dllDataStructure.getDataTable(sql, _value);
        }

        /// <summary>
        /// It takes the same kind of input as GetSpecialPlanDetailBySpecialId but runs a separate
        /// select name, Select_SpecialPlanDetailBySpecialPlanIdForList.
        /// </summary>
        public DataTable GetSpecialPlanDetailBySpecialIdForList(object[] _value)
        {
            string sql = "Select_SpecialPlanDetailBySpecialPlanIdForList";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// 根据专项计划详情Id得到专项计划的具体细节
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable GetSpecialPlanDetailById(object[] _value)
        {
            string sql = "Select_SpecialPlanDetailById";

            return dllDataStructure.getDataTable(sql, _value);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据专项计划id逻辑删除专项计划详情
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int DelDetailById(object[] _value)
        {
            // This is a single-row call: one array goes to getAffectRows, with no batch.
            string sql = "Update_SpecialPlanDetailById";

            return dllDataStructure.getAffectRows(sql,_value);
        }
        /// <summary>
        /// Overload resolution picks this version for a List&lt;object[]&gt; and the version below
        /// for a single object[]. Both run Update_SpecialPlanById.
        /// </summary>
        public int DelById(List<object[]> _valueList)
        {
            string sql = "Update_SpecialPlanById";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        public int DelById(object[] _value)
        {
            string sql = "Update_SpecialPlanById";

            return dllDataStructure.getAffectRows(sql, _value);
        }
        #endregion

        #region 编辑

        /// <summary>
        /// 根据专项计划Id编辑附件
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int UploadAttachmentPath(object[] _value)
        {
            // This updates one plan row through a single getAffectRows call. The name text must be
            // kept exactly as written, because the data layer receives it as a plain string.
            string sql = "Update_SpecialPlanAttachmengPathById";

            return dllDataStructure.getAffectRows(sql, _value);
        }

        public DataTable GetSpecialPlanById(object[] _value)
        {
            string sql = "Select_SpecialPlanById";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// This edits the plan row only. Detail content goes through EditSpecialPlanDetailById.
        /// </summary>
        public int EditSpecialPlanById(object[] _value)
        {
            string sql = "Update_SpecialPlanContentById";

            return dllDataStructure.getAffectRows(sql, _value);
        }
        public int EditSpecialPlanDetailById(object[] _value)
        {
            string sql = "Update_SpecialPlanDetailContentById";

            return dllDataStructure.getAffectRows(sql, _value);
        }
        #region 评估
        /// <summary>
        /// 得到还没发送和审核不通过的专项计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSpecialPlanNoEvaluateAndNoVerify(object[] _value)
        {
            string sql = "Select_SpecialPlanNoEvaluateAndNoVerify";

            return dllDataStructure.getDataTable(sql, _value);
        }


        /// <summary>
        /// 评估通过返回编辑并发送给对应评估人
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int EditSpecialPlanReturnByIdWithTranscation(List<object[]> _value)
        {
            // Check notes are written in one batch, and the name is keyed by SpecialPlanId. The
            // detail version below is also keyed by SpecialPlanId.
            string sql = "Update_SpecialPlanCheckNoteBySpecialPlanId";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _value);
        }

        /// <summary>
        /// 评估不通过返回编辑并发送给对应评估人-virsion2.3
        /// </summary>
        /// <param name="_valueList"></param>
        /// <returns></returns>
        public int EditSpecialPlanDetailReturnByIdWithTranscation(List<object[]> _value)
        {
            // This is the detail-row twin of EditSpecialPlanReturnByIdWithTranscation, sent as one
            // batch.
            string sql = "Update_SpecialPlanDetailCheckNoteBySpecialPlanId";

            return dllDataStructure.getAffectRowsWithTransaction(sql, _value);
        }

        /// <summary>
        /// 评估通过编辑并返回审核人费-virsion2.3
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int EditSpecialPlanOkByIdWithTranscation(List<object[]> _value)
        {
            // Plan and detail send states are written by two separate batch calls, this one and
            // EditSpecialPlanDetailOkByIdWithTranscation, so both must be made for both kinds of
            // row to change.
            string sql = "Update_SpecialPlanPlanSendStateByEvaluatePeople";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _value);
        }

        public int EditSpecialPlanDetailOkByIdWithTranscation(List<object[]> _value)
        {
            string sql = "Update_SpecialPlanDetailPlanSendStateByEvaluatePeople";
            return dllDataStructure.getAffectRowsWithTransaction(sql, _value);
        }

        #endregion


        #region 评估
        /// <summary>
        ///  得到经过评估但未经过审核的专项计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSpecialPlanEvaluatedAndVerified(object[] _value)
        {
            string sql = "Select_SpecialPlanEvaluatedAndVerified";

            return dllDataStructure.getDataTable(sql, _value);
        }
        /// <summary>
        /// 得到经过评估但未经过审核的专项计划
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSpecialPlanEvaluated(object[] _value)
        {
            // This runs Select_SpecialPlanEvaluated, a different name from
            // Select_SpecialPlanEvaluatedAndVerified above, even though both carry the same
            // summary.
            string sql = "Select_SpecialPlanEvaluated";

            return dllDataStructure.getDataTable(sql, _value);
        }

        /// <summary>
        /// 专项计划评估，返回修改并发送给对应的审核人
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int EditSpecialPlanEvaluate(object[] _value)
        {
            // A single call writes both the check note and the send state through one name,
            // whereas the batch methods above write them through separate names.
            string sql = "Update_SpecialPlanCheckNoteAndPlanSendStateById";

            return dllDataStructure.getAffectRows(sql, _value);
        }

        /// <summary>
        /// 专项计划评估，返回修改并发送给对应的审核人-virsion2.3
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int EditSpecialPlanDetailEvaluate(object[] _value)
        {
            // This is the detail-row twin of EditSpecialPlanEvaluate, again a single-row call.
            string sql = "Update_SpecialPlanDetailCheckNoteAndPlanSendStateById";

            return dllDataStructure.getAffectRows(sql, _value);
        }
        #endregion

        #endregion







    }
}
