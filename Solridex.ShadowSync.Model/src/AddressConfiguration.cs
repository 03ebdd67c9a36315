/*
 * Holds one optional caption string for each address field: three street lines, city, state, zip,
 * company and country. Any of them may be null.
 */
namespace Solridex.ShadowSync.Model
{
    public class AddressConfiguration
    {
        public string? Address1Label { get; set; }
        public string? Address2Label { get; set; }
        public string? Address3Label { get; set; }
        public string? CityLabel { get; set; }
        public string? StateLabel { get; set; }
        public string? ZipLabel { get; set; }
        public string? CompanyLabel { get; set; }
        public string? CountryLabel { get; set; }
    }
}
