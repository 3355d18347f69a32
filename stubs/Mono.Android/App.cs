/*
 * Stand-in for Android's Android.App (not Android itself): activities, list activities and the
 * alert, progress and date dialogs, run by the Device class of this stand-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Activity : Context
    {
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal View Content;
        internal readonly Menu OptionsMenu = new Menu();

        public Context BaseContext
        {
            get { return this; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        public ContentResolver ContentResolver
        {
            get { return new ContentResolver(); }
        }

        internal string Title
        {
            get
            {
                var attribute = (ActivityAttribute)GetType().GetCustomAttributes(typeof(ActivityAttribute), true).FirstOrDefault();
                return attribute == null ? GetType().Name : attribute.Label;
            }
        }

        internal void Create()
        {
            // Only OnCreate and then OnCreateOptionsMenu are called here, one right after the
            // other; Android calls the options menu later, once the activity is shown, and also
            // runs OnStart and OnResume, which this stub does not have.
            OnCreate(null);
            OnCreateOptionsMenu(OptionsMenu);
        }

        internal void DeliverResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal bool SelectMenuItem(IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void SetContentView(int layoutResId)
        {
            Content = LayoutInflater.Inflate(layoutResId, null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Content == null ? null : Content.FindViewById<T>(id);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public void StartActivity(Intent intent)
        {
            // Unlike Android, which only queues the new activity and creates it after the current
            // method returns, this runs the new activity's OnCreate before StartActivity returns.
            Phone.Start(this, intent, -1);
        }

        public void StartActivityForResult(Type type, int requestCode)
        {
            StartActivityForResult(new Intent(this, type), requestCode);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Phone.Start(this, intent, requestCode);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish()
        {
            // The activity is removed at once and its result reaches the caller's OnActivityResult
            // before Finish returns; Android does both later, after the current method has
            // returned.
            Phone.Finish(this);
        }

        public void RunOnUiThread(Action action)
        {
            // The action runs on the calling thread, under the device's UI lock, and RunOnUiThread
            // returns only when it is done; Android runs it at once only when already on the UI
            // thread, and otherwise queues it and returns.
            Phone.OnUi(action);
        }
    }

    public class ListActivity : Activity
    {
        public ListView ListView
        {
            get
            {
                if (Content == null)
                {
                    Content = new ListView(this) { Id = Android.Resource.Id.List, IdName = "list" };
                }
                return Content.FindViewById<ListView>(Android.Resource.Id.List);
            }
        }

        protected virtual void OnListItemClick(ListView l, View v, int position, long id)
        {
        }

        internal void ListItemClick(ListView l, View v, int position)
        {
            // The id is always the position here, not the adapter's GetItemId as on Android.
            OnListItemClick(l, v, position, position);
        }
    }

    /// <summary>
    /// A dialog shown over its activity until it is hidden, pressed or the activity finishes.
    /// </summary>
    public abstract class Dialog
    {
        internal readonly Context Owner;
        internal string DialogTitle;
        internal string Message;

        protected Dialog(Context context)
        {
            Owner = context;
        }

        public void Show()
        {
            Owner.Phone.CheckUiThread();
            Owner.Phone.ShowDialog(this);
        }

        public void Hide()
        {
            Owner.Phone.CheckUiThread();
            Owner.Phone.CloseDialog(this);
        }

        public void Dismiss()
        {
            Hide();
        }

        internal abstract string Describe();
    }

    public class AlertDialog : Dialog
    {
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        private AlertDialog(Context context) : base(context)
        {
        }

        internal override string Describe()
        {
            return "[dialog] " + string.Join(" - ", new[] { DialogTitle, Message }.Where(s => s != null))
                + "  buttons: " + string.Join(", ", Buttons.Select(b => b.Key));
        }

        public class Builder
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                _dialog.DialogTitle = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                // Each call adds one more button to the list; on Android the dialog keeps one
                // positive and one negative button, and calling the same setter again replaces
                // that button.
                return SetPositiveButton(text, handler);
            }

            public AlertDialog Create()
            {
                return _dialog;
            }

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }

    public class ProgressDialog : Dialog
    {
        private ProgressDialog(Context context) : base(context)
        {
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context) { DialogTitle = title, Message = message };
            dialog.Show();
            return dialog;
        }

        public static ProgressDialog Show(Context context, string title, string message)
        {
            return Show(context, title, message, false);
        }

        internal override string Describe()
        {
            return "[progress] " + DialogTitle + " - " + Message;
        }
    }

    public class DatePickerDialog : Dialog
    {
        internal readonly DateTime Preset;
        internal readonly EventHandler<DateSetEventArgs> Callback;

        /// <param name="monthOfYear">Zero-based, as on Android.</param>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context)
        {
            Callback = callBack;
            Preset = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        internal override string Describe()
        {
            return "[date] " + Preset.ToString("yyyy-MM-dd");
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; private set; }
        }
    }
}
