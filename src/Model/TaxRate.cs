/*
 * Plain tax rate record: a description, three boolean scope flags, a country code, two display
 * flags and a validity span starting at ValidFrom.
 */
using System;

namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    public class TaxRate
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool Dutch { get; set; }
        public bool Other { get; set; }
        public bool EU { get; set; }
        public string CountryCode { get; set; }
        public DateTime ValidFrom { get; set; }
        /// <summary>
        /// Nullable, so a rate may have no end.
        /// </summary>
        public DateTime? ValidTill { get; set; }
        public bool DisplayForEUCompany { get; set; }
        public bool DisplayForEUConsumer { get; set; }
    }
}
