/*
 * Handles sign-in and access checks. UserLogin and editUserPassWord run named stored procedures
 * through a DataStructure instance. IsManager asks UserInfoManager, and the quarter overload of
 * IsExistSystemCycle asks QuarterDateManager. The page guards isLogin and isAdminLogin read the
 * "UserName" entry of the current request's session and redirect to a login page when it is
 * missing; the admin guard also requires it to equal "system". EncryptPassword is static and needs
 * no instance, while every other method uses the manager objects each Authentication creates for
 * itself.
 */
using System;
using System.Data;
using System.Web;
using DAL;
using Model;
using IFactory;
using System.Web.Security;
namespace BLL
{
    public class Authentication : IAuthentication
    {
        /// <summary>
        /// 加密客户提供密码 shadow
        /// </summary>
        /// <param name="_passwordString">需要加密的字符</param>
        /// <param name="et">枚举加密类别</param>
        /// <returns>返回加密码后字符</returns>
        public static string EncryptPassword(string _passwordString, EncryptType et)
        {
            // The enum member's name is used as the algorithm name.
            // HashPasswordForStoringInConfigFile returns the digest as a hexadecimal string, 40
            // characters for SHA1 and 32 for MD5.
            switch (et.ToString())
            {
                case "SHA1":
                    _passwordString = FormsAuthentication.HashPasswordForStoringInConfigFile(_passwordString, "SHA1");
                    break;
                case "MD5":
                    _passwordString = FormsAuthentication.HashPasswordForStoringInConfigFile(_passwordString, "MD5");
                    break;
                // Only an EncryptType made by casting an integer outside the two defined members
                // reaches this branch, and it yields an empty string rather than a hash.
                default: _passwordString = string.Empty; break;
            }
            return _passwordString;
        }

        /// <summary>
        /// Runs stored procedures by name with object-array parameters; UserLogin, editUserPassWord
        /// and getPower all go through this one instance.
        /// </summary>
        private DataStructure dllDataStructure = new DataStructure();//dll - 工厂  
       
        /// <summary>
        /// Used by the quarter overload of IsExistSystemCycle to look up whether a date range
        /// matches a quarter.
        /// </summary>
        private QuarterDateManager dllQuarterDate = new QuarterDateManager();//管理季度日期
        private MonthDateManager dllMonthDate = new MonthDateManager();//管理月日期
        private WeekDateManager dllWeekDate = new WeekDateManager();//管理周日期

        /// <summary>
        /// Used only by IsManager.
        /// </summary>
        private UserInfoManager dllUserInfo = new UserInfoManager();//管理用户信息 

        /// <summary>
        /// 枚举加密类别
        /// </summary>
        public enum EncryptType { SHA1, MD5};

