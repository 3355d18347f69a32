/*
 * Common base for the list screens. It builds a plain OK alert, shows a session-expired dialog
 * that closes the screen, and logs out by clearing the stored idToken and opening the login
 * screen. Menu items with id 0 log out; all other items go to the platform default.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Widget;
using WELTADOR.Valrovel.Apps.Droid.Services;

namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    [Activity(Label = "BaseActivity")]
    public class BaseListActivity : ListActivity
    {
        public BaseListActivity()
            : base()
        {
        }

        protected AlertDialog AlertDialogCreator(string title)
        {
            var builder = new AlertDialog.Builder(this);

            builder.SetTitle(title);
            builder.SetPositiveButton("Ok", (c, e) => { });

            return builder.Create();
        }

        /// <summary>
        /// Subclasses call this after a failed fetch; the screen only finishes once the user
        /// presses Ok.
        /// </summary>
        protected void DoExit()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetPositiveButton("Ok", (c, e) =>
            {
                this.Finish();
            });
            builder.SetMessage("Sessie verlopen, opnieuw inloggen alstublieft");
            builder.SetTitle("Valrovel");
            builder.Show();
        }

        protected bool Logout()
        {
            // Remove idToken from prefs and go to login screen
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            var prefEditor = prefs.Edit();
            prefEditor.Remove("idToken");
            // Commit writes the removal synchronously, before the login activity is started.
            prefEditor.Commit();

            StartActivity(typeof(LoginActivity));
            // Finishing this screen keeps it off the back stack behind the login screen.
            this.Finish();

            // Returning true tells Android the menu selection was handled.
            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            switch (item.ItemId)
            {
                case 0:
                    return Logout();
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
    }
}
