/*
 * Stand-in for Android's Android.OS, Android.Runtime, Android.Resource and the Java.* bindings
 * (not Android itself): external storage inside the device's data folder, files on real paths,
 * the platform's own resource ids, and the start-up call that sets the app's resource ids.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android
{
    /// <summary>
    /// The platform's resource ids, with Android's real values.
    /// </summary>
    public static class Resource
    {
        public static class Id
        {
            public const int List = 16908298;
            public const int Text1 = 16908308;
        }

        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(Path.Combine(Device.Current.DataFolder, "storage")); }
        }

        public static string ExternalStorageState
        {
            get { return "mounted"; }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(ExternalStorageDirectory, type);
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static bool _updated;

        /// <summary>
        /// Runs the calling app's Resource.UpdateIdValues, once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateIdValues()
        {
            var app = Assembly.GetCallingAssembly();
            if (_updated)
            {
                return;
            }
            _updated = true;
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetMethod("UpdateIdValues") != null);
            if (resource != null)
            {
                resource.GetMethod("UpdateIdValues").Invoke(null, null);
            }
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public static readonly string Separator = "/";

        public File(string pathname)
        {
            Path = pathname;
        }

        public File(File parent, string child)
        {
            Path = System.IO.Path.Combine(parent.Path, child);
        }

        public string Path { get; private set; }

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString()
        {
            return Path;
        }
    }
}

namespace Java.Lang
{
    public static class Thread
    {
        public static void Sleep(long millis)
        {
            System.Threading.Thread.Sleep((int)millis);
        }
    }
}

namespace Java.Nio.Channels
{
    /// <summary>
    /// Holds the namespace that the app imports; the app uses none of its types.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}

namespace Java.Net
{
    /// <summary>
    /// Holds the namespace that the app imports; the app uses none of its types.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}
