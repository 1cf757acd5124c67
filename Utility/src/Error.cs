/*
 * Appends timestamped entries to SystemLog.txt in the site root and sends the browser to
 * ErrorPage.aspx with a message. The log path is read from HttpContext.Current when the type
 * initializes, so first use must happen during a request; one lock keeps concurrent requests from
 * interleaving entries.
 */
using System;
using System.Text;
using System.IO;
using System.Web;

namespace Utility
{
    /// <summary>
    /// 错误日志处理
    /// </summary>
    public class Error
    {
        /// <summary>
        /// 变量 记录错误日志文件的名称
        /// </summary>
        public static string FILE_NAME = HttpContext.Current.Server.MapPath("~/") + "SystemLog.txt";

        /// <summary>
        /// 同时记录错误日志的请求依次写日志文件
        /// </summary>
        private static readonly object LOG_LOCK = new object();

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="message">错误日志</param>
        public static void Log(string message)
        {
            StreamWriter sw;

            // The lock is reentrant for the same thread, so the recursive Log call below does not
            // block itself.
            lock (LOG_LOCK)
            {
                if (File.Exists(FILE_NAME))
                {
                    sw = new StreamWriter(FILE_NAME, true, Encoding.GetEncoding("GB2312"));
                    // Each entry is a blank gap, a line of stars, then the local time directly
                    // followed by the message with no separator.
                    sw.WriteLine("\n");
                    sw.WriteLine("***************************************************************");
                    sw.WriteLine(DateTime.Now.ToString() + message);
                    sw.Close();
                }
                else
                {
                    sw = File.CreateText(FILE_NAME);
                    sw.Close();
                    Log(message);
                }
            }
        }
        /// <summary>
        /// 跳转错误页面
        /// </summary>
        /// <param name="_ErrorMessage">错误信息</param>
        public static void RedirectErrorPage(string _ErrorMessage)
        {
            // Response.Redirect ends the request by default, so code after this call doesn't run.
            HttpContext.Current.Response.Redirect("~/ErrorPage.aspx?ErrorMessage=" + HttpUtility.UrlEncode(_ErrorMessage));
        }

    }
}
