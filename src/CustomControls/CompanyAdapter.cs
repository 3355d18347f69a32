/*
 * Adapter that shows each contact as one line of text with its company name.
 */
using Android.App;

using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
    class CompanyAdapter : SingleLineAdapter<Company>
    {
        public CompanyAdapter(Activity context, Company[] items)
            : base(context, items, item => item.Name)
        {
        }
    }
}
