/*
 * Plain data holder for one purchase-menu row, with its header text, subtitle text and bitmap,
 * which AddPurchaseMenuAdapter reads.
 */
using Android.Graphics;

namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    public class MenuItem
    {
        private string _header;
        public string Header { get { return _header; } set { _header = value; } }
        private string _subtitle;
        public string Subtitle { get { return _subtitle; } set { _subtitle = value; } }
        private Bitmap _image;
        public Bitmap Image { get { return _image; } set { _image = value; } }
    }
}
