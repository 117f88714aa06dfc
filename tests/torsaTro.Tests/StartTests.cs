/*
 * A fresh start with cleared preferences must show the login page.
 */
using Xunit;

namespace torsaTro.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_app_starts_at_the_login_page_because_the_trial_check_refuses()
        {
            var screen = PhoneSession.StartApp();
            Assert.Contains("== loginuser", screen);
        }
    }
}
