/*
 * Stand-in for Android's Android.Content, Android.Content.PM, Android.Content.Res and
 * Android.Preferences (not Android itself): contexts, intents, the package manager that finds the
 * device's camera, assets read from the app's Assets folder, and default shared preferences kept
 * in a file of the device's data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.Content.PM;
using Android.Content.Res;
using Android.Provider;

namespace Android.Content
{
    public abstract class Context
    {
        /// <summary>
        /// The device this context runs on.
        /// </summary>
        internal Device Phone;

        public AssetManager Assets
        {
            get { return new AssetManager(Path.Combine(Phone.AppFolder, "Assets")); }
        }
    }

    public class ContentResolver
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class Intent
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        private const string ActionChooser = "android.intent.action.CHOOSER";

        internal readonly Type ComponentType;
        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        internal string MimeType { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser._extras["android.intent.extra.INTENT"] = target;
            chooser._extras["android.intent.extra.TITLE"] = title;
            return chooser;
        }

        public Intent SetType(string type)
        {
            MimeType = type;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, Android.Net.Uri value)
        {
            _extras[name] = value;
            return this;
        }

        public Intent PutExtras(Intent src)
        {
            foreach (var extra in src._extras)
            {
                _extras[extra.Key] = extra.Value;
            }
            return this;
        }

        public string GetStringExtra(string name)
        {
            object value;
            return _extras.TryGetValue(name, out value) ? value as string : null;
        }

        internal Android.Net.Uri GetUriExtra(string name)
        {
            object value;
            return _extras.TryGetValue(name, out value) ? value as Android.Net.Uri : null;
        }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    /// <summary>
    /// Preferences kept as JSON in one file; an editor's changes reach the file on Commit or Apply.
    /// </summary>
    internal class FileSharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly string _file;
        private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

        public FileSharedPreferences(string file)
        {
            _file = file;
        }

        private Dictionary<string, string> Read()
        {
            return File.Exists(_file)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_file))
                : new Dictionary<string, string>();
        }

        public ISharedPreferencesEditor Edit()
        {
            return new FileSharedPreferences(_file);
        }

        public string GetString(string key, string defValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defValue;
        }

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            _changes[key] = value;
            return this;
        }

        public ISharedPreferencesEditor Remove(string key)
        {
            _changes[key] = null;
            return this;
        }

        public bool Commit()
        {
            lock (typeof(FileSharedPreferences))
            {
                var values = Read();
                foreach (var change in _changes)
                {
                    if (change.Value == null)
                    {
                        values.Remove(change.Key);
                    }
                    else
                    {
                        values[change.Key] = change.Value;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_file));
                File.WriteAllText(_file, JsonSerializer.Serialize(values));
            }
            _changes.Clear();
            return true;
        }

        public void Apply()
        {
            // Writes the file before returning, like Commit; Android's Apply writes to disk in the
            // background.
            Commit();
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        internal readonly string Root;

        internal AssetManager(string root)
        {
            Root = root;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 0x10000
    }

    public class ResolveInfo
    {
    }

    public class PackageManager
    {
        /// <summary>
        /// The device has one camera, which answers image-capture intents; nothing else is installed.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            // The flags are ignored, and the ResolveInfo returned has no fields filled in.
            var found = new List<ResolveInfo>();
            if (intent.Action == MediaStore.ActionImageCapture)
            {
                found.Add(new ResolveInfo());
            }
            return found;
        }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            // Unlike Android, which keeps one cached instance in an XML file named after the
            // package, this gives a new object each call over a JSON file, and each GetString
            // reads that file again.
            return new FileSharedPreferences(Path.Combine(context.Phone.DataFolder, "shared_prefs", "default.json"));
        }
    }
}
