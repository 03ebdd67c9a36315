namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;
    using System.Linq;

    /// <summary>
    /// A Client is a company that utilizes the capabilities of the ShadowSync software.
    /// </summary>
    public class Client : IEntity
    {
        /// <summary>
        /// Gets or sets the ClientURL.
        /// </summary>
        public Uri ClientURL { get; set; }

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypesURL.
        /// </summary>
        public Uri DocumentTypesURL { get; set; }

        /// <summary>
        /// Gets or sets the LocationsURL.
        /// </summary>
        public Uri LocationsURL { get; set; }

        /// <summary>
        /// Gets or sets the CompanyClientRelationshipURL.
        /// </summary>
        public Uri CompanyClientRelationshipURL { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTemplateInfoSearchURL.
        /// </summary>
        public Uri DocumentTemplateInfoSearchURL { get; set; }

        /// <summary>
        /// Gets or sets the DictationTemplateInfoSearchURL.
        /// </summary>
        public Uri DictationTemplateInfoSearchURL { get; set; }

        /// <summary>
        /// Gets or sets a url to the Document Type Locations belonging to this client
        /// </summary>
        public Uri DocumentTypeLocationsURL { get; set; }

        /// <summary>
        /// Gets or sets a url to the Document Type Programs belonging to this client.
        /// </summary>
        public Uri DocumentTypeProgramsURL { get; set; }

        /// <summary>
        /// Gets or sets the CompanyUserClientPoolDefaultsURL.
        /// </summary>
        [Obsolete("This should be a new entity returned from ShadowSync on company user")]
        public Uri CompanyUserClientPoolDefaultsURL { get; set; }

        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Client address1.
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the Client address2.
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the Client address3.
        /// </summary>
        public string Address3 { get; set; }

        /// <summary>
        /// Gets or sets the Client city.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the Client state.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the Client postal code.
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets the UsersURL.
        /// </summary>
        public Uri UsersURL { get; set; }

        /// <summary>
        /// Gets or sets the LabelsURL.
        /// </summary>
        public Uri LabelsURL { get; set; }

        /// <summary>
        /// Gets or sets the TranscriptionTagsURL.
        /// </summary>
        public Uri TranscriptionTagsURL { get; set; }

        /// <summary>
        /// Gets or sets the PatientsSearchURL.
        /// </summary>
        public Uri PatientsSearchURL { get; set; }

        /// <summary>
        /// Gets or sets the AppointmentsSearchURL.
        /// </summary>
        public Uri AppointmentsSearchURL { get; set; }

        /// <summary>
        /// Gets or sets the AssociatesSearchURL.
        /// </summary>
        public Uri AssociatesSearchURL { get; set; }

        /// <summary>
        /// Gets or sets the AssociateTypesURL.
        /// </summary>
        public Uri AssociateTypesURL { get; set; }

        /// <summary>
        /// Gets or sets the ClientSettingsURL.
        /// </summary>
        public Uri ClientSettingsURL { get; set; }

        /// <summary>
        /// Gets or sets the QAProgramURL.
        /// </summary>
        public Uri QAProgramURL { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypeGroupsURL.
        /// </summary>
        public Uri DocumentTypeGroupsURL { get; set; }

        /// <summary>
        /// Gets or sets the ProblemListCateogiresURL.
        /// </summary>
        public Uri ProblemListCateogiresURL { get; set; }

        /// <summary>
        /// Gets or sets a url to the client's patients.
        /// </summary>
        public Uri PatientsURL { get; set; }

        /// <summary>
        /// Gets or sets a url to the client's patient letters.
        /// </summary>
        public Uri PatientLettersURL { get; set; }

        /// <summary>
        /// The URI of the service used to lookup patients allowed letters.
        /// </summary>
        public Uri DocumentTypesPatientLettersURL { get; set; }
        /// <summary>
        /// Gets or sets the HeaderConfigurationsURL.
        /// </summary>
        public Uri HeaderConfigurationsURL { get; set; }
        /// <summary>
        /// Gets or sets the HeaderConfigurationSearchURL.
        /// </summary>
        public Uri HeaderConfigurationSearchURL { get; set; }
        /// <summary>
        /// Gets or sets the ArtifactSearch URL. Unlike the neighbouring properties, this name has
        /// no URL suffix.
        /// </summary>
        public Uri ArtifactSearch { get; set; }
        /// <summary>
        /// Gets or sets the AddressConfigurationURL.
        /// </summary>
        public Uri AddressConfigurationURL { get; set; }
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="Client"/>.
        /// </summary>
        public Uri Id { get; set; }
    }
}
