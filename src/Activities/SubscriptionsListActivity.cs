/*
 * Lets the user pick the administration to work in and then opens the purchase screen. OnCreate
 * fetches the user's delegate subscriptions in the background and sorts them by company name. When
 * there is exactly one, it is taken at once and the list is never shown. A tap first asks the
 * service to make that subscription active, then records its company name in
 * CurrentUser.Subscription and moves on.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;

using WELTADOR.Valrovel.Apps.Droid.Services;
using WELTADOR.Valrovel.Apps.Droid.Model;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using Android.Preferences;
using WELTADOR.Valrovel.Apps.Droid.CustomControls;

namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    [Activity(Label = "Administraties")]
    public class SubscriptionsListActivity : BaseListActivity
    {
        private SubscriptionAdapter _subscriptionAdapter;

        /// <summary>
        /// Sorted by company name, in the same order as the adapter, so a tapped position indexes
        /// straight into it.
        /// </summary>
        private List<DelegateSubscription> _delegateSubscriptions = new List<DelegateSubscription>();

		public SubscriptionsListActivity () : base ()
		{
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            GetSubscriptions();
        }

        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            var service = new DelegateSubscriptionService();

            // The name is recorded and navigation starts only after the activation task has
            // completed successfully; a failed activation asks whether to close the app.
            service.SetActiveSubscription(_delegateSubscriptions[position].Id).ContinueWith(t =>
            {
                if (t.Exception != null)
                {
                    RunOnUiThread(() => DoExit());
                    return;
                }
                CurrentUser.Subscription = _delegateSubscriptions[position].CompanyName;
                Navigate();
            });
        }

        /// <summary>
        /// Back does not close this screen directly; the user must confirm first.
        /// </summary>
        public override void OnBackPressed()
        {
            DoExit();
        }

        /// <summary>
        /// This private DoExit hides the base one inside this class. Back, failed fetches and
        /// failed activations here ask whether to close the app instead of reporting an expired session.
        /// </summary>
        private void DoExit()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetPositiveButton("Ok", (c, e) =>
            {
                this.Finish();
            });
            // Annuleren only dismisses the dialog and leaves the screen open.
            builder.SetNegativeButton("Annuleren", (c, e) => { });
            builder.SetMessage("Wilt u de app afsluiten?");
            builder.SetTitle("Valrovel");
            builder.Show();
        }

        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }

        private void GetSubscriptions()
        {
            var progressDialog = ProgressDialog.Show(this, "Even geduld...", "Administraties ophalen", true);

            var service = new DelegateSubscriptionService();

            service.GetDelegateSubscriptionsAsync().ContinueWith(r =>
            {
                if (r.Exception == null)
                {
                    _delegateSubscriptions = r.Result.OrderBy(s => s.CompanyName).ToList();

                    // A user with a single administration goes straight to AddPurchaseActivity
                    // without seeing the list.
                    if (_delegateSubscriptions.Count == 1)
                    {
                        CurrentUser.Subscription = _delegateSubscriptions[0].CompanyName;
                        Navigate();
                    }
                    else
                    {
                        // Binding is posted to the UI thread because this continuation runs in the
                        // background.
                        RunOnUiThread(() =>
                        {
                            if (_subscriptionAdapter == null)
                            {
                                _subscriptionAdapter = new SubscriptionAdapter(this, _delegateSubscriptions.ToArray());
                                this.ListView.Adapter = _subscriptionAdapter;
                                _subscriptionAdapter.NotifyDataSetChanged();

                                progressDialog.Dismiss();
                            }
                            else
                            {
                                _subscriptionAdapter.NotifyDataSetChanged();
                                progressDialog.Dismiss();
                            }
                        });
                    }
                }
                else
                {
                    // On a failed fetch the progress dialog is dismissed and the user is asked
                    // whether to close the app.
                    RunOnUiThread(() =>
                    {
                        progressDialog.Dismiss();
                        DoExit();
                    });
                }
            });
        }

        private void Navigate()
        {
            this.StartActivity(typeof(AddPurchaseActivity));
            // Finishing means back from the purchase screen does not return to this selection.
            this.Finish();
        }
    }
}
