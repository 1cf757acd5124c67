/*
 * Reads and updates quarter summary records through stored procedures on one DataStructure helper.
 * Unlike the manager classes, it implements no interface and offers no delete. The select builds
 * its procedure name from two field strings, while each update targets one fixed procedure whose
 * name ends in ById.
 */
using System;
using DAL;
using System.Data;

namespace BLL
{
    public class QuarterSummary
    {
        DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// The get method compares strings equal to these names, such as "QuarterDate" and
        /// "Department".
        /// </summary>
        public enum field
        {
            QuarterDate,
            PreQuarterSummary,
            QuarterSummary,
            Sponsor,
            SponsorId,
            AttachmentPath,
            Department
        }

        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string procName = "Select_QuarterSummary";
            // _field1 must not be null because ToString is called on it. ("QuarterDate",
            // "Department") gives Select_QuarterSummaryByQuarterDateAndDepartment, and anything
            // else runs Select_QuarterSummary with the same values.
            if (_field1.ToString().Equals("QuarterDate") && _field2.ToString().Equals("Department"))
            {
                procName += "ByQuarterDateAndDepartment";
            }
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        public int add(object[] _value)
        {
            // Inserts through Insert_PreQuarterSummary, so a new record starts from the
            // previous-quarter summary procedure.
            string procName = "Insert_PreQuarterSummary";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 修改附件路径
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editAttachmentPath(object[] _value)
        {
            string procName = "Update_QuarterSummaryAttachmentPathById";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 修改本季小结附件路径
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editPreAttachmentPath(object[] _value)
        {
            // Differs from editAttachmentPath only in the procedure, which targets the
            // current-quarter attachment path.
            string procName = "Update_QuarterSummaryPreAttachmentPathById";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 重新设置季度小结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editQuarterSummary(object[] _value)
        {
            string procName = "Update_QuarterSummaryById";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        /// <summary>
        /// 获取小结详情
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable GetSummaryById(object[] _value)
        {
            string procName = "Select_QuarterSummaryById";
            return this.dllDataStructure.getDataTable(procName, _value);
        }
    }
}
