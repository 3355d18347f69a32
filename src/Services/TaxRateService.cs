/*
 * Fetches the tax rates for the signed-in user from the API, authorizing with the token in
 * CurrentUser, which must be set beforehand. GetTaxRates blocks the caller and yields an empty
 * list on any non-200 status; GetTaxRatesAsync turns the RestSharp callback into a Task that
 * faults on failure.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Services
{
    using Droid.Constants;
    using Droid.Model;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using RestSharp;
    using System.Threading.Tasks;

    /// <summary>
    /// Service for tax rates
    /// </summary>
    public class TaxRateService
    {
        public IList<TaxRate> GetTaxRates()
        {
            IList<TaxRate> taxRates = new List<TaxRate>();
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();
            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiTaxRateControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut;

            var response = client.Execute(request);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                taxRates = JsonConvert.DeserializeObject<List<TaxRate>>(response.Content);
            }

            // Results are sorted by Description here; the async method leaves them in the order
            // the server sent them.
            return taxRates.OrderBy(t => t.Description).ToList();
        }

        public Task<List<TaxRate>> GetTaxRatesAsync()
        {
            var tcs = new TaskCompletionSource<List<TaxRate>>();

            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();
            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiTaxRateControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut;

            client.ExecuteAsync(request, (r) =>
            {
                if (r.ResponseStatus == ResponseStatus.Completed && r.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    tcs.SetResult(JsonConvert.DeserializeObject<List<TaxRate>>(r.Content));
                }
                else
                {
                    // With no ErrorException the fault reports the numeric status; for example, a
                    // 403 reply gives "Unexpected status code: 403".
                    tcs.SetException(r.ErrorException ?? new System.Exception("Unexpected status code: " + (int)r.StatusCode));
                }
            });

            return tcs.Task;
        }
    }
}
