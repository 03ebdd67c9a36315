namespace Solridex.OAuth2.OpenId.UserInfo
{
    /// <summary>
    /// Represents an Open ID formatted address
    /// </summary>
    public class AddressInfo
    {
        /// <summary>
        /// Gets or sets the formatted collection of address parts
        /// </summary>
        public string? Formatted { get; set; }

        /// <summary>
        /// Gets or sets the full street address
        /// </summary>
        public string? StreetAddress { get; set; }

        /// <summary>
        /// Gets or sets the locality
        /// </summary>
        public string? Locality { get; set; }

        /// <summary>
        /// Gets or sets the region
        /// </summary>
        public string? Region { get; set; }

        /// <summary>
        /// Gets or sets the postal code
        /// </summary>
        public string? PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the country
        /// </summary>
        public string? Country { get; set; }
    }
}
