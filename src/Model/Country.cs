/*
 * Plain country record, deserialized from JSON by CountryService and nested inside Company.
 */
namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    public class Country
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEUCountry { get; set; }
        public string IsoCode { get; set; }
    }
}
