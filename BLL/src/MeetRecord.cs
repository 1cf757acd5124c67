/*
 * Manages meeting records through stored procedures whose names all contain QuarterMeetRecord, run
 * by a DataStructure instance. add and getByID use fixed procedure names. del, edit and the
 * one-field get append a By suffix when the field string matches and otherwise run the base
 * procedure with the same array. The field enum lists the names those comparisons accept.
 */
using System.Data;
using System.Data.SqlClient;
using DAL;
using  IFactory;
namespace BLL
{
    public class MeetRecord : IBussinessLogic
    {
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// Only MeetId, MeetTime and QuarterDate are compared anywhere in this class; the other
        /// members are not matched by any method here.
        /// </summary>
        public enum field { MeetId, MeetTime, MeetContent, MeetPath, QuarterDate }


        /// <summary>
        /// 摘要：增加内容
        /// </summary>
        /// <param name="_value">对应参数数组</param>
        /// <returns>1 完成增加，-1 未增加</returns>
        public int add(object[] _value)
        {
            string sSql = "Insert_QuarterMeetRecord";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);//返回增加成功条数  
            return resultValue;
        }
        /// <summary>
        /// 摘要：根据编号删除当前数据
        /// </summary>
        /// <param name="_value">对应‘编号’的参数数组</param>
        /// <returns>1 删除成功， -1 删除失败，  -1 出错</returns>
        public int del(string _field, object[] _value)
        {
            string sSql = "Del_QuarterMeetRecord";
            // Any other field name runs plain Del_QuarterMeetRecord, so the array must fit
            // whichever procedure results.
            if (_field == "MeetId")
            {
                sSql += "ByMeetId";
            }
            return dllDataStructure.getAffectRows(sSql, _value);
        }
        /// <summary>
        /// 摘要：编辑当前数据
        /// </summary>
        /// <param name="_value">对应参数的数组</param>
        /// <returns>1更新成功， -1 更新失败</returns>
        public int edit(string _field, object[] _value)
        {
            string sSql = "Update_QuarterMeetRecord";
            // "MeetTime" selects Update_QuarterMeetRecordByMeetTime; every other field, including
            // "MeetId", runs the base update procedure.
            if (_field == "MeetTime")
            { sSql += "ByMeetTime"; }
            return dllDataStructure.getAffectRows(sSql, _value);
        }

        /// <summary>
        /// 摘要：按会议编号查询会议纪要情况
        /// </summary>
        /// <returns>任务数据表</returns>
        public DataTable getByID(object[] _value)
        {
            // Always queries by meeting Id, whatever the array holds.
            string sSql = "Select_QuarterMeetRecordByMeetId";
            return dllDataStructure.getDataTable(sSql, _value);
        }
        /// <summary>
        /// 摘要：查询信息，建议直接用视图名称加by查询条件的数据库视图名称
        /// </summary>
        /// <param name="_Field">查询条件</param>
        /// <returns>参数数据表</returns>
        public DataTable get()
        {
            string sSql = "Select_QuarterMeetRecord";
            return dllDataStructure.getDataTable(sSql);
        }

        /// <summary>
        /// 摘要：根据条件选择查询视图
        /// </summary>
        /// <param name="_field">对应视图查询条件</param>
        /// <param name="_value">对应视图查询转入参数数组</param>
        /// <returns>根据条件查询视图视图</returns>
        public DataTable get(string _field,object[] _value)
        {
            string sSql = "Select_QuarterMeetRecord";
            // The two tests check different strings, so at most one suffix is added. "QuarterDate"
            // gives Select_QuarterMeetRecordByQuarterDate; null or unknown names use the base
            // procedure with the given parameters.
            if (_field == "MeetTime")
            {
                sSql += "ByMeetTime";
            }
            if (_field == "QuarterDate")
            {
                sSql += "ByQuarterDate";
            }
            return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary>
        /// 摘要：根据视图名_field查询视图信息（合成）
        /// </summary>
        /// <param name="_Field">查询条件</param>
        /// <returns>视图信息</returns>
        /// <param name="_field1">对应视图查询条件</param>
        /// <param name="_field2">对应视图查询对象</param>
        /// <param name="_value">对应视图查询转入参数数组</param>
        /// <returns>视图数据表</returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            return new DataTable();
        }
          
        /// <summary>
        /// 摘要：判断数据存在
        /// </summary>
        /// <param name="_id">判断数据存在的参数</param>
        /// <returns>1 证明存在,  -1 证明不存在, 2 证明执行存储过程时报错</returns>
        public int isExist(int _id)
        {
            return -1;
        }
    }
}
