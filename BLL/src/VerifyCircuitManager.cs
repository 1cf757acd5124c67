/*
 * Manages approval-circuit records by mapping add, delete, edit and lookup calls to named data
 * commands run through a private DataStructure. The command suffix is chosen by comparing the
 * field string with enum member names. It also reads the largest circuit number as a single value
 * and returns 0 for any non-positive result.
 */
using System.Data;
using IFactory;
using DAL;

namespace BLL
{
    /// <summary>
    /// 员工计划审批流管理类
    /// </summary>
    public class VerifyCircuitManager : IBussinessLogic
    {
        /// <summary>
        /// The only field, used by every method here that touches data.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 员工计划审批流字段
        /// </summary>
        public enum field
        {
            /// <summary>
            /// Id is tested only by edit, while VerifyCircuitId is tested by del, edit and get.
            /// </summary>
            Id,
            VerifyCircuitId,//审批流编号
            VerifyCircuitName,//审核流程名称
            VerifyPeople,//审批人
            JobName//审核人岗位
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public int add(object[] _value)
        {
            string _comName = "Insert_VerifyCircuit";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="_value">审核流程编号</param>
        /// <returns></returns>
        public int del(string _field, object[] _value)
        {
            string _comName = "Del_VerifyCircuit";
            // VerifyCircuitId gives Del_VerifyCircuitByVerifyCircuitId, and any other field keeps
            // Del_VerifyCircuit.
            if (_field==field.VerifyCircuitId.ToString ())
            {
                _comName += "ByVerifyCircuitId";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field,object[] _value)
        {
            string _comName = "Update_VerifyCircuit";
            // The checks are exclusive: VerifyCircuitId gives
            // Update_VerifyCircuitByVerifyCircuitId, Id gives Update_VerifyCircuitById, and
            // anything else keeps Update_VerifyCircuit.
            if (_field==field.VerifyCircuitId.ToString())
            {
                _comName += "ByVerifyCircuitId";
            }
            if (_field==field.Id.ToString ())
            {
                _comName += "ById";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            string _comName = "Select_VerifyCircuit";
            return dllDataStructure.getDataTable(_comName);
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_field">字段</param>
        /// <param name="_value">值</param>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string _comName = "Select_VerifyCircuit";
            // Each branch adds By plus the field name; for example, JobName gives
            // Select_VerifyCircuitByJobName. Id has no branch here and selects the bare
            // Select_VerifyCircuit.
            if (_field == field.VerifyCircuitId.ToString())
            {
                _comName += "ByVerifyCircuitId";
            }
            if (_field == field.VerifyCircuitName.ToString())
            {
                _comName += "ByVerifyCircuitName";
            }
            if (_field == field.VerifyPeople.ToString())
            {
                _comName += "ByVerifyPeople";
            }
            if (_field==field.JobName.ToString ())
            {
                _comName += "ByJobName";
            }
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            return new DataTable();
        }

        /// <summary>
        /// 返回最大审批流程编号
        /// </summary>
        /// <returns></returns>
        public int maxVerifyCircuitId()
        {
            string _comName = "Select_MaxVerifyCircuitId";
            // getValue is called with the command name only and no parameter values.
            int _result = dllDataStructure.getValue(_comName);
            // Any result of 0 or below is returned as 0, so -1 gives 0 and 12 gives 12. Callers
            // never see a negative number.
            if (_result > 0)
            {
                return _result;
            }
            else
                return 0;
        }

        /// <summary>
        /// 按部门经理查询相应的审批流
        /// </summary>
        /// <returns></returns>
        public DataTable getVerifyCircuitIdByDepartment(object[] _value)
        {
            // Uses a fixed command, and the department value comes from the caller's array.
            string _comName = "Select_VerifyCircuitByDepartmentName";
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 判断记录是否已经存在
        /// 返回1:已经存在
        /// 返回0:不存在
        /// 返回-1:方法不可用
        /// </summary>
        /// <param name="_id">关键字</param>
        /// <returns></returns>
        public int isExist(int _id)
        {
            return -1;
        }
    }
}
