/*
 * Adapter that shows each VAT rate as one line of text with its rate's description.
 */
using Android.App;

using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
    class TaxRateAdapter : SingleLineAdapter<TaxRate>
    {
        public TaxRateAdapter(Activity context, TaxRate[] items)
            : base(context, items, item => item.Description)
        {
        }
    }
}
