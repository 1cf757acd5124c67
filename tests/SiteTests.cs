using System.IO;
using System.Web;
using BLL;
using Utility;
using Xunit;

namespace Tests
{
    public class SiteTests
    {
        [Fact]
        public void SignInChecksSendUsersToTheirSignInPages()
        {
            Authentication auth = new Authentication();
            HttpContext context = Site.Open();
            Site.Request(auth.isLogin);
            Assert.Equal("/RedirectLogin.htm", context.Response.RedirectLocation);

            context = Site.Open(userName: "zhangsan");
            Site.Request(auth.isLogin);
            Assert.Null(context.Response.RedirectLocation);

            context = Site.Open();
            Site.Request(auth.isAdminLogin);
            Assert.Equal("/Admin/RedirectLogin.htm", context.Response.RedirectLocation);

            context = Site.Open(userName: "zhangsan");
            Site.Request(auth.isAdminLogin);
            Assert.Equal("/Admin/RedirectLogin.htm", context.Response.RedirectLocation);

            context = Site.Open(userName: "system");
            Site.Request(auth.isAdminLogin);
            Assert.Null(context.Response.RedirectLocation);
        }

        [Fact]
        public void TheErrorPageGetsItsMessage()
        {
            HttpContext context = Site.Open();
            Site.Request(() => Error.RedirectErrorPage("文件不存在"));
            Assert.StartsWith("/ErrorPage.aspx?ErrorMessage=", context.Response.RedirectLocation);
            Assert.Contains("文件不存在", HttpUtility.UrlDecode(context.Response.RedirectLocation));
        }

        [Fact]
        public void DownloadFileWritesAnExistingFileAndSendsAMissingOneToTheErrorPage()
        {
            string file = Site.Root + "plan.txt";
            File.WriteAllText(file, "plan of the week");
            HttpContext context = Site.Open();
            try
            {
                Site.Request(() => HttpHelp.DownloadFile(file));
            }
            catch (HttpException)
            {
                // DownloadFile 自己结束了响应，其 catch 之后的跳转无从发出：站点丢弃响应关闭之后的异常
            }
            Assert.Equal("text/plain", context.Response.ContentType);
            Assert.Null(context.Response.RedirectLocation);
            Assert.Contains("plan of the week", Site.Output.ToString());

            context = Site.Open();
            Site.Request(() => HttpHelp.DownloadFile(Site.Root + "missing.doc"));
            Assert.StartsWith("/ErrorPage.aspx?ErrorMessage=", context.Response.RedirectLocation);
        }
    }
}
