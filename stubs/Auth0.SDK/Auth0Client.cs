/*
 * Stand-in for the Auth0 sign-in SDK (not the real SDK): Android and Auth0's service cannot run
 * here. A sign-in always succeeds, without checking the password, and finishes asynchronously with
 * a user whose IdToken is "auth0|<connection>|<user>"; a social sign-in's user is the connection's
 * name. The back-end stand-in accepts exactly tokens of that form.
 */
using System.Threading.Tasks;
using Android.Content;

namespace Auth0.SDK
{
    public class Auth0User
    {
        public string IdToken { get; set; }
    }

    public class Auth0Client
    {
        private Auth0User _currentUser;

        public Auth0Client(string domain, string clientId, string clientSecret)
        {
        }

        public Task<Auth0User> LoginAsync(string connection, string userName, string password)
        {
            return Task.Run(() => _currentUser = new Auth0User { IdToken = "auth0|" + connection + "|" + userName });
        }

        public Task<Auth0User> LoginAsync(Context context, string connection)
        {
            return LoginAsync(connection, connection, null);
        }

        public void Logout()
        {
            _currentUser = null;
        }
    }
}

/*
 * The SDK's own resource ids, which the app's Resource.UpdateIdValues sets. Resource is a namespace
 * here, not a class, so that the app's "using Auth0.SDK;" does not hide the app's own Resource class.
 */
namespace Auth0.SDK.Resource
{
    public static class Drawable
    {
        public static int monoandroidsplash;
    }

    public static class String
    {
        public static int library_name;
    }

    public static class Style
    {
        public static int Mono_Android_Theme_Splash;
    }
}
