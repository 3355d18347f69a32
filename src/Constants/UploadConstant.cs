/*
 * Static holders for the company, label and tax rate chosen in picker activities, read when
 * returning to the form.
 */
using WELTADOR.Valrovel.Apps.Droid.Model;

namespace WELTADOR.Valrovel.Apps.Droid.Constants
{
    public static class UploadConstant
    {
        public static Company Company { get; set; }
        public static Label Label { get; set; }
        public static TaxRate TaxRate { get; set; }
    }
}
