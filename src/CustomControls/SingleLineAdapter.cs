/*
 * Base of the adapters that show each item as one line of text, using the platform's built-in
 * single-line list item layout, like SubscriptionAdapter. The subclass says which text an item shows.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
    abstract class SingleLineAdapter<T> : BaseAdapter<string>
    {
        /// <summary>
        /// Fixed at construction, in the order of the activity's list, so a tapped position indexes
        /// both.
        /// </summary>
        private readonly T[] _items;
        private readonly Activity _context;
        private readonly Func<T, string> _text;

        protected SingleLineAdapter(Activity context, T[] items, Func<T, string> text)
            : base()
        {
            _items = items;
            _context = context;
            _text = text;
        }

        public override string this[int position]
        {
            get
            {
                return _text(_items[position]);
            }
        }

        public override int Count
        {
            get
            {
                return _items.Length;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = this[position];
            return view;
        }
    }
}
