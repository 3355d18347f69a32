/*
 * Server settings for the service layer: one base address, the relative controller paths, and a
 * default request timeout. The base address is a setting: the environment variable
 * VALROVEL_API_URL, else the production address.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Constants
{
    public static class ApiConstants
    {
        public static string ApiBaseUrl
        {
            get { return System.Environment.GetEnvironmentVariable("VALROVEL_API_URL") ?? "https://api.ledgerhub.example/"; }
        }

        /// <summary>
        /// The paths have no leading slash and the base ends with one, so joining them gives
        /// exactly one separator.
        /// </summary>
        public const string ApiAuthorizationControllerUrl = "api/authorization";
        public const string ApiLabelControllerUrl = "api/label";
        public const string ApiTaxRateControllerUrl = "api/taxrate";
        public const string ApiCompanyControllerUrl = "api/company";
        public const string ApiCountryControllerUrl = "api/country";
        public const string ApiPurchaseInvoiceControllerUrl = "api/purchaseinvoice";
        public const string ApiDelegateSubscriptionUrl = "api/delegatesubscription";

        public const int DefaultRequestTimeOut = 60000;
    }
}
