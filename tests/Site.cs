/*
 * Gives code under test the environment a page would have. Open builds an HttpContext from a
 * SimpleWorkerRequest that writes into Output, attaches an in-process session and makes it
 * HttpContext.Current, so each test calls Open before using business classes. Request runs page
 * code and absorbs the thread abort that ending the response raises. Unique, Column and Log help
 * tests make separate data and read results and SystemLog.txt. Parallel runs are off for the
 * assembly because Output and the log file are shared static state.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// 给被测代码一个页面所给的环境：HttpContext.Current，带请求与会话；站点根目录为测试输出目录
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// Root always ends in a slash, so file names are appended directly, as Log and the
        /// download test do.
        /// </summary>
        public static readonly string Root = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";

        /// <summary>
        /// 连接字符串在设置 HttpContext.Current 之前读取：测试宿主之外 Mono 不读站点的 Web.config，读的是 Tests.dll.config
        /// </summary>
        static Site()
        {
            Assert.NotNull(DAL.SqlHelper.connStr);
        }

        /// <summary>
        /// 以 query 为地址参数请求 page，userName 不为空时会话中已登录该用户
        /// </summary>
        public static HttpContext Open(string query = "", string userName = null, string page = "Default.aspx")
        {
            // These AppDomain values make "/" the site's virtual root and map it to Root, the test
            // output directory.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", Root);
            Output = new StringWriter();
            HttpContext context = new HttpContext(new SimpleWorkerRequest(page, query, Output));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            if (userName != null)
            {
                context.Session["UserName"] = userName;
            }
            HttpContext.Current = context;
            return context;
        }

        /// <summary>
        /// 当前请求写给浏览器的内容
        /// </summary>
        public static StringWriter Output;

        /// <summary>
        /// 像站点处理请求那样运行页面代码：Response.End（Redirect 之后）结束请求，其后的代码不再执行
        /// </summary>
        public static void Request(Action page)
        {
            // Calls the non-public BeginTimeoutPossible by reflection on the current context, so
            // Open must have run first: with no current context Invoke has no instance to call.
            typeof(HttpContext).GetMethod("BeginTimeoutPossible", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(HttpContext.Current, null);
            try
            {
                page();
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the abort, so the test goes on after the page code stops at
                // Response.End.
                Thread.ResetAbort();
            }
            finally
            {
                // 页面的 catch 接住了结束请求的中止时，中止仍挂在线程上：与站点一样，到请求结束为止
                if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
                {
                    Thread.ResetAbort();
                }
            }
        }

        /// <summary>
        /// 本次运行中独一无二的名称，测试各自造的数据互不相扰
        /// </summary>
        public static string Unique(string prefix)
        {
            // Eight hex characters of a new GUID follow the prefix, so Unique("eva") gives "eva"
            // plus eight characters.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// 表中某列的全部值
        /// </summary>
        public static string[] Column(System.Data.DataTable table, string column)
        {
            string[] values = new string[table.Rows.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = table.Rows[i][column].ToString();
            }
            return values;
        }

        /// <summary>
        /// 错误日志 SystemLog.txt 的内容
        /// </summary>
        public static string Log()
        {
            string file = Root + "SystemLog.txt";
            return File.Exists(file) ? File.ReadAllText(file, System.Text.Encoding.GetEncoding("GB2312")) : "";
        }
    }
}
