/*
 * Runs page-level helpers through Site.Request and checks where the response is sent: the sign-in
 * checks for no user, an ordinary user and "system"; the error page receiving its message through
 * the query string; and a download that writes an existing file or redirects for a missing one.
 */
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
            // A signed-in user other than "system" is still sent to the admin sign-in page; only
            // "system" is let through below.
            Assert.Equal("/Admin/RedirectLogin.htm", context.Response.RedirectLocation);

            context = Site.Open(userName: "system");
            Site.Request(auth.isAdminLogin);
            Assert.Null(context.Response.RedirectLocation);
        }

        [Fact]
        public void TheErrorPageGetsItsMessage()
        {
            HttpContext context = Site.Open();
            Site.Request(() => Error.RedirectErrorPage("计划&总结不存在"));
            string location = context.Response.RedirectLocation;
            Assert.StartsWith("/ErrorPage.aspx?ErrorMessage=", location);
            // The message contains '&', so reading it back with ParseQueryString shows it was
            // encoded as one parameter instead of being split.
            Assert.Equal("计划&总结不存在", HttpUtility.ParseQueryString(location.Substring(location.IndexOf('?') + 1))["ErrorMessage"]);
        }

        [Fact]
        public void DownloadFileWritesAnExistingFileAndSendsAMissingOneToTheErrorPage()
        {
            string file = Site.Root + "plan.txt";
            File.WriteAllText(file, "plan of the week");
            HttpContext context = Site.Open();
            // The log is deleted first, so the empty-log assertion shows the successful download
            // logged nothing.
            File.Delete(Site.Root + "SystemLog.txt");
            Site.Request(() => HttpHelp.DownloadFile(file));
            Assert.Equal("", Site.Log());
            Assert.Equal("text/plain", context.Response.ContentType);
            Assert.Null(context.Response.RedirectLocation);
            Assert.Contains("plan of the week", Site.Output.ToString());

            context = Site.Open();
            Site.Request(() => HttpHelp.DownloadFile(Site.Root + "missing.doc"));
            Assert.StartsWith("/ErrorPage.aspx?ErrorMessage=", context.Response.RedirectLocation);
        }
    }
}
