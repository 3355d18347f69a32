/*
 * Tests the administration list shown after sign-in. Each test signs in through the AppTest
 * helpers and then sends text commands to the device with Do. It checks the device's activity
 * stack, its screen text and the administration the back end records as active for the user. The
 * close-the-app dialog is reached three ways: back on the list, a failed fetch, and a session the
 * back end refuses.
 */
using WELTADOR.Valrovel.Apps.Droid.Activities;
using Xunit;

namespace Valrovel.Tests
{
    public class AdministrationTests : AppTest
    {
        public AdministrationTests(BackEndFixture server) : base(server)
        {
        }

        [Fact]
        public void APickedAdministrationBecomesActiveAndHeadsThePurchaseScreen()
        {
            SignIn(Jan);
            Do("wait Van Dijk Advies");
            // Rows reads the indented lines of the screen text, so this checks the names in the
            // order the list shows them.
            Assert.Equal(new[] { "Administratie Kok", "Bouwbedrijf Jansen", "Van Dijk Advies" }, Rows());

            // Row indices are zero-based, so row 2 is Van Dijk Advies. Waiting for its label keeps
            // the assertions below from running before the purchase screen is up.
            Do("row 2", "wait subscriptionLabel: Van Dijk Advies");

            // The back end now holds 11 as Jan's active administration, so the pick reached the
            // server and not only the screen.
            Assert.Equal(11, Server.BackEnd.Active[Jan]);
            // Assert.Single shows the list activity was finished, not just covered by the purchase
            // screen.
            Assert.IsType<AddPurchaseActivity>(Assert.Single(Phone.Stack));
        }

        [Fact]
        public void AUserWithOneAdministrationGoesStraightToThePurchaseScreen()
        {
            // This user has a single administration, so no row is tapped before the purchase
            // screen appears.
            SignIn("els@example.nl");

            Do("wait subscriptionLabel: Administratie Kok");
            Assert.IsType<AddPurchaseActivity>(Assert.Single(Phone.Stack));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BackOrAFailedFetchAsksWhetherToCloseTheApp(bool fetchFails)
        {
            if (fetchFails)
            {
                // This is set before SignIn, so the app's first fetch goes to a port where nothing
                // listens. AppTest.Dispose restores the fixture URL afterwards.
                Environment.SetEnvironmentVariable("VALROVEL_API_URL", ClosedUrl());
                SignIn(Jan);
            }
            else
            {
                SignIn(Jan);
                // The first back is cancelled. The check below proves Annuleren dismisses the
                // dialog without closing the app.
                Do("wait Van Dijk Advies", "back", "press Annuleren");
                Assert.DoesNotContain("[dialog]", Phone.Screen());
                Do("back");
            }

            Do("wait [dialog] Valrovel - Wilt u de app afsluiten?", "press Ok");
            Assert.True(Phone.Closed);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ARefusedSessionAsksWhetherToCloseTheApp(bool onActivation)
        {
            if (onActivation)
            {
                SignIn(Jan);
                Do("wait Van Dijk Advies");
                // The session expires only after the list has loaded, so the refusal hits the
                // activation of row 0 and not the fetch.
                ExpireSession();
                Do("row 0");
            }
            else
            {
                OpenPurchase();
                ExpireSession();
                Do("menu Wijzig administratie");
            }

            Do("wait [dialog] Valrovel - Wilt u de app afsluiten?", "press Annuleren");
            // Cancel leaves the list as the only activity in both branches, including the menu
            // branch where the purchase screen was on top.
            Assert.IsType<SubscriptionsListActivity>(Assert.Single(Phone.Stack));
        }

        [Fact]
        public void ChangeAdministrationReturnsToTheList()
        {
            OpenPurchase();

            Do("menu Wijzig administratie", "wait Van Dijk Advies");

            Assert.IsType<SubscriptionsListActivity>(Assert.Single(Phone.Stack));
        }

        [Fact]
        public void BackOnThePurchaseScreenClosesTheAppOnlyAfterOk()
        {
            OpenPurchase();

            // The first back is cancelled and the purchase screen stays on top. Only the second
            // back, confirmed with Ok, closes the app.
            Do("back", "press Annuleren");
            Assert.IsType<AddPurchaseActivity>(Phone.Top);
            Do("back", "wait Wilt u de app afsluiten?", "press Ok");

            Assert.True(Phone.Closed);
        }
    }
}
