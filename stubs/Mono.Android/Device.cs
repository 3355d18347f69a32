/*
 * The phone of this Android stand-in (the stand-in's own class, not part of Android's API). It
 * starts an app's MainLauncher activity with a data folder, keeps the activity stack, the open
 * dialogs and a pending camera request, builds views from the app's layout files, and takes a
 * user's actions: typing, taps, list rows, menu items, back, dialog buttons, dates and pictures.
 * Every lifecycle call, user action and RunOnUiThread action runs under one UI lock, and a dialog
 * shown or hidden by a thread without it throws, as Android does off its UI thread. It runs in
 * Dutch (nl-NL), as the phone of a Dutch bookkeeping client does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Widget;

namespace Android
{
    public class Device
    {
        private static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";

        private readonly object _ui = new object();
        private readonly List<Activity> _stack = new List<Activity>();
        private readonly List<Dialog> _dialogs = new List<Dialog>();
        private Type _resource;
        private Activity _cameraCaller;
        private int _cameraRequestCode;
        private Intent _cameraIntent;

        public Device(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
        }

        /// <summary>
        /// The device the app runs on; the static parts of the platform (storage, preferences) use it.
        /// </summary>
        public static Device Current { get; private set; }

        public string DataFolder { get; private set; }

        internal string AppFolder { get; private set; }

        /// <summary>
        /// True once the last activity has finished.
        /// </summary>
        public bool Closed { get; private set; }

        public IList<Activity> Stack
        {
            get { lock (_ui) return _stack.ToList(); }
        }

        public Activity Top
        {
            get { lock (_ui) return _stack.LastOrDefault(); }
        }

        /// <summary>
        /// Starts the app's MainLauncher activity; returns when its OnCreate has run.
        /// </summary>
        public void Start(Assembly app)
        {
            Current = this;
            var dutch = new CultureInfo("nl-NL");
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = dutch;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = dutch;
            AppFolder = Path.GetDirectoryName(app.Location);
            _resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            var main = app.GetTypes().First(t => t.GetCustomAttributes<ActivityAttribute>().Any(a => a.MainLauncher));
            Start(null, new Intent(null, main), -1);
        }

        internal void OnUi(Action action)
        {
            lock (_ui)
            {
                action();
            }
        }

        /// <summary>
        /// Throws when the calling thread does not hold the UI lock, as Android does when a view is
        /// touched off its UI thread.
        /// </summary>
        internal void CheckUiThread()
        {
            if (!System.Threading.Monitor.IsEntered(_ui))
            {
                throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
            }
        }

        /// <summary>
        /// An intent naming a class starts that activity; one with only an action goes to the
        /// device, whose camera waits for a picture (see Photo).
        /// </summary>
        internal void Start(Activity caller, Intent intent, int requestCode)
        {
            lock (_ui)
            {
                if (intent.ComponentType == null)
                {
                    if (intent.Action != MediaStore.ActionImageCapture)
                    {
                        throw new InvalidOperationException("No activity found to handle " + intent.Action);
                    }
                    _cameraCaller = caller;
                    _cameraRequestCode = requestCode;
                    _cameraIntent = intent;
                    return;
                }
                var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
                activity.Phone = this;
                if (requestCode >= 0)
                {
                    activity.Caller = caller;
                    activity.RequestCode = requestCode;
                }
                var below = _stack.LastOrDefault();
                _stack.Add(activity);
                if (below != null && below.GetType().GetCustomAttributes<ActivityAttribute>().Any(a => a.NoHistory))
                {
                    Finish(below);
                }
                activity.Create();
            }
        }

        /// <summary>
        /// Removes the activity and its dialogs and hands its result to the activity that started
        /// it for a result. Finishing the last activity closes the app.
        /// </summary>
        internal void Finish(Activity activity)
        {
            lock (_ui)
            {
                if (!_stack.Remove(activity))
                {
                    return;
                }
                _dialogs.RemoveAll(d => d.Owner == activity);
                if (_cameraCaller == activity)
                {
                    _cameraIntent = null;
                }
                if (activity.Caller != null && _stack.Contains(activity.Caller))
                {
                    activity.Caller.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                }
                Closed = _stack.Count == 0;
            }
        }

        internal void ShowDialog(Dialog dialog)
        {
            lock (_ui)
            {
                if (_stack.Contains(dialog.Owner as Activity) && !_dialogs.Contains(dialog))
                {
                    _dialogs.Add(dialog);
                }
            }
        }

        internal void CloseDialog(Dialog dialog)
        {
            lock (_ui)
            {
                _dialogs.Remove(dialog);
            }
        }

        /// <summary>
        /// Builds the views of Resources/layout/NAME.axml, NAME being the Resource.Layout field
        /// with this id; SimpleListItem1 is built in.
        /// </summary>
        internal View Inflate(Context context, int layout)
        {
            if (layout == Resource.Layout.SimpleListItem1)
            {
                return new TextView(context) { Id = Resource.Id.Text1, IdName = "text1" };
            }
            var field = _resource.GetNestedType("Layout").GetFields().First(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == layout);
            var xml = XDocument.Load(Path.Combine(AppFolder, "Resources", "layout", field.Name + ".axml"));
            return Build(context, xml.Root);
        }

        private View Build(Context context, XElement element)
        {
            var name = element.Name.LocalName;
            var type = typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
            if (type == null)
            {
                throw new InvalidOperationException("Unknown view in layout: " + name);
            }
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(AndroidXml + "id");
            if (id != null)
            {
                view.IdName = id.Substring(id.IndexOf('/') + 1);
                view.Id = id.StartsWith("@android:")
                    ? (int)typeof(Resource.Id).GetField(char.ToUpperInvariant(view.IdName[0]) + view.IdName.Substring(1)).GetValue(null)
                    : (int)_resource.GetNestedType("Id").GetField(view.IdName).GetValue(null);
            }
            var text = view as TextView;
            if (text != null)
            {
                text.Text = (string)element.Attribute(AndroidXml + "text") ?? string.Empty;
                text.Hint = (string)element.Attribute(AndroidXml + "hint");
            }
            var group = view as ViewGroup;
            if (group != null)
            {
                group.Children.AddRange(element.Elements().Select(e => Build(context, e)));
            }
            return view;
        }

        private Activity TopOrThrow()
        {
            var top = _stack.LastOrDefault();
            if (top == null)
            {
                throw new InvalidOperationException("The app is closed");
            }
            return top;
        }

        private View FindView(string name)
        {
            var top = TopOrThrow();
            var view = top.Content == null ? null : top.Content.Descendants().FirstOrDefault(v => v.IdName == name);
            if (view == null)
            {
                throw new ArgumentException("No view " + name + " on " + top.Title);
            }
            return view;
        }

        private List<Dialog> TopDialogs()
        {
            var top = TopOrThrow();
            return _dialogs.Where(d => d.Owner == top).ToList();
        }

        public void Type(string view, string text)
        {
            OnUi(() => ((TextView)FindView(view)).Text = text);
        }

        public void Tap(string view)
        {
            OnUi(() => FindView(view).PerformClick());
        }

        public void Check(string view)
        {
            OnUi(() =>
            {
                var box = (CheckBox)FindView(view);
                box.Checked = !box.Checked;
            });
        }

        /// <summary>
        /// Taps row n of the screen's (first) list.
        /// </summary>
        public void Row(int n)
        {
            OnUi(() =>
            {
                var top = TopOrThrow();
                var list = top.Content == null ? null : top.Content.Descendants().OfType<ListView>().FirstOrDefault();
                if (list == null || n < 0 || n >= list.Children.Count)
                {
                    throw new ArgumentException("No row " + n + " on " + top.Title);
                }
                list.TapRow(n);
            });
        }

        public void Menu(string title)
        {
            OnUi(() =>
            {
                var top = TopOrThrow();
                var item = top.OptionsMenu.Items.FirstOrDefault(i => i.Title == title);
                if (item == null)
                {
                    throw new ArgumentException("No menu item " + title + " on " + top.Title);
                }
                top.SelectMenuItem(item);
            });
        }

        public void Back()
        {
            OnUi(() => TopOrThrow().OnBackPressed());
        }

        /// <summary>
        /// Presses a button of the open alert dialog: the dialog closes and the button's handler runs.
        /// </summary>
        public void Press(string button)
        {
            OnUi(() =>
            {
                var dialog = TopDialogs().OfType<AlertDialog>().LastOrDefault(d => d.Buttons.Any(b => b.Key == button));
                if (dialog == null)
                {
                    throw new ArgumentException("No dialog with a button " + button);
                }
                _dialogs.Remove(dialog);
                dialog.Buttons.First(b => b.Key == button).Value(dialog, new DialogClickEventArgs());
            });
        }

        /// <summary>
        /// Chooses a day on the open date dialog.
        /// </summary>
        public void Date(DateTime date)
        {
            OnUi(() =>
            {
                var dialog = TopDialogs().OfType<DatePickerDialog>().LastOrDefault();
                if (dialog == null)
                {
                    throw new ArgumentException("No date dialog is open");
                }
                _dialogs.Remove(dialog);
                dialog.Callback(dialog, new DatePickerDialog.DateSetEventArgs(date));
            });
        }

        /// <summary>
        /// Answers the pending camera request: with a picture file, it is written to the intent's
        /// output file and Ok is delivered; without one, the capture is cancelled.
        /// </summary>
        public void Photo(string picture)
        {
            OnUi(() =>
            {
                if (_cameraIntent == null)
                {
                    throw new InvalidOperationException("The camera has no request");
                }
                var intent = _cameraIntent;
                _cameraIntent = null;
                var result = Result.Canceled;
                if (picture != null)
                {
                    var output = intent.GetUriExtra(MediaStore.ExtraOutput).Path;
                    Directory.CreateDirectory(Path.GetDirectoryName(output));
                    File.Copy(picture, output, true);
                    result = Result.Ok;
                }
                _cameraCaller.DeliverResult(_cameraRequestCode, result, null);
            });
        }

        /// <summary>
        /// Runs one command of the device program: type VIEW TEXT, tap VIEW, check VIEW, row N,
        /// menu TITLE, back, press BUTTON, date YYYY-MM-DD, photo [FILE], show, wait TEXT.
        /// </summary>
        public void Run(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "type":
                    var typed = rest.Split(new[] { ' ' }, 2);
                    Type(typed[0], typed.Length > 1 ? typed[1] : string.Empty);
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "check":
                    Check(rest);
                    break;
                case "row":
                    Row(int.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "menu":
                    Menu(rest);
                    break;
                case "back":
                    Back();
                    break;
                case "press":
                    Press(rest);
                    break;
                case "date":
                    Date(DateTime.ParseExact(rest, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                    break;
                case "photo":
                    Photo(rest.Length == 0 ? null : rest);
                    break;
                case "show":
                case "":
                    break;
                case "wait":
                    if (!WaitFor(rest, 30))
                    {
                        throw new TimeoutException("Not on the screen within 30 s: " + rest);
                    }
                    break;
                default:
                    throw new ArgumentException("Unknown command: " + parts[0]);
            }
        }

        /// <summary>
        /// Waits until the screen shows the text; false when it does not within the time given.
        /// </summary>
        public bool WaitFor(string text, int seconds)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!Screen().Contains(text))
            {
                if (DateTime.UtcNow > until)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// The screen as text: the title, each view with an id and its text, list rows numbered,
        /// the menu, the open dialogs and a pending camera request.
        /// </summary>
        public string Screen()
        {
            lock (_ui)
            {
                var top = _stack.LastOrDefault();
                if (top == null)
                {
                    return "(the app is closed)" + System.Environment.NewLine;
                }
                var screen = new StringBuilder();
                screen.AppendLine("== " + top.Title);
                if (top.Content != null)
                {
                    Render(top.Content, screen);
                }
                if (top.OptionsMenu.Items.Count > 0)
                {
                    screen.AppendLine("menu: " + string.Join(", ", top.OptionsMenu.Items.Select(i => i.Title)));
                }
                foreach (var dialog in TopDialogs())
                {
                    screen.AppendLine(dialog.Describe());
                }
                if (_cameraIntent != null)
                {
                    screen.AppendLine("[camera] waiting for a picture for " + _cameraIntent.GetUriExtra(MediaStore.ExtraOutput).Path);
                }
                return screen.ToString();
            }
        }

        private static void Render(View view, StringBuilder screen)
        {
            var list = view as ListView;
            if (view.IdName != null)
            {
                screen.AppendLine(view.IdName + ": " + (list == null ? Describe(view) : string.Empty));
            }
            if (list != null)
            {
                for (var i = 0; i < list.Children.Count; i++)
                {
                    var texts = list.Children[i].Descendants().Where(v => v is TextView || (v is ImageView && ((ImageView)v).Bitmap != null));
                    screen.AppendLine("  " + i + ": " + string.Join(" | ", texts.Select(Describe)));
                }
            }
            else if (view is ViewGroup)
            {
                foreach (var child in ((ViewGroup)view).Children)
                {
                    Render(child, screen);
                }
            }
        }

        private static string Describe(View view)
        {
            var box = view as CheckBox;
            var text = view as TextView;
            var image = view as ImageView;
            if (box != null)
            {
                return (box.Checked ? "[x] " : "[ ] ") + box.Text;
            }
            if (text != null)
            {
                return text.Text.Length == 0 && text.Hint != null ? "(" + text.Hint + ")" : text.Text;
            }
            if (image != null)
            {
                return image.Bitmap == null ? "(no picture)" : "picture " + image.Bitmap.Width + "x" + image.Bitmap.Height;
            }
            return string.Empty;
        }
    }
}
