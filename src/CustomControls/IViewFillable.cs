/*
 * Contract for types that populate a supplied Android View through FillView.
 */
using Android.Views;

namespace WELTADOR.Valrovel.Apps.Droid.CustomControls
{
	interface IViewFillable
    {
		void FillView(View v);
	}
}
