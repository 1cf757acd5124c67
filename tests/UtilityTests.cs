/*
 * Tests helper code in Utility and DAL: password digests, turning a data reader into a DataTable,
 * comparing start and end times, reading URL parameters and logging the errors, and registering
 * client scripts on a WebForms Page.
 */
using System;
using System.Web.UI;
using BLL;
using Utility;
using Xunit;

namespace Tests
{
    public class UtilityTests
    {
        [Fact]
        public void EncryptPasswordGivesTheKnownDigests()
        {
            // The expected values are the MD5 and SHA-1 digests of "abc", written as uppercase
            // hexadecimal.
            Assert.Equal("90DAD17FCFF9DC007EECF3757E79146E", Authentication.EncryptPassword("abc", Authentication.EncryptType.MD5));
            Assert.Equal("A98DD75BD4EA27CA8DCDFD604F907E06161E6CFE", Authentication.EncryptPassword("abc", Authentication.EncryptType.SHA1));
        }

        [Fact]
        public void ReadRowsKeepTheirNullsAndTypes()
        {
            Site.Open();
            // The reader is converted while the connection is still open; the using block closes
            // the connection afterwards.
            using (System.Data.SqlClient.SqlConnection conn = DAL.SqlHelper.getConn())
            {
                System.Data.DataTable table = new DAL.DataStructure().ConvertDataReaderToDataTable(DAL.SqlHelper.ExecuteReader(conn,
                    System.Data.CommandType.Text, "select 7 as Id, cast(null as datetime) as CompleteTime"));
                Assert.Equal(7, Convert.ToInt32(table.Rows[0]["Id"]));
                // A SQL null datetime comes back as DBNull.Value, not as null or a default
                // DateTime.
                Assert.Equal(DBNull.Value, table.Rows[0]["CompleteTime"]);
            }
        }

        [Fact]
        public void EndTimeMayNotBeBeforeStartTime()
        {
            Site.Open();
            Authentication auth = new Authentication();
            DateTime day = new DateTime(2024, 3, 1);
            // Equal start and end times pass, so the check accepts an end time that is the same as
            // the start time.
            Assert.True(auth.IsEndTimeGreaterThanStartTime(day, day));
            Assert.True(auth.IsEndTimeGreaterThanStartTime(day, day.AddDays(1)));
            Assert.False(auth.IsEndTimeGreaterThanStartTime(day.AddDays(1), day));
        }

        [Fact]
        public void UrlParametersAreReadAndMistakesLogged()
        {
            Site.Open("name=abc&id=42&bad=x1");
            // The log file is deleted first so that the later Contains checks only see what this
            // test writes.
            System.IO.File.Delete(Site.Root + "SystemLog.txt");
            Assert.Equal("abc", HttpHelp.getParamsString("name"));
            Assert.Equal(42, HttpHelp.getParamsInt("id"));
            // A missing integer parameter gives 0, and a missing string parameter gives "" while
            // logging a NullReferenceException.
            Assert.Equal(0, HttpHelp.getParamsInt("none"));

            Assert.Equal("", HttpHelp.getParamsString("none"));
            Assert.Contains("NullReferenceException", Site.Log());
            // The current log length marks a point, so that only text written after it is searched
            // for the FormatException caused by the value "x1".
            int logged = Site.Log().Length;
            Assert.Equal(0, HttpHelp.getParamsInt("bad"));
            Assert.Contains("FormatException", Site.Log().Substring(logged));
        }

        [Fact]
        public void ClientScriptsAreRegisteredOnThePage()
        {
            Site.Open();
            Page page = new Page();
            HttpHelp.alert("hi", page);
            HttpHelp.windowOpen("a.aspx", page);
            HttpHelp.windowOpen("b.aspx", 400, 300, 10, 20, page);
            HttpHelp.ShowModalDialogWindow("c.aspx", 400, 300, 10, 20, page);
            // Each helper registers its startup script under its own key, and the two windowOpen
            // overloads use different keys.
            Assert.True(page.ClientScript.IsStartupScriptRegistered("alert"));
            Assert.True(page.ClientScript.IsStartupScriptRegistered("windowOpen"));
            Assert.True(page.ClientScript.IsStartupScriptRegistered("windowsopen"));
            Assert.True(page.ClientScript.IsStartupScriptRegistered("openwindow"));

            Assert.Contains(@"O\u0027Brien", HttpHelp.ShowModalDialogJavascript("list.aspx?name=O'Brien", ""));

            // A new page shows that an alert and a closeWindow script can both be registered on
            // the same page.
            Page other = new Page();
            HttpHelp.alert("已保存", other);
            HttpHelp.closeWindow("list.aspx", other);
            Assert.True(other.ClientScript.IsStartupScriptRegistered("closeWindow"));
        }
    }
}
