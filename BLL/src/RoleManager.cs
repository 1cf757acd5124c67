/*
 * Role operations for the IBussinessLogic contract. Each method maps to a name that the shared
 * DataStructure instance runs with the caller's value array. The name is a base, such as
 * Select_Role, plus an optional suffix chosen by the field string, so the array must fit the
 * parameter list of whichever name results.
 */
using System.Data;
using IFactory;
using DAL;
using Utility;

namespace BLL
{
    public class RoleManager : IBussinessLogic
    {
        private DAL.DataStructure dllDataStructure = new DataStructure();

        #region 枚举
        /// <summary>
        /// The member names are spelled the same as the field strings that del, edit and get
        /// compare against.
        /// </summary>
        public enum field
        {
            RoleId,
            RoleName
        }
        #endregion

        public int add(object[] _value)
        {
            string sql = "Insert_Role";

            return dllDataStructure.getAffectRows(sql, _value);
        }
        /// <summary>
        /// Only the exact, case-sensitive string "RoleId" adds the suffix. For example,
        /// del("RoleId", v) runs Del_RoleByRoleId, while any other field, or null, runs plain
        /// Del_Role with the same values.
        /// </summary>
        public int del(string _field, object[] _value)
        {
            string sql = "Del_Role";
            if (_field == "RoleId")
            {
                sql += "ByRoleId";
            }
            return dllDataStructure.getAffectRows(sql, _value);
        }
        /// <summary>
        /// It uses the same suffix rule as del: "RoleId" gives Update_RoleByRoleId, and anything
        /// else gives Update_Role.
        /// </summary>
        public int edit(string _field, object[] _value)
        {
            string sql = "Update_Role";
            if (_field == "RoleId")
            {
                sql += "ByRoleId";
            }
            return dllDataStructure.getAffectRows(sql, _value);
        }

        public DataTable get()
        {
            string sql = "Select_Role";

            return dllDataStructure.getDataTable(sql);
        }

        /// <summary>
        /// The two checks are independent, but a string can equal at most one of them, so at most
        /// one suffix is added. "RoleName" gives Select_RoleByRoleName.
        /// </summary>
        public DataTable get(string _field, object[] _value)
        {
            string sql = "Select_Role";
            if (_field == "RoleId")
            {
                sql += "ByRoleId";
            }
            if (_field == "RoleName")
            {
                sql += "ByRoleName";
            }
            return dllDataStructure.getDataTable(sql, _value);
        }

        public DataTable get(string _field1, string _field2, object[] _value)
        {
            return new DataTable();
        }

        public int isExist(int _id)
        {
            return -1;
        }
    }
}
