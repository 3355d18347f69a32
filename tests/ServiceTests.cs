/*
 * Calls the app's service classes directly with a token set by hand. A valid token must return the
 * back end's JSON lists sorted, and a refused token must return empty lists.
 */
using WELTADOR.Valrovel.Apps.Droid.Model;
using WELTADOR.Valrovel.Apps.Droid.Services;
using Xunit;

namespace Valrovel.Tests
{
    public class ServiceTests : AppTest
    {
        public ServiceTests(BackEndFixture server) : base(server)
        {
        }

        /// <summary>
        /// Takes one field from each node of a back-end JSON array and sorts it with the default
        /// string comparer. This gives the order the services must return.
        /// </summary>
        private List<string> Data(string list, string field)
        {
            return Server.BackEnd.Data[list].AsArray().Select(n => (string)n[field]).OrderBy(s => s).ToList();
        }

        [Fact]
        public void SyncCallsGiveTheBackEndsListsSorted()
        {
            // This token has the form the sign-in tests see after logging in as Jan, so the back
            // end accepts it.
            CurrentUser.IdToken = "auth0|mijn.valrovel.nl|" + Jan;

            Assert.Equal(Data("countries", "Name"), new CountryService().GetCountries().Select(c => c.Name));
            var companies = new CompanyService().GetCompanies();
            Assert.Equal(Data("companies", "Name"), companies.Select(c => c.Name));
            // The company's country arrives as a nested object, and its id is kept.
            Assert.Equal(154, companies.Single(c => c.Name == "Drukkerij Visser").Country.Id);
            Assert.Equal(Data("labels", "Name"), new LabelService().GetLabels().Select(l => l.Name));
            Assert.Equal(Data("taxRates", "Description"), new TaxRateService().GetTaxRates().Select(t => t.Description));
        }

        [Fact]
        public void ARefusedTokenGivesEmptyLists()
        {
            // The token is refused, so each call returns an empty list instead of throwing.
            CurrentUser.IdToken = "verlopen";

            Assert.Empty(new CountryService().GetCountries());
            Assert.Empty(new CompanyService().GetCompanies());
            Assert.Empty(new LabelService().GetLabels());
            Assert.Empty(new TaxRateService().GetTaxRates());
        }
    }
}
