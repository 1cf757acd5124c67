/*
 * Exercises sign-in, password change and the logging of failed data calls against the live
 * database, each inside a page-like context from Site.Open. UserLogin returns 1 and stores the
 * name under the session key "UserName" only for a matching password; a wrong one returns 0 and
 * leaves the session empty.
 */
using BLL;
using DAL;
using Xunit;

namespace Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignInChecksThePasswordAndKeepsTheUserInTheSession()
        {
            var context = Site.Open();
            Authentication auth = new Authentication();
            Assert.Equal(0, auth.UserLogin("system", "wrong"));
            Assert.Null(context.Session["UserName"]);
            Assert.Equal(1, auth.UserLogin("system", "system"));
            Assert.Equal("system", context.Session["UserName"]);
            auth.UserLogOut();
            Assert.Null(context.Session["UserName"]);
        }

        [Fact]
        public void TheChangedPasswordIsTheOneThatSignsIn()
        {
            Site.Open();
            Authentication auth = new Authentication();
            // The finally puts the "system" password back even when an assertion fails, because
            // other tests sign in with it.
            try
            {
                Assert.Equal(1, auth.editUserPassWord(new object[] { "system", "新密码" }));
                Assert.Equal(0, auth.UserLogin("system", "system"));
                Assert.Equal(1, auth.UserLogin("system", "新密码"));
            }
            finally
            {
                auth.editUserPassWord(new object[] { "system", "system" });
            }
        }

        [Fact]
        public void AnUnknownProcedureIsLoggedAndGivesNothing()
        {
            Site.Open();
            DataStructure data = new DataStructure();
            // Only log text appended after this length is checked, so older entries in
            // SystemLog.txt cannot satisfy the assertions.
            int logged = Site.Log().Length;
            Assert.Equal(0, data.getDataTable("Select_NoSuchThing", new object[] { 1 }).Rows.Count);
            Assert.Equal(0, data.getAffectRows("Update_NoSuchThing", new object[] { 1 }));
            string log = Site.Log().Substring(logged);
            Assert.Contains("Select_NoSuchThing", log);
            Assert.Contains("Update_NoSuchThing", log);
        }
    }
}
