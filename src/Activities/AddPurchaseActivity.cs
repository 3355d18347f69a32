/*
 * Collects one purchase expense and uploads it. A five-row list gathers a photo, date, contact,
 * label and tax rate, and two text fields take an invoice number and an amount. Rows launch
 * dialogs or child activities by position. OnActivityResult copies each returned pick from the
 * result extras and the static UploadConstant properties into _expense, and rebuilds the adapter
 * so the row subtitles refresh. SaveExpense checks every field in a fixed order, sends the expense
 * through PurchaseInvoiceService with either a company id or a typed company name, and on success
 * ResetState clears _expense, the static picks and the rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Auth0.SDK;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using WELTADOR.Valrovel.Apps.Droid.CustomControls;
using WELTADOR.Valrovel.Apps.Droid.Model;
using WELTADOR.Valrovel.Apps.Droid.Services;
using Java.Nio.Channels;
using File = Java.IO.File;
using Environment = Android.OS.Environment;
using Stream = System.IO.Stream;
using Uri = Android.Net.Uri;

namespace WELTADOR.Valrovel.Apps.Droid.Activities
{
    /// <summary>
    /// Listing orientation, keyboard and screen-size changes here stops Android from recreating the
    /// activity on rotation, so in-memory picks such as _expense, _items and _file survive while
    /// the user is filling in the form.
    /// </summary>
    [Activity(Label = "Valrovel", ConfigurationChanges = ConfigChanges.Orientation|ConfigChanges.KeyboardHidden|ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AddPurchaseActivity : Activity
    {
        /// <summary>
        /// Public Pictures subfolder for camera captures; it is set only when OnCreate finds a
        /// camera app, and TakeAPicture builds every photo path inside it.
        /// </summary>
        private File _dir;
        private Uri outputFileUri;
        /// <summary>
        /// Accumulates the user's picks. Its nullable members stay null until chosen, which is how
        /// SaveExpense tells which field is still missing.
        /// </summary>
        private Expense _expense;
        /// <summary>
        /// Path of the latest camera capture, set before the camera is launched and read back in
        /// OnActivityResult.
        /// </summary>
        private File _file;
        private TextView _taxRateValueLabel;
        /// <summary>
        /// Row order is load-bearing: OnListItemClick and OnActivityResult address rows by index 0
        /// to 4, and ResetState rebuilds the same list, so all three must change together. Row 0's
        /// Image holds the bitmap that SaveExpense uploads.
        /// </summary>
        private List<MenuItem> _items = new List<MenuItem>
        {
            new MenuItem {Header = "Foto", Subtitle = "Voeg een foto toe"},
            new MenuItem {Header = "Datum", Subtitle = "Selecteer een datum"},
            new MenuItem {Header = "Contact", Subtitle = "Voeg een contact toe"},
            new MenuItem {Header = "Label", Subtitle = "Voeg een label toe"},
            new MenuItem {Header = "BTW Tarief", Subtitle = "Voeg een BTW Tarief toe"}
        };

        private ListView _listView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _expense = new Expense();
            SetContentView(Resource.Layout.AddPurchaseActivity);
           

            _listView = FindViewById<ListView>(Resource.Id.purchaseListView);
            // The adapter wraps _items, and the other methods replace it with a new adapter after
            // editing a row rather than notifying the old one.
            _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
            _listView.ItemClick += OnListItemClick;
            var subscriptionLabel = FindViewById<TextView>(Resource.Id.subscriptionLabel);
            subscriptionLabel.Text = CurrentUser.Subscription;
       
                FindViewById<Button>(Resource.Id.btnUpload).Click += SaveExpense;

                // Without an app that handles image capture, _dir stays null and no folder is
                // created.
                if (IsThereAnAppToTakePictures())
                {
                    CreateDirectoryForPictures();
                }
        }

        private void OpenImageIntent()
        {
            File file = new File(Environment.ExternalStorageDirectory + File.Separator + "Valrovel" + File.Separator);
            file.Mkdirs();

            String fileName = String.Format("uitgave_{0}.jpg", Guid.NewGuid());
            File photo = new File(file, fileName);

            outputFileUri = Uri.FromFile(photo);

            var galleryIntent = new Intent();
            galleryIntent.SetType("image/*");
            galleryIntent.SetAction(Intent.ActionGetContent);

            var captureIntent = new Intent(MediaStore.ActionImageCapture);

            Intent chooserIntent = Intent.CreateChooser(captureIntent, "Kies Bron");
            chooserIntent.PutExtras(galleryIntent);

            StartActivityForResult(chooserIntent, RequestCodeConstants.CameraIntent);
        }
        /// <summary>
        /// Position maps directly to the _items index. Date is chosen in place, and contact, label
        /// and tax rate come back through OnActivityResult under their request codes.
        /// </summary>
        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            switch (e.Position)
            {
                case 0:
                    TakeAPicture(this, new EventArgs());
                    break;
                case 1:
                    // DatePickerDialog takes a zero-based month, hence Month - 1: in March,
                    // DateTime.Now.Month is 3 and the dialog receives 2. The dialog opens on
                    // today's date.
                    DatePickerDialog dateDialog = new DatePickerDialog(this, (s, dateEventArgs) =>
                    {
                        RunOnUiThread(() =>
                        {
                            // Subtitle uses the short date pattern of the current culture, and the
                            // adapter is rebuilt so the row redraws.
                            _items[1].Subtitle = dateEventArgs.Date.ToString("d");
                            _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
                        });
                        // Setting InvoiceDate is what satisfies the date check in SaveExpense.
                        _expense.InvoiceDate = dateEventArgs.Date;
                    }, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);

                    dateDialog.Show();
                    break;
                case 2:
                    StartActivityForResult(typeof(CompanyListActivity), RequestCodeConstants.ContactPickerIntent);
                    break;
                case 3:
                    StartActivityForResult(typeof(LabelListActivity), RequestCodeConstants.LabelPickerIntent);
                    break;
                case 4:
                    StartActivityForResult(typeof(TaxRateActivity), RequestCodeConstants.TaxRatePickerIntent);
                    break;
            }
        }

        /// <summary>
        /// Every branch rebuilds the adapter after changing a row so the list shows the new
        /// subtitle or image.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            Console.WriteLine(resultCode.ToString());
            base.OnActivityResult(requestCode, resultCode, data);



            // A cancelled child may pass an error text in the errorcode extra. It is shown as a
            // dialog title, and no pick is changed in either case.
            if (resultCode == Result.Canceled)
            {
                if (data != null && data.GetStringExtra("errorcode") != null)
                {
                    AlertDialogCreator(data.GetStringExtra("errorcode")).Show();
                }
                return;
            }
            switch (requestCode)
            {
                case RequestCodeConstants.CameraIntent:
                    bool isCamera;
                    if (data == null)
                        isCamera = true;
                    else
                    {
                        string action = data.Action;
                        isCamera = action != null && action.Equals(MediaStore.ActionImageCapture);
                    }

                    // The photo is read from _file, set by TakeAPicture before launching the
                    // camera, rather than from the returned intent. A FileNotFoundException is
                    // swallowed, leaving row 0 without an image, so SaveExpense will keep asking
                    // for a photo.
                    Uri galleryUrl = Uri.FromFile(_file);
                    try
                    {
                        _items[0].Image = MediaStore.Images.Media.GetBitmap(ContentResolver, galleryUrl);
                        _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
                    }
                    catch (FileNotFoundException)
                    {
                    }


                    break;
                case RequestCodeConstants.FilePickerIntent:
                    _items[0].Image = MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data);
                    _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
                    break;
                // The contact name comes from the extra, while the id comes from the static pick
                // set by CompanyListActivity. A Guid.Empty id marks a name typed in that picker,
                // so the name itself is also stored for upload.
                case RequestCodeConstants.ContactPickerIntent:
                    _items[2].Subtitle = data.GetStringExtra("contact");
                    _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
                    if (UploadConstant.Company != null)
                    {
                        _expense.CompanyId = UploadConstant.Company.Id;
                        if (UploadConstant.Company.Id == Guid.Empty)
                            _expense.CompanyName = data.GetStringExtra("contact");
                    }
                    break;
                case RequestCodeConstants.LabelPickerIntent:
                    _items[3].Subtitle = data.GetStringExtra("label");
                    _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
                    // LabelId is taken from the static UploadConstant.Label, not from the intent.
                    _expense.LabelId = UploadConstant.Label.Id;
                    if (UploadConstant.TaxRate != null)
                    {
                        _taxRateValueLabel = FindViewById<TextView>(Resource.Id.btwTarief);
                        if (_taxRateValueLabel != null)
                        {
                            _taxRateValueLabel.Text = UploadConstant.TaxRate.Description;
                            _expense.TaxRateId = UploadConstant.TaxRate.Id;
                        }
                    }
                    break;
                case RequestCodeConstants.TaxRatePickerIntent:
                    _items[4].Subtitle = data.GetStringExtra("taxrate");
                    _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
                    // TaxRateId is taken from the static UploadConstant.TaxRate; the extra only
                    // supplies the display text.
                    _expense.TaxRateId = UploadConstant.TaxRate.Id;
                    break;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Item ids 0 and 1 are the ones matched in OnOptionsItemSelected.
            menu.Add(0, 0, 0, "Uitloggen");
            menu.Add(0, 1, 0, "Wijzig administratie");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case 0:
                    return Logout();
                case 1:
                    return ChangeSubscription();
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Commit writes the removal of the stored token synchronously before the Auth0 client logs
        /// out. Finish keeps Back from returning to this form after the login screen opens.
        /// </summary>
        private bool Logout()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.Remove("idToken");
            editor.Commit();
            var client = new Auth0Client(Auth0Constants.Domain, Auth0Constants.ClientId, Auth0Constants.ClientSecret);
            client.Logout();
            StartActivity(typeof(LoginActivity));
            Finish();
            return true;
        }

        /// <summary>
        /// Finishing drops every unsaved pick on this form.
        /// </summary>
        private bool ChangeSubscription()
        {
            StartActivity(typeof(SubscriptionsListActivity));
            Finish();
            return true;
        }

        private static float ExifOrientationToDegrees(int exifOrientation)
        {
            if (exifOrientation == 6)
            {
                return 90;
            }
            else if (exifOrientation == 3)
            {
                return 180;
            }
            else if (exifOrientation == 8)
            {
                return 270;
            }
            return 0;
        }

        /// <summary>
        /// True when at least one installed activity can handle the image-capture intent with
        /// default matching.
        /// </summary>
        private bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            var availableActivities = PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        private void CreateDirectoryForPictures()
        {
            Console.WriteLine(Environment.ExternalStorageState);
            // Mkdirs also creates any missing parent directories under the public Pictures folder.
            _dir = new File(Environment.GetExternalStoragePublicDirectory(Environment.DirectoryPictures), "Valrovel");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
            Console.WriteLine(_dir.Path);
        }

        /// <summary>
        /// Each capture gets a fresh GUID file name, so earlier photos are never overwritten.
        /// EXTRA_OUTPUT asks the camera to write the full image to that file, which is why
        /// OnActivityResult reads _file instead of the returned data.
        /// </summary>
        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            _file = new File(_dir, String.Format("uitgave_{0}.jpg", Guid.NewGuid()));
            Console.WriteLine(_file.Path);
            intent.PutExtra(MediaStore.ExtraOutput, Uri.FromFile(_file));
            StartActivityForResult(intent, RequestCodeConstants.CameraIntent);
        }

        /// <summary>
        /// OnBackPressed routes here, so Back asks for confirmation and finishes only on the
        /// positive button.
        /// </summary>
        private void DoExit()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);

            alert.SetPositiveButton("Ok", (c, e) =>
            {
                Finish();
            });
            alert.SetNegativeButton("Annuleren", (c, e) => { });
            alert.SetMessage("Wilt u de app afsluiten?");
            alert.SetTitle("Valrovel");
            alert.Show();
        }

        public override void OnBackPressed()
        {
            DoExit();
        }

        /// <summary>
        /// The static picks are cleared so the next expense cannot inherit the last contact, label
        /// or tax rate. A fresh list drops the photo and restores the subtitles. SaveExpense calls
        /// this from RunOnUiThread because it touches views.
        /// </summary>
        private void ResetState()
        {
            _expense = new Expense();
            UploadConstant.Company = null;
            UploadConstant.Label = null;
            UploadConstant.TaxRate = null;
            _items = new List<MenuItem>
            {
                new MenuItem {Header = "Foto", Subtitle = "Voeg een foto toe"},
                new MenuItem {Header = "Datum", Subtitle = "Selecteer een datum"},
                new MenuItem {Header = "Contact", Subtitle = "Voeg een contact toe"},
                new MenuItem {Header = "Label", Subtitle = "Voeg een label toe"},
                new MenuItem {Header = "BTW Tarief", Subtitle = "Voeg een BTW Tarief toe"}
            };
            _listView.Adapter = new AddPurchaseMenuAdapter(this, _items);
            FindViewById<EditText>(Resource.Id.invoiceNumberEditText).Text =
                string.Empty;
            FindViewById<EditText>(Resource.Id.amountEditText).Text =
                string.Empty;
        }

        /// <summary>
        /// The text is used as the dialog title, and the single button only closes the dialog.
        /// </summary>
        private AlertDialog AlertDialogCreator(string title)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(title);
            alert.SetPositiveButton("Ok", (c, e) =>
            {
            });
            return alert.Create();
        }
        /// <summary>
        /// Checks run in a fixed order and stop at the first gap with a dialog: photo, date,
        /// contact, label, tax rate, invoice number, amount. Only then is the upload started.
        /// </summary>
        private void SaveExpense(object sender, EventArgs e)
        {
            var isCompanyNameUploaded = false;
            if (_items[0].Image == null)
            {
                AlertDialogCreator("maak een foto of selecteer een betaande foto").Show();
                return;
            }
            if (_expense.InvoiceDate == null)
            {
                AlertDialogCreator("Selecteer een datum").Show();
                return;
            }
            // A contact counts as given when either a company id or a typed name is present.
            if (_expense.CompanyId == null && string.IsNullOrEmpty(_expense.CompanyName))
            {
                AlertDialogCreator("Selecteer een contact").Show();
                return;
            }
            if (_expense.LabelId == null)
            {
                AlertDialogCreator("Selecteer een label").Show();
                return;
            }
            if (_expense.TaxRateId == null)
            {
                AlertDialogCreator("Selecteer een BTW tarief").Show();
                return;
            }

                if (string.IsNullOrWhiteSpace(FindViewById<EditText>(Resource.Id.invoiceNumberEditText).Text))
                {
                    AlertDialogCreator("Vul een factuurnummer in").Show();
                    return;
                }
                _expense.InvoiceNumber = FindViewById<EditText>(Resource.Id.invoiceNumberEditText).Text;
            

                decimal amount;
                // Commas become points before an invariant parse, so "12,50" becomes 12.50.
                // "1.234,50" becomes "1.234.50", which has two decimal points, fails to parse, and
                // shows the amount dialog.
                if (
                    !decimal.TryParse(FindViewById<EditText>(Resource.Id.amountEditText).Text.Replace(',', '.'),
                        System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out amount))
                {
                    AlertDialogCreator("Vul een bedrag in").Show();
                    return;
                }
                _expense.Amount = amount;

            // A Guid.Empty id marks a typed contact, which selects the name-based upload overload
            // below.
            if (_expense.CompanyId == Guid.Empty)
                isCompanyNameUploaded = true;
            Console.WriteLine("Fields validated, save expense");
            // The progress dialog is dismissed in both outcomes of the upload continuation.
            ProgressDialog progressDialog = ProgressDialog.Show(this, "Even geduld..", "bezig met opslaan");
            PurchaseInvoiceService service = new PurchaseInvoiceService();
            if (!isCompanyNameUploaded)
            {
                if (_expense.CompanyId != null)
                    service.UploadPurchaseInvoiceAsync(_expense.InvoiceDate.Value, _expense.CompanyId.Value,
                        _expense.LabelId.Value, _expense.TaxRateId.Value, _expense.InvoiceNumber, _expense.Amount,
                        ToByteArray(_items[0].Image)).ContinueWith((r) => RunOnUiThread(() =>
                        {
                            // ContinueWith runs off the UI thread, so dialogs and ResetState are
                            // posted back with RunOnUiThread. Only a completed, non-faulted task
                            // counts as saved, and the form is reset before the confirmation
                            // appears.
                            if (!r.IsFaulted && r.IsCompleted)
                            {
                                ResetState();
                                progressDialog.Dismiss();
                                AlertDialogCreator("Uitgave opgeslagen").Show();
                            }
                            else
                            {
                                progressDialog.Dismiss();
                                AlertDialogCreator("Oeps, er is iets foutgegaan").Show();
                            }

                        }));
            }
            else
            {
                // Same flow as the id branch, but it sends CompanyName instead of a company id.
                service.UploadPurchaseInvoiceAsync(_expense.InvoiceDate.Value, _expense.CompanyName,
                    _expense.LabelId.Value, _expense.TaxRateId.Value, _expense.InvoiceNumber, _expense.Amount,
                    ToByteArray(_items[0].Image)).ContinueWith((r) => RunOnUiThread(() =>
                    {
                        if (!r.IsFaulted && r.IsCompleted)
                        {
                            ResetState();
                            progressDialog.Dismiss();
                            AlertDialogCreator("Uitgave opgeslagen").Show();
                        }
                        else
                        {
                            progressDialog.Dismiss();
                            AlertDialogCreator("Oeps, er is iets foutgegaan").Show();
                        }

                    }));
            }
        }

        private void SetupButton(Button button)
        {
            button.TextSize = 60;
            button.Typeface = Typefaces.Get(BaseContext, "Fonts/FontAwesome.ttf");
            button.SetTextColor(ColorConstants.Blue);
        }

        private void SetupLabel(TextView text)
        {
            text.Typeface = Typefaces.Get(BaseContext, "Fonts/OpenSans-Bold.ttf");
            text.TextSize = 14;
        }

        private void SetupValueLabel(TextView text)
        {
            text.Typeface = Typefaces.Get(BaseContext, "Fonts/OpenSans-Light.ttf");
            text.TextSize = 14;
            text.SetTextColor(ColorConstants.Blue);
        }

        /// <summary>
        /// Compresses the bitmap as JPEG at quality 100 into memory and returns the whole buffer,
        /// which becomes the upload payload.
        /// </summary>
        public static byte[] ToByteArray(Bitmap image)
        {
            MemoryStream stream = new MemoryStream();
            image.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);

            return stream.ToArray();
        }
    }

    /// <summary>
    /// Plain holder for the form's picks. Null in a nullable member means the field has not been
    /// chosen yet.
    /// </summary>
    class Expense
    {
        public Drawable Image;
        public Guid? CompanyId { get; set; }
        public Guid? LabelId { get; set; }
        public int? TaxRateId { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public decimal Amount { get; set; }
        public string CompanyName { get; set; }
    }
}
