/*
 * Drives the purchase screen, which the constructor opens through OpenPurchase. Every test
 * therefore starts signed in as Jan with Administratie Kok active. Rows 0 to 4 are photo, date,
 * contact, label and tax rate, followed by the invoice number and amount fields. The private
 * helpers fill these rows through the device's pickers and lists. The tests check the row text,
 * the contact kept in UploadConstant, the choices each list offers per contact, and the invoice
 * the back end stores after btnUpload.
 */
using System.Globalization;
using Valrovel.Api;
using WELTADOR.Valrovel.Apps.Droid.Activities;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using Xunit;

namespace Valrovel.Tests
{
    public class PurchaseTests : AppTest
    {
        /// <summary>
        /// These are the expected ids of the contact Drukkerij Visser and the label Inkoop,
        /// compared with what the app selects and uploads.
        /// </summary>
        private static readonly Guid Visser = Guid.Parse("c0000000-0000-0000-0000-000000000001");
        private static readonly Guid Inkoop = Guid.Parse("1a000000-0000-0000-0000-000000000001");

        public PurchaseTests(BackEndFixture server) : base(server)
        {
            OpenPurchase();
        }

        /// <summary>
        /// Opens the contact list and taps the named entry. The last wait confirms the contact row
        /// shows it before the caller goes on.
        /// </summary>
        private void ChooseContact(string name)
        {
            Do("row 2");
            TapRow(name);
            Do("wait Contact | " + name);
        }

        private void TypeContact(string name)
        {
            // Takes a name that is not in the list. The resulting contact has no id, as
            // ANewContactIsTypedByNameAndNeedsOne checks.
            Do("row 2", "type searchCompanyEditText " + name, "tap searchCompanyButton", "wait Contact | " + name);
        }

        /// <summary>
        /// Picks the contact from the list, or types a new one when it is null.
        /// </summary>
        private void ContactOrNew(string contact)
        {
            if (contact == null)
            {
                TypeContact("Nieuwe Leverancier");
            }
            else
            {
                ChooseContact(contact);
            }
        }

        /// <summary>
        /// Opens the list behind a row and picks an item. header is the row title the final wait
        /// matches together with the item.
        /// </summary>
        private void Choose(int row, string header, string item)
        {
            Do("row " + row);
            TapRow(item);
            Do("wait " + header + " | " + item);
        }

        private void Fill(Action contact, string label, string rate, string amount)
        {
            // The contact comes before label and rate, because those rows only give an alert
            // without one.
            Do("row 0", "photo " + Picture(64, 48), "row 1", "date 2026-03-05");
            contact();
            Choose(3, "Label", label);
            // A null rate leaves the rate row as the label set it, which the typed-contact upload
            // test relies on.
            if (rate != null)
            {
                Choose(4, "BTW Tarief", rate);
            }
            Do("type invoiceNumberEditText F-2026-031", "type amountEditText " + amount);
        }

        [Fact]
        public void TheCamerasPictureShowsInTheFirstRow()
        {
            // A photo answer without a file leaves the row without a picture.
            Do("row 0", "photo");
            Assert.DoesNotContain("picture", Phone.Screen());

            Do("row 0");
            // The camera is told to write into the app's Pictures folder under a name starting
            // with uitgave_. Only that prefix is checked.
            Assert.Contains("[camera] waiting for a picture for " + Path.Combine(Phone.DataFolder, "storage", "Pictures", "Valrovel", "uitgave_"), Phone.Screen());
            Do("photo " + Picture(64, 48));

            Assert.Contains("0: Foto | Voeg een foto toe | picture 64x48", Phone.Screen());
        }

        [Fact]
        public void TheChosenDateShowsInDutch()
        {
            Do("row 1");
            // The date picker opens on today's date.
            Assert.Contains("[date] " + DateTime.Today.ToString("yyyy-MM-dd"), Phone.Screen());

            Do("date 2026-03-05");

            // The picked ISO date is shown day first: 2026-03-05 becomes 05-03-2026.
            Assert.Contains("1: Datum | 05-03-2026", Phone.Screen());
        }

