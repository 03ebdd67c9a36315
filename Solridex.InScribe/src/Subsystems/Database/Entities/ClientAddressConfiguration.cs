namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines the columns for a document type, patient or associate address in a given language.
    /// </summary>
    public class ClientAddressConfiguration : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientAddressConfiguration"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets Address1Label.
        /// </summary>
        public string Address1Label { get; set; }

        /// <summary>
        /// Gets or sets Address2Label.
        /// </summary>
        public string Address2Label { get; set; }

        /// <summary>
        /// Gets or sets Address3Label.
        /// </summary>
        public string Address3Label { get; set; }

        /// <summary>
        /// Gets or sets CityLabel.
        /// </summary>
        public string CityLabel { get; set; }

        /// <summary>
        /// Gets or sets StateLabel.
        /// </summary>
        public string StateLabel { get; set; }

        /// <summary>
        /// Gets or sets ZipLabel.
        /// </summary>
        public string ZipLabel { get; set; }

        /// <summary>
        /// Gets or sets CompanyLabel.
        /// </summary>
        public string CompanyLabel { get; set; }

        /// <summary>
        /// Gets or sets CountryLabel.
        /// </summary>
        public string CountryLabel { get; set; }
    }
}
