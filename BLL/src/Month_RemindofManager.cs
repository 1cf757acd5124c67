/*
 * Wraps the month-plan reminder stored procedures. Each method builds a procedure name, sometimes
 * extended by a suffix picked from a field-name string, and passes it with the caller's positional
 * values to this class's own DataStructure instance. Writes return the affected-row count; reads
 * return a DataTable.
 */
using DAL;
using System.Data;
using Model;
using Utility;

namespace BLL
{
    /// <summary>
    /// The field names below are passed in as plain strings to del, edit and get, and each method
    /// matches them exactly.
    /// </summary>
    public class Month_RemindofManager : IFactory.IBussinessLogic
    {
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// none is not a column and matches no branch, so passing it runs the unsuffixed procedure
        /// name.
        /// </summary>
        public enum field
        {
            none,
            RemindId,
            PlanSponsor,
            DepartmentName,
            MonthDate,
            PrvMonthRemind,
            TheMonthRemind
        }
        /// <summary>
        /// 添加月计划提醒
        /// </summary>
        /// <param name="_value">RemindId,PlanSponsor,DepartmentName,MonthDate,PrvMonthRemind,TheMonthRemind</param>
        /// <returns>返回1则插入成功，否则返回-1</returns>
        public int add(object[] _value)
        {
            // Values go positionally in the order RemindId, PlanSponsor, DepartmentName,
            // MonthDate, PrvMonthRemind, TheMonthRemind, as listed in the param doc.
            string storedProceduresName = "Insert_MonthRemind";          
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据计划Id删除月计划提醒信息
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">RemindId</param>
        /// <returns>返回1则删除成功，否则返回-1</returns>
        public int del(string _field, object[] _value)
        {
            string storedProceduresName = "Del_MonthRemind";
            // Any field other than "RemindId" leaves Del_MonthRemind with no suffix.
            if (_field == "RemindId")
            {
                storedProceduresName += "ByRemindId";
            }
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据计划Id更新月计划提醒
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">PlanSponsor,DepartmentName,MonthDate,PrvMonthRemind,TheMonthRemind,RemindId</param>
        /// <returns>返回1则更新成功，否则返回-1</returns>
        public int edit(string _field, object[] _value)
        {
            string storedProceduresName = "Update_MonthRemind";
            // Only "RemindId" is recognised. With it, RemindId must come last in _value, after the
            // other columns in the documented order.
            if (_field == "RemindId")
            {
                storedProceduresName += "ByRemindId";
            }
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取月计划提醒表所有信息
        /// </summary>
        /// <returns>月计划提醒表DataTable</returns>
        public DataTable get()
        {
            string storedProceduresName = "Select_MonthRemind";
            return dllDataStructure.getDataTable(storedProceduresName);
        }
        /// <summary>
        /// 根据指定的条件获取月计划提醒数据
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">字段值</param>
        /// <returns>月计划提醒表DataTable</returns>
        public DataTable get(string _field, object[] _value)
        {
            string storedProceduresName = "Select_MonthRemind";
            // Only RemindId adds a "By" suffix; the other names are appended bare, e.g.
            // "PlanSponsor" gives Select_MonthRemindPlanSponsor. "CompleteTime" is matched
            // although it is not in field, while MonthDate is not matched and falls back to
            // Select_MonthRemind.
            if (_field == "RemindId")
            {
                storedProceduresName += "ByRemindId";
            }
            if (_field == "PlanSponsor")
            {
                storedProceduresName += "PlanSponsor";
            }
            if (_field == "DepartmentName")
            {
                storedProceduresName += "DepartmentName";
            }
            if (_field == "CompleteTime")
            {
                storedProceduresName += "CompleteTime";
            }
            if (_field == "PrvMonthRemind")
            {
                storedProceduresName += "PrvMonthRemind";
            }
            if (_field == "TheMonthRemind")
            {
                storedProceduresName += "TheMonthRemind";
            }
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据指定的条件获取月计划提醒数据
        /// </summary>
        /// <param name="_field1">字段名</param>
        /// <param name="_field2">字段名</param>
        /// <param name="_value">字段值</param>
        /// <returns>月计划提醒表DataTable</returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string StoreProceduresName = "Select_MonthRemind";
            // Only DepartmentName followed by MonthDate is recognised. Any other pair runs the
            // bare Select_MonthRemind with _value.
            if (_field1 == "DepartmentName" && _field2 == "MonthDate")
            {
                StoreProceduresName += "ByDepartmentNameAndMonthDate";
            }
            return dllDataStructure.getDataTable(StoreProceduresName, _value);
        }
        /// <summary>
        /// 获取上月计划提醒
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getPreMonthRemind(object[] _value)
        {
            // The caller passes the current month; the procedure, not this method, chooses the
            // previous month's reminders.
            string storedProceduresName = "Select_MonthRemindByPreMonthDate";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取当月计划提醒
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getTheMonthRemind(object[] _value)
        {
            string storedProceduresName = "Select_MonthRemindByMonthDate";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据用户Id获取月计划提醒
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getMonthRemindByUser(object[] _value)
        {
            // PopupManager.getMonthRemind calls this with a user name and counts the returned
            // rows.
            string storedProceduresName = "Select_MonthRemindByRemindPeople";
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
        /// <summary>
        /// 判断月计划提醒是否已经存在
        /// </summary>
        /// <param name="_id">月计划提醒Id</param>
        /// <returns>始终返回-1</returns> 
        public int isExist(int _id)
        {
            return -1;
        }
    }
}
