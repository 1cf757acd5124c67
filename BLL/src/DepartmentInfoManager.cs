/*
 * Reads and writes department records. Most methods build a stored procedure name, often by
 * appending a suffix chosen by a field-name string, and pass it with the caller's array to a
 * DataStructure instance. getAllCenter and getAllDepartment instead call SqlHelper directly with a
 * single output parameter and reshape its text into a list without quotes. The field enum's member
 * names are the strings these methods compare against, and a name that matches nothing leaves the
 * base procedure name unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
using Model;
using IFactory;
namespace BLL
{
    public class DepartmentInfoManager : IBussinessLogic
    { 
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// Member names are the exact, case-sensitive strings that del, edit and get(string,
        /// object[]) compare _field against.
        /// </summary>
        public enum field { DepartmentId, DepartmentName, DepartmentParentId }
        /// <summary>
        /// 摘要：增加内容
        /// </summary>
        /// <param name="_value">对应参数数组</param>
        /// <returns>1 完成增加，-1 未增加</returns>
        public int add(object[] _value)
        {
            string sSql = "Insert_Department";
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
            string sSql = "Del_Department";
            // Any other field name runs plain Del_Department with the same array.
            if (_field == "DepartmentId")
            {
                sSql += "ByDepartmentId";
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
             string sSql = "Update_Department";
             // The two tests check different strings, so at most one suffix is added.
             // "DepartmentId" gives Update_DepartmentByDepartmentId and "DepartmentParentId" gives
             // Update_DepartmentDepartmentParentIdByDepartmentId. A null _field throws
             // NullReferenceException at ToString.
             if (_field.ToString() == "DepartmentId")
             {
                 sSql += "ByDepartmentId";
             }
             if (_field.ToString() == "DepartmentParentId")
             {
                 sSql += "DepartmentParentIdByDepartmentId";
             }
            return dllDataStructure.getAffectRows(sSql, _value);
        }
        /// <summary>
        /// 摘要：查询部门信息
        /// </summary>
        /// <returns>全部部门数据</returns>
        public DataTable get()
        {
            string sSql = "Select_Department";
            return dllDataStructure.getDataTable(sSql);
        }

        /// <summary>
        /// 摘要：查询没有层级结构的部门信息
        /// </summary>
        /// <returns>全部部门数据</returns>
        public DataTable getNoTree()
        {
            string sSql = "Select_DepartmentNoTree";
            // When the data set holds tables, the last one is returned, so a procedure that emits
            // several result sets yields only its final table. When it holds none, an empty
            // DataTable is returned rather than null.
            if (dllDataStructure.getDataSet(sSql).Tables.Count > 0)
            {
                return dllDataStructure.getDataSet(sSql).Tables[dllDataStructure.getDataSet(sSql).Tables.Count - 1];
            }
            else
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// 摘要：根据条件选择查询视图
        /// </summary>
        /// <param name="_field">对应视图查询条件</param>
        /// <param name="_value">对应视图查询转入参数数组</param>
        /// <returns>根据条件查询视图视图</returns>
        public DataTable get(string _field, object[] _value)//按部门ID查询
        {
            string sSql = "Select_Department";
            // Each recognised name adds its own By suffix, for example "DepartmentName" gives
            // Select_DepartmentByDepartmentName. Null or unknown names query plain
            // Select_Department with the given parameters.
            if (_field == "DepartmentId")
            {
                sSql += "ByDepartmentId";
            }
            if (_field == "DepartmentName")
            {
                sSql += "ByDepartmentName";
            }
            if (_field == "DepartmentParentId")
            {
                sSql += "ByDepartmentParentId";
            }
            return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary> 
        /// 摘要：根据条件选择查询视图
        /// </summary>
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

        /// <summary>
        /// 摘要：判断数据存在
        /// </summary>
        /// <param name="_departmentName">判断数据存在的参数</param>
        /// <returns>-1 证明已存在,  1 证明不存在</returns>
        public int isExist(string _departmentName)
        {
            string sSql = "Exist_Department";
            object[] obj = new object[] { _departmentName };
            // The sense is inverted from the usual: -1 means a department with this name already
            // exists and 1 means none was found.
            if (dllDataStructure.getDataTable(sSql, obj).Rows.Count > 0)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 获取中心级以下的所有部门
        /// </summary>
        /// <returns>返回部门的字符串</returns>
        public string getAllCenter()
        {
            string sSql = "Select_DepartmentAllCenter";
            // The result comes back only through this output parameter, capped at 200 characters
            // by its declared size; the data set ExecuteDataset returns is not used.
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@DepartmentName",SqlDbType.VarChar,200),
            };
            parms[0].Direction = ParameterDirection.Output;
            SqlHelper.ExecuteDataset(SqlHelper.getConn(), CommandType.StoredProcedure, sSql, parms);
            // Drops the last two characters and then every single quote. For example, a value of
            // 'HR','IT', with a trailing comma and space becomes 'HR','IT' and then HR,IT. An
            // empty or DBNull value gives an empty string here, and Remove then throws
            // ArgumentOutOfRangeException.
            string str = parms[0].Value.ToString();
            str = str.Remove(str.Length - 2);
            str = str.Replace("'", "");
            return str;
        }

        public string getAllDepartment()
        {
            string sSql = "Select_DepartmentAll";
            // Same output-parameter pattern as getAllCenter, but with a 5000-character cap; the
            // same two-character trim and quote removal follow.
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@DepartmentName",SqlDbType.VarChar,5000),
            };
            parms[0].Direction = ParameterDirection.Output;
            SqlHelper.ExecuteDataset(SqlHelper.getConn(), CommandType.StoredProcedure, sSql, parms);
            string str = parms[0].Value.ToString();
            str = str.Remove(str.Length - 2);
            str = str.Replace("'", "");
            return str;
        }

        /// <summary>
        /// 摘要：根据中心查询中心下所有其他部门信息
        /// </summary>
        /// <returns>返回除中心外的所有部门名称</returns>
        public DataTable getDepartmentByCenter(object[] _value)
        {
            // The array goes to the procedure unchanged, so it must hold whatever that procedure
            // expects to identify the center.
            string sSql = "Select_DepartmentInfoByCenter";
            return dllDataStructure.getDataTable(sSql,_value);
        }
    }
}
