/*
 * Carries the invoice fields that PurchaseInvoiceService serializes to JSON as the request body;
 * the photo is attached as a separate file there, so ImageBytes is left unset.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    using System;

    /// <summary>
    /// Purchase invoice upload.
    /// </summary>
    public class PurchaseInvoiceUpload
    {
        public PurchaseInvoiceUpload()
        {
        }

        public Guid CompanyId { get; set; }

        public Guid LabelId { get; set; }

        public int TaxRateId { get; set; }

        public DateTime InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public decimal Amount { get; set; }

        public byte[] ImageBytes { get; set; }

        public string CompanyName { get; set; }
    }
}
