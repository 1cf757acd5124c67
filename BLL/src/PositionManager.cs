/*
 * Maps add, delete, edit and read operations for positions onto stored procedures whose names are
 * a fixed prefix plus an optional By suffix chosen from a field name. Values are passed
 * positionally to one DataStructure instance. Writes return the affected-row count and reads
 * return a DataTable.
 */
using System.Collections.Generic;
using DAL;
using System.Data;
namespace BLL
{
    /// <summary>
    /// 岗位业务处理
    /// </summary>
    public class PositionManager
    {
        //实例化数据库操作类
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 字段名定义
        /// </summary>
        public enum field
        {
            /// <summary>
            /// These names match the _field strings tested in del, delWithTransaction, edit and
            /// get.
            /// </summary>
            PositionId,
            PositionName
        }
        /// <summary>
        /// 添加岗位
        /// </summary>
        /// <param name="_value">PositionName,</param>
        /// <returns>返回1则插入成功，否则返回-1</returns>
        public int add(object[] _value)
        {
            // _value holds just the position name; any Id is left to the procedure.
            string storedProceduresName = "Insert_Position";
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 根据岗位Id删除岗位信息
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">PositionId值</param>
        /// <returns>返回1则删除成功，否则返回-1</returns>
        public int del(string _field, object[] _value)
        {
            string storedProceduresName = "Del_Position";
            // Any field other than "PositionId" leaves the bare Del_Position.
            if (_field == "PositionId")
            {
                storedProceduresName += "ByPositionId";
            }
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 删除岗位信息（多条删除）
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_valueList">[0]PositionId值</param>
        /// <returns></returns>
        public int delWithTransaction(string _field, List<object[]> _valueList)
        {
            // The batch form uses the same name choice as del, with one procedure for every array
            // in the list.
            string storedProceduresName = "Del_Position";
            if (_field == "PositionId")
            {
                storedProceduresName += "ByPositionId";
            }
            return dllDataStructure.getAffectRowsWithTransaction(storedProceduresName, _valueList);
        }
        /// <summary>
        /// 根据岗位Id更新岗位
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">PositionName,PositionId</param>
        /// <returns>返回1则更新成功，否则返回-1</returns>
        public int edit(string _field, object[] _value)
        {
            string storedProceduresName = "Update_Position";
            // Values are PositionName then PositionId, as in the param doc. Any other field runs
            // the bare Update_Position.
            if (_field == "PositionId")
            {
                storedProceduresName += "ByPositionId";
            }
            return dllDataStructure.getAffectRows(storedProceduresName, _value);
        }
        /// <summary>
        /// 获取岗位表所有信息
        /// </summary>
        /// <returns>岗位表DataTable</returns>
        public DataTable get()
        {
            string storedProceduresName = "Select_Position";
            return dllDataStructure.getDataTable(storedProceduresName);
        }
        /// <summary>
        /// 根据指定的条件获取岗位数据
        /// </summary>
        /// <param name="_field">字段名</param>
        /// <param name="_value">字段值</param>
        /// <returns>岗位表DataTable</returns>
        public DataTable get(string _field, object[] _value)
        {
            string storedProceduresName = "Select_Position";
            // The checks test distinct literals, so at most one suffix applies. An unknown field
            // runs Select_Position with _value.
            if (_field == "PositionId")
            {
                storedProceduresName += "ByPositionId";
            }
            if (_field == "PositionName")
            {
                storedProceduresName += "ByPositionName";
            }
            return dllDataStructure.getDataTable(storedProceduresName, _value);
        }
    }
}
