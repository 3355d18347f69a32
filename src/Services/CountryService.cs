/*
 * Downloads the country list synchronously with the same request pattern as the company lookup: a
 * new client per call, the current user's token as the Authorization header and the shared
 * timeout. The result is sorted by Name.
 */
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft;
using Newtonsoft.Json;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.Services
{
    public class CountryService
    {
        public CountryService()
        {
        }

        public IList<Country> GetCountries()
        {
            IList<Country> countries = new List<Country>();
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();

            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiCountryControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut; // A minute timeout.
            // execute the request
            IRestResponse response = client.Execute(request);
            
            // On any non-OK status the empty list is returned instead of throwing.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                countries = JsonConvert.DeserializeObject<List<Country>>(response.Content);
            }
            return countries.OrderBy(c => c.Name).ToList();
        }
    }
}
