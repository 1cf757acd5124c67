/*
 * Strategic category operations. Each method picks a name, optionally extended by a suffix chosen
 * by the field string, and passes it with the caller's values to DataStructure. Deletion is only
 * available as a batch, while add and edit take a single value array.
 */
using System.Collections.Generic;
using System.Data;
using DAL;
using IFactory;
using Utility;

namespace BLL
{
    /// <summary>
    /// 年度重点工作管理表
    /// </summary>
    public class StrategicCategoryMgr
    {
        private DAL.DataStructure dllDataStructure = new DAL.DataStructure();

        /// <summary>
        /// The member names are spelled the same as the field strings tested below, such as
        /// StrategicCategoryId.
        /// </summary>
        public enum field
        {
            StrategicCategoryId,
            StrategicCategoryName,
            IsDelete
        }

        #region 添加
        public int add(object[] _value)
        {
            string sql = "Insert_StrategicCategory";
            return dllDataStructure.getAffectRows(sql, _value);
        }
        #endregion

        #region 查询
        public DataTable get()
        {
            string sql = "Select_StrategicCategory";
            return dllDataStructure.getDataTable( sql);
        }
        public DataTable get(string _field, object[] _value)
        {
            string sql = "";
            return dllDataStructure.getDataTable(sql, _value);
        }
        #endregion

        #region 删除

        /// <summary>
        /// With "StrategicCategoryId" the name becomes Del_StrategicCategoryByStrategicCategoryId.
        /// Any other field leaves Del_StrategicCategory. Every array in _valueList goes to the data
        /// layer in one call.
        /// </summary>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            string sql = "Del_StrategicCategory";
            if (_field == "StrategicCategoryId")
            {
                sql += "ByStrategicCategoryId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(sql, _valueList);
        }
        #endregion

        #region 编辑
        /// <summary>
        /// It uses the same suffix rule as delWithTransaction, but for a single array:
        /// "StrategicCategoryId" gives Update_StrategicCategoryByStrategicCategoryId.
        /// </summary>
        public int edit(string _field, object[] _value)
        {
            string sql = "Update_StrategicCategory";
            if (_field == "StrategicCategoryId")
            {
                sql += "ByStrategicCategoryId";
            }
            return dllDataStructure.getAffectRows(sql, _value);
        }
        #endregion

    }
}
