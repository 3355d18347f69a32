/*
 * Covers the login screen: email sign-in, the social buttons, the alert on missing input, start-up
 * with a kept token, and logging out. The token is read both from the static CurrentUser and from
 * the top activity's default shared preferences via AppTest.Preference.
 */
using Android.Preferences;
using WELTADOR.Valrovel.Apps.Droid.Activities;
using WELTADOR.Valrovel.Apps.Droid.Model;
using Xunit;

namespace Valrovel.Tests
{
    public class SignInTests : AppTest
    {
        public SignInTests(BackEndFixture server) : base(server)
        {
        }

        [Theory]
        [InlineData(true, "auth0|mijn.valrovel.nl|" + Jan)]
        [InlineData(false, null)]
        public void EmailLoginKeepsTheTokenOnlyWhenRemembered(bool remember, string kept)
        {
            SignIn(Jan, remember);
            // The header of the administration list shows the sign-in has finished.
            Do("wait == Administraties");

            // The token is held in memory in both cases. Only remember also writes it to the
            // preferences.
            Assert.Equal("auth0|mijn.valrovel.nl|" + Jan, CurrentUser.IdToken);
            Assert.Equal(kept, Preference("idToken"));
        }

        [Fact]
        public void AnEmptyFieldGivesAnAlertAndSendsNothing()
        {
            Launch();
            // Only the password is left empty.
            Do("type txtEmail " + Jan, "tap btnLogin");

            var screen = Phone.Screen();
            Assert.Contains("[dialog] vul uw email en wachtwoord in", screen);
            // No progress indicator means no request was started.
            Assert.DoesNotContain("[progress]", screen);
            Assert.IsType<LoginActivity>(Phone.Top);
            Assert.Null(CurrentUser.IdToken);
        }

        [Theory]
        [InlineData("btnFacebook", "facebook")]
        [InlineData("btnGoogle", "google-oauth2")]
        [InlineData("btnLinkedIn", "linkedin")]
        [InlineData("btnWindowsLive", "windowslive")]
        public void SocialButtonsSignInOverTheirConnection(string button, string connection)
        {
            Launch();
            Do("tap " + button, "wait == Administraties");

            // Each social button yields a token that names its connection twice.
            Assert.Equal("auth0|" + connection + "|" + connection, CurrentUser.IdToken);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AKeptTokenSignsInOnlyWhenTheBackEndAcceptsIt(bool accepted)
        {
            var token = accepted ? "auth0|mijn.valrovel.nl|" + Jan : "verlopen";
            Launch();
            // The token is written on the first launch's device, then the app launches again on
            // the same data folder. This acts as a restart with a remembered token.
            PreferenceManager.GetDefaultSharedPreferences(Phone.Top).Edit().PutString("idToken", token).Commit();

            Launch();

            if (accepted)
            {
                Do("wait Van Dijk Advies");
                Assert.Equal(token, Preference("idToken"));
            }
            else
            {
                // The refused token is removed from the preferences. Waiting for both that and the
                // end of the progress indicator keeps the login screen from being checked
                // mid-request.
                WaitUntil(() => Preference("idToken") == null && !Phone.Screen().Contains("[progress]"));
                Do("wait txtEmail");
                Assert.IsType<LoginActivity>(Assert.Single(Phone.Stack));
            }
        }

        [Fact]
        public void LogOutForgetsTheTokenAndShowsTheLoginScreen()
        {
            // remember: true makes sure there is a kept token for the logout to remove.
            OpenPurchase(remember: true);

            Do("menu Uitloggen");

            Assert.IsType<LoginActivity>(Assert.Single(Phone.Stack));
            Assert.Null(Preference("idToken"));
        }
    }
}
