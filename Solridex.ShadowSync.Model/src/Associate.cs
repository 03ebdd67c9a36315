/*
 * Describes an associate record with a code, specialty, contact and address data, several nullable
 * boolean flags, and Uri links to a delivery type, associate types, and a referral location and
 * user. Name and Address use the NameConstruct and AddressConstruct types rather than flat
 * strings.
 */
namespace Solridex.ShadowSync.Model
{
    public class Associate
    {
        public Uri? Id { get; set; }
        public string? Code { get; set; }
        public string? Specialty { get; set; }
        public string? Greeting { get; set; }
        public string? BusinessName { get; set; }
        public NameConstruct? Name { get; set; }
        public AddressConstruct? Address { get; set; }
        public string? Company { get; set; }
        public string? Phone { get; set; }
        public string? Fax { get; set; }
        public string? Email { get; set; }
        public bool? AutoFax { get; set; }
        public Uri? DeliveryType { get; set; }
        public bool? IsInformal { get; set; }
        public bool? IsPrimary { get; set; }
        public bool? IsPCP { get; set; }
        /// <summary>
        /// Each entry is a Uri reference, and the list itself may be null or empty.
        /// </summary>
        public List<Uri>? AssociateTypes { get; set; }
        public bool? AddToDB { get; set; }
        public Uri? ReferralLocation { get; set; }
        public Uri? ReferralUser { get; set; }
    }
}
