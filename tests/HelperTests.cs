/*
 * Checks two app helpers directly: the bitmap extension that scales a picture file down, and the
 * cache that loads typefaces from the app's assets. It calls Launch only for the fonts, because
 * Typefaces.Get needs the top activity.
 */
using WELTADOR.Valrovel.Apps.Droid;
using WELTADOR.Valrovel.Apps.Droid.Constants;
using Xunit;

namespace Valrovel.Tests
{
    public class HelperTests : AppTest
    {
        public HelperTests(BackEndFixture server) : base(server)
        {
        }

        [Fact]
        public void LoadAndResizeBitmapShrinksOnlyAPictureLargerThanAsked()
        {
            // The height limits first: 300 down to 100 is a factor of 3, and 400/3 gives 133, so
            // the aspect ratio is kept.
            var shrunk = Picture(400, 300).LoadAndResizeBitmap(100, 100);
            // 80x60 already fits, so it stays at its own size and is not enlarged.
            var kept = Picture(80, 60).LoadAndResizeBitmap(100, 100);

            Assert.Equal((133, 100), (shrunk.Width, shrunk.Height));
            Assert.Equal((80, 60), (kept.Width, kept.Height));
        }

        [Fact]
        public void TypefacesComeFromTheAssetsOnceAndAMissingOneIsNull()
        {
            Launch();

            var font = Typefaces.Get(Phone.Top, "Fonts/OpenSans-Light.ttf");

            Assert.NotNull(font);
            // Assert.Same requires the cached instance itself.
            Assert.Same(font, Typefaces.Get(Phone.Top, "Fonts/OpenSans-Light.ttf"));
            Assert.Null(Typefaces.Get(Phone.Top, "Fonts/Missing.ttf"));
        }
    }
}
