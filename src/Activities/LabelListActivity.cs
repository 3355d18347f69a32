/*
 * Shows the booking labels that fit the chosen contact and hands the tapped one back to the
 * calling activity. OnCreate starts GetLabels, which fetches all labels in the background, filters
 * them by the contact's country, and binds the list on the UI thread. A tap stores the full label
 * in the shared UploadConstant state, may also set the tax rate the label points to, and finishes
 * with the label name as result. UploadConstant.Company must be set before this screen opens;
 * otherwise it finishes as cancelled with an error text.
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
using WELTADOR.Valrovel.Apps.Droid.CustomControls;
using Android.Preferences;

namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    [Activity(Label = "Labels")]
    class LabelListActivity : BaseListActivity
    {
        private LabelAdapter _listAdapter;
        /// <summary>
        /// Holds the filtered labels in the same order as the adapter's array, so a tapped position
        /// indexes straight into it; each fetch replaces the list.
        /// </summary>
        private List<Label> _labels = new List<Label>();
        /// <summary>
        /// Only filled when a tapped label carries a tax rate id and no rate has been chosen yet.
        /// </summary>
        private List<TaxRate> _taxRates = new List<TaxRate>();

        public LabelListActivity() : base()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            GetLabels();
        }

        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            // The position matches _labels because the adapter was built from a snapshot of this
            // same list.
            var label = _labels[position];

            UploadConstant.Label = label;

            // A label without a TaxRateId leaves UploadConstant.TaxRate as it is.
            if (label.TaxRateId.HasValue)
            {
                // Rates are fetched only when none is chosen yet; the result is sorted by
                // description and then searched for the label's rate id.
                if (UploadConstant.TaxRate == null)
                {
                    var progressDialog = ProgressDialog.Show(this, "Even geduld...", "Btw tarieven ophalen", true);

                    // The continuation runs in the background; the label goes back from it, once
                    // the rate has been looked up and the dialog dismissed. A failed fetch ends
                    // with the session-expired dialog from the base DoExit.
                    new TaxRateService().GetTaxRatesAsync().ContinueWith(r =>
                        {
                            if (r.Exception != null)
                            {
                                RunOnUiThread(() =>
                                {
                                    progressDialog.Dismiss();
                                    DoExit();
                                });
                                return;
                            }

                            _taxRates = r.Result.OrderBy(u => u.Description).ToList();

                            SelectTaxRate(label.TaxRateId.Value);
                            RunOnUiThread(() =>
                            {
                                progressDialog.Dismiss();
                                ReturnLabel(label);
                            });
                        });
                    return;
                }
                else
                {
                    SelectTaxRate(label.TaxRateId.Value);
                }
            }

            ReturnLabel(label);
        }

        private void ReturnLabel(Label label)
        {
            // The caller receives only the label's name under the "label" key; the full label
            // travels through UploadConstant.Label.
            Intent data = new Intent().PutExtra("label", label.Name);

            SetResult(Result.Ok, data);

            this.Finish();
        }

        private void GetLabels()
        {
            // The dialog stays up until the continuation dismisses it on the UI thread, on both
            // success and failure.
            var progressDialog = ProgressDialog.Show(this, "Even geduld...", "Labels ophalen", true);

            var labelService = new LabelService();

            labelService.GetLabelsAsync().ContinueWith(t =>
            {
                // A faulted fetch sets t.Exception, which leads to the session-expired dialog from
                // the base DoExit.
                if (t.Exception == null)
                {
                    // Every branch keeps only labels with LabelCategoryId 2, and the contact's
                    // country narrows that by JournalAccountCode. For a contact whose country has
                    // IsEUCountry true and an Id other than 154, only category-2 labels with
                    // account code "302", in any letter case, remain.
                    if (UploadConstant.Company != null)
                    {
                        if (UploadConstant.Company.Id != Guid.Empty)
                        {
                            // Country Id 154, or no country at all, gets the same category-2 set
                            // as a contact whose Id is Guid.Empty.
                            if (UploadConstant.Company.Country == null || UploadConstant.Company.Country.Id == 154)
                            {
                                _labels = t.Result.Where(l => l.LabelCategoryId == 2).ToList();
                            }
                            else if (UploadConstant.Company.Country.IsEUCountry)
                            {
                                _labels = t.Result.Where(l => l.LabelCategoryId == 2 && l.JournalAccountCode.Equals("302", StringComparison.OrdinalIgnoreCase)).ToList();
                            }
                            else
                            {
                                _labels = t.Result.Where(l => l.LabelCategoryId == 2 && l.JournalAccountCode.Equals("303", StringComparison.OrdinalIgnoreCase)).ToList();
                            }
                        }
                        else
                        {
                            _labels = t.Result.Where(l => l.LabelCategoryId == 2).ToList();
                        }
                    }
                    else
                    {
                        // Without a contact the activity returns Canceled, with the message under
                        // the "errorcode" key.
                        Intent data = new Intent().PutExtra("errorcode", "Kies eerst een contact");
                        SetResult(Result.Canceled, data);
                        this.Finish();
                    }

                    // The adapter and ListView may only be touched on the UI thread, so binding is
                    // posted there from the background continuation.
                    RunOnUiThread(() =>
                    {
                        if (_listAdapter == null)
                        {
                            // The adapter copies _labels into an array once; later changes to the
                            // list do not reach it.
                            _listAdapter = new LabelAdapter(this, _labels.ToArray());
                            this.ListView.Adapter = _listAdapter;
                            _listAdapter.NotifyDataSetChanged();

                            progressDialog.Dismiss();
                        }
                        else
                        {
                            _listAdapter.NotifyDataSetChanged();
                            progressDialog.Dismiss();
                        }
                    });
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        progressDialog.Dismiss();
                        DoExit();
                    });
                }
            });
        }

        /// <summary>
        /// SingleOrDefault gives null when no rate has this id, and the current TaxRate is then
        /// kept. It throws if two rates share the id.
        /// </summary>
        private void SelectTaxRate(int taxRateId)
        {
            var taxRate = _taxRates.SingleOrDefault(t => t.Id == taxRateId);
            if (taxRate != null)
            {
                UploadConstant.TaxRate = taxRate;
            }
        }
    }
}
