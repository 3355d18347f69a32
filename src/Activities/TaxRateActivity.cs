/*
 * Lists the VAT rates that apply to the chosen contact and returns the tapped rate to the calling
 * activity. OnCreate starts GetTaxRates, which fetches every rate in the background. It filters
 * them by the contact's country, EU membership and whether the contact is a company, then binds
 * the result on the UI thread. A tap stores the full rate in UploadConstant.TaxRate and returns
 * its description. UploadConstant.Company must be set first; otherwise the screen finishes as
 * cancelled.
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
    [Activity(Label = "Btw tarieven")]
    class TaxRateActivity : BaseListActivity
    {
        private TaxRateAdapter _listAdapter;
        /// <summary>
        /// Filtered rates in adapter order, so a tapped position indexes straight into this list.
        /// </summary>
        private List<TaxRate> _taxRates = new List<TaxRate>();

        public TaxRateActivity() : base()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            GetTaxRates();
        }

        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            var taxRate = _taxRates[position];

            // The full rate is shared through UploadConstant; the caller gets only its Description
            // under the "taxrate" key.
            UploadConstant.TaxRate = taxRate;

            Intent data = new Intent().PutExtra("taxrate", taxRate.Description);
            SetResult(Result.Ok, data);

            this.Finish();
        }

        private void GetTaxRates()
        {
            var progressDialog = ProgressDialog.Show(this, "Even geduld...", "Btw Tarieven ophalen", true);

            var taxRateService = new TaxRateService();

            // The country is read once, before the fetch, and is null when no contact is chosen.
            var country = UploadConstant.Company != null ? UploadConstant.Company.Country : null;

            // Rate country codes are compared with this code ignoring case, so "nl" also matches.
            const string NetherlandsCode = "NL";

            taxRateService.GetTaxRatesAsync().ContinueWith(r =>
            {
                // On a faulted fetch the dialog is dismissed and the session-expired dialog is shown
                // instead.
                if (r.Exception == null)
                {
                    if (UploadConstant.Company != null)
                    {
                        // The filter depends on the contact: a Guid.Empty Id keeps rates flagged
                        // Dutch, and no country keeps CountryCode NL. A non-EU country keeps rates
                        // flagged Other. An EU country named Nederland keeps CountryCode NL, and
                        // any other EU country keeps EU rates for NL or the contact's IsoCode. For
                        // an EU company contact with IsoCode "BE", the rates kept have EU and
                        // DisplayForEUCompany true and code NL or BE.
                        if (UploadConstant.Company.Id != Guid.Empty)
                        {
                            if (country != null)
                            {
                                if (country.IsEUCountry)
                                {
                                    // The Netherlands is recognised by the country's name,
                                    // compared without case, not by its IsoCode.
                                    if (country.Name.Equals("Nederland", StringComparison.OrdinalIgnoreCase))
                                    {
                                        _taxRates = r.Result.Where(i => i.CountryCode.Equals(NetherlandsCode, StringComparison.OrdinalIgnoreCase)).ToList();
                                    }
                                    else if (UploadConstant.Company.IsCompany)
                                    {
                                        // Company contacts see the rates of both NL and their own
                                        // country, limited to those flagged for EU companies.
                                        _taxRates = r.Result.Where(i => i.EU && i.DisplayForEUCompany && (i.CountryCode.Equals(NetherlandsCode, StringComparison.OrdinalIgnoreCase) || i.CountryCode.Equals(country.IsoCode, StringComparison.OrdinalIgnoreCase))).ToList();
                                    }
                                    else
                                    {
                                        // Consumer contacts get the same two countries, limited to
                                        // those flagged for EU consumers.
                                        _taxRates = r.Result.Where(i => i.EU && i.DisplayForEUConsumer && (i.CountryCode.Equals(NetherlandsCode, StringComparison.OrdinalIgnoreCase) || i.CountryCode.Equals(country.IsoCode, StringComparison.OrdinalIgnoreCase))).ToList();
                                    }
                                }
                                else
                                {
                                    _taxRates = r.Result.Where(i => i.Other).ToList();
                                }
                            }
                            else
                            {
                                _taxRates = r.Result.Where(i => i.CountryCode.Equals(NetherlandsCode, StringComparison.OrdinalIgnoreCase)).ToList();
                            }
                        }
                        else
                        {
                            _taxRates = r.Result.Where(i => i.Dutch).ToList();
                        }
                    }
                    else
                    {
                        // Without a contact the activity returns Canceled, with the message under
                        // "errorcode".
                        Intent data = new Intent().PutExtra("errorcode", "Kies eerst een contact");
                        SetResult(Result.Canceled, data);
                        this.Finish();
                    }

                    RunOnUiThread(() =>
                    {
                        if (_listAdapter == null)
                        {
                            // The adapter copies _taxRates into an array once, so only a new
                            // adapter shows a later list.
                            _listAdapter = new TaxRateAdapter(this, _taxRates.ToArray());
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
    }
}