        [Fact]
        public void AContactIsPickedFromTheSortedList()
        {
            Do("row 2", "wait Drukkerij Visser");
            Assert.Equal(new[] { "Acme Software Inc", "An Janssens", "Bakkerij de Boer", "Brouwerij Peeters", "Drukkerij Visser" }, Rows());

            TapRow("Drukkerij Visser");

            Do("wait Contact | Drukkerij Visser");
            // Picking from the list keeps the company in UploadConstant with its back-end id.
            Assert.Equal(Visser, UploadConstant.Company.Id);
        }

        [Fact]
        public void ANewContactIsTypedByNameAndNeedsOne()
        {
            // Searching with an empty field is refused with an alert.
            Do("row 2", "tap searchCompanyButton", "wait [dialog] Vul een naam in", "press Ok");

            Do("type searchCompanyEditText Nieuwe Leverancier", "tap searchCompanyButton", "wait Contact | Nieuwe Leverancier");

            // A typed contact has the empty Guid as its id, which the upload pairs with the typed
            // name.
            Assert.Equal(Guid.Empty, UploadConstant.Company.Id);
        }

        [Theory]
        [InlineData(null, "Inkoop,Inkoop binnen de EU,Inkoop buiten de EU,Kantoorkosten")]
        [InlineData("Drukkerij Visser", "Inkoop,Inkoop binnen de EU,Inkoop buiten de EU,Kantoorkosten")]
        [InlineData("Bakkerij de Boer", "Inkoop,Inkoop binnen de EU,Inkoop buiten de EU,Kantoorkosten")]
        [InlineData("Brouwerij Peeters", "Inkoop binnen de EU")]
        [InlineData("Acme Software Inc", "Inkoop buiten de EU")]
        public void LabelsFollowTheContactsCountry(string contact, string labels)
        {
            // The typed contact and two listed ones get all four labels, while the other two get
            // one each. The labels offered depend on the chosen contact.
            ContactOrNew(contact);

            // Waiting for the list marker keeps Rows from reading the purchase screen instead of
            // the opened list.
            Do("row 3", "wait list:");
            Assert.Equal(labels.Split(','), Rows());
            // Taking the first entry closes the list and shows it on the label row.
            Do("row 0", "wait Label | " + labels.Split(',')[0]);
        }

