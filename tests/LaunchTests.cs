/*
 * Times a fresh launch, then checks that the splash has handed over to the login screen, left the
 * stack, and that every sign-in control is shown.
 */
using System.Diagnostics;
using WELTADOR.Valrovel.Apps.Droid.Activities;
using Xunit;

namespace Valrovel.Tests
{
    public class LaunchTests : AppTest
    {
        public LaunchTests(BackEndFixture server) : base(server)
        {
        }

        [Fact]
        public void SplashOpensTheLoginScreenAfterThreeSecondsAndLeavesTheStack()
        {
            var clock = Stopwatch.StartNew();
            Launch();

            // The timing spans all of Launch, so the splash delay must last at least three
            // seconds.
            Assert.True(clock.ElapsedMilliseconds >= 3000);
            Assert.IsType<LoginActivity>(Assert.Single(Phone.Stack));
            var screen = Phone.Screen();
            foreach (var view in new[] { "txtEmail", "txtPassword", "chkOnthoud: [ ]", "btnLogin", "btnFacebook", "btnGoogle", "btnLinkedIn", "btnWindowsLive" })
            {
                Assert.Contains(view, screen);
            }
        }
    }
}
