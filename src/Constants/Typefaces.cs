/*
 * Loads fonts from the app's assets and caches them by asset path, so each font file is read at
 * most once per process after it first loads. Get holds a lock on the cache, so concurrent callers
 * cannot add the same key twice.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Constants
{
    using Android.Content;
    using Android.Graphics;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds all typefaces.
    /// </summary>
    public class Typefaces
    {
        private static readonly string tag = "Typefaces";

        private static readonly Dictionary<String, Typeface> cache = new Dictionary<String, Typeface>();

        public Typefaces()
        {

        }

        public static Typeface Get(Context context, string assetPath)
        {
            Typeface tf = Typeface.Default;
            lock (cache)
            {
                if (!cache.ContainsKey(assetPath))
                {
                    try
                    {
                        Typeface t = Typeface.CreateFromAsset(context.Assets, assetPath);
                        cache.Add(assetPath, t);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Could not get typeface {0}, because {1}", assetPath, e.Message);
                        // A failed load returns null and caches nothing, so the next call for the
                        // same path tries again; callers must cope with a null result.
                        return null;
                    }
                }
                // By this point the key is present, so the lookup finds the cached Typeface and
                // replaces the Default placeholder.
                cache.TryGetValue(assetPath, out tf);
                return tf;
            }
        }
    }
}
