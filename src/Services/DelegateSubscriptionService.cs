/*
 * Lists the delegate subscriptions and switches the active one, both as tasks completed from
 * RestSharp callbacks. Each call builds its own client and request with the current token and
 * shared timeout, so no state is kept between calls. Listing resolves with the parsed JSON on 200.
 * Switching posts a ChangeSubscriptionMessage and resolves true only on 201 Created. Other
 * outcomes fault the task.
 */
using WELTADOR.Valrovel.Apps.Droid.Constants;
using WELTADOR.Valrovel.Apps.Droid.Model;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WELTADOR.Valrovel.Apps.Droid.Services
{
    class DelegateSubscriptionService
    {
        public DelegateSubscriptionService()
        {
        }

        public Task<List<DelegateSubscription>> GetDelegateSubscriptionsAsync()
        {
            var tcs = new TaskCompletionSource<List<DelegateSubscription>>();
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();

            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiDelegateSubscriptionUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut; // A minute timeout.

            client.ExecuteAsync(request, r =>
            {
                // A completed transport can still carry an ErrorException, so that is checked
                // before the status code.
                if (r.ResponseStatus == ResponseStatus.Completed)
                {
                    if (r.ErrorException != null)
                    {
                        tcs.SetException(r.ErrorException);
                    }
                    else if (r.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        tcs.SetResult(JsonConvert.DeserializeObject<List<DelegateSubscription>>(r.Content));
                    }
                    else
                    {
                        // A non-200 response, e.g. 500, faults the task with a JsonException whose
                        // message holds the numeric status.
                        tcs.SetException(new JsonException("Unexpected status code: " + (int)r.StatusCode));
                    }
                }
                else
                {
                    tcs.SetException(r.ErrorException);
                }
            });
            //Return a task based on the completion source
            return tcs.Task;
        }

        public Task<Boolean> SetActiveSubscription(int subscriptionId)
        {
            var tcs = new TaskCompletionSource<bool>();
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            var request = new RestRequest();

            request.AddHeader("Authorization", CurrentUser.IdToken);
            request.Resource = ApiConstants.ApiDelegateSubscriptionUrl;
            request.Timeout = ApiConstants.DefaultRequestTimeOut; // A minute timeout.
            request.Method = Method.POST;
            request.RequestFormat = DataFormat.Json;
            // AddBody serializes the message as JSON because RequestFormat was set to Json just
            // above, which gives a body with a single Id field.
            request.AddBody(new ChangeSubscriptionMessage() { Id = subscriptionId });
            client.ExecuteAsync(request, r =>
            {
                Console.WriteLine("Response received");
                // Only 201 Created counts as success; a 200 OK goes to the failure branch, so the
                // task never resolves to false.
                if (r.StatusCode == System.Net.HttpStatusCode.Created)
                {
                    Console.WriteLine("Changed active subscription to: {0}", r.Content);
                    tcs.SetResult(true);
                }
                else
                {
                    tcs.SetException(r.ErrorException ?? new Exception("Unexpected status code: " + (int)r.StatusCode));
                }
            });
            return tcs.Task;
        }
    }
}
