/*
 * Holds one company record as plain settable properties: identity, a postal address split into
 * lines, house number, addition, zip code and city, a nested Country, and contact and registration
 * numbers. The services deserialize lists of it from JSON and sort them by Name.
 */
using System;

namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    public class Company
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ForTheAttentionOf { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public Country Country { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public string AccountNumber { get; set; }
        public string VatRegistrationNumber { get; set; }
        public string ChamberOfCommerceNumber { get; set; }

        public bool IsCustomer { get; set; }

        public bool IsSupplier { get; set; }

        public bool IsCompany { get; set; }

    }
}
