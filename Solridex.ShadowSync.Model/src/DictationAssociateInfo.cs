/*
 * Describes one associate of a dictation as a flat record: identifying numbers, name parts,
 * business and specialty details, a postal address and contact fields. Every property is nullable
 * and has a public setter, so any of them may be absent. Unlike AddressConstruct it has no
 * Country, and its name parts are separate properties rather than a NameConstruct.
 */
namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// An associate of a dictation with its name and address given as flat fields.
    /// </summary>
    public class DictationAssociateInfo
    {
        /// <summary>
        /// Id is a Uri, while ClientId, AssociateId and DictationId are plain integers.
        /// </summary>
        public Uri? Id { get; set; }
        public int? ClientId { get; set; }
        public int? AssociateId { get; set; }
        public int? DictationId { get; set; }
        public string? AssociateClientCode { get; set; }
        public string? NamePrefix { get; set; }
        public string? NameFirst { get; set; }
        public string? NameMiddle { get; set; }
        public string? NameLast { get; set; }
        public string? NameSuffix { get; set; }
        public string? BusinessName { get; set; }
        public string? Specialty { get; set; }
        public string? Greeting { get; set; }
        /// <summary>
        /// The address lines lie here directly instead of in an AddressConstruct.
        /// </summary>
        public string? Address1 { get; set; }
        public string? Address2 { get; set; }
        public string? Address3 { get; set; }
        public string? City { get; set; }
        public string? State { get; set; }
        public string? ZipCode { get; set; }
        public string? Phone { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public bool? IsPrimary { get; set; }
        public string? Fax { get; set; }
        public string? Email { get; set; }
        public string? AssociateCompany { get; set; }
    }
}
