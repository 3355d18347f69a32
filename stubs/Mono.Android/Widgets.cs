/*
 * Stand-in for Android's Android.Views and Android.Widget (not Android itself): a tree of views
 * inflated from the app's layout files, text views, check boxes, image views, list views that show
 * their adapter's rows, and the options menu. Nothing is drawn; the Device prints the views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Views
{
    public enum SoftInput
    {
        AdjustPan = 0x20
    }

    public class View
    {
        internal readonly Context Context;

        public View(Context context)
        {
            Context = context;
        }

        public int Id { get; set; }

        /// <summary>
        /// The name of the id in the layout, as the Device prints and finds the view.
        /// </summary>
        internal string IdName { get; set; }

        public event EventHandler Click;

        internal void PerformClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }

        internal virtual IEnumerable<View> Descendants()
        {
            yield return this;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Descendants().FirstOrDefault(v => v.Id == id) as T;
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        internal override IEnumerable<View> Descendants()
        {
            return new[] { this }.Concat(Children.SelectMany(c => c.Descendants()));
        }
    }

    public class LayoutInflater
    {
        private readonly Context _context;

        internal LayoutInflater(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The root is ignored in this stub and the inflated view is returned unattached; Android
        /// adds the view to a non-null root and then returns the root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            return _context.Phone.Inflate(_context, resource);
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    internal class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // The group id and order are dropped in this stub; Android keeps both on the item and
            // sorts the menu by order.
            var item = new MenuItem { ItemId = itemId, Title = title };
            Items.Add(item);
            return item;
        }

        internal class MenuItem : IMenuItem
        {
            public int ItemId { get; set; }
            public string Title { get; set; }
        }
    }
}

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
        internal string Hint { get; set; }
        public float TextSize { get; set; }
        public Typeface Typeface { get; set; }

        /// <summary>
        /// Empty in this stub, so the color is never kept; Android sets the view's text color.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CheckBox : Button
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public bool Checked { get; set; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        internal Bitmap Bitmap { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            Bitmap = bm;
        }
    }

    public abstract class BaseAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            if (Changed != null)
            {
                Changed();
            }
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                // Only the position is kept in this stub; Android's event args also expose the
                // parent, the view and the id.
                Position = position;
            }

            public int Position { get; private set; }
        }
    }

    public class ListView : AdapterView
    {
        private BaseAdapter _adapter;

        public ListView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// The rows are built when the adapter is set and again on each NotifyDataSetChanged.
        /// </summary>
        public BaseAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                _adapter.Changed += BuildRows;
                BuildRows();
            }
        }

        private void BuildRows()
        {
            Children.Clear();
            for (var i = 0; i < _adapter.Count; i++)
            {
                Children.Add(_adapter.GetView(i, null, this));
            }
        }

        /// <summary>
        /// A tap raises ItemClick when it has handlers, else the list activity's OnListItemClick.
        /// </summary>
        internal void TapRow(int position)
        {
            var row = Children[position];
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this, row, position, position));
            }
            else if (Context is ListActivity)
            {
                ((ListActivity)Context).ListItemClick(this, row, position);
            }
        }

        /// <summary>
        /// Rows are not searched: an activity finds its own views, an adapter those of its row.
        /// </summary>
        internal override IEnumerable<View> Descendants()
        {
            yield return this;
        }
    }
}
