/*
 * Models a client resource identified by Id, with a code and a name, and gives a link to each of
 * its related collections and searches. Every URL property except QAProgramURL follows the same
 * pattern. On first read, if its private cache field is null, it asks TrainingModelUriFactory for
 * the related resource Id derived from this client's Id, converts it with ToLocationUri, stores it
 * and returns it. ClientURL skips the factory step and converts Id itself. Because results are
 * cached per instance, Id must be set before any URL is read, and a setter call overrides or
 * resets one cached link.
 */
using System;


using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class Client
    {
        /// <summary>
        /// There is one cache field per derived URL. Each starts null and is filled only by the
        /// matching getter, so the getters share no state except Id.
        /// </summary>
        private System.Uri _ClientURL = null;
        private System.Uri _UsersURL = null;
        private System.Uri _DocumentTypesURL = null;
        private System.Uri _LocationsURL = null;
        private System.Uri _HeaderConfigurationsURL = null;
        private System.Uri _HeaderConfigurationSearchURL = null;
        private System.Uri _CompanyClientRelationshipURL = null;
        private System.Uri _DocumentTemplateInfoSearchURL = null;
        private System.Uri _DictationTemplateInfoSearchURL = null;
        private System.Uri _DocumentTypeLocationsURL = null;
        private System.Uri _DocumentTypeQAProgramsURL = null;
        private System.Uri _CompanyUserClientPoolDefaultsURL = null;
        private System.Uri _LabelsURL = null;
        private System.Uri _TranscriptionTagsURL = null;
        private System.Uri _PatientsSearchURL = null;
        private System.Uri _AppointmentsSearchURL = null;
        private System.Uri _AssociatesSearchURL = null;
        private System.Uri _AssociateTypesURL = null;
        private System.Uri _ClientSettingsURL = null;
        private System.Uri _DocumentTypeGroupsURL = null;
        private System.Uri _ProblemListCategoriesURL = null;
        private System.Uri _PatientsURL = null;
        private System.Uri _PatientLettersURL = null;
        private System.Uri _ArtifactSearchURL = null;
        private System.Uri _DocumentTypesPatientLettersURL = null;
        private System.Uri _AddressConfigurationURL = null;

        /// <summary>
        /// Every derived URL below is built from this Id. Changing it after a URL has been read
        /// leaves that cached URL pointing at the old resource.
        /// </summary>
        public System.Uri Id { get; set; }

        public string Code { get; set; }
        public string Name { get; set; }

        public System.Uri ClientURL
        {
            get
            {
                // On first read the cache is null, so Id is converted and stored. Later reads
                // return the stored Uri without converting again.
                if (_ClientURL is null)
                    _ClientURL = Id.ToLocationUri();
                return _ClientURL;
            }
            set => _ClientURL = value;
        }

        public System.Uri UsersURL
        {
            get
            {
                // The factory turns the client Id into the Id of its users resource, and
                // ToLocationUri then converts that Id into the returned URL.
                if (_UsersURL is null)
                    _UsersURL = TrainingModelUriFactory.GetClientUsersId(this.Id).ToLocationUri();
                return _UsersURL;
            }
            // Assigning null clears the cache, so the next read derives the URL again. Any other
            // value is returned as it is from then on.
            set => _UsersURL = value;
        }

        public System.Uri DocumentTypesURL
        {
            get
            {
                // This uses the same lazy pattern with GetClientDocumentTypesId. Its cache is
                // separate, so reading DocumentTypesURL never fills UsersURL or any other link.
                if (_DocumentTypesURL is null)
                    _DocumentTypesURL = TrainingModelUriFactory.GetClientDocumentTypesId(this.Id).ToLocationUri();
                return _DocumentTypesURL;
            }
            set => _DocumentTypesURL = value;
        }

        public System.Uri LocationsURL
        {
            get
            {
                if (_LocationsURL is null)
                    _LocationsURL = TrainingModelUriFactory.GetClientLocationsId(this.Id).ToLocationUri();
                return _LocationsURL;
            }
            set => _LocationsURL = value;
        }

        public System.Uri HeaderConfigurationsURL
        {
            get
            {
                if (_HeaderConfigurationsURL is null)
                    _HeaderConfigurationsURL = TrainingModelUriFactory.GetClientHeaderConfigurationsId(this.Id).ToLocationUri();
                return _HeaderConfigurationsURL;
            }
            set => _HeaderConfigurationsURL = value;
        }

        /// <summary>
        /// HeaderConfigurationsURL and HeaderConfigurationSearchURL come from two different factory
        /// methods and two caches, so either one can be overridden without affecting the other.
        /// </summary>
        public System.Uri HeaderConfigurationSearchURL
        {
            get
            {
                if (_HeaderConfigurationSearchURL is null)
                    _HeaderConfigurationSearchURL = TrainingModelUriFactory.GetClientHeaderConfigurationSearchId(this.Id).ToLocationUri();
                return _HeaderConfigurationSearchURL;
            }
            set => _HeaderConfigurationSearchURL = value;
        }

        public System.Uri CompanyClientRelationshipURL
        {
            get
            {
                // This link uses GetCompanyClientRelationshipId rather than a Client-prefixed
                // factory method, but it is still derived from this client's Id alone.
                if (_CompanyClientRelationshipURL is null)
                    _CompanyClientRelationshipURL = TrainingModelUriFactory.GetCompanyClientRelationshipId(this.Id).ToLocationUri();
                return _CompanyClientRelationshipURL;
            }
            set => _CompanyClientRelationshipURL = value;
        }

        public System.Uri DocumentTemplateInfoSearchURL
        {
            get
            {
                // The document and dictation template search links use separate factory methods
                // and caches, though both are built from the same client Id.
                if (_DocumentTemplateInfoSearchURL is null)
                    _DocumentTemplateInfoSearchURL = TrainingModelUriFactory.GetDocumentTemplateInfoSearchId(this.Id).ToLocationUri();
                return _DocumentTemplateInfoSearchURL;
            }
            set => _DocumentTemplateInfoSearchURL = value;
        }

        public System.Uri DictationTemplateInfoSearchURL
        {
            get
            {
                if (_DictationTemplateInfoSearchURL is null)
                    _DictationTemplateInfoSearchURL = TrainingModelUriFactory.GetDictationTemplateInfoSearchId(this.Id).ToLocationUri();
                return _DictationTemplateInfoSearchURL;
            }
            set => _DictationTemplateInfoSearchURL = value;
        }

        public System.Uri DocumentTypeLocationsURL
        {
            get
            {
                // Although named for document types, this link and DocumentTypeQAProgramsURL are
                // both built from the client Id, not from a document type Id.
                if (_DocumentTypeLocationsURL is null)
                    _DocumentTypeLocationsURL = TrainingModelUriFactory.GetDocumentTypeLocationsId(this.Id).ToLocationUri();
                return _DocumentTypeLocationsURL;
            }
            set => _DocumentTypeLocationsURL = value;
        }
        public System.Uri DocumentTypeQAProgramsURL
        {
            get
            {
                if (_DocumentTypeQAProgramsURL is null)
                    _DocumentTypeQAProgramsURL = TrainingModelUriFactory.GetDocumentTypeQAProgramsId(this.Id).ToLocationUri();
                return _DocumentTypeQAProgramsURL;
            }
            set => _DocumentTypeQAProgramsURL = value;
        }

        public System.Uri CompanyUserClientPoolDefaultsURL
        {
            get
            {
                // The client Id is the only input passed to GetCompanyUserClientPoolDefaultId; no
                // user or company Id is used to build this link.
                if (_CompanyUserClientPoolDefaultsURL is null)
                    _CompanyUserClientPoolDefaultsURL = TrainingModelUriFactory.GetCompanyUserClientPoolDefaultId(this.Id).ToLocationUri();
                return _CompanyUserClientPoolDefaultsURL;
            }
            set => _CompanyUserClientPoolDefaultsURL = value;
        }
        public System.Uri LabelsURL
        {
            get
            {
                // This points at the client's labels resource. A ClientLabels object has its own
                // ClientLabelsURL, which is derived from that object's Id instead.
                if (_LabelsURL is null)
                    _LabelsURL = TrainingModelUriFactory.GetClientLabelsId(this.Id).ToLocationUri();
                return _LabelsURL;
            }
            set => _LabelsURL = value;
        }

        public System.Uri TranscriptionTagsURL
        {
            get
            {
                if (_TranscriptionTagsURL is null)
                    _TranscriptionTagsURL = TrainingModelUriFactory.GetTranscriptionTagsId(this.Id).ToLocationUri();
                return _TranscriptionTagsURL;
            }
            set => _TranscriptionTagsURL = value;
        }

        public System.Uri PatientsSearchURL
        {
            get
            {
                // The patient, appointment and associate search links each have their own cache,
                // and all three are derived from the same client Id.
                if (_PatientsSearchURL is null)
                    _PatientsSearchURL = TrainingModelUriFactory.GetPatientsSearchId(this.Id).ToLocationUri();
                return _PatientsSearchURL;
            }
            set => _PatientsSearchURL = value;
        }

        public System.Uri AppointmentsSearchURL
        {
            get
            {
                if (_AppointmentsSearchURL is null)
                    _AppointmentsSearchURL = TrainingModelUriFactory.GetAppointmentsSearchId(this.Id).ToLocationUri();
                return _AppointmentsSearchURL;
            }
            set => _AppointmentsSearchURL = value;
        }

        public System.Uri AssociatesSearchURL
        {
            get
            {
                if (_AssociatesSearchURL is null)
                    _AssociatesSearchURL = TrainingModelUriFactory.GetAssociatesSearchId(this.Id).ToLocationUri();
                return _AssociatesSearchURL;
            }
            set => _AssociatesSearchURL = value;
        }

        public System.Uri AssociateTypesURL
        {
            get
            {
                // AssociateTypesURL gets its Id from GetAssociatesTypesId, which is built from the
                // client Id like the search links above.
                if (_AssociateTypesURL is null)
                    _AssociateTypesURL = TrainingModelUriFactory.GetAssociatesTypesId(this.Id).ToLocationUri();
                return _AssociateTypesURL;
            }
            set => _AssociateTypesURL = value;
        }

        public System.Uri ClientSettingsURL
        {
            get
            {
                // This link is derived from the client Id. The ClientSettingsURL on a
                // ClientSettings object is derived from that object's own Id, and each is cached
                // on its own object.
                if (_ClientSettingsURL is null)
                    _ClientSettingsURL = TrainingModelUriFactory.GetClientSettingsId(this.Id).ToLocationUri();
                return _ClientSettingsURL;
            }
            set => _ClientSettingsURL = value;
        }

        /// <summary>
        /// Unlike the properties around it, this is a plain auto-property. It is not derived from
        /// Id and stays null until something assigns it.
        /// </summary>
        public System.Uri QAProgramURL { get; set; }

        public System.Uri DocumentTypeGroupsURL
        {
            get
            {
                if (_DocumentTypeGroupsURL is null)
                    _DocumentTypeGroupsURL = TrainingModelUriFactory.GetDocumentTypeGroupsId(this.Id).ToLocationUri();
                return _DocumentTypeGroupsURL;
            }
            set => _DocumentTypeGroupsURL = value;
        }

        public System.Uri ProblemListCategoriesURL
        {
            get
            {
                if (_ProblemListCategoriesURL is null)
                    _ProblemListCategoriesURL = TrainingModelUriFactory.GetProblemListCategoriesId(this.Id).ToLocationUri();
                return _ProblemListCategoriesURL;
            }
            set => _ProblemListCategoriesURL = value;
        }

        public System.Uri PatientsURL
        {
            get
            {
                // PatientsURL and PatientsSearchURL use different factory methods and caches, so
                // reading one does not compute the other.
                if (_PatientsURL is null)
                    _PatientsURL = TrainingModelUriFactory.GetClientPatientsId(this.Id).ToLocationUri();
                return _PatientsURL;
            }
            set => _PatientsURL = value;
        }

        public System.Uri PatientLettersURL
        {
            get
            {
                if (_PatientLettersURL is null)
                    _PatientLettersURL = TrainingModelUriFactory.GetPatientLettersId(this.Id).ToLocationUri();
                return _PatientLettersURL;
            }
            set => _PatientLettersURL = value;
        }

        public System.Uri ArtifactSearchURL
        {
            get
            {
                // This calls GetArtifactsSearchId with the client Id. Like each derived link here,
                // it is computed on any read that finds its cache null.
                if (_ArtifactSearchURL is null)
                    _ArtifactSearchURL = TrainingModelUriFactory.GetArtifactsSearchId(this.Id).ToLocationUri();
                return _ArtifactSearchURL;
            }
            set => _ArtifactSearchURL = value;
        }

        public System.Uri DocumentTypesPatientLettersURL
        {
            get 
            {
                // This link is built from the client Id through its own factory method. Its cache
                // is kept apart from PatientLettersURL and DocumentTypesURL.
                if (_DocumentTypesPatientLettersURL is null)
                    _DocumentTypesPatientLettersURL = TrainingModelUriFactory.GetDocumentTypesPatientLettersId(this.Id).ToLocationUri();
                return _DocumentTypesPatientLettersURL; 
            }
            set => _DocumentTypesPatientLettersURL = value;
        }

        public System.Uri AddressConfigurationURL
        {
            get
            {
                // This links to this client's address configuration resource. AddressConfiguration
                // has its own AddressConfigurationURL, which is derived from that resource's Id
                // rather than from the client's.
                if (_AddressConfigurationURL is null)
                    _AddressConfigurationURL = TrainingModelUriFactory.GetClientAddressConfigurationId(this.Id).ToLocationUri();
                return _AddressConfigurationURL;
            }
            set => _AddressConfigurationURL = value;
        }
    }

}
