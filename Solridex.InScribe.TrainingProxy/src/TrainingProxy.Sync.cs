/*
 * Merges freshly received entities into the proxy's in-memory caches, so that once an entity is
 * known the cached object, not the incoming one, is what gets returned. Five overloads patch a
 * single cached object held in a field and throw if that field has not been filled yet. The rest
 * look the entity up by Id in a keyed collection, patch it in place when found, and otherwise
 * store the incoming object as the new cached entry. Patching follows one rule almost everywhere:
 * a null incoming value keeps the cached value, and anything else replaces it. The generic Update
 * at the end runs one of these overloads across a list and turns a null list into an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.ServiceProxy;
using Entity = Solridex.InScribe.TrainingProxy.Entities;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : IProxy, IDisposable
    {
        #region Sync
        #region CompanyUser

        /// <summary>
        /// Patches the cached company user from a freshly received copy and returns the cached
        /// object, not newEntity. Each field takes newEntity's value when it is non-null and keeps
        /// the cached one otherwise. A partial payload can therefore fill some fields without
        /// wiping the rest, but no field can be cleared to null through this method.
        /// </summary>
        Entity.CompanyUser Update(Entity.CompanyUser newEntity)
        {
            var user = companyUser;
            // The cached user must already have been set before any sync reaches here; this
            // overload never creates it and only fails with InvalidOperationException. The check
            // runs before newEntity is read, so a missing cache is reported even when newEntity is
            // null.
            if (user == null) throw new InvalidOperationException("User is null");

            // Worked case: the cache holds Email "old" and Phone1 "111", and the payload has Email
            // null and Phone1 "222". After these lines Email is still "old" and Phone1 is "222".
            // The same rule holds for every URL line below, so a newer payload that omits a link
            // leaves the last known link in place.
            user.Email = newEntity.Email ?? user.Email;
            user.Phone1 = newEntity.Phone1 ?? user.Phone1;
            user.Phone2 = newEntity.Phone2 ?? user.Phone2;
            user.CompanyURL = newEntity.CompanyURL ?? user.CompanyURL;
            user.ClientsURL = newEntity.ClientsURL ?? user.ClientsURL;
            user.TranscriptionPoolURL = newEntity.TranscriptionPoolURL ?? user.TranscriptionPoolURL;
            user.TranscriptionPoolCountsURL = newEntity.TranscriptionPoolCountsURL ?? user.TranscriptionPoolCountsURL;
            user.WorkItemsURL = newEntity.WorkItemsURL ?? user.WorkItemsURL;
            user.IncomingPackagesURL = newEntity.IncomingPackagesURL ?? user.IncomingPackagesURL;
            user.CheckoutWorkItemsURL = newEntity.CheckoutWorkItemsURL ?? user.CheckoutWorkItemsURL;
            user.TranscriptionsSearchURL = newEntity.TranscriptionsSearchURL ?? user.TranscriptionsSearchURL;
            user.TranscriptionLogSearchURL = newEntity.TranscriptionLogSearchURL ?? user.TranscriptionLogSearchURL;
            user.TranscriptionPreviewsURL = newEntity.TranscriptionPreviewsURL ?? user.TranscriptionPreviewsURL;
            user.QAFeedbackCountsURL = newEntity.QAFeedbackCountsURL ?? user.QAFeedbackCountsURL;
            user.TicketsURL = newEntity.TicketsURL ?? user.TicketsURL;
            user.SettingsURL = newEntity.SettingsURL ?? user.SettingsURL;
            user.PasswordURL = newEntity.PasswordURL ?? user.PasswordURL;

            // no need to include user.CompanyUserContactInfo as it has its own sync entity

            return user;
        }

        /// <summary>
        /// Patches the cached user settings in place using two rules. The counts and the Can/Show
        /// flags are copied straight across, while QALevel and the URLs keep their cached value
        /// when the incoming one is null. Returns the cached settings object.
        /// </summary>
        Entity.CompanyUserSettings Update(Entity.CompanyUserSettings newEntity)
        {
            var settings = companyUserSettings;
            // As with the user, the settings object has to exist first; a null cache throws
            // InvalidOperationException and nothing is changed.
            if (settings == null) throw new InvalidOperationException("User Settings are null");

            // These assignments have no ??, so whatever newEntity carries replaces the cached
            // value outright. That includes a default such as 0 or false from a payload that left
            // the field unset.
            settings.MaximumLocalWorkItemCount = newEntity.MaximumLocalWorkItemCount;
            settings.MaximumIncompleteLocalWorkItemCount = newEntity.MaximumIncompleteLocalWorkItemCount;
            settings.CanEditPatient = newEntity.CanEditPatient;
            settings.CanCreateNewTranscriptions = newEntity.CanCreateNewTranscriptions;
            settings.CanAddAssociates = newEntity.CanAddAssociates;
            settings.CanViewPool = newEntity.CanViewPool;
            settings.CanViewPriorTranscriptions = newEntity.CanViewPriorTranscriptions;
            // From here on the merge rule applies again: QALevel and each URL change only when
            // newEntity supplies a non-null value.
            settings.QALevel = newEntity.QALevel ?? settings.QALevel;
            settings.ShowFinalCounts = newEntity.ShowFinalCounts;
            settings.CanCheckForNewDictations = newEntity.CanCheckForNewDictations;
            settings.EditorURL = newEntity.EditorURL ?? settings.EditorURL;
            settings.BenchmarkKBInformationURL = newEntity.BenchmarkKBInformationURL ?? settings.BenchmarkKBInformationURL;
            settings.FeedbackURL = newEntity.FeedbackURL ?? settings.FeedbackURL;
            settings.KnowledgeBaseURL = newEntity.KnowledgeBaseURL ?? settings.KnowledgeBaseURL;
            settings.SoftwareURL = newEntity.SoftwareURL ?? settings.SoftwareURL;

            return settings;
        }

        /// <summary>
        /// Patches the cached support information, applying the null-keeps-old rule to its four
        /// fields, and returns the cached instance. It throws InvalidOperationException when that
        /// cache is still null, so the initial object has to be set before this is called.
        /// </summary>
        Entity.CompanySupportInformation Update(Entity.CompanySupportInformation newEntity)
        {
            var info = companySupportInformation;
            if (info == null) throw new InvalidOperationException("Support Information is null");

            info.LicenseDescription = newEntity.LicenseDescription ?? info.LicenseDescription;
            info.SystemName = newEntity.SystemName ?? info.SystemName;
            info.CompanySupportInformationURL = newEntity.CompanySupportInformationURL ?? info.CompanySupportInformationURL;
            info.InScribeSupportNotesURL = newEntity.InScribeSupportNotesURL ?? info.InScribeSupportNotesURL;

            return info;
        }

        /// <summary>
        /// Patches the cached password complexity rules. Every value, including the numeric lengths
        /// and the Require/IsCaseSensitive flags, goes through ??, so these members accept null on
        /// newEntity. A null there means keep the current rule rather than clear it.
        /// </summary>
        Entity.CompanyPasswordComplexitySettings Update(Entity.CompanyPasswordComplexitySettings newEntity)
        {
            var settings = companyPasswordComplexitySettings;
            if (settings == null) throw new InvalidOperationException("Password Settings are null");

            // Example: the cache holds MinimumLength 8 and RequireSpecial true, and the payload
            // has MinimumLength 10 and RequireSpecial null. The result is MinimumLength 10 with
            // RequireSpecial still true, so changing a requirement needs a non-null value in the
            // payload, not an omitted one.
            settings.MinimumLength = newEntity.MinimumLength ?? settings.MinimumLength;
            settings.HistoryCount = newEntity.HistoryCount ?? settings.HistoryCount;
            settings.PatternLength = newEntity.PatternLength ?? settings.PatternLength;
            settings.IsCaseSensitive = newEntity.IsCaseSensitive ?? settings.IsCaseSensitive;
            settings.RequireUpperCase = newEntity.RequireUpperCase ?? settings.RequireUpperCase;
            settings.RequireLowerCase = newEntity.RequireLowerCase ?? settings.RequireLowerCase;
            settings.RequireNumerical = newEntity.RequireNumerical ?? settings.RequireNumerical;
            settings.RequireSpecial = newEntity.RequireSpecial ?? settings.RequireSpecial;
            settings.UsernamePatternLength = newEntity.UsernamePatternLength ?? settings.UsernamePatternLength;

            // The settings URL follows the same rule and is kept when the payload omits it.
            settings.CompanyPasswordComplexitySettingsURL = newEntity.CompanyPasswordComplexitySettingsURL ?? settings.CompanyPasswordComplexitySettingsURL;

            return settings;
        }
        #endregion // CompanyUser

        #region ClientDocumentTypeGroup

        /// <summary>
        /// Upserts by Id into the document type group cache. A hit patches the cached group in
        /// place and returns it; a miss stores newEntity itself as the cached entry and returns it.
        /// Either way, the caller gets back the object that now sits in the cache. A null newEntity
        /// fails at the Id read before the cache is touched.
        /// </summary>
        Entity.ClientDocumentTypeGroup Update(Entity.ClientDocumentTypeGroup newEntity)
        {
            // The lookup comes first so that a known Id is merged rather than inserted a second
            // time.
            if (documentTypeGroups.TryGetValue(newEntity.Id, out var entity))
            {
                entity.Name = newEntity.Name ?? entity.Name;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.ClientDocumentTypeGroupURL = newEntity.ClientDocumentTypeGroupURL ?? entity.ClientDocumentTypeGroupURL;
                // Authors and DocumentTypes are replaced as whole values when newEntity supplies
                // them; their contents are not merged item by item. A non-null incoming value
                // therefore drops anything present only in the cached one.
                entity.Authors = newEntity.Authors ?? entity.Authors;
                entity.DocumentTypes = newEntity.DocumentTypes ?? entity.DocumentTypes;

                return entity;
            }
            else
            {
                // On a miss nothing is merged: every field of newEntity, nulls included, becomes
                // the cached state until a later sync with the same Id patches it.
                documentTypeGroups.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // ClientDocumentTypeGroup

        #region ClientUserDictationTemplate

        /// <summary>
        /// Upserts by Id into the dictation template cache using the same pattern. A hit patches
        /// and returns the cached template; a miss stores and returns newEntity.
        /// </summary>
        Entity.ClientUserDictationTemplate Update(Entity.ClientUserDictationTemplate newEntity)
        {
            if (dictationTemplates.TryGetValue(newEntity.Id, out var entity))
            {
                entity.Code = newEntity.Code ?? entity.Code;
                // CanDismiss and the character counts also use ??, so a payload that leaves them
                // null keeps the cached values. The note text and its update time merge
                // independently: a new MTNotes arriving with no LastMTNotesUpdate keeps the old
                // timestamp beside the new text.
                entity.CanDismiss = newEntity.CanDismiss ?? entity.CanDismiss;
                entity.MTNotes = newEntity.MTNotes ?? entity.MTNotes;
                entity.LastMTNotesUpdate = newEntity.LastMTNotesUpdate ?? entity.LastMTNotesUpdate;
                entity.VisibleCharacters = newEntity.VisibleCharacters ?? entity.VisibleCharacters;
                entity.NonVisibleCharacters = newEntity.NonVisibleCharacters ?? entity.NonVisibleCharacters;
                entity.TemplateVisibleCharacters = newEntity.TemplateVisibleCharacters ?? entity.TemplateVisibleCharacters;
                entity.TemplateNonVisibleCharacters = newEntity.TemplateNonVisibleCharacters ?? entity.TemplateNonVisibleCharacters;
                entity.User = newEntity.User ?? entity.User;
                entity.DocumentType = newEntity.DocumentType ?? entity.DocumentType;
                entity.Location = newEntity.Location ?? entity.Location;
                entity.DictationTemplateURL = newEntity.DictationTemplateURL ?? entity.DictationTemplateURL;
                entity.EditMediaURL = newEntity.EditMediaURL ?? entity.EditMediaURL;
                entity.UserURL = newEntity.UserURL ?? entity.UserURL;
                entity.DocumentTypeURL = newEntity.DocumentTypeURL ?? entity.DocumentTypeURL;
                entity.LocationURL = newEntity.LocationURL ?? entity.LocationURL;
                entity.ContentType = newEntity.ContentType ?? entity.ContentType;

                return entity;
            }
            else
            {
                dictationTemplates.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // ClientUserDictationTemplate

        #region ClientUserDocumentTemplate

        /// <summary>
        /// Upserts by Id into the document template cache. It mirrors the dictation template
        /// overload but carries Description, Client and the CDA options link instead of Code.
        /// Returns the cached instance on a hit, and newEntity after inserting it on a miss.
        /// </summary>
        Entity.ClientUserDocumentTemplate Update(Entity.ClientUserDocumentTemplate newEntity)
        {
            if (documentTemplates.TryGetValue(newEntity.Id, out var entity))
            {
                entity.Description = newEntity.Description ?? entity.Description;
                entity.CanDismiss = newEntity.CanDismiss ?? entity.CanDismiss;
                entity.MTNotes = newEntity.MTNotes ?? entity.MTNotes;
                entity.LastMTNotesUpdate = newEntity.LastMTNotesUpdate ?? entity.LastMTNotesUpdate;
                entity.VisibleCharacters = newEntity.VisibleCharacters ?? entity.VisibleCharacters;
                entity.NonVisibleCharacters = newEntity.NonVisibleCharacters ?? entity.NonVisibleCharacters;
                entity.TemplateVisibleCharacters = newEntity.TemplateVisibleCharacters ?? entity.TemplateVisibleCharacters;
                entity.TemplateNonVisibleCharacters = newEntity.TemplateNonVisibleCharacters ?? entity.TemplateNonVisibleCharacters;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.User = newEntity.User ?? entity.User;
                entity.DocumentType = newEntity.DocumentType ?? entity.DocumentType;
                entity.Location = newEntity.Location ?? entity.Location;
                entity.DocumentTemplateURL = newEntity.DocumentTemplateURL ?? entity.DocumentTemplateURL;
                entity.EditMediaURL = newEntity.EditMediaURL ?? entity.EditMediaURL;
                entity.UserURL = newEntity.UserURL ?? entity.UserURL;
                entity.DocumentTypeURL = newEntity.DocumentTypeURL ?? entity.DocumentTypeURL;
                entity.LocationURL = newEntity.LocationURL ?? entity.LocationURL;
                // Only the link is touched here; CDAOptions entities have their own cache and
                // their own overload below.
                entity.CDAOptionsURL = newEntity.CDAOptionsURL ?? entity.CDAOptionsURL;
                entity.ContentType = newEntity.ContentType ?? entity.ContentType;

                return entity;
            }
            else
            {
                documentTemplates.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // ClientUserDocumentTemplate

        #region ClientTemplateContent

        /// <summary>
        /// Upserts by Id into the template content cache. Content is replaced as a whole when
        /// present and never appended to. After this call the cached body is the latest non-null
        /// body received for that Id.
        /// </summary>
        Entity.ClientTemplateContent Update(Entity.ClientTemplateContent newEntity)
        {
            if (templateContentItems.TryGetValue(newEntity.Id, out var entity))
            {
                entity.MediaType = newEntity.MediaType ?? entity.MediaType;
                entity.Content = newEntity.Content ?? entity.Content;
                entity.TemplateContentURL = newEntity.TemplateContentURL ?? entity.TemplateContentURL;

                return entity;
            }
            else
            {
                templateContentItems.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // ClientTemplateContent

        #region CDAOptions

        /// <summary>
        /// Upserts by Id into the CDA options cache. AvailableSections is swapped as one value when
        /// supplied, so a payload listing fewer sections replaces the cached value instead of
        /// adding to it.
        /// </summary>
        Entity.CDAOptions Update(Entity.CDAOptions newEntity)
        {
            if (cdaOptions.TryGetValue(newEntity.Id, out var entity))
            {
                entity.MaximumDepth = newEntity.MaximumDepth ?? entity.MaximumDepth;
                entity.Version = newEntity.Version ?? entity.Version;
                entity.AvailableSections = newEntity.AvailableSections ?? entity.AvailableSections;

                return entity;
            }
            else
            {
                cdaOptions.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // CDAOptions

        #region ClientPatient

        /// <summary>
        /// Upserts by Id into the patient cache. The name parts and FullName merge independently,
        /// so an update that changes FirstName but omits FullName leaves the cached FullName as it
        /// was. Nothing here rebuilds one name from the others.
        /// </summary>
        Entity.ClientPatient Update(Entity.ClientPatient newEntity)
        {
            if (patients.TryGetValue(newEntity.Id, out var entity))
            {
                entity.Code = newEntity.Code ?? entity.Code;
                entity.Gender = newEntity.Gender ?? entity.Gender;
                entity.FullName = newEntity.FullName ?? entity.FullName;
                entity.FirstName = newEntity.FirstName ?? entity.FirstName;
                entity.MiddleName = newEntity.MiddleName ?? entity.MiddleName;
                entity.LastName = newEntity.LastName ?? entity.LastName;
                entity.Prefix = newEntity.Prefix ?? entity.Prefix;
                entity.Suffix = newEntity.Suffix ?? entity.Suffix;
                entity.HomePhone = newEntity.HomePhone ?? entity.HomePhone;
                entity.WorkPhone = newEntity.WorkPhone ?? entity.WorkPhone;
                // Dates merge the same way: a null Birthdate, AppointmentDate or AdmitDate in the
                // payload keeps the cached date rather than clearing it.
                entity.Birthdate = newEntity.Birthdate ?? entity.Birthdate;
                entity.AppointmentDate = newEntity.AppointmentDate ?? entity.AppointmentDate;
                entity.AdmitDate = newEntity.AdmitDate ?? entity.AdmitDate;
                entity.Address1 = newEntity.Address1 ?? entity.Address1;
                entity.Address2 = newEntity.Address2 ?? entity.Address2;
                entity.Address3 = newEntity.Address3 ?? entity.Address3;
                entity.City = newEntity.City ?? entity.City;
                entity.State = newEntity.State ?? entity.State;
                entity.ZipCode = newEntity.ZipCode ?? entity.ZipCode;
                entity.Country = newEntity.Country ?? entity.Country;
                entity.UserField1 = newEntity.UserField1 ?? entity.UserField1;
                entity.UserField2 = newEntity.UserField2 ?? entity.UserField2;
                entity.UserField3 = newEntity.UserField3 ?? entity.UserField3;
                entity.UserField4 = newEntity.UserField4 ?? entity.UserField4;
                entity.UserField5 = newEntity.UserField5 ?? entity.UserField5;
                entity.OrderNumber = newEntity.OrderNumber ?? entity.OrderNumber;
                entity.Location = newEntity.Location ?? entity.Location;
                // AddToDB also goes through ??, so once it is set on the cached patient it changes
                // only when a later payload carries a non-null value.
                entity.AddToDB = newEntity.AddToDB ?? entity.AddToDB;
                entity.ProblemListURL = newEntity.ProblemListURL ?? entity.ProblemListURL;
                entity.AssociatesURL = newEntity.AssociatesURL ?? entity.AssociatesURL;
                entity.PrimaryAssociateURL = newEntity.PrimaryAssociateURL ?? entity.PrimaryAssociateURL;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.PatientURL = newEntity.PatientURL ?? entity.PatientURL;

                return entity;
            }
            else
            {
                patients.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // Patient

        #region ClientPatientVisit

        /// <summary>
        /// Upserts by Id into the patient visit cache, applying the null-keeps-old merge to every
        /// field. Patient and Location are replaced whole when supplied, not merged member by
        /// member.
        /// </summary>
        Entity.ClientPatientVisit Update(Entity.ClientPatientVisit newEntity)
        {
            if (patientVisits.TryGetValue(newEntity.Id, out var entity))
            {
                entity.AppointmentDate = newEntity.AppointmentDate ?? entity.AppointmentDate;
                entity.Description = newEntity.Description ?? entity.Description;
                entity.UserField1 = newEntity.UserField1 ?? entity.UserField1;
                entity.UserField2 = newEntity.UserField2 ?? entity.UserField2;
                entity.UserField3 = newEntity.UserField3 ?? entity.UserField3;
                entity.UserField4 = newEntity.UserField4 ?? entity.UserField4;
                entity.UserField5 = newEntity.UserField5 ?? entity.UserField5;
                entity.OrderNumber = newEntity.OrderNumber ?? entity.OrderNumber;
                entity.AccountNumber = newEntity.AccountNumber ?? entity.AccountNumber;
                entity.AdmitDate = newEntity.AdmitDate ?? entity.AdmitDate;
                entity.DischargeDate = newEntity.DischargeDate ?? entity.DischargeDate;
                entity.AdmittingPhysician = newEntity.AdmittingPhysician ?? entity.AdmittingPhysician;
                entity.AttendingPhysician = newEntity.AttendingPhysician ?? entity.AttendingPhysician;
                entity.ConsultingPhysician = newEntity.ConsultingPhysician ?? entity.ConsultingPhysician;
                entity.ReferringPhysician = newEntity.ReferringPhysician ?? entity.ReferringPhysician;
                entity.PrimaryCarePhysician = newEntity.PrimaryCarePhysician ?? entity.PrimaryCarePhysician;
                entity.Bed = newEntity.Bed ?? entity.Bed;
                entity.Floor = newEntity.Floor ?? entity.Floor;
                entity.Facility = newEntity.Facility ?? entity.Facility;
                entity.Room = newEntity.Room ?? entity.Room;
                entity.PatientClass = newEntity.PatientClass ?? entity.PatientClass;
                entity.PatientType = newEntity.PatientType ?? entity.PatientType;
                entity.PatientLocation = newEntity.PatientLocation ?? entity.PatientLocation;
                entity.AppointmentStatusID = newEntity.AppointmentStatusID ?? entity.AppointmentStatusID;
                entity.AppointmentClientCode = newEntity.AppointmentClientCode ?? entity.AppointmentClientCode;
                entity.Type = newEntity.Type ?? entity.Type;
                entity.Patient = newEntity.Patient ?? entity.Patient;
                entity.Location = newEntity.Location ?? entity.Location;
                entity.AssociatesURL = newEntity.AssociatesURL ?? entity.AssociatesURL;
                // SchedulingResourceUsers is replaced as a single value when non-null, which drops
                // entries present only in the cached value. An omitted value leaves the cached one
                // untouched.
                entity.SchedulingResourceUsers = newEntity.SchedulingResourceUsers ?? entity.SchedulingResourceUsers;
                entity.PatientVisitURL = newEntity.PatientVisitURL ?? entity.PatientVisitURL;

                return entity;
            }
            else
            {
                patientVisits.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // PatientVisit

        #region ClientPatientOrder

        /// <summary>
        /// Upserts by Id into the patient order cache. Returns the merged cached order when the Id
        /// is known; otherwise it caches newEntity and returns it.
        /// </summary>
        Entity.ClientPatientOrder Update(Entity.ClientPatientOrder newEntity)
        {
            if (patientOrders.TryGetValue(newEntity.Id, out var entity))
            {
                entity.AccountNumber = newEntity.AccountNumber ?? entity.AccountNumber;
                entity.AccessionNumber = newEntity.AccessionNumber ?? entity.AccessionNumber;
                entity.DateObserved = newEntity.DateObserved ?? entity.DateObserved;
                entity.DateRequested = newEntity.DateRequested ?? entity.DateRequested;
                entity.Patient = newEntity.Patient ?? entity.Patient;
                entity.Appointment = newEntity.Appointment ?? entity.Appointment;
                entity.Description = newEntity.Description ?? entity.Description;
                entity.ItemCode = newEntity.ItemCode ?? entity.ItemCode;
                entity.Notes = newEntity.Notes ?? entity.Notes;
                entity.OrderNumber = newEntity.OrderNumber ?? entity.OrderNumber;
                entity.UserField1 = newEntity.UserField1 ?? entity.UserField1;
                entity.UserField2 = newEntity.UserField2 ?? entity.UserField2;
                entity.UserField3 = newEntity.UserField3 ?? entity.UserField3;
                entity.UserField4 = newEntity.UserField4 ?? entity.UserField4;
                entity.UserField5 = newEntity.UserField5 ?? entity.UserField5;
                entity.OrderStatusCode = newEntity.OrderStatusCode ?? entity.OrderStatusCode;
                entity.OrderingPhysician = newEntity.OrderingPhysician ?? entity.OrderingPhysician;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.ClientPatientOrderURL = newEntity.ClientPatientOrderURL ?? entity.ClientPatientOrderURL;

                return entity;
            }
            else
            {
                patientOrders.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // PatientOrder

        #region ClientAssociate

        /// <summary>
        /// Upserts by Id into the associate cache. Flags such as AutoFax, IsInformal, AddAssociate
        /// and IsPCPForPatient merge with ?? like the text fields, so a flag changes only when the
        /// payload carries a value for it.
        /// </summary>
        Entity.ClientAssociate Update(Entity.ClientAssociate newEntity)
        {
            if (associates.TryGetValue(newEntity.Id, out var entity))
            {
                entity.LastName = newEntity.LastName ?? entity.LastName;
                entity.FirstName = newEntity.FirstName ?? entity.FirstName;
                entity.MiddleName = newEntity.MiddleName ?? entity.MiddleName;
                entity.Prefix = newEntity.Prefix ?? entity.Prefix;
                entity.Suffix = newEntity.Suffix ?? entity.Suffix;
                entity.FullName = newEntity.FullName ?? entity.FullName;
                entity.Greeting = newEntity.Greeting ?? entity.Greeting;
                entity.Specialty = newEntity.Specialty ?? entity.Specialty;
                entity.AutoFax = newEntity.AutoFax ?? entity.AutoFax;
                entity.Code = newEntity.Code ?? entity.Code;
                entity.DeliveryType = newEntity.DeliveryType ?? entity.DeliveryType;
                entity.Email = newEntity.Email ?? entity.Email;
                entity.Fax = newEntity.Fax ?? entity.Fax;
                entity.Phone = newEntity.Phone ?? entity.Phone;
                entity.BusinessName = newEntity.BusinessName ?? entity.BusinessName;
                entity.Address1 = newEntity.Address1 ?? entity.Address1;
                entity.Address2 = newEntity.Address2 ?? entity.Address2;
                entity.Address3 = newEntity.Address3 ?? entity.Address3;
                entity.City = newEntity.City ?? entity.City;
                entity.State = newEntity.State ?? entity.State;
                entity.ZipCode = newEntity.ZipCode ?? entity.ZipCode;
                entity.Country = newEntity.Country ?? entity.Country;
                entity.ReferralLocation = newEntity.ReferralLocation ?? entity.ReferralLocation;
                entity.ReferralUser = newEntity.ReferralUser ?? entity.ReferralUser;
                entity.IsInformal = newEntity.IsInformal ?? entity.IsInformal;
                entity.AddAssociate = newEntity.AddAssociate ?? entity.AddAssociate;
                entity.IsPCPForPatient = newEntity.IsPCPForPatient ?? entity.IsPCPForPatient;
                // AssociateTypes is taken whole from newEntity when present; individual associate
                // types are cached by the ClientAssociateType overload below.
                entity.AssociateTypes = newEntity.AssociateTypes ?? entity.AssociateTypes;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.AssociateURL = newEntity.AssociateURL ?? entity.AssociateURL;

                return entity;
            }
            else
            {
                associates.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // Associate

        #region ClientAssociateType

        /// <summary>
        /// Upserts by Id into the associate type cache, patching the name, client code, client and
        /// link with the null-keeps-old rule.
        /// </summary>
        Entity.ClientAssociateType Update(Entity.ClientAssociateType newEntity)
        {
            if (associateTypes.TryGetValue(newEntity.Id, out var entity))
            {
                entity.Name = newEntity.Name ?? entity.Name;
                entity.ClientCode = newEntity.ClientCode ?? entity.ClientCode;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.ClientAssociateTypeURL = newEntity.ClientAssociateTypeURL ?? entity.ClientAssociateTypeURL;

                return entity;
            }
            else
            {
                associateTypes.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // AssociateType

        #region TranscriptionTag

        /// <summary>
        /// Upserts by Id into the transcription tag cache. Clients is replaced as one value when
        /// supplied, so a tag's client value reflects only the most recent non-null one received.
        /// </summary>
        Entity.TranscriptionTag Update(Entity.TranscriptionTag newEntity)
        {
            if (transcriptionTags.TryGetValue(newEntity.Id, out var entity))
            {
                entity.Name = newEntity.Name ?? entity.Name;
                entity.Color = newEntity.Color ?? entity.Color;
                entity.Clients = newEntity.Clients ?? entity.Clients;
                entity.TranscriptionTagURL = newEntity.TranscriptionTagURL ?? entity.TranscriptionTagURL;

                return entity;
            }
            else
            {
                transcriptionTags.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // TranscriptionTag

        #region WorkItem

        /// <summary>
        /// Upserts by Id into the poolItems cache, which holds WorkItem entities. Scheduling fields
        /// such as Priority, DueDate and DictationLength change only when the payload supplies
        /// them, so an omitted priority keeps the previous one.
        /// </summary>
        Entity.WorkItem Update(Entity.WorkItem newEntity)
        {
            if (poolItems.TryGetValue(newEntity.Id, out var entity))
            {
                // TranscriptionID merges like the rest, so a cached item that already has one
                // keeps it when the payload omits it.
                entity.TranscriptionID = newEntity.TranscriptionID ?? entity.TranscriptionID;
                entity.Client = newEntity.Client ?? entity.Client;
                entity.Author = newEntity.Author ?? entity.Author;
                entity.Location = newEntity.Location ?? entity.Location;
                entity.DocumentType = newEntity.DocumentType ?? entity.DocumentType;
                entity.Priority = newEntity.Priority ?? entity.Priority;
                entity.DateDictationReceived = newEntity.DateDictationReceived ?? entity.DateDictationReceived;
                entity.DueDate = newEntity.DueDate ?? entity.DueDate;
                entity.DictationLength = newEntity.DictationLength ?? entity.DictationLength;
                entity.ReceiptCode = newEntity.ReceiptCode ?? entity.ReceiptCode;

                return entity;
            }
            else
            {
                poolItems.Add(newEntity.Id, newEntity);
                return newEntity;
            }
        }
        #endregion // PoolItem

        #region CompanyUserContactInfo

        /// <summary>
        /// Patches the cached contact info in place and returns it. The same rule applies: a null
        /// incoming phone or email keeps the cached one, and an unset cache throws
        /// InvalidOperationException before anything is read from newEntity.
        /// </summary>
        Entity.CompanyUserContactInfo Update(Entity.CompanyUserContactInfo newEntity)
        {
            var settings = companyUserContactInfo;
            if (settings == null) throw new InvalidOperationException("Contact Info is null");

            settings.Phone1 = newEntity.Phone1 ?? settings.Phone1;
            settings.Phone2 = newEntity.Phone2 ?? settings.Phone2;
            settings.Email = newEntity.Email ?? settings.Email;

            return settings;
        }
        #endregion // CompanyUserContactInfo

        /// <summary>
        /// Applies updateFunction to each element of a list and returns the results as a new list
        /// in the same order. When updateFunction is one of the upsert overloads above, each
        /// incoming entity is merged or inserted, and the returned list holds the cached instances.
        /// Example: incoming patients with Ids 1, 2 and 5, where 1 and 2 are already cached, give
        /// back the two patched cached objects followed by the incoming Id 5 object, which is now
        /// cached too.
        /// </summary>
        List<T> Update<T>(List<T> entities, Func<T, T> updateFunction)
        {
            // A null list yields an empty list instead of null, so callers can iterate the result
            // without a null check. ToList forces the lazy Select to run at once, so every
            // update's effect on the caches happens before this method returns.
            if (entities != null)
                return entities.Select(i => updateFunction(i)).ToList();
            else
                return Enumerable.Empty<T>().ToList();
        }
        #endregion // Sync

    }
}
