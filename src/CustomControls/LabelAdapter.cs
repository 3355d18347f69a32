/*
 * Adapter that shows each booking label as one line of text with its label name.
 */
using Android.App;

using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
    class LabelAdapter : SingleLineAdapter<Label>
    {
        public LabelAdapter(Activity context, Label[] items)
            : base(context, items, item => item.Name)
        {
        }
    }
}
