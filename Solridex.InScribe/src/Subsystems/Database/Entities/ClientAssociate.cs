namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the columns for the Associate table.
    /// </summary>
    public class ClientAssociate : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientAssociate"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the LastName.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the FirstName.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the MiddleName.
        /// </summary>
        public string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the Prefix.
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// Gets or sets the Suffix.
        /// </summary>
        public string Suffix { get; set; }

        /// <summary>
        /// Gets or sets the FullName.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the Greeting.
        /// </summary>
        public string Greeting { get; set; }

        /// <summary>
        /// Gets or sets the Specialty.
        /// </summary>
        public string Specialty { get; set; }

        /// <summary>
        /// Gets or sets the AutoFax.
        /// </summary>
        public bool? AutoFax { get; set; }

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the DeliveryType.
        /// </summary>
        public Uri DeliveryType { get; set; }

        /// <summary>
        /// Gets or sets the address to which documents for this associate will be delivered. If DeliveryType indicates a fax, this address should include the fax number.
        /// </summary>
        /// <value>
        /// An email address, fax number, or some other address.
        /// </value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the Fax.
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Gets or sets the Phone.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the BusinessName.
        /// </summary>
        public string BusinessName { get; set; }

        /// <summary>
        /// Gets or sets the Company.
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the Address1.
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the Address2.
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the Address3.
        /// </summary>
        public string Address3 { get; set; }

        /// <summary>
        /// Gets or sets the City.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the State.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the ZipCode.
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets the Country.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the ReferralLocation.
        /// </summary>
        public Uri ReferralLocation { get; set; }

        /// <summary>
        /// Gets or sets the ReferralUser.
        /// </summary>
        public Uri ReferralUser { get; set; }

        /// <summary>
        /// Gets a value indicating whether the associate is informal. An informal associate is one which was entered directly into the application and does not exist in an external database.
        /// </summary>
        public bool? IsInformal { get; set; }

        /// <summary>
        /// Gets a value indicating whether the associate should be "trickled" down to ShadowSync. This is only applicable to InScribe ShadowSync or other portals that do not select the associate when determining the document header.
        /// </summary>
        public bool? AddAssociate { get; set; }

        /// <summary>
        /// Gets a value indicating whether this associate is a PCP for the associated patient.
        /// </summary>
        public bool? IsPCPForPatient { get; set; }

        /// <summary>
        /// Gets or sets a list of URIs for the client's AssociateTypes.
        /// </summary>
        public List<Uri> AssociateTypes { get; set; }
    }
}
