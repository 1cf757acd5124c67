/*
 * Reads and updates personal week summaries through fixed or suffix-built command names sent with
 * caller values to a private DataStructure. It mirrors the month-summary class, using week
 * commands in place of month ones, and only get chooses its name from field strings.
 */
using System.Data;
using DAL;

namespace BLL
{
    /// <summary>
    /// 个人周总结管理类
    /// </summary>
    public class UserWeekSummary
    {
        /// <summary>
        /// The only field, used by every method.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 周总结基本信息字段
        /// </summary>
        public enum field
        {
            WeekDate,//周总结日期
            PreWeekSummary,//上周总结
            WeekSummary,//本周总结
            Sponsor,//发起人
            SponsorId,//发起人编号
            AttachmentPath,//附件路径
            Department,//部门
        }

        /// <summary>
        /// 按部门及周日期查询
        /// </summary>
        /// <param name="_field1">字段1</param>
        /// <param name="_field2">字段2</param>
        /// <param name="_value">字段值</param>
        /// <returns></returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string _comName = "Select_UserWeekSummary";
            // Both strings must match, WeekDate first and Department second, to add
            // ByWeekDateAndDepartment; otherwise Select_UserWeekSummary is used. A null _field1
            // throws NullReferenceException from ToString(), and so does a null _field2 once
            // _field1 has matched.
            if (_field1.ToString()==field.WeekDate.ToString() && _field2.ToString() == field.Department.ToString())
            {
                _comName += "ByWeekDateAndDepartment";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 当周第一次登录且当周无总结的情况下，添加上周总结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int add(object[] _value)
        {
            // No check for an existing summary is made here before the insert command is sent.
            string _comName = "Insert_PreUserWeekSummary";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改周总结附件
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editAttachmentPath(object[] _value)
        {
            string _comName = "Update_UserWeekSummaryAttachmentPathById";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改上周总结附件
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editPreAttachmentPath(object[] _value)
        {
            // Uses a separate command from editAttachmentPath. Both forward the caller's array
            // unchanged.
            string _comName = "Update_UserWeekSummaryPreAttachmentPathById";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改周总结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editWeekSummary(object[] _value)
        {
            string _comName = "Update_UserWeekSummaryById";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 按所选的周获取个人的总结
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable GetSummaryById(object[] _value)
        {
            string _comName = "Select_UserWeekSummaryById";
            return dllDataStructure.getDataTable(_comName, _value);
        }
    }
}