        [Theory]
        [InlineData(null, "21% hoog,9% laag")]
        [InlineData("Bakkerij de Boer", "21% hoog,9% laag,0% verlegd EU,21% Nederland particulier EU")]
        [InlineData("Drukkerij Visser", "21% hoog,9% laag,0% verlegd EU,21% Nederland particulier EU")]
        [InlineData("Brouwerij Peeters", "0% verlegd EU,21% België bedrijf")]
        [InlineData("An Janssens", "21% Nederland particulier EU,21% België particulier")]
        [InlineData("Acme Software Inc", "0% buiten de EU")]
        public void RatesFollowTheContact(string contact, string rates)
        {
            ContactOrNew(contact);

            // The typed contact gets two rates and each listed contact gets its own set, so the
            // rates offered also depend on the contact.
            Do("row 4", "wait list:");
            Assert.Equal(rates.Split(','), Rows());
            Do("row 0", "wait BTW Tarief | " + rates.Split(',')[0]);
        }

        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        public void LabelAndRateNeedAContactFirst(int row)
        {
            // Without a contact, rows 3 and 4 only show an alert and open no list activity.
            Do("row " + row, "wait [dialog] Kies eerst een contact");

            Assert.IsType<AddPurchaseActivity>(Assert.Single(Phone.Stack));
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void ARefusedSessionEndsEachListWithTheSessionAlert(int row)
        {
            // A contact is chosen first, so rows 3 and 4 reach their fetch instead of stopping at
            // the contact check.
            ChooseContact("Drukkerij Visser");
            ExpireSession();

            // Every list whose fetch the back end refuses ends in the same session alert. After
            // Ok, the purchase screen is still the only activity.
            Do("row " + row, "wait [dialog] Valrovel - Sessie verlopen", "press Ok");

            Assert.IsType<AddPurchaseActivity>(Assert.Single(Phone.Stack));
        }

        [Fact]
        public void SavingChecksEachFieldInOrderThenUploadsByCompanyId()
        {
            // Each alert names the first missing field. Filling the fields one at a time proves
            // the checks run in the order photo, date, contact, label, rate, invoice number,
            // amount.
            Action<string> expect = alert => Do("tap btnUpload", "wait [dialog] " + alert, "press Ok");
            expect("maak een foto of selecteer een betaande foto");
            Do("row 0", "photo " + Picture(64, 48));
            expect("Selecteer een datum");
            Do("row 1", "date 2026-03-05");
            expect("Selecteer een contact");
            ChooseContact("Drukkerij Visser");
            expect("Selecteer een label");
            Choose(3, "Label", "Inkoop");
            expect("Selecteer een BTW tarief");
            Choose(4, "BTW Tarief", "9% laag");
            expect("Vul een factuurnummer in");
            Do("type invoiceNumberEditText F-2026-031");
            expect("Vul een bedrag in");

            Do("type amountEditText 12.50", "tap btnUpload", "wait [dialog] Uitgave opgeslagen");

            var stored = Server.BackEnd.Invoices.Last();
            // The contact came from the list, so it is sent by id with a null name. The invoice
            // number and the decimal amount are sent as typed.
            Assert.Equal(new PurchaseInvoiceUpload(Visser, null, Inkoop, 2, new DateTime(2026, 3, 5), "F-2026-031", 12.50m), stored.Invoice);
            // The stored invoice carries the subscription id the app sent with it.
            Assert.Equal(12, stored.SubscriptionId);
            Assert.True(stored.PhotoSize > 0);
            var screen = Phone.Screen();
            // After a saved upload the form is reset: the picture, contact and invoice number are
            // cleared.
            Assert.DoesNotContain("picture", screen);
            Assert.Contains("2: Contact | Voeg een contact toe", screen);
            Assert.Contains("invoiceNumberEditText: (Factuurnummer)", screen);
        }

        [Theory]
        [InlineData("nl-NL", "12,50")]
        [InlineData("en-US", "12.50")]
        public void ATypedContactIsUploadedByNameWithTheLabelsRate(string culture, string amount)
        {
            // The amount is typed in the culture's own format, and both forms must be read as
            // 12.50.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            Fill(() => TypeContact("Nieuwe Leverancier"), "Kantoorkosten", null, amount);
            // No rate was picked, yet the rate row already shows one, set when the label
            // Kantoorkosten was chosen.
            Assert.Contains("btwTarief: 21% hoog", Phone.Screen());

            Do("tap btnUpload", "wait [dialog] Uitgave opgeslagen");

            var stored = Server.BackEnd.Invoices.Last().Invoice;
            // The typed contact is sent as the empty Guid plus its name.
            Assert.Equal(new PurchaseInvoiceUpload(Guid.Empty, "Nieuwe Leverancier", Guid.Parse("1a000000-0000-0000-0000-000000000004"), 1, new DateTime(2026, 3, 5), "F-2026-031", 12.50m), stored);
        }

        [Fact]
        public void AnUnreachableBackEndGivesTheErrorAlert()
        {
            Fill(() => ChooseContact("Drukkerij Visser"), "Inkoop", "21% hoog", "12.50");
            // This is set after filling the form, so only the upload meets the closed port.
            // AppTest.Dispose restores the URL.
            Environment.SetEnvironmentVariable("VALROVEL_API_URL", ClosedUrl());

            Do("tap btnUpload", "wait [dialog] Oeps, er is iets foutgegaan");

            // The failed upload leaves the form filled.
            Assert.Contains("invoiceNumberEditText: F-2026-031", Phone.Screen());
        }
    }
}
