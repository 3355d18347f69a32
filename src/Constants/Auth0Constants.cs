/*
 * Auth0 settings used for sign-in: the tenant domain, the client id and secret, and the connection
 * names. There is one connection for the database login and one for each social identity provider.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Constants
{
    public static class Auth0Constants
    {
        public const string Domain = "YOUR_AUTH0_DOMAIN";
        public const string ClientId = "YOUR_AUTH0_CLIENT_ID";
        public const string ClientSecret = "YOUR_AUTH0_CLIENT_SECRET";

        public const string DbConnection = "portal.ledgerhub.example";
        public const string FacebookConnection = "facebook";
        public const string TwitterConnection = "twitter";
        public const string GoogleConnection = "google-oauth2";
        public const string LinkedInConnection = "linkedin";
        public const string WindowsLiveConnection = "windowslive";
    }
}
