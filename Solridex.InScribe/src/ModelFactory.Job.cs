using System.Linq;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ViewModels;
using J = Solridex.InScribe.Subsystems.Job;
using M = Solridex.ShadowSync.Model;

namespace Solridex.InScribe
{
    /// <summary>
    /// The job's records (associates, signers, patient, visit, orders, MT notes) built from the
    /// cached client entities and the main window's view models, plus the service-side records
    /// sent for a patient.
    /// </summary>
    public static partial class ModelFactory
    {
        /// <summary>
        /// A job associate from a cached client associate; not primary. A delivery type the table
        /// does not know is left unset (the view model then shows mail).
        /// </summary>
        public static J.Associate CreateAssociate(ClientAssociate associate, AssociateCreationType associateCreationType)
        {
            return new J.Associate
            {
                Id = associate.Id,
                Code = associate.Code,
                BusinessName = associate.BusinessName,
                DeliveryType = associate.DeliveryType != null && AssociateDeliveryTypes.TryGetValue(associate.DeliveryType, out int deliveryType) ? deliveryType : null,
                AutoFax = associate.AutoFax.GetValueOrDefault(),
                Email = associate.Email,
                Fax = associate.Fax,
                Greeting = associate.Greeting,
                Phone = associate.Phone,
                Specialty = associate.Specialty,
                AddAssociate = associate.AddAssociate.GetValueOrDefault(),
                IsPCPForPatient = associate.IsPCPForPatient.GetValueOrDefault(),
                IsInformal = associate.IsInformal.GetValueOrDefault(),
                AssociateCreationType = associateCreationType,
                IsPrimary = false,
                FullName = associate.FullName,
                FirstName = associate.FirstName,
                LastName = associate.LastName,
                MiddleName = associate.MiddleName,
                Prefix = associate.Prefix,
                Suffix = associate.Suffix,
                Company = associate.Company,
                Address1 = associate.Address1,
                Address2 = associate.Address2,
                Address3 = associate.Address3,
                City = associate.City,
                State = associate.State,
                ZipCode = associate.ZipCode,
                Country = associate.Country,
                ReferralUser = associate.ReferralUser,
                ReferralLocation = associate.ReferralLocation,
                AssociateTypes = associate.AssociateTypes?.ToList()
            };
        }

        /// <summary>
        /// A job associate from the screen's view model (the reverse of
        /// ViewModelFactory.CreateAssociateViewModel); the types are kept by id.
        /// </summary>
        public static J.Associate CreateAssociate(AssociateViewModel associate)
        {
            return new J.Associate
            {
                Id = associate.Id,
                Code = associate.Code,
                BusinessName = associate.BusinessName,
                DeliveryType = associate.DeliveryType != null && AssociateDeliveryTypes.TryGetValue(associate.DeliveryType, out int deliveryType) ? deliveryType : null,
                AutoFax = associate.AutoFax,
                Email = associate.Email,
                Fax = associate.Fax,
                Greeting = associate.Greeting,
                Phone = associate.Phone,
                Specialty = associate.Specialty,
                AddAssociate = associate.AddAssociate,
                IsPCPForPatient = associate.IsPCPForPatient,
                IsInformal = associate.IsInformal,
                AssociateCreationType = associate.AssociateCreationType,
                IsPrimary = associate.IsPrimary,
                FullName = associate.FullName,
                FirstName = associate.FirstName,
                LastName = associate.LastName,
                MiddleName = associate.MiddleName,
                Prefix = associate.Prefix,
                Suffix = associate.Suffix,
                Company = associate.Company,
                Address1 = associate.Address1,
                Address2 = associate.Address2,
                Address3 = associate.Address3,
                City = associate.City,
                State = associate.State,
                ZipCode = associate.ZipCode,
                ReferralUser = associate.ReferralUser,
                ReferralLocation = associate.ReferralLocation,
                AssociateTypes = associate.AssociateTypes?.Select(i => i.Id).ToList()
            };
        }

        public static J.Authenticator CreateAuthenticator(ClientUser clientUser)
        {
            return new J.Authenticator
            {
                Uri = clientUser.Id,
                FullName = clientUser.FullName,
                FirstName = clientUser.FirstName,
                MiddleName = clientUser.MiddleName,
                LastName = clientUser.LastName,
                Prefix = clientUser.Prefix,
                Suffix = clientUser.Suffix,
                UseCommaBeforeSuffix = clientUser.UseCommaBeforeSuffix
            };
        }

