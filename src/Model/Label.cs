/*
 * Plain label record with a Guid Id, a category id, a journal account code and a nullable
 * TaxRateId.
 */
using System;

namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    public class Label
    {
        public string Name { get; set; }
        public Guid Id { get; set; }
        public int? TaxRateId { get; set; }
        public int LabelCategoryId { get; set; }
        public string JournalAccountCode { get; set; }
    }
}
