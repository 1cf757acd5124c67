/*
 * Reads, adds and deletes holiday records through stored procedures run by a DataStructure
 * instance. get and del add a By suffix when the field string matches, and add uses one fixed
 * insert procedure.
 */
using System.Data;
using System.Data.SqlClient;
using DAL;
using  IFactory;
namespace BLL
{
    public class  HolidayMgr
    {
        private DataStructure dllDataStructure = new DataStructure();
        public enum field { HolidayId, HolidayYear, HolidayName, HolidayStartDay, HolidayEndDay, IsDelete }

        /// <summary>
        ///  摘要：查询数据
        /// </summary>
        /// <param name="_field">视图查询条件</param>
        /// <param name="_value">视图查询对应参数数组</param>
        /// <returns>对应视图数据表</returns>
        public DataTable get(string _field, object[] _value)
        {
            string sSql = "Select_Holiday";
            // "HolidayYear" and "HolidayStartDay" are mutually exclusive, so at most one suffix is
            // added; a null field throws at ToString.
            if (_field.ToString() == "HolidayYear")
            {
                sSql += "ByHolidayYear";
            }
            if (_field.ToString() == "HolidayStartDay")
            {
                sSql += "ByHolidayStartDay";
            }
          return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="_value">编号唯一对应数组</param>
        /// <returns>1 删除成功， -1 删除失败，  -1 出错</returns>
        public int del(string _field, object[] _value)
        {
            string sSql = "Del_Holiday";
            // With any name other than HolidayId, plain Del_Holiday runs with the same array.
            if (_field.ToString() == "HolidayId")
            {
                sSql += "ByHolidayId";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：增加节假日
        /// </summary>
        /// <param name="_value">对应参数数组</param>
        /// <returns>1 完成增加，-1 未增加</returns>
        public int add(object[] _value)
        {
            string sSql = "Insert_Holiday";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);//返回增加成功条数
            return resultValue;
        }
    }
}
