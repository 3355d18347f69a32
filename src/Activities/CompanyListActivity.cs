/*
 * Lets the user choose a contact, either from companies fetched through CompanyService and sorted
 * by name, or by typing a name. Either way the choice is stored in UploadConstant.Company,
 * returned with Result.Ok and a contact extra holding the name, and the activity finishes.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Environment = System.Environment;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using WELTADOR.Valrovel.Apps.Droid.CustomControls;
using WELTADOR.Valrovel.Apps.Droid.Model;
using WELTADOR.Valrovel.Apps.Droid.Services;
using Java.Net;
using System.Collections.Generic;

namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    [Activity(Label = "Contacten")]
    public class CompanyListActivity : BaseListActivity
    {
        /// <summary>
        /// Holds the sorted list that backs the adapter, so a click position indexes it directly.
        /// </summary>
        private List<Company> _companies = new List<Company>();
        private CompanyAdapter _listAdapter;
        private string _companyName;
        private ListView _listView;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CompanyListActivity);
            _listView = ListView;
            GetCompanies();
            _listView.ItemClick += OnListItemClick;

            var searchCompanyButton = FindViewById<Button>(Resource.Id.searchCompanyButton);
            searchCompanyButton.TextSize = 40;
            searchCompanyButton.Typeface = Typefaces.Get(BaseContext, "Fonts/FontAwesome.ttf");
            searchCompanyButton.SetTextColor(ColorConstants.Blue);
            searchCompanyButton.Click += (sender, e) =>
            {
                _companyName = FindViewById<TextView>(Resource.Id.searchCompanyEditText).Text;
                if (!string.IsNullOrWhiteSpace(_companyName))
                {
                    // A typed name yields a Company with only Name set, which the caller treats as
                    // a free-text contact when its Id is Guid.Empty.
                    UploadConstant.Company = new Company { Name = _companyName};
                    SetResult(Result.Ok, new Intent().PutExtra("contact", _companyName));
                    Finish();
                }
                else
                {
                    AlertDialogCreator("Vul een naam in").Show();
                    return;
                }
            };

        }
        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var company = _companies[e.Position];
            UploadConstant.Company = company;
            SetResult(Result.Ok, new Intent().PutExtra("contact", company.Name));
            Finish();
        }


        private void GetCompanies()
        {
            var progressDialog = ProgressDialog.Show(this, "Even geduld...", "Contacten ophalen", true);
            CompanyService service = new CompanyService();
            // The continuation runs on a worker thread. _companies is replaced there and only the
            // adapter work is posted to the UI thread. Any exception dismisses the dialog and
            // calls DoExit.
            service.GetCompaniesAsync().ContinueWith((t) =>
            {
                if (t.Exception == null)
                {
                    _companies = t.Result.OrderBy(c => c.Name).ToList();
                    RunOnUiThread(() =>
                    {
                        // The adapter is created only on the first successful load; later loads
                        // just dismiss the dialog.
                        if (_listAdapter == null)
                        {
                            _listAdapter = new CompanyAdapter(this, _companies.ToArray());
                            ListView.Adapter = _listAdapter;
                            progressDialog.Dismiss();
                        }
                        else
                        {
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