        public static J.Authenticator CreateAuthenticator(AuthenticatorViewModel viewModel)
        {
            return new J.Authenticator
            {
                Uri = viewModel.Id,
                FullName = viewModel.FullName,
                FirstName = viewModel.FirstName,
                MiddleName = viewModel.MiddleName,
                LastName = viewModel.LastName,
                Prefix = viewModel.Prefix,
                Suffix = viewModel.Suffix,
                UseCommaBeforeSuffix = viewModel.UseCommaBeforeSuffix
            };
        }

        /// <summary>The search criteria for the client's patient with the given code (patient ID).</summary>
        public static M.Patient CreatePatientSearch(string patientCode)
        {
            return new M.Patient { Code = patientCode };
        }

        /// <summary>The service record of the job's patient, e.g. to create it at the client.</summary>
        public static M.Patient CreatePatient(J.Patient patient)
        {
            return ToWorkItemPatient(patient);
        }

        /// <summary>
        /// The search of the job's client for its prior transcriptions, by the first criterion
        /// the view model turns on, in the order transcription ID, patient (its code), author,
        /// document type; null when none is on.
        /// </summary>
        public static M.TranscriptionSearch CreatePriorTranscriptionsSearch(Windows.PriorTranscriptions.PriorTranscriptionsViewModel viewModel, J.Job job)
        {
            var search = new M.TranscriptionSearch { Client = job.Client };
            if (viewModel.ByTranscriptionId > 0)
                search.TID = viewModel.ByTranscriptionId;
            else if (viewModel.ByPatient && viewModel.HasPatient)
                search.Patient = CreatePatientSearch(job.Patient.Code);
            else if (viewModel.ByAuthor && viewModel.HasAuthor)
                search.Clinician = job.Author;
            else if (viewModel.ByDocumentType && viewModel.HasDocumentType)
                search.WorkType = job.DocumentType;
            else
                return null;
            return search;
        }

        public static J.PatientVisit CreatePatientVisit(ClientPatientVisit patientVisit)
        {
            return Copy<ClientPatientVisit, J.PatientVisit>(patientVisit);
        }

        public static J.PatientOrder CreatePatientOrder(ClientPatientOrder patientOrder)
        {
            return Copy<ClientPatientOrder, J.PatientOrder>(patientOrder);
        }

        /// <summary>The job's MT notes taken from a dictation or document template.</summary>
        public static J.MTNotesEntry CreateMTNotesEntry(this IMTNotesTemplate template)
        {
            return new J.MTNotesEntry
            {
                TemplateId = template.Id,
                CanDismiss = template.CanDismiss,
                LastMTNotesUpdate = template.LastMTNotesUpdate,
                MTNotes = template.MTNotes
            };
        }

        /// <summary>The editor's CDA options from the service's; unset numbers become 0.</summary>
        public static Solridex.Editor.Common.CDA.CDAOptions CreateCDAOptions(this M.CDAOptions options)
        {
            return new Solridex.Editor.Common.CDA.CDAOptions
            {
                Version = options.Version.GetValueOrDefault(),
                MaximumSectionDepth = options.MaximumDepth.GetValueOrDefault(),
                AvailableSections = options.AvailableSections?.Select(i => new Solridex.Editor.Common.CDA.CDASection
                {
                    Title = i.Title,
                    Code = i.Code,
                    CodeSystem = i.CodeSystem,
                    CodeSystemName = i.CodeSystemName,
                    SectionId = i.SectionId.GetValueOrDefault(),
                    ParentSectionId = i.ParentSectionId.GetValueOrDefault()
                }).ToList()
            };
        }

        /// <summary>
        /// The auto text field names: the client's labels, with the dictation date and appointment
        /// time (which clients do not label) from the localized defaults.
        /// </summary>
        public static AutoTextFieldLabels CreateAutoTextFieldLabels(ClientLabelsViewModel labels, LocalizedStrings localizedStrings)
        {
            return new AutoTextFieldLabels
            {
                Encounter = labels.Encounter,
                AppointmentDate = labels.AppointmentDate,
                AppointmentTime = localizedStrings?.GlobalStrings?.DefaultAppointmentTimeLabel,
                BirthDate = labels.BirthDate,
                Dictator = labels.Dictator,
                Gender = labels.Gender,
                OrderNumber = labels.OrderNumber,
                PatientId = labels.PatientId,
                PatientName = labels.PatientName,
                UserField1 = labels.UserField1,
                UserField2 = labels.UserField2,
                UserField3 = labels.UserField3,
                UserField4 = labels.UserField4,
                UserField5 = labels.UserField5,
                PatientLetter = labels.PatientLetter,
                DateDictated = localizedStrings?.GlobalStrings?.DefaultDictationDateLabel
            };
        }
    }
}
