/*
 * Sends a purchase invoice with its photo to the API as a POST, identifying the supplier either by
 * company Guid or by company name. Each overload copies its arguments into a
 * PurchaseInvoiceUpload, has CreateUploadRequest build the authorized request with that object as
 * the JSON body, attaches the photo bytes as a file and sends it. The RestSharp callback is
 * bridged to the returned Task through a TaskCompletionSource. The Task only ever completes with
 * true; every failure surfaces as a faulted Task, so callers must catch exceptions rather than
 * test for false. Console lines trace each step.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Services
{
    using System;
    using Droid.Constants;
    using Droid.Model;
    using Newtonsoft.Json;
    using RestSharp;
    using System.Threading.Tasks;

    /// <summary>
    /// Service for invoices
    /// </summary>
    public class PurchaseInvoiceService
    {
        /// <summary>
        /// Uploads the purchase invoice with a company guid.
        /// </summary>
        /// <returns>The purchase invoice async.</returns>
        /// <param name="invoiceDate">The invoice date.</param>
        /// <param name="companyId">Company identifier.</param>
        /// <param name="labelId">The  label id.</param>
        /// <param name="taxRateId">The tax rate id.</param>
        /// <param name="invoiceNumber">The invoice number.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="photo">The photo of the invoice.</param>
        public Task<bool> UploadPurchaseInvoiceAsync(DateTime invoiceDate, Guid companyId, Guid labelId, int taxRateId, string invoiceNumber, decimal amount, byte[] photo)
        {
            Console.WriteLine("UploadPurchaseInvoiceAsync called");
            var tcs = new TaskCompletionSource<bool>();

            // CompanyName stays null in this overload, so the server receives only the Guid to
            // identify the company.
            var upload = new PurchaseInvoiceUpload();
            upload.CompanyId = companyId;
            upload.LabelId = labelId;
            upload.TaxRateId = taxRateId;
            upload.InvoiceDate = invoiceDate;
            upload.InvoiceNumber = invoiceNumber;
            upload.Amount = amount;
            Console.WriteLine("PurchaseInvoiceUpload constructed");
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            Console.WriteLine("RestClient constructed");

            var request = CreateUploadRequest(upload);
            // The photo bytes are attached after the JSON body has been set on the request.
            request.AddFile("image/jpeg", photo, "invoice");

            client.ExecuteAsync(request, (r) =>
            {
                Console.WriteLine("Response received");
                // Only 201 Created counts as success; a 200 or any other status faults the Task.
                if (r.StatusCode == System.Net.HttpStatusCode.Created)
                {
                    Console.WriteLine("Created invoice {0}", r.Content);
                    tcs.SetResult(true);
                    upload = null;
                }
                else
                {
                    // A request that got no response reports its ErrorException; otherwise the
                    // fault names the status, for example 400 gives "Unexpected status code: 400".
                    tcs.SetException(r.ErrorException ?? new Exception("Unexpected status code: " + (int)r.StatusCode));
                    upload = null;
                }
            });

            return tcs.Task;
        }

        /// <summary>
        /// Uploads the purchase invoice with a company name.
        /// </summary>
        /// <returns>The purchase invoice async.</returns>
        /// <param name="invoiceDate">The invoice date.</param>
        /// <param name="companyName">Company name.</param>
        /// <param name="labelId">The  label id.</param>
        /// <param name="taxRateId">The tax rate id.</param>
        /// <param name="invoiceNumber">The invoice number.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="photo">The photo of the invoice.</param>
        public Task<bool> UploadPurchaseInvoiceAsync(DateTime invoiceDate, string companyName, Guid labelId, int taxRateId, string invoiceNumber, decimal amount, byte[] photo)
        {
            Console.WriteLine("UploadPurchaseInvoiceAsync called");
            var tcs = new TaskCompletionSource<bool>();

            var upload = new PurchaseInvoiceUpload();
            // CompanyId stays Guid.Empty here, so the server has only the name to identify the
            // company.
            upload.CompanyName = companyName;
            upload.LabelId = labelId;
            upload.TaxRateId = taxRateId;
            upload.InvoiceDate = invoiceDate;
            upload.InvoiceNumber = invoiceNumber;
            upload.Amount = amount;
            Console.WriteLine("PurchaseInvoiceUpload constructed");
            var client = new RestClient(ApiConstants.ApiBaseUrl);
            Console.WriteLine("RestClient constructed");

            var request = CreateUploadRequest(upload);
            request.AddFile("image/jpeg", photo, "invoice");

            client.ExecuteAsync(request, (r) =>
            {
                Console.WriteLine("Response received");
                // Same success rule as the Guid overload: only 201 Created completes the Task with
                // true.
                if (r.StatusCode == System.Net.HttpStatusCode.Created)
                {
                    Console.WriteLine("Created invoice {0}", r.Content);
                    tcs.SetResult(true);
                    upload = null;
                }
                else
                {
                    tcs.SetException(r.ErrorException ?? new Exception("Unexpected status code: " + (int)r.StatusCode));
                    upload = null;
                }
            });

            return tcs.Task;
        }

        /// <summary>
        /// Creates the upload request.
        /// </summary>
        /// <returns>The upload request.</returns>
        /// <param name="upload">The uploaded invoice data.</param>
        private RestRequest CreateUploadRequest(PurchaseInvoiceUpload upload)
        {
            var request = new RestRequest();
            Console.WriteLine("RestRequest constructed");
            // The token must already be in CurrentUser from a login or an auto-login; it is read
            // when the request is built.
            request.AddHeader("Authorization", CurrentUser.IdToken);
            Console.WriteLine("header added");
            request.Resource = ApiConstants.ApiPurchaseInvoiceControllerUrl;
            Console.WriteLine("resource added");
            request.Timeout = ApiConstants.DefaultRequestTimeOut;
            Console.WriteLine("timeout added");
            request.RequestFormat = DataFormat.Json;
            Console.WriteLine("format added");
            // Serialized with the default Json.NET settings, so the company field this overload
            // leaves unused is still sent, as null or as an empty Guid.
            request.AddParameter("json", JsonConvert.SerializeObject(upload), ParameterType.RequestBody);
            Console.WriteLine("body added");
            request.Method = Method.POST;
            Console.WriteLine("method added");
            Console.WriteLine("Request constructed, sending request");
            return request;
        }
    }
}
