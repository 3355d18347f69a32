/*
 * Adapter for the purchase screen's menu. It shows each MenuItem as a row from the
 * AddPurchaseMenuItem layout, with a header, a subtitle and a status image.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
    public class AddPurchaseMenuAdapter : BaseAdapter<MenuItem>
    {
        /// <summary>
        /// The caller's list is kept by reference and Count reads it live, so changes show once
        /// NotifyDataSetChanged is called.
        /// </summary>
        private List<MenuItem> items;
        private Activity context;

        public AddPurchaseMenuAdapter(Activity context, List<MenuItem> items)
        {
            this.context = context;
            this.items = items;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override MenuItem this[int index]
        {
            get { return items[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            // A recycled row is reused when offered. All three views are set every time, so a
            // reused row never keeps the previous item's text or image.
            View view = convertView ??
                        context.LayoutInflater.Inflate(Resource.Layout.AddPurchaseMenuItem, null);
            view.FindViewById<TextView>(Resource.Id.item_header).Text = item.Header;
            view.FindViewById<TextView>(Resource.Id.item_subtitle).Text = item.Subtitle;
            view.FindViewById<ImageView>(Resource.Id.item_status).SetImageBitmap(item.Image);
            return view;
        }
    }
}
