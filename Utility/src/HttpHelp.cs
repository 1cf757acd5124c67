/*
 * Gives ASP.NET Web Forms pages static helpers that stream a disk file as a download, register
 * browser scripts, read query-string values and redirect. DownloadFile reads the file, picks a
 * content type from its extension and ends the response; on failure it logs through Error.Log and
 * redirects with Error.RedirectErrorPage. The script helpers take the calling page and register a
 * script block under a fixed key per helper, escaping caller strings with JavaScriptStringEncode.
 * The query readers log failures and fall back to "" or 0. Everything goes through
 * HttpContext.Current, so calls must happen inside a request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.IO;
using System.Text;

namespace Utility
{
    /// <summary>
    /// HttpHelp 封装常用的httphelper, window.Winopen,窗体参数处理，客户端脚本注册等
    /// 
    /// </summary>
    public class HttpHelp : Page
    {


        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="_filepath">文件路径</param>
        public static void DownloadFile(string _filepath)
        {
            try
            {
                // The download name is the text after the last backslash; with no backslash
                // LastIndexOf gives -1, so the whole string is used.
                string filename = _filepath.Substring(_filepath.LastIndexOf("\\") + 1);
                // The whole file is read into memory before anything is sent; a missing file
                // throws here and lands in the general catch.
                FileStream fs = new FileStream(_filepath, FileMode.Open);
                long filelength = fs.Length;
                byte[] filedata = new byte[filelength];
                fs.Read(filedata, 0, (Int32)filelength);
                fs.Close();
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + filename);
                HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                // The type comes from the last three characters, lowercased: "C:\docs\Report.XLS"
                // gives "xls" and application/vnd.ms-excel, while "photo.jpeg" gives "peg" and
                // keeps the text/HTML default. A name shorter than three characters makes
                // Substring throw.
                string extfilename = filename.Substring(filename.Length - 3).ToLower();
                HttpContext.Current.Response.ContentType = "text/HTML";
                if (extfilename == "doc")
                {
                    HttpContext.Current.Response.ContentType = "application/msword";
                }
                if (extfilename == "dot")
                {
                    HttpContext.Current.Response.ContentType = "application/msword";
                }
                if (extfilename == "xls")
                {
                    HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
                }
                if (extfilename == "pdf")
                {
                    HttpContext.Current.Response.ContentType = "application/pdf";
                }
                if (extfilename == "txt")
                {
                    HttpContext.Current.Response.ContentType = "text/plain";
                }
                if (extfilename == "ppt")
                {
                    HttpContext.Current.Response.ContentType = "application/vnd.ms-powerpoint";
                }
                if (extfilename == "exe")
                {
                    HttpContext.Current.Response.ContentType = "application/x-msdownload";
                }
                if (extfilename == "jpg")
                {
                    HttpContext.Current.Response.ContentType = "image/JPEG";
                }
                if (extfilename == "png")
                {
                    HttpContext.Current.Response.ContentType = "image/png";
                }
                if (extfilename == "gif")
                {
                    HttpContext.Current.Response.ContentType = "image/GIF";
                }
                if (extfilename == "htm")
                {
                    HttpContext.Current.Response.ContentType = "text/HTML";
                }
                if (extfilename == "css")
                {
                    HttpContext.Current.Response.ContentType = "text/css";
                }
                if (extfilename == "avi")
                {
                    HttpContext.Current.Response.ContentType = "video/avi";
                }
                if (extfilename == "mp3")
                {
                    HttpContext.Current.Response.ContentType = "audio/mpeg";
                }
                if (extfilename == "wmv")
                {
                    HttpContext.Current.Response.ContentType = "video/x-ms-wmv";
                }


                // Flush sends the bytes, then End stops the page by raising ThreadAbortException,
                // which the first catch lets through.
                HttpContext.Current.Response.BinaryWrite(filedata);
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.Close();
                HttpContext.Current.Response.End();

            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;//Response.End 结束请求时的中止，不是出错
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the user gets the same fixed notice
                // whatever the cause.
                Utility.Error.Log(ex.Message.ToString());
                Utility.Error.RedirectErrorPage("文件不存在！请联系管理员！");
            }
        }

        /// <summary>
        ///  window.open
        /// </summary>
        /// <param name="_url">url地址</param>
        /// <param name="pg"> this </param>
        public static void windowOpen(String _url, Page pg)
        {
            // The URL is escaped for a single-quoted JavaScript string. A second registration with
            // the same key in one request is ignored, so only the first call per request takes
            // effect.
            pg.RegisterStartupScript("windowOpen", "<script language=javascript>window.open('" + HttpUtility.JavaScriptStringEncode(_url) + "');</script>");
        }

        /// <summary>
        /// window.open
        /// </summary>
        /// <param name="_url">url地址</param>
        /// <param name="width">浏览器宽度</param>
        /// <param name="height">浏览器高度</param>
        /// <param name="top">浏览器从顶部起距离屏幕顶部的距离</param>
        /// <param name="left">浏览器从左起距离屏幕左边的距离</param>
        /// <param name="pg">this</param>

        public static void windowOpen(String _url, int width, int height, int top, int left, Page pg)
        {
            // Features are built only from integers and fixed text, so they are inserted
            // unescaped; width 400, height 300, top 10, left 20 gives
            // "height=300,width=400,top=10,left=20,toolbar=no,...".
            string features = "height=" + height + ",width=" + width + ",top=" + top + ",left=" + left +
            ",toolbar=no,menubar=no,scrollbars=no,resizable=no,location=no,status=no";

            // This key differs from the other overload's, so both overloads can register in the
            // same request.
            pg.RegisterStartupScript("windowsopen",
            "<script language=javascript>window.open('" + HttpUtility.JavaScriptStringEncode(_url) + "','newwindow','" + features + "');</script>");
        }

        /// <summary>
        /// window.showModelDialog
        /// </summary>
        /// <param name="webFormUrl">url地址</param>
        /// <param name="width">浏览器宽度</param>
        /// <param name="height">浏览器高度</param>
        /// <param name="top">浏览器从顶部起距离屏幕顶部的距离</param>
        /// <param name="left">浏览器从左起距离屏幕左边的距离</param>
        /// <param name="pg">this</param>
        public static void  ShowModalDialogWindow(String webFormUrl, int width, int height, int top, int left,Page  pg)
        {
            
            string features;
            // Builds a showModalDialog feature list in pixels; width 500, height 400, top 0, left
            // 0 gives
            // "dialogWidth:500px;dialogHeight:400px;dialogLeft:0px;dialogTop:0px;center:yes;...",
            // which ShowModalDialogJavascript then escapes.
            features = "dialogWidth:" + width.ToString() +
				  "px;dialogHeight:" + height.ToString() +
				  "px;dialogLeft:" + left.ToString() +
				  "px;dialogTop:" + top.ToString() +
				  "px;center:yes;help=no;resizable:no;status:no;scroll=yes;window.opener=null;self.close();";

            ShowModalDialogWindow(webFormUrl, features,  pg);
        }

        /// <summary>
        /// 显示一个模式窗口
        /// </summary>
        /// <param name="webFormUrl">url 地址</param>
        /// <param name="features">ShowModalDialog 可选参数features</param>
        /// <param name="pg">this</param>
        public static void ShowModalDialogWindow(String webFormUrl, string features,Page pg)
        {
           
            // The script text comes from ShowModalDialogJavascript, which callers can also use
            // directly to get the raw script; both overloads register under the same key, so they
            // share one slot per request.
            string javascript = ShowModalDialogJavascript(webFormUrl, features);
            pg.RegisterStartupScript("openwindow", javascript);
        }

       
        /// <summary>
        /// window.showdialog
        /// </summary>
        /// <param name="webFormUrl">url 地址</param>
        /// <param name="features">ShowModalDialog 可选参数features</param>
        /// <returns>返回window.showModalDialog脚本代码</returns>
        public static string ShowModalDialogJavascript(String webFormUrl, string features)
        {
            string javascript;
            // Both the URL and the feature string are escaped for single-quoted JavaScript; the
            // tabs and line break are only whitespace inside the script block.
            javascript = "<script language=javascript>\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\tshowModalDialog('" + HttpUtility.JavaScriptStringEncode(webFormUrl) + "','this','" + HttpUtility.JavaScriptStringEncode(features) + "');</script>";
            return javascript;
        }
        /// <summary>
        /// 客户端脚本代码--提示
        /// </summary>
        /// <param name="_message">提示信息</param>
        /// <param name="pg">this</param>
        public static void alert(String _message, Page pg)
        {
            // The message is escaped so that quotes or line breaks in it can't end the JavaScript
            // string.
            pg.RegisterStartupScript("alert", "<script language=javascript>alert('" + HttpUtility.JavaScriptStringEncode(_message) + "');</script>");
        }

        /// <summary>
        /// 获取URL的参数,返回字符串
        /// </summary>
        /// <param name="_params">参数名</param>
        /// <returns>参数值</returns>
        public static string getParamsString(string _params)
        {
            try
            {
                // A missing parameter yields null, so ToString throws and the catch logs it and
                // returns ""; a present but empty parameter returns "" without logging.
                return HttpContext.Current.Request.QueryString[_params].ToString();
            }
            catch (Exception ex)
            {
                Utility.Error.Log(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// 获取URL的参数,返回Int
        /// </summary>
        /// <param name="_params">参数名</param>
        /// <returns>参数值</returns>
        public static int getParamsInt(string _params)
        {
            try
            {
                // A missing parameter returns 0 without logging; a value Convert.ToInt32 can't
                // parse, such as "abc", "" or "99999999999", throws, and the catch logs it and
                // also returns 0, so callers can't tell a real 0 from a failure.
                if(HttpContext.Current.Request.QueryString[_params]!= null)
                {
                    return Convert.ToInt32(HttpContext.Current.Request.QueryString[_params].ToString());
                }
                else
                {
                    return 0;
                }
                
            }
            catch (Exception ex)
            {
                Utility.Error.Log(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        /// <param name="_refreshParentPage">刷新的URL页面</param>
        /// <param name="pg">this</param>
        public static void closeWindow( string _refreshParentPage, Page pg)
        {
            // Navigates the opener to the given URL before closing, so it needs a page that
            // another window opened, for example through window.open.
            pg.RegisterStartupScript("closeWindow", "<script language=javascript>window.opener.location='" + HttpUtility.JavaScriptStringEncode(_refreshParentPage) + "';window.close();</script>");
        }
        /// <summary>
        /// 关闭当前窗口并刷新父窗口
        /// </summary>
        /// <param name="pg">this</param>
        public static void closeWindowRefresh(Page pg)
        {
            // Assigning the opener's href to itself reloads the opener at its current URL.
            pg.RegisterStartupScript("closeWindowRefresh", "<script language=javascript>window.opener.location.href=window.opener.location.href;window.close();</script>");
        }

        /// <summary>
        /// 关闭当前窗口不刷新
        /// </summary>
        /// <param name="_refreshParentPage">未使用</param>
        /// <param name="pg">this</param>
        public static void closeWindowNoFresh( string _refreshParentPage, Page pg)
        {
            pg.RegisterStartupScript("closeWindowNoFresh", "<script language=javascript>window.close();</script>");
        }

        /// <summary>
        /// 重定向URL
        /// </summary>
        /// <param name="_url">URL 地址</param>

        public static void redirectPage(String _url)
        {
            // Response.Redirect ends the request by default, so statements after a call to this
            // method don't run.
            HttpContext.Current.Response.Redirect(_url);
        }


    }//end class
}
