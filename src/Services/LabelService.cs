/*
 * Fetches the labels for the signed-in user from the API, authorizing with the token in
 * CurrentUser, which must be set before either method runs. GetLabels blocks the caller and falls
 * back to an empty list on any non-200 status; GetLabelsAsync wraps the RestSharp callback in a
 * Task that faults instead.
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
    /// Service for labels
    /// </summary>
    public class LabelService
    {
        public IList<Label> GetLabels()
        {
            IList<Label> labels = new List<Label>();
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();
            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiLabelControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut;

            var response = client.Execute(request);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                labels = JsonConvert.DeserializeObject<List<Label>>(response.Content);
            }

            // Sorting by Name happens only here; the async version returns labels in the order the
            // server sent them.
            return labels.OrderBy(l => l.Name).ToList();
        }

        public Task<List<Label>> GetLabelsAsync()
        {
            var tcs = new TaskCompletionSource<List<Label>>();

            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();
            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiLabelControllerUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut;

            client.ExecuteAsync(request, (r) =>
            {
                if (r.ResponseStatus == ResponseStatus.Completed && r.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    tcs.SetResult(JsonConvert.DeserializeObject<List<Label>>(r.Content));
                }
                else
                {
                    // Without a transport exception the fault carries the status number; for
                    // example, a 401 reply gives "Unexpected status code: 401".
                    tcs.SetException(r.ErrorException ?? new System.Exception("Unexpected status code: " + (int)r.StatusCode));
                }
            });

            return tcs.Task;
        }
    }
}
