/*
 * Fetches the company list from the API in two ways: GetCompanies blocks, and GetCompaniesAsync
 * returns a task that RestSharp's callback completes. Each call builds a fresh client and request,
 * with CurrentUser.IdToken as the Authorization header and the shared timeout, then parses the
 * JSON body into Company objects. Only the blocking form sorts by name and hides failures.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft;
using Newtonsoft.Json;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.Services
{
    public class CompanyService
    {
        public CompanyService()
        {
        }

        public IList<Company> GetCompanies()
        {
            IList<Company> companies = new List<Company>();
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();

            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiCompanyControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut; // A minute timeout.
            // execute the request
            IRestResponse response = client.Execute(request);
            
            // Any other status, including a failed transport, keeps the empty list, so an error
            // looks the same as having no companies.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                companies = JsonConvert.DeserializeObject<List<Company>>(response.Content);
            }
            return companies.OrderBy(c => c.Name).ToList();
        }

        public Task<List<Company>> GetCompaniesAsync()
        {
            // Create a new completion source
            var tcs = new TaskCompletionSource<List<Company>>();

            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();

            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiCompanyControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut; // A minute timeout.
            // execute the request
            client.ExecuteAsync(request, r =>
            {
                // Needs both a completed transport and HTTP 200; anything else faults the task.
                if (r.ResponseStatus == ResponseStatus.Completed && r.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    tcs.SetResult(JsonConvert.DeserializeObject<List<Company>>(r.Content));
                }
                else
                {
                    // When RestSharp recorded no transport error, a generic exception carries the
                    // numeric status, e.g. 404.
                    tcs.SetException(r.ErrorException ?? new System.Exception("Unexpected status code: " + (int)r.StatusCode));
                }
            });

            //Return a task based on the completion source
            return tcs.Task;
        }
    }
}
