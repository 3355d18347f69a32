/*
 * Adapter that shows each delegate subscription as one line of text with its company name, using
 * the platform's built-in single-line list item layout.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
    class SubscriptionAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// Fixed at construction; Count and the indexer read this array, so showing a different
        /// list needs a new adapter.
        /// </summary>
        private readonly DelegateSubscription[] _items;
        private readonly Activity _context;

        public SubscriptionAdapter(Activity context, DelegateSubscription[] items)
            : base()
        {
            _items = items;
            _context = context;
        }

        /// <summary>
        /// Returns the company name rather than the subscription itself, which matches the
        /// BaseAdapter&lt;string&gt; type.
        /// </summary>
        public override string this[int position]
        {
            get
            {
                return _items[position].CompanyName;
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
            // The position doubles as the row id, since the items carry no id of their own here.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the row the ListView recycles, or else inflates a new one; the text is always
            // reset, so no old name stays.
            View view = convertView ?? _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = _items[position].CompanyName;
            return view;
        }
    }
}