        /// <summary>
        /// 用户登录验证
        /// </summary>
        /// <param name="_userName">用户姓名</param>
        /// <param name="_passWord">用户密码</param>
        /// <returns>1登陆成功/0登陆失败...</returns>
        public int UserLogin(string _userName, string _passWord)
        {
            // No hashing happens here: the password is sent to the procedure exactly as given, and
            // any row it returns counts as a successful login.
            string ssql = "Exist_UserInfo";
            object[] obj = new object[] { _userName, _passWord };
            DataTable dt = dllDataStructure.getDataTable(ssql, obj);
            if (dt.Rows.Count > 0)
            {
                UserInfo userInfo = new UserInfo();
                userInfo.UserName = _userName;
                // When the procedure returns several rows, only the first row's ItCode is read.
                userInfo.ItCode = dt.Rows[0]["ItCode"].ToString();
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>  
        /// 退出登录
        /// </summary>  
        public void UserLogOut()
        {   
            UserInfo userInfo = new UserInfo();
            userInfo.UserName = null;
        } 

        /// <summary>
        /// 编辑用户密码
        /// </summary>
        /// <param name="_value">编辑用户的数组</param>
        /// <returns>成功返回1 失败返回0</returns>
        public int editUserPassWord(object[] _value)
        {
            // The array is passed through unchanged, so its element order must be the order the
            // procedure takes; the return value is whatever getAffectRows reports.
            string ssql = "Update_UserInfoByUserPassWord";
            return dllDataStructure.getAffectRows(ssql, _value);
        }

        /// <summary>
        /// 用户登陆，验证
        /// </summary>
        public void isLogin()
        {
            // HttpContext.Current is null outside a request, so calling this guard there throws
            // NullReferenceException instead of redirecting.
            if (HttpContext.Current.Session["UserName"] == null)
            {
                Utility.HttpHelp.redirectPage("~/RedirectLogin.htm");
            }
        }

        /// <summary>
        /// 管理员登陆，验证
        /// </summary>
        public void isAdminLogin()
        {
            if (HttpContext.Current.Session["UserName"] == null)
            {
                Utility.HttpHelp.redirectPage("~/Admin/RedirectLogin.htm");
            }
            // Only the account named exactly "system" passes, compared case-sensitively; any other
            // signed-in user is sent to the admin login page as well.
            if (HttpContext.Current.Session["UserName"].ToString() != "system")
            {
                Utility.HttpHelp.redirectPage("~/Admin/RedirectLogin.htm");
            }
        }

        /// <summary>
        /// 是否为考核人
        /// </summary>
        /// <param name="_userName">用户名</param>
        /// <returns>是，返回1，否，返回0</returns>
        public int IsManager(string _userName)
        {
            object[] obj = new object[] { _userName };
            DataTable dt = dllUserInfo.isManager(obj);
            // Any row returned by isManager makes the result 1; an empty table gives 0.
            if (dt.Rows.Count > 0)
            {
                return 1;
            }
            else
                return 0;
        }

        /// <summary>
        /// 获取用户的权限信息  
        /// </summary>
        /// <param name="_userName">用户名</param>
        /// <param name="_moduleName">被访问模块的名称</param>
        /// <returns>权限数据表</returns>
        public DataTable getPower(string _userName, string _moduleName)
        {
            string sName = "Select_PowerByUserNameAndModuleName";
            object[] obj = { _userName, _moduleName };
            return dllDataStructure.getDataTable(sName, obj);
        }

        /// <summary>
        /// 判断结束时间是否不早于开始时间
        /// </summary>
        /// <param name="_startTime">开始时间</param>
        /// <param name="_endTime">结束时间</param>
        /// <returns>_startTime &lt;= _endTime 返回true，否则返回false</returns>
        public bool IsEndTimeGreaterThanStartTime(DateTime _startTime,DateTime _endTime)
        {
            // DateTime.Compare is positive only when the start is later, so equal times are
            // accepted. Start 09:00 and end 09:00 give 0, so the result is true; start 10:00 and
            // end 09:00 give a positive value, so the result is false.
            if (!(DateTime.Compare(_startTime,_endTime)>0))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 判断当前时间是否在数据周期中
        /// </summary>
        /// <param name="_startTime">开始时间</param>
        /// <param name="_endTime">结束时间</param>
        /// <param name="_year">年份</param>
        /// <param name="_quarterName">季度</param>
        /// <returns>在周期中返回true，否则返回false</returns>
        public bool IsExistSystemCycle(DateTime _startTime, DateTime _endTime ,string _year,string _quarterName)
        {
            // The array order is year, quarter name, start, end, which differs from this method's
            // parameter order; any returned row makes the result true.
            object[] obj = new object[] { _year,_quarterName,_startTime,_endTime };
            DataTable dt = dllQuarterDate.IsInTheQuarterDate(obj);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 判断当前时间是否在数据周期中
        /// </summary>
        /// <param name="_startTime">开始时间</param>
        /// <param name="_endTime">结束时间</param>
        /// <param name="_Year">年份</param>
        /// <param name="_quarterName">季度</param>
        /// <param name="_monthName">月份</param>
        /// <returns>始终返回false</returns>
        public bool IsExistSystemCycle(DateTime _startTime, DateTime _endTime, string _Year, string _quarterName, string _monthName)
        {
            return false;
        }

        /// <summary>
        /// 判断当前时间是否在数据周期中
        /// </summary>
        /// <param name="_startTime">开始时间</param>
        /// <param name="_endTime">结束时间</param>
        /// <param name="_Year">年份</param>
        /// <param name="_quarterName">季度</param>
        /// <param name="_monthName">月份</param>
        /// <param name="_weekName">周</param>
        /// <returns>始终返回false</returns>
        public bool IsExistSystemCycle(DateTime _startTime, DateTime _endTime, string _Year, string _quarterName,string _monthName,string _weekName)
        {
            return false;
        }
    }
}
