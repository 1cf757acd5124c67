/*
 * Maps user-record operations onto named data commands. Each method picks a command name, often by
 * appending a suffix chosen from the field enum, and passes that name and the caller's value array
 * to its DataStructure instance. It then returns that call's row count or table as it is. The
 * field argument is compared with enum member names as exact strings, so a name with no branch
 * falls back to the bare base command. The class keeps no state besides the one DataStructure
 * created with the object, and no call order is required.
 */
using System.Data;
using System.Collections.Generic;
using IFactory;
using DAL;

namespace BLL
{
    /// <summary>
    /// 用户管理类
    /// </summary>
    public class UserInfoManager: IBussinessLogic
    {
        /// <summary>
        /// Created with each manager instance and used by every method here that touches data.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();
        /// <summary>
        /// 用户基本信息字段
        /// </summary>
        public enum field
        {
            /// <summary>
            /// Only the member names matter. Methods compare the caller's field string with
            /// ToString() of these members, for example "UserId", so the text must match exactly,
            /// including case.
            /// </summary>
            UserId,//用户ID
            UserName,//用户登录名
            UserPassWord,//登录密码
            DepartmentId,//所属部门
            PartTimeDepartmentId,//所属兼职部门
            MasterJob,//主要岗位
            SlaveJob,//非主要岗位
            PostLevel,//岗位登记
            IsDepartmentManager,//是否是兼职部门经理
            RealName,//真实姓名
            Age,//年龄
            Sex,//性别
            IsAuthorization,//是否授权
            AuthorizedPersonId,//授权人ID
            IsDimission,//是否离职
            /// <summary>
            /// ItCode has no branch in any method of this class, so passing "ItCode" to get selects
            /// the bare Select_UserInfo command.
            /// </summary>
            ItCode
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int add(object[] _value)
        {
            // Always uses the single insert command, and the value array is forwarded untouched.
            // This method adds no checks of its own.
            string _comName = "Insert_UserInfo";
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <param name="_value">字段</param>
        /// <returns>受影响行数</returns>
        public int del(string _field,object[] _value)
        {
            string _comName = "Del_UserName";
            // Only UserId changes the command, giving Del_UserNameByUserId. Any other field
            // string, including null, leaves Del_UserName, because == on a null string simply
            // returns false.
            if (_field == field.UserId.ToString())
            {
                _comName += "By" + field.UserId.ToString();
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 删除用户信息,采用批处理方式
        /// </summary>
        /// <param name="_valueList">要删除的用户信息</param>
        /// <returns></returns>
        public int delWithTransaction(string _field,List<object[]> _valueList)
        {
            string _comName = "Del_UserName";
            // Chooses the name the same way as del. The whole list of value arrays then goes to
            // the transactional call under that one command name, so every entry shares it.
            if (_field == field.UserId.ToString())
            {
                _comName += "By" + field.UserId.ToString();
            }            
            return dllDataStructure.getAffectRowsWithTransaction(_comName, _valueList);
        }

        /// <summary>
        /// 编辑用户信息
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int edit(string _field,object[] _value)
        {
            string _comName = "Update_UserInfo";
            // The two checks can't both hold, so at most one suffix is added. UserId gives
            // Update_UserInfoByUserId, UserPassWord gives
            // Update_UserInfoByUserIdWithOutUserPassWord, and anything else keeps Update_UserInfo.
            if (_field==field.UserId.ToString ())
            {
                _comName += "ByUserId";
            }
            if (_field==field.UserPassWord.ToString ())
            {
                _comName += "ByUserIdWithOutUserPassWord";
            }
            return dllDataStructure.getAffectRows(_comName, _value);
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns></returns>
        public DataTable get()
        {
            // Uses the parameterless getDataTable overload, so no filter values are sent.
            string _comName = "Select_UserInfo";
            return dllDataStructure.getDataTable(_comName);
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_field">查询字段</param>
        /// <param name="_value">字段值</param>
        /// <returns></returns>
        public DataTable get(string _field, object[] _value)
        {
            string _comName = "Select_UserInfo";
            // Each branch compares against a different member name, so one suffix or none is
            // appended. Most append By plus the field name; for example, "Age" gives
            // Select_UserInfoByAge.
            if (_field==field.UserId.ToString())
            {
                _comName += "By" + field.UserId.ToString();
            }
            if (_field==field.UserName.ToString())
            {
                _comName += "By" + field.UserName.ToString();
            }
            if (_field==field.UserPassWord.ToString())
            {
                _comName += "By" + field.UserPassWord.ToString();
            }
            if (_field==field.DepartmentId.ToString())
            {
                _comName += "By" + field.DepartmentId.ToString();
            }
            if (_field==field.PartTimeDepartmentId.ToString())
            {
                _comName += "By" + field.PartTimeDepartmentId.ToString();
            }
            if (_field==field.MasterJob.ToString())
            {
                _comName += "By" + field.MasterJob.ToString();
            }
            if (_field==field.SlaveJob.ToString())
            {
                _comName += "By" + field.SlaveJob.ToString();
            }
            if (_field==field.PostLevel.ToString())
            {
                _comName += "By" + field.PostLevel.ToString();
            }
            if (_field==field.IsDepartmentManager.ToString() )
            {
                // This branch differs from the others: it appends the field name first and then
                // ByUserName, giving Select_UserInfoIsDepartmentManagerByUserName rather than
                // Select_UserInfoByIsDepartmentManager.
                _comName += field.IsDepartmentManager.ToString()+"ByUserName";
            }
            if (_field==field.RealName.ToString())
            {
                _comName += "By" + field.RealName.ToString();
            }
            if (_field==field.Age.ToString())
            {
                _comName += "By" + field.Age.ToString();
            }
            if (_field==field.Sex.ToString())
            {
                _comName += "By" + field.Sex.ToString();
            }
            if (_field==field.IsAuthorization.ToString())
            {
                _comName += "By" + field.IsAuthorization.ToString();
            }
            if (_field==field.AuthorizedPersonId.ToString())
            {
                _comName += "By" + field.AuthorizedPersonId.ToString();
            }
            if (_field==field.IsDimission.ToString())
            {
                _comName += "By" + field.IsDimission.ToString();
            }
            // Fields with no branch, such as ItCode or any unknown string, arrive here with the
            // bare Select_UserInfo name but still pass _value along.
            return dllDataStructure.getDataTable(_comName, _value);
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="_field1">字段1</param>
        /// <param name="_field2">字段2</param>
        /// <param name="_value">字段值</param>
        /// <returns></returns>
        public DataTable get(string _field1,string _field2,object[] _value)
        {
            return new DataTable();
        }

        /// <summary>
        /// 按部门经理姓名查询符合要求的用户信息
        /// </summary>
        /// <param name="_value">部门经理姓名</param>
        /// <returns></returns>
        public DataTable getUserInfoByDepartmentName(object[] _value)
        {
            string _comName = "Select_UserInfoByDepartmentName";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 按部门经理姓名查询符合要求的用户信息
        /// </summary>
        /// <param name="_value">部门经理姓名</param>
        /// <returns></returns>
        public DataTable getUserInfoNoManagerByDepartmentName(object[] _value)
        {
            // Differs from getUserInfoByDepartmentName only in the command name sent. Both forward
            // the caller's array as given.
            string _comName = "Select_UserInfoNoManagerByDepartmentName";
            return dllDataStructure.getDataTable(_comName, _value);
        }
        /// <summary>
        /// 员工离职
        /// </summary>
        /// <param name="_userId"></param>
        /// <returns></returns>
        public int Dimission(int _userId)
        {
            string _comName = "Update_UserInfoDimissionByUserId";
            // The id is boxed into a one-element array because the data layer takes an object
            // array.
            object[] _value = { _userId };
            return dllDataStructure.getAffectRows(_comName, _value);
        }
        /// <summary>
        /// 员工取消离职
        /// </summary>
        /// <param name="_userId"></param>
        /// <returns></returns>
        public int UnDimission(int _userId)
        {
            string _comName = "Update_UserInfoUnDimissionByUserId";
            // Mirrors Dimission with its own update command and wraps the id the same way.
            object[] _value = { _userId };
            return dllDataStructure.getAffectRows(_comName, _value);
        }
        /// <summary>
        /// 判断是否是部门经理
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable isManager(object[] _value)
        {
            // Returns the raw table. Nothing is counted or turned into a flag here, so callers
            // decide from its rows.
            string _comName = "Select_UserInfoIsDepartmentManager";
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
        /// <summary>
        /// 判断密码是否正确
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int validatePassWord(object[] _value)
        {
            string _comName = "Select_UserInfoByPassWord";
            // Returns the row count of the lookup rather than a flag. 0 means the query matched no
            // row, and any positive count is passed on as it is.
            return dllDataStructure.getDataTable(_comName, _value).Rows.Count;
        }

        /// <summary>
        /// 判断用户是否存在
        /// </summary>
        /// <param name="_userName"></param>
        /// <returns></returns>
        public int isExist(string _userName)
        {
            string _comName = "Exist_UserInfoByUserName";
            // The user name is wrapped as the only parameter value.
            object[] _value = { _userName };
            DataTable _data = dllDataStructure.getDataTable(_comName, _value);
            // Collapses the row count to a flag: any number of matching rows gives 1 and none
            // gives 0, so duplicates are not reported separately.
            if (_data.Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 根据部门编号、未提交、未删除查询相应发起人
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public DataTable getSponsor( object[] _value)
        {
            // Uses a fixed command, and the filter values come only from the caller's array.
            string _comName = "Select_UserInfoBySponsorWithVerifyCircruitDisplay";
            return dllDataStructure.getDataTable(_comName, _value);
        }
    }
}
