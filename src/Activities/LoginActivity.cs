/*
 * Shows the login screen and signs the user in, either with the email and password fields or
 * through one of four social connections, all via one shared Auth0 client. OnCreate inflates the
 * layout and wires the buttons, then tries auto-login: a token saved in shared preferences is
 * copied into CurrentUser and checked with a GET to the authorization endpoint. Every interactive
 * login ends in ProcessAuthenticationResult, which moves to the UI thread, saves or clears the
 * token according to the remember checkbox, and calls SetLoginCompleted to open the subscriptions
 * list. The save, clear and read methods must all use the same preference key, idToken.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using Auth0.SDK;
    using Droid.Constants;
    using Model;
    using RestSharp;
    using System.Threading.Tasks;
    using Services;

    /// <summary>
    /// Login activity.
    /// </summary>
    [Activity(Label = "Valrovel")]
    public class LoginActivity : Activity
    {
        /// <summary>
        /// Set by the email login and the auto-login only; social logins never set it, so it can be
        /// null, or a dialog that was already dismissed, when SetLoginCompleted runs.
        /// </summary>
        private ProgressDialog _progressDialog;
        /// <summary>
        /// One client instance serves the email button and all four social buttons, since each of
        /// their click handlers uses this field.
        /// </summary>
        private readonly Auth0Client _client = new Auth0Client("YOUR_AUTH0_TENANT", "YOUR_AUTH0_CLIENT_ID", "YOUR_AUTH0_CLIENT_SECRET");

        /// <summary>
        /// Overridden <c>OnCreate</c> method for calling the login screen.
        /// </summary>
        /// <param name="bundle">Bundle.</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be inflated before ConfigureLayout, because FindViewById looks up
            // views in it.
            SetContentView(Resource.Layout.Login);
            ConfigureLayout();
            // The buttons are wired first, so the form still works when no token is saved or the
            // auto-login check fails.
            TryAutoLogin();
        }

        /// <summary>
        /// Signs in with the email and password fields when the login button is clicked.
        /// </summary>
        /// <param name="button">Button.</param>
        private void StyleBoekhoudLoginButton(Button button)
        {
            // The fields are looked up once and captured by the click handler, which reads their
            // current text on each click.
            var emailField = FindViewById<TextView>(Resource.Id.txtEmail);
            var passwordField = FindViewById<TextView>(Resource.Id.txtPassword);

            button.Click += delegate
            {
                // Only the exact empty string is rejected; a field holding just spaces passes and
                // is sent as typed.
                if (emailField.Text != string.Empty && passwordField.Text != string.Empty)
                {
                    // Shown before the asynchronous call so it covers the whole round trip;
                    // ProcessAuthenticationResult dismisses it on error, SetLoginCompleted on
                    // success.
                    _progressDialog = ProgressDialog.Show(this, "Even geduld", "Aan het inloggen", true);
                    // The continuation receives the finished task whether it succeeded, faulted or
                    // was canceled, and ProcessAuthenticationResult works out which.
                    _client.LoginAsync("mijn.valrovel.nl", emailField.Text, passwordField.Text).
                            ContinueWith(t => ProcessAuthenticationResult(t));
                }
                else
                {
                    AlertDialogCreator("vul uw email en wachtwoord in").Show();
                }
            };
        }

        /// <summary>
        /// Styles the social button.
        /// </summary>
        /// <param name="button">Button</param>
        /// <param name="loginstring">Login string</param>
        private void StyleSocialButton(Button button, string loginstring)
        {
            // Loaded through the Typefaces cache, so all four social buttons share one Typeface
            // instance after the first load.
            var font = Typefaces.Get(this.BaseContext, "Fonts/FontAwesome.ttf");
            button.TextSize = 60f;
            button.Typeface = font;
            button.SetTextColor(ColorConstants.Blue);

            button.Click += delegate
            {
                // Opens the Auth0 login UI for the given connection; no progress dialog is shown
                // on this path, which is why SetLoginCompleted checks for null.
                _client.LoginAsync(this, loginstring).ContinueWith(t => ProcessAuthenticationResult(t));
            };
        }

        /// <summary>
        /// Clears the access token.
        /// </summary>
        private void ClearAccessToken()
        {
            var preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            var editor = preferences.Edit();

            editor.Remove("idToken");
            // Commit writes synchronously, so the token is gone before the next screen or the next
            // launch reads the preferences.
            editor.Commit();
        }

        /// <summary>
        /// Saves the access token.
        /// </summary>
        /// <param name="idToken">Identifier token.</param>
        private void SaveAccessToken(string idToken)
        {
            var preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            var editor = preferences.Edit();

            editor.PutString("idToken", idToken);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so the login flow is not blocked.
            editor.Apply();
        }

        /// <summary>
        /// Tries to get the saved access token.
        /// </summary>
        /// <returns><c>true</c>, if saved access token was found, <c>false</c> otherwise.</returns>
        private bool TryGetSavedAccessToken()
        {
            var preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // A missing key yields the empty default, which counts as no token.
            var token = preferences.GetString("idToken", string.Empty);

            if (string.IsNullOrEmpty(token))
            {
                return false;
            }

            // Setting CurrentUser here, before any check, is what lets TryAutoLogin send the saved
            // token in its Authorization header.
            CurrentUser.IdToken = token;

            return true;
        }

        /// <summary>
        /// Sets the logging completed, and redirects to the SubscriptionList Activity.
        /// </summary>
        private void SetLoginCompleted()
        {
            if (_progressDialog != null)
            {
                _progressDialog.Dismiss();
            }

            var intent = new Intent(this, typeof(SubscriptionsListActivity));
            StartActivity(intent);
            // Finishing removes the login screen from the back stack, so Back from the
            // subscriptions list does not return here.
            Finish();
        }

        /// <summary>
        /// Tries the autologin.
        /// </summary>
        private void TryAutoLogin()
        {
            // With no saved token nothing happens and the login form stays in use.
            if (TryGetSavedAccessToken())
            {
                _progressDialog = ProgressDialog.Show(this, "Even geduld...", "Automatisch aan het inloggen", true);
                var client = new RestClient(ApiConstants.ApiBaseUrl);
                var request = new RestRequest();
                // The raw token is the whole Authorization header value, in the same form the
                // services send it.
                request.AddHeader("Authorization", CurrentUser.IdToken);
                request.Resource = ApiConstants.ApiAuthorizationControllerUrl;
                request.Timeout = ApiConstants.DefaultRequestTimeOut;
                request.Method = Method.GET;

                try
                {
                    // The response arrives on a background thread; the dialog and the next screen
                    // are handled on the UI thread.
                    client.ExecuteAsync(request, response => RunOnUiThread(() =>
                    {
                        // Only 200 counts as valid; any other outcome clears the saved token, so
                        // the next launch skips auto-login and the user signs in by hand.
                        if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            Console.WriteLine("Autologin authorized...");
                            SetLoginCompleted();
                        }
                        else
                        {
                            Console.WriteLine("Autologin unauthorized...");
                            ClearAccessToken();
                            _progressDialog.Dismiss();
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // Reached only for exceptions thrown while starting the request; outcomes
                    // delivered to the callback go through the status check above.
                    _progressDialog.Dismiss();
                    Console.WriteLine(ex.Message);
                    AlertDialogCreator("autologin mislukt: " + ex.Message).Show();
                }
            }
        }

        /// <summary>
        /// Processes the authentication result.
        /// </summary>
        /// <param name="taskResult">Task result.</param>
        private void ProcessAuthenticationResult(Task<Auth0User> taskResult)
        {
            Auth0User user = null;
            // A fault is reported with one fixed message instead of the underlying exception text,
            // and a fault takes precedence over cancellation.
            Exception error = taskResult.Exception != null || taskResult.IsFaulted
                ? new Exception("Inloggen mislukt, controleer je e-mailadres en wachtwoord.")
                : null;

            if (error == null && taskResult.IsCanceled)
            {
                error = new Exception("Inloggen is geannuleerd.");
            }

            // IsCompleted is also true for faulted and canceled tasks, so the error check must
            // come first; reading Result on a faulted task would throw.
            if (error == null && taskResult.IsCompleted)
            {
                user = taskResult.Result;
            }

            // UI Changes must happen on the main thread
            RunOnUiThread(() =>
            {
                if (error != null)
                {
                    if (_progressDialog != null)
                    {
                        _progressDialog.Dismiss();
                    }
                    AlertDialogCreator(error.Message).Show();
                }
                else
                {
                    // Checked stores the new token for auto-login on the next launch; unchecked
                    // removes any token that an earlier remembered login left behind.
                    if (FindViewById<CheckBox>(Resource.Id.chkOnthoud).Checked)
                    {
                        if (user != null)
                        {
                            SaveAccessToken(user.IdToken);
                        }
                    }
                    else
                    {
                        ClearAccessToken();
                    }

                    // The in-memory token is set whether or not it is remembered, because the
                    // services read it for their Authorization header.
                    if (user != null)
                    {
                        CurrentUser.IdToken = user.IdToken;
                    }
                    SetLoginCompleted();
                }
            });
        }

        /// <summary>
        /// Configures the layout.
        /// </summary>
        private void ConfigureLayout()
        {
            var facebook = FindViewById<Button>(Resource.Id.btnFacebook);
            var googleplus = FindViewById<Button>(Resource.Id.btnGoogle);
            var linkedin = FindViewById<Button>(Resource.Id.btnLinkedIn);
            var microsoft = FindViewById<Button>(Resource.Id.btnWindowsLive);
            var loginButton = FindViewById<Button>(Resource.Id.btnLogin);

            StyleBoekhoudLoginButton(loginButton);
            StyleSocialButton(facebook, Auth0Constants.FacebookConnection);
            StyleSocialButton(googleplus, Auth0Constants.GoogleConnection);
            StyleSocialButton(linkedin, Auth0Constants.LinkedInConnection);
            StyleSocialButton(microsoft, Auth0Constants.WindowsLiveConnection);
        }

        /// <summary>
        /// Helper function for creating an alert dialog.
        /// </summary>
        /// <returns>The dialog creator.</returns>
        /// <param name="message">Message.</param>
        private AlertDialog AlertDialogCreator(string message)
        {
            var alert = new AlertDialog.Builder(this);
            // The message goes into the title; no body text is set.
            alert.SetTitle(message);
            // The handler does nothing; the dialog still closes because Android dismisses an
            // AlertDialog when one of its buttons is pressed.
            alert.SetPositiveButton("Ok", OkClicked);
            return alert.Create();
        }

        /// <summary>
        /// Event handler for OK clicked on alert dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void OkClicked(object sender, DialogClickEventArgs e) { }
    }
}
