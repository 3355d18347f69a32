/*
 * Launcher activity that shows the splash theme, waits three seconds and then opens the login
 * screen. NoHistory drops it from the back stack, so pressing back on login never returns here.
 */
using Android.Runtime;
using Android.Content;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Preferences;
using WELTADOR.Valrovel.Apps.Droid.Constants;

namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    [Activity(Label = "Valrovel", MainLauncher = true, Theme="@style/Theme.Splash", NoHistory = true)]
    public class Splashscreen : Activity
    {
        public Splashscreen() : base() { }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Java.Lang.Thread.Sleep(3000);
            StartActivity(typeof(LoginActivity));
        }
    }
}
