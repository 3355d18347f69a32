/*
 * Stand-in for Android's Android.Graphics, Android.Provider and Android.Net (not Android itself):
 * bitmaps decoded, scaled and encoded through SkiaSharp, fonts loaded from the app's Assets, the
 * camera's MediaStore names, and file uris.
 */
using System;
using System.IO;
using Android.Content;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// The channel values are dropped in this stub; Android's Color keeps them as its R, G and
        /// B.
        /// </summary>
        public Color(int r, int g, int b)
        {
        }
    }

    public class Bitmap
    {
        internal readonly SKBitmap Skia;

        internal Bitmap(SKBitmap skia)
        {
            Skia = skia;
        }

        public int Width
        {
            get { return Skia.Width; }
        }

        public int Height
        {
            get { return Skia.Height; }
        }

        /// <summary>
        /// The format is ignored and the result is always true in this stub; Android encodes in the
        /// given format and returns false when compression fails.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Skia))
            using (var data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
            {
                data.SaveTo(stream);
            }
            return true;
        }

        public enum CompressFormat
        {
            Jpeg
        }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        /// <summary>
        /// With InJustDecodeBounds only the size is read and null returned; otherwise the picture
        /// is decoded and shrunk by InSampleSize (1 or less keeps the full size).
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            using (var codec = SKCodec.Create(pathName))
            {
                if (codec == null)
                {
                    return null;
                }
                var sample = Math.Max(1, opts.InSampleSize);
                opts.OutWidth = codec.Info.Width / sample;
                opts.OutHeight = codec.Info.Height / sample;
                if (opts.InJustDecodeBounds)
                {
                    return null;
                }
                var full = SKBitmap.Decode(codec);
                if (sample == 1)
                {
                    return new Bitmap(full);
                }
                using (full)
                {
                    return new Bitmap(full.Resize(new SKImageInfo(opts.OutWidth, opts.OutHeight), SKSamplingOptions.Default));
                }
            }
        }
    }

    public class Typeface
    {
        internal readonly SKTypeface Skia;

        private Typeface(SKTypeface skia)
        {
            Skia = skia;
        }

        public static Typeface Default
        {
            get { return new Typeface(SKTypeface.Default); }
        }

        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            var file = System.IO.Path.Combine(mgr.Root, path);
            var skia = SKTypeface.FromFile(file);
            if (skia == null)
            {
                throw new FileNotFoundException("Font asset not found: " + path, file);
            }
            return new Typeface(skia);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable
    {
    }
}

namespace Android.Provider
{
    using Android.Graphics;

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                /// <summary>
                /// The resolver is not used in this stub and the uri's path is read straight from
                /// disk; Android opens the uri through the given ContentResolver.
                /// </summary>
                public static Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url)
                {
                    if (!File.Exists(url.Path))
                    {
                        throw new FileNotFoundException("No picture at " + url.Path, url.Path);
                    }
                    return new Bitmap(SKBitmap.Decode(url.Path));
                }
            }
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private Uri(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(file.Path);
        }
    }
}
