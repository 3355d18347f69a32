/*
 * Distinct integer codes, one per camera or picker intent, so each kind of request can be told
 * apart.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Constants
{
	public static class RequestCodeConstants
    {
		public const int CameraIntent = 0;
		public const int FilePickerIntent = 2;
		public const int ContactPickerIntent = 3;
		public const int LabelPickerIntent = 4;
		public const int TaxRatePickerIntent = 5;
	}
}
