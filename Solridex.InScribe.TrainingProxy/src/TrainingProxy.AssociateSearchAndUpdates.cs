/*
 * Searches one client's associates and merges incoming entities into the proxy's in-memory stores.
 * SearchAssociates chooses one of three exclusive search modes from the criteria that are set.
 * Code wins first, then full name, then field prefixes, and it throws when none applies. Each
 * Update overload except Company is an upsert keyed by Id against its own dictionary: a known Id
 * patches the stored instance in place, and null incoming properties leave stored values
 * untouched, while an unknown Id stores the incoming object itself. The Company overload patches a
 * single stored company and throws when none exists yet.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using AddressConfiguration = Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration;
using Client = Solridex.InScribe.TrainingProxy.Entities.Client;
using ClientLabels = Solridex.InScribe.TrainingProxy.Entities.ClientLabels;
using ClientSettings = Solridex.InScribe.TrainingProxy.Entities.ClientSettings;
using Company = Solridex.InScribe.TrainingProxy.Entities.Company;
using CompanyClientRelationship = Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship;
using DocumentType = Solridex.InScribe.TrainingProxy.Entities.DocumentType;
using DocumentTypeSettings = Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings;
using Location = Solridex.InScribe.TrainingProxy.Entities.Location;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : IProxy, IDisposable
    {
        #region IEntityProxy Implementation

        #region Search

        #region Associate

        /// <summary>
        /// Returns the associates of clientId that satisfy the criteria in parameters, as a new
        /// list. Only one search mode runs per call: a non-null code returns after the code match,
        /// a non-blank full name returns after the name match, and otherwise the six field prefixes
        /// are applied together.
        /// </summary>
        private List<ClientAssociate> SearchAssociates(Uri clientId, Associate parameters)
        {
            // The starting sequence holds only this client's associates; each later FilterResults
            // call is applied to the current value of this variable, and ToList at each return
            // produces the list handed back.
            IEnumerable<ClientAssociate> clientAssociates = GetAssociates(i => i.Client == clientId);
            string findByCode = parameters.Code;
            // The null-conditional reads mean a parameters object with no Name or Address yields
            // null for those criteria, which the IsNullOrWhiteSpace checks below treat as unset
            // rather than failing.
            string findByName = parameters.Name?.FullName;
            string firstName = parameters.Name?.First;
            string lastName = parameters.Name?.Last;
            string specialty = parameters.Specialty;
            string city = parameters.Address?.City;
            string state = parameters.Address?.State;
            string zip = parameters.Address?.ZipCode;

            // Only null skips the code mode; an empty or whitespace code still enters it and
            // returns early, ignoring every other criterion, even a full name that was also
            // supplied.
            if(findByCode != null)
            {
                // Both sides are trimmed and compared ignoring case under the current culture, and
                // associates with a null Code never match. For example, a search code of " ab12 "
                // matches a stored Code of "AB12 ", while an empty search code matches only codes
                // that are empty or all whitespace.
                clientAssociates = clientAssociates.FilterResults(a => a.Code != null && string.Equals(a.Code.Trim(), findByCode.Trim(), StringComparison.CurrentCultureIgnoreCase));

                return clientAssociates.ToList();
            }

            // Reached only when Code is null; a full name made only of whitespace falls through to
            // the field-prefix mode instead of matching everything.
            if(!string.IsNullOrWhiteSpace(findByName))
            {
                // Five contains-style wildcard filters all test the same search text against
                // different views of an associate, so text typed as a person's name or as a
                // business name can be found by one query.
                var isPersonFullNameMatch = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.FullName, findByName, WildCardFilterMatchType.Contains);

                var isBusinessNameMatch = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.BusinessName, findByName, WildCardFilterMatchType.Contains);

                // The first-name view falls back to LastName when FirstName is null, so an
                // associate stored with only a last name can still be found through this filter.
                var isPersonFirstNameMatch = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.FirstName ?? i.LastName ?? "" ?? "", findByName, WildCardFilterMatchType.Contains);

                // These two views join last and first name as "Last,First" and "Last, First", so
                // searches typed in either comma style can match. A null FirstName concatenates as
                // empty, so LastName "Ng" with no first name gives "Ng," here and "Ng, " below.
                var isPersonLastNameMatch = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => (i.LastName ?? "") + "," + i.FirstName, findByName, WildCardFilterMatchType.Contains);

                var isPersonLastNameMatch2 = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => (i.LastName ?? "") + ", " + i.FirstName, findByName, WildCardFilterMatchType.Contains);

                // The five filters are passed to FilterFactory.CombineFilter, which returns the
                // single filter that FilterResults applies. How an associate must satisfy them is
                // decided inside FilterFactory.
                var searchFilter = FilterFactory.CombineFilter
                    (
                        isPersonFullNameMatch,
                        isBusinessNameMatch,
                        isPersonFirstNameMatch,
                        isPersonLastNameMatch,
                        isPersonLastNameMatch2
                    );

                clientAssociates = clientAssociates.FilterResults(searchFilter);

                return clientAssociates.ToList();
            }

            // The field-prefix mode is entered when at least one of the six fields is non-blank;
            // blank fields inside it are skipped, so a search by only state applies just the state
            // filter.
            if(!string.IsNullOrWhiteSpace(lastName) || !string.IsNullOrWhiteSpace(firstName) || !string.IsNullOrWhiteSpace(specialty) || !string.IsNullOrWhiteSpace(city) || !string.IsNullOrWhiteSpace(state) || !string.IsNullOrWhiteSpace(zip))
            {
                //Specialty is like 'X%'
                if(!string.IsNullOrWhiteSpace(specialty))
                {
                    // Each filter in this mode narrows the result of the previous one, so an
                    // associate must pass every criterion that was given. Specialty is trimmed and
                    // compared as a case-insensitive prefix under the current culture, and a null
                    // stored Specialty never matches.
                    clientAssociates = clientAssociates.FilterResults(a => a.Specialty != null && a.Specialty.StartsWith(specialty.Trim(), StringComparison.CurrentCultureIgnoreCase));
                }

                //FirstName is like 'X%' 
                if(!string.IsNullOrWhiteSpace(firstName))
                {
                    // A first-name prefix is tested against FirstName and BusinessName through two
                    // StartsWith wildcard filters given to CombineFilter, so an associate stored
                    // only with a business name is still tested against it.
                    var filterIsPersonFirstName = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.FirstName, firstName, WildCardFilterMatchType.StartsWith);

                    var orIsBusinessFirstName = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.BusinessName, firstName, WildCardFilterMatchType.StartsWith);

                    var filter = FilterFactory.CombineFilter(filterIsPersonFirstName, orIsBusinessFirstName);

                    clientAssociates = clientAssociates.FilterResults(filter);
                }

                //LastName is like 'X%' 
                if(!string.IsNullOrWhiteSpace(lastName))
                {
                    // The last-name prefix is tested against LastName and BusinessName in the same
                    // way as the first name, after any specialty and first-name filters have
                    // already narrowed the sequence.
                    var filterIsPersonLastName = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.LastName, lastName, WildCardFilterMatchType.StartsWith);

                    var orIsBusinessLastName = FilterFactory.CreateWildCardFilter<ClientAssociate>(i => i.BusinessName, lastName, WildCardFilterMatchType.StartsWith);

                    var filter = FilterFactory.CombineFilter(filterIsPersonLastName, orIsBusinessLastName);

                    clientAssociates = clientAssociates.FilterResults(filter);
                }

                //City like 'X%' 
                if(!string.IsNullOrWhiteSpace(city))
                {
                    // City uses a trimmed, case-insensitive prefix, so "spr" or " SPR " both match
                    // a stored City of "Springfield"; associates with a null City are dropped
                    // whenever a city is given.
                    clientAssociates = clientAssociates.FilterResults(a => a.City != null && a.City.StartsWith(city.Trim(), StringComparison.CurrentCultureIgnoreCase));
                }

                //State like 'X%' 
                if(!string.IsNullOrWhiteSpace(state))
                {
                    // State follows the same prefix rule, so a one-letter state such as "n" keeps
                    // every associate whose State starts with that letter.
                    clientAssociates = clientAssociates.FilterResults(a => a.State != null && a.State.StartsWith(state.Trim(), StringComparison.CurrentCultureIgnoreCase));
                }

                //ZipCode like 'X%' 
                if(!string.IsNullOrWhiteSpace(zip))
                {
                    // ZipCode is also a prefix test, so "021" keeps both "02139" and "02100-1234";
                    // the filter compares strings and never parses the value as a number.
                    clientAssociates = clientAssociates.FilterResults(a => a.ZipCode != null && a.ZipCode.StartsWith(zip.Trim(), StringComparison.CurrentCultureIgnoreCase));
                }

                return clientAssociates.ToList();
            }


            // Reached only when Code is null, the full name is blank and all six field criteria
            // are blank, which includes a parameters object whose Name and Address are both null.
            throw new InvalidOperationException("Invalid Search Critieria");
        }

        #endregion Associate

        #endregion Search

        #region Updates

        #region Client

        /// <summary>
        /// Upserts a client by Id. A known Id updates the stored client field by field; an unknown
        /// Id adds newEntity itself to clients.
        /// </summary>
        private Client Update(Client newEntity)
        {
            if (clients.TryGetValue(newEntity.Id, out Client client))
            {
                // Every assignment uses ??, so a null incoming property means keep the stored
                // value. A caller can change a URL but can never clear one to null through this
                // method. For example, an incoming Code of null leaves a stored Code of "C1" as
                // "C1".
                client.ClientURL = newEntity.ClientURL ?? client.ClientURL;
                client.Code = newEntity.Code ?? client.Code;
                client.Name = newEntity.Name ?? client.Name;
                client.DocumentTypesURL = newEntity.DocumentTypesURL ?? client.DocumentTypesURL;
                client.HeaderConfigurationsURL = newEntity.HeaderConfigurationsURL ?? client.HeaderConfigurationsURL;
                client.LocationsURL = newEntity.LocationsURL ?? client.LocationsURL;
                client.UsersURL = newEntity.UsersURL ?? client.UsersURL;
                client.CompanyClientRelationshipURL = newEntity.CompanyClientRelationshipURL ?? client.CompanyClientRelationshipURL;
                client.DocumentTemplateInfoSearchURL = newEntity.DocumentTemplateInfoSearchURL ?? client.DocumentTemplateInfoSearchURL;
                client.DictationTemplateInfoSearchURL = newEntity.DictationTemplateInfoSearchURL ?? client.DictationTemplateInfoSearchURL;
                client.DocumentTypeLocationsURL = newEntity.DocumentTypeLocationsURL ?? client.DocumentTypeLocationsURL;
                client.DocumentTypeQAProgramsURL = newEntity.DocumentTypeQAProgramsURL ?? client.DocumentTypeQAProgramsURL;
                client.CompanyUserClientPoolDefaultsURL = newEntity.CompanyUserClientPoolDefaultsURL ?? client.CompanyUserClientPoolDefaultsURL;
                client.LabelsURL = newEntity.LabelsURL ?? client.LabelsURL;
                client.TranscriptionTagsURL = newEntity.TranscriptionTagsURL ?? client.TranscriptionTagsURL;
                client.PatientsSearchURL = newEntity.PatientsSearchURL ?? client.PatientsSearchURL;
                client.AppointmentsSearchURL = newEntity.AppointmentsSearchURL ?? client.AppointmentsSearchURL;
                client.AssociatesSearchURL = newEntity.AssociatesSearchURL ?? client.AssociatesSearchURL;
                client.AssociateTypesURL = newEntity.AssociateTypesURL ?? client.AssociateTypesURL;
                client.ClientSettingsURL = newEntity.ClientSettingsURL ?? client.ClientSettingsURL;
                client.QAProgramURL = newEntity.QAProgramURL ?? client.QAProgramURL;
                client.DocumentTypeGroupsURL = newEntity.DocumentTypeGroupsURL ?? client.DocumentTypeGroupsURL;
                client.ProblemListCategoriesURL = newEntity.ProblemListCategoriesURL ?? client.ProblemListCategoriesURL;
                client.PatientsURL = newEntity.PatientsURL ?? client.PatientsURL;
                client.PatientLettersURL = newEntity.PatientLettersURL ?? client.PatientLettersURL;
                client.ArtifactSearchURL = newEntity.ArtifactSearchURL ?? client.ArtifactSearchURL;

                // The stored instance is returned, not newEntity, so callers must use the return
                // value to see the merged state.
                return client;
            }
            else
            {
                // The incoming object is stored by reference, so later updates for the same Id
                // mutate this same object, which the caller may still hold.
                this.clients.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion client

        #region HeaderConfiguration

        /// <summary>
        /// Upserts a header configuration container by Id. Model is replaced whole when the
        /// incoming value is non-null; its contents are not merged with the stored model.
        /// </summary>
        private HeaderConfigurationContainer Update(HeaderConfigurationContainer newEntity)
        {
            if(headerConfigurations.TryGetValue(newEntity.Id, out HeaderConfigurationContainer headerConfig))
            {
                headerConfig.Client = newEntity.Client ?? headerConfig.Client;
                headerConfig.HeaderConfigurationURL = newEntity.HeaderConfigurationURL ?? headerConfig.HeaderConfigurationURL;
                headerConfig.Model = newEntity.Model ?? headerConfig.Model;

                return headerConfig;
            }
            else
            {
                this.headerConfigurations.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion HeaderConfiguration

        #region Author

        /// <summary>
        /// Upserts an author by Id with the same rule as the other overloads: non-null incoming
        /// properties overwrite, null ones keep the stored value, and an unknown Id stores
        /// newEntity.
        /// </summary>
        private Author Update(Author newEntity)
        {
            if (authors.TryGetValue(newEntity.Id, out Author author))
            {
                author.AuthorURL = newEntity.AuthorURL ?? author.AuthorURL;
                author.Client = newEntity.Client ?? author.Client;
                author.FullName = newEntity.FullName ?? author.FullName;
                author.FirstName = newEntity.FirstName ?? author.FirstName;
                author.LastName = newEntity.LastName ?? author.LastName;
                author.AuthorSettingsURL = newEntity.AuthorSettingsURL ?? author.AuthorSettingsURL;
                author.AssociatesURL = newEntity.AssociatesURL ?? author.AssociatesURL;
                author.AuthenticatorsURL = newEntity.AuthenticatorsURL ?? author.AuthenticatorsURL;
                author.DictationTemplatesURL = newEntity.DictationTemplatesURL ?? author.DictationTemplatesURL;

                return author;
            }
            else
            {
                this.authors.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion Author

        #region Document Type

        private DocumentType Update(DocumentType newEntity)
        {
            // An update without a header configuration keeps the stored one; a newly added
            // document type is stored with DefaultHeaderConfigurationId when it has none.
            if (documentTypes.TryGetValue(newEntity.Id, out DocumentType documentType))
            {
                documentType.Client = newEntity.Client ?? documentType.Client;
                documentType.Code = newEntity.Code ?? documentType.Code;
                documentType.DocumentTypeURL = newEntity.DocumentTypeURL ?? documentType.DocumentTypeURL;
                documentType.HeaderConfiguration = newEntity.HeaderConfiguration ?? documentType.HeaderConfiguration;
                documentType.Name = newEntity.Name ?? documentType.Name;
                // The ?? works on a nullable flag, so an incoming false still overwrites a stored
                // true; only null leaves the stored flag unchanged.
                documentType.RequiresAdditionalSignature = newEntity.RequiresAdditionalSignature ?? documentType.RequiresAdditionalSignature;
                documentType.DocumentTypeSettingsURL = newEntity.DocumentTypeSettingsURL ?? documentType.DocumentTypeSettingsURL;

                return documentType;
            }
            else
            {
                newEntity.HeaderConfiguration = newEntity.HeaderConfiguration ?? DefaultHeaderConfigurationId;
                this.documentTypes.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion Document Type

        #region Location

        /// <summary>
        /// Upserts a location by Id; LocationId is patched like any other property and has no part
        /// in the lookup, which uses Id alone.
        /// </summary>
        private Location Update(Location newEntity)
        {
            if (locations.TryGetValue(newEntity.Id, out Location location))
            {
                location.Client = newEntity.Client ?? location.Client;
                location.Code = newEntity.Code ?? location.Code;
                location.LocationId = newEntity.LocationId ?? location.LocationId;
                location.LocationURL = newEntity.LocationURL ?? location.LocationURL;
                location.Name = newEntity.Name ?? location.Name;

                return location;
            }
            else
            {
                this.locations.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion Location

        #region ClientLabels

        /// <summary>
        /// Upserts a client's label set by Id. Each property, whatever its type, is replaced as a
        /// whole when the incoming value is non-null; nothing is merged element by element.
        /// </summary>
        private ClientLabels Update(ClientLabels newEntity)
        {
            if (clientLabels.TryGetValue(newEntity.Id, out ClientLabels label))
            {
                label.Client = newEntity.Client ?? label.Client;
                label.Encounter = newEntity.Encounter ?? label.Encounter;
                label.AppointmentDate = newEntity.AppointmentDate ?? label.AppointmentDate;
                label.Birthdate = newEntity.Birthdate ?? label.Birthdate;
                label.Dictator = newEntity.Dictator ?? label.Dictator;
                label.Gender = newEntity.Gender ?? label.Gender;
                label.OrderNumber = newEntity.OrderNumber ?? label.OrderNumber;
                label.PatientId = newEntity.PatientId ?? label.PatientId;
                label.PatientName = newEntity.PatientName ?? label.PatientName;
                label.UserField1 = newEntity.UserField1 ?? label.UserField1;
                label.UserField2 = newEntity.UserField2 ?? label.UserField2;
                label.UserField3 = newEntity.UserField3 ?? label.UserField3;
                label.UserField4 = newEntity.UserField4 ?? label.UserField4;
                label.UserField5 = newEntity.UserField5 ?? label.UserField5;
                label.PatientLetter = newEntity.PatientLetter ?? label.PatientLetter;
                label.Patient = newEntity.Patient ?? label.Patient;
                label.Patients = newEntity.Patients ?? label.Patients;
                label.AccountNumber = newEntity.AccountNumber ?? label.AccountNumber;
                label.AdmitDate = newEntity.AdmitDate ?? label.AdmitDate;
                label.DischargeDate = newEntity.DischargeDate ?? label.DischargeDate;
                label.PatientClass = newEntity.PatientClass ?? label.PatientClass;
                label.PatientType = newEntity.PatientType ?? label.PatientType;
                label.Floor = newEntity.Floor ?? label.Floor;
                label.Bed = newEntity.Bed ?? label.Bed;
                label.Orders = newEntity.Orders ?? label.Orders;
                label.OrdersOrderNumber = newEntity.OrdersOrderNumber ?? label.OrdersOrderNumber;
                label.OrderDescription = newEntity.OrderDescription ?? label.OrderDescription;
                label.Appointments = newEntity.Appointments ?? label.Appointments;
                label.Appointment = newEntity.Appointment ?? label.Appointment;
                label.Order = newEntity.Order ?? label.Order;
                label.ClientLabelsURL = newEntity.ClientLabelsURL ?? label.ClientLabelsURL;

                return label;
            }
            else
            {
                this.clientLabels.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion

        #region ClientSettings

        /// <summary>
        /// Upserts client settings by Id. The flags are nullable, so an update can set a flag to
        /// false; for example, stored UseProblemList true with incoming false becomes false, and
        /// with incoming null stays true.
        /// </summary>
        private ClientSettings Update(ClientSettings newEntity)
        {
            if (clientSettings.TryGetValue(newEntity.Id, out ClientSettings settings))
            {
                settings.CanSaveMobilePassword = newEntity.CanSaveMobilePassword ?? settings.CanSaveMobilePassword;
                settings.CanSaveInSyncPassword = newEntity.CanSaveInSyncPassword ?? settings.CanSaveInSyncPassword;
                settings.PreferredTranscriptionFormat = newEntity.PreferredTranscriptionFormat ?? settings.PreferredTranscriptionFormat;
                settings.UseProblemList = newEntity.UseProblemList ?? settings.UseProblemList;
                settings.IsBenchmarkKBEnabled = newEntity.IsBenchmarkKBEnabled ?? settings.IsBenchmarkKBEnabled;
                settings.ShowCommentOnCopy = newEntity.ShowCommentOnCopy ?? settings.ShowCommentOnCopy;
                settings.Client = newEntity.Client ?? settings.Client;
                settings.ClientSettingsURL = newEntity.ClientSettingsURL ?? settings.ClientSettingsURL;

                return settings;
            }
            else
            {
                this.clientSettings.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion

        #region AddressConfiguration

        /// <summary>
        /// Upserts an address configuration by Id into clientAddressConfigurations. Each label is
        /// patched independently, so an update can rename one label without resending the others.
        /// </summary>
        private AddressConfiguration Update(AddressConfiguration newEntity)
        {
            if (clientAddressConfigurations.TryGetValue(newEntity.Id, out AddressConfiguration configuration))
            {
                configuration.Client = newEntity.Client ?? configuration.Client;
                configuration.Address1Label = newEntity.Address1Label ?? configuration.Address1Label;
                configuration.Address2Label = newEntity.Address2Label ?? configuration.Address2Label;
                configuration.Address3Label = newEntity.Address3Label ?? configuration.Address3Label;
                configuration.CityLabel = newEntity.CityLabel ?? configuration.CityLabel;
                configuration.StateLabel = newEntity.StateLabel ?? configuration.StateLabel;
                configuration.ZipLabel = newEntity.ZipLabel ?? configuration.ZipLabel;
                configuration.CountryLabel = newEntity.CountryLabel ?? configuration.CountryLabel;
                configuration.CompanyLabel = newEntity.CompanyLabel ?? configuration.CompanyLabel;
                configuration.AddressConfigurationURL = newEntity.AddressConfigurationURL ?? configuration.AddressConfigurationURL;

                return configuration;
            }
            else
            {
                this.clientAddressConfigurations.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion

        #region CompanyClientRelationship

        /// <summary>
        /// Upserts a company-client relationship by Id. Its nullable flags follow the same rule,
        /// where false overwrites and only null keeps the stored value. StatusLevels is replaced as
        /// a whole when supplied.
        /// </summary>
        private CompanyClientRelationship Update(CompanyClientRelationship newEntity)
        {
            if (companyClientRelationships.TryGetValue(newEntity.Id, out CompanyClientRelationship relationship))
            {
                relationship.Client = newEntity.Client ?? relationship.Client;
                relationship.StatusLevels = newEntity.StatusLevels ?? relationship.StatusLevels;
                relationship.AutomaticDictationCheckIn = newEntity.AutomaticDictationCheckIn ?? relationship.AutomaticDictationCheckIn;
                relationship.MarkTextFromPriorTranscriptionAsQT = newEntity.MarkTextFromPriorTranscriptionAsQT ?? relationship.MarkTextFromPriorTranscriptionAsQT;
                relationship.EnableRetrieveAndCorrect = newEntity.EnableRetrieveAndCorrect ?? relationship.EnableRetrieveAndCorrect;
                relationship.EnableClientFeedback = newEntity.EnableClientFeedback ?? relationship.EnableClientFeedback;
                relationship.CanKeepWorkLocal = newEntity.CanKeepWorkLocal ?? relationship.CanKeepWorkLocal;
                relationship.QABeforeRelease = newEntity.QABeforeRelease ?? relationship.QABeforeRelease;
                relationship.CanAddAssociates = newEntity.CanAddAssociates ?? relationship.CanAddAssociates;
                relationship.QAIsOptional = newEntity.QAIsOptional ?? relationship.QAIsOptional;
                relationship.IsClientPrimaryCompany = newEntity.IsClientPrimaryCompany ?? relationship.IsClientPrimaryCompany;
                relationship.CompanyClientRelationshipURL = newEntity.CompanyClientRelationshipURL ?? relationship.CompanyClientRelationshipURL;

                return relationship;
            }
            else
            {
                this.companyClientRelationships.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion

        #region AuthorSettings

        /// <summary>
        /// Upserts author settings by Id. SessionTimeout and the permission flags are patched
        /// independently, so a partial object such as one carrying only CanDictate changes just
        /// that setting.
        /// </summary>
        private AuthorSettings Update(AuthorSettings newEntity)
        {
            if (authorSettings.TryGetValue(newEntity.Id, out AuthorSettings settings))
            {
                settings.SessionTimeout = newEntity.SessionTimeout ?? settings.SessionTimeout;
                settings.CanSaveMobilePassword = newEntity.CanSaveMobilePassword ?? settings.CanSaveMobilePassword;
                settings.CanResumeMobileSession = newEntity.CanResumeMobileSession ?? settings.CanResumeMobileSession;
                settings.CanSaveInSyncPassword = newEntity.CanSaveInSyncPassword ?? settings.CanSaveInSyncPassword;
                settings.CanDictate = newEntity.CanDictate ?? settings.CanDictate;
                settings.CanAccessSearchAll = newEntity.CanAccessSearchAll ?? settings.CanAccessSearchAll;
                settings.PreferredTranscriptionFormat = newEntity.PreferredTranscriptionFormat ?? settings.PreferredTranscriptionFormat;
                settings.RequiresAdditionalSignature = newEntity.RequiresAdditionalSignature ?? settings.RequiresAdditionalSignature;
                settings.AuthorSettingsURL = newEntity.AuthorSettingsURL ?? settings.AuthorSettingsURL;
                settings.Author = newEntity.Author ?? settings.Author;

                return settings;
            }
            else
            {
                this.authorSettings.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion AuthorSettings

        #region DocumentTypeSettings

        /// <summary>
        /// Upserts document type settings by Id with the same null-means-keep rule, including the
        /// back reference in DocumentType.
        /// </summary>
        private DocumentTypeSettings Update(DocumentTypeSettings newEntity)
        {
            if (documentTypeSettings.TryGetValue(newEntity.Id, out DocumentTypeSettings settings))
            {
                settings.PreferredTranscriptionFormat = newEntity.PreferredTranscriptionFormat ?? settings.PreferredTranscriptionFormat;
                settings.RequiresAdditionalSignature = newEntity.RequiresAdditionalSignature ?? settings.RequiresAdditionalSignature;
                settings.UpdateAllArtifactFieldsOnApply = newEntity.UpdateAllArtifactFieldsOnApply ?? settings.UpdateAllArtifactFieldsOnApply;
                settings.DocumentTypeSettingsURL = newEntity.DocumentTypeSettingsURL ?? settings.DocumentTypeSettingsURL;
                settings.DocumentType = newEntity.DocumentType ?? settings.DocumentType;

                return settings;
            }
            else
            {
                this.documentTypeSettings.Add(newEntity.Id, newEntity);

                return newEntity;
            }
        }

        #endregion DocumentTypeSettings

        #region Company

        /// <summary>
        /// Patches the single stored company. Unlike the other overloads there is no lookup by Id
        /// and no insert; newEntity's Id is never compared, so any incoming company is merged into
        /// the stored one.
        /// </summary>
        private Company Update(Company newEntity)
        {
            // An update arriving before the company field is set fails here instead of storing the
            // incoming company.
            if (company == null) throw new InvalidOperationException("Company is null");

            company.CompanyURL = newEntity.CompanyURL ?? company.CompanyURL;
            company.PasswordComplexitySettingsURL = newEntity.PasswordComplexitySettingsURL ?? company.PasswordComplexitySettingsURL;
            company.QAProgramsURL = newEntity.QAProgramsURL ?? company.QAProgramsURL;
            company.ClientsURL = newEntity.ClientsURL ?? company.ClientsURL;
            company.SupportInformationURL = newEntity.SupportInformationURL ?? company.SupportInformationURL;

            // Returns the stored company after patching, the same instance on every call, so
            // callers share it.
            return company;
        }

        #endregion

        #endregion Updates

        #endregion IEntityProxy Implementation
    }
}
