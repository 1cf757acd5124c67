/*
 * Manages monthly handshake records through stored procedures run by a DataStructure instance.
 * Single-record methods pass one object array. delWithTransaction hands a list of arrays to the
 * transactional call under one procedure name. edit and the one-field get pick a procedure by
 * appending a suffix for a matching field string, and the remaining methods use fixed names.
 * Unmatched field names fall back to the base procedure with the same array.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
namespace BLL
{
    public class MonthHandShakeManager
    {
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// Only HandShakeId, MeetingContent and MonthDate are compared by the methods here.
        /// </summary>
        public enum field { HandShakeId, Sponsor, Participant, HandShakeContents, IsConsensus, MonthDate, MeetingContent }

        /// <summary>
        /// 摘要：增加内容
        /// </summary>
        /// <param name="_value">对应参数数组</param>
        /// <returns>1 完成增加，-1 未增加</returns>
        public int add(object[] _value)
        {
            string sSql = "Insert_MonthHandShake";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);//返回增加成功条数  
            return resultValue;
        }

        /// <summary>
        /// 摘要：根据编号删除当前数据
        /// </summary>
        /// <param name="_valueList">对应‘编号’的参数数组列表</param>
        /// <returns>1 删除成功， -1 删除失败，  -1 出错</returns>
        public int delWithTransaction(List<object[]> _valueList)
        {
            // Every array in the list goes with the same procedure name, so each must fit the
            // by-Id delete's parameters.
            string sSql = "Del_MonthHandShakeByHandShakeId";
            return dllDataStructure.getAffectRowsWithTransaction(sSql, _valueList);
        }

        /// <summary>
        /// 摘要：根据编号删除当前数据
        /// </summary>
        /// <param name="_field">月度定性指标编号</param>
        /// <param name="_value">对应‘编号’的参数数组</param>
        /// <returns>1 删除成功， -1 删除失败，  -1 出错</returns>
        public int del(string _field, object[] _value)
        {
            string sSql = "Del_MonthHandShake";
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：编辑当前数据
        /// </summary>
        /// <param name="_value">对应参数的数组</param>
        /// <returns>1更新成功， -1 更新失败</returns>
        public int edit(string _field, object[] _value)
        {
            string sSql = "Update_MonthHandShake";
            // The two tests check different strings, so at most one suffix is added.
            // "MeetingContent" gives Update_MonthHandShakeMeetingContentByHandShakeId, and
            // "HandShakeId" gives Update_MonthHandShakeByHandShakeId.
            if (_field == "HandShakeId")
            {
                sSql += "ByHandShakeId";
            }
            if (_field == "MeetingContent")
            {
                sSql += "MeetingContentByHandShakeId";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：月度定性指标内容编辑
        /// </summary>
        /// <param name="_value">月度定性指标编号，月度定性指标关键内容</param>
        /// <returns>1更新成功， -1 更新失败</returns>
        public int editMonthHandShakeContent(object[] _value)
        {
            // A separate fixed procedure for the contents field; the array holds the id and the
            // contents, as documented above.
            string sSql = "Update_MonthHandShakeContents";
            return dllDataStructure.getAffectRows(sSql, _value);
        }
        /// <summary>
        /// 摘要：查询月度定性指标信息
        /// </summary>
        /// <returns>全部月度定性指标数据</returns>
        public DataTable get()
        {
            string sSql = "Select_MonthHandShake";
            return dllDataStructure.getDataTable(sSql);
        }

        /// <summary>
        /// 摘要：根据条件选择查询视图
        /// </summary>
        /// <param name="_field">对应视图查询条件</param>
        /// <param name="_value">对应视图查询转入参数数组</param>
        /// <returns>根据条件查询视图视图</returns>
        public DataTable get(string _field, object[] _value)
        {
            string sSql = "Select_MonthHandShake";
            // "MonthDate" and "HandShakeId" are exclusive, giving Select_MonthHandShakeByMonthDate
            // or Select_MonthHandShakeByHandShakeId; anything else runs Select_MonthHandShake with
            // the parameters.
            if (_field == "MonthDate")
            {
                sSql += "ByMonthDate";
            }
            if (_field == "HandShakeId")
            {
                sSql += "ByHandShakeId";
            }
           
            return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary>
        /// 摘要：根据月份和是否达成一致查月度定性指标
        /// </summary>
        /// <param name="_value">转入参数数组</param>
        /// <returns>月度定性指标数据</returns>
        public DataTable getMonthHandkShakeByMonthDateAndIsConsensus(object[] _value)
        {
            // The array must hold the month and the consensus flag in the order the procedure
            // takes them.
            string sSql = "Select_MonthHandShakeByMonthDateAndIsConsensus";
            return dllDataStructure.getDataTable(sSql, _value);
        }
    }
}
