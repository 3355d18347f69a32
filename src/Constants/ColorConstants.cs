/*
 * Supplies the app's fixed colors as RGB values with full opacity; each property builds a new
 * Color on every read, so nothing is cached or shared. LoginActivity uses Blue for the text of its
 * social login buttons.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Constants
{
    using Android.Graphics;

    /// <summary>
    /// Holds all the default colors definition.
    /// </summary>
    public static class ColorConstants
    {
        public static Color Blue
        {
            get
            {
                return new Color(23, 108, 209);
            }
        }

        public static Color Gray
        {
            get
            {
                return new Color(133, 145, 148);
            }
        }

        public static Color LightBlue
        {
            get
            {
                return new Color(37, 139, 247);
            }
        }

        public static Color DarkGray
        {
            get
            {
                return new Color(43, 55, 58);
            }
        }

        public static Color White
        {
            get
            {
                return new Color(255, 255, 255);
            }
        }
    }
}
