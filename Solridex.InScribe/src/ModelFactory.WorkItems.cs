/*
 * Converts between the server's work items and local jobs in both directions, and builds the
 * checkout request for a set of local work item ids. CreateJobFromWorkItem reads a work item
 * container, taking links from the container and fields from its content, into a new job. It then
 * takes a snapshot of the job's demographics as the original dictation. CreateWorkItem goes the
 * other way when uploading. Both directions use the paired patient and associate mappers and the
 * reflection-based Copy for records that share their property layout. Fields with no counterpart,
 * such as the dictation and the links, are mapped in one direction only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solridex.InScribe.ServiceProxy.Containers;
using J = Solridex.InScribe.Subsystems.Job;
using M = Solridex.ShadowSync.Model;

namespace Solridex.InScribe
{
    /// <summary>
    /// The work items the transfer subsystem checks out and uploads, turned into local jobs and
    /// back. Fields with no counterpart on the other side are left out.
    /// </summary>
    public static partial class ModelFactory
    {
        /// <summary>
        /// Builds the checkout request whose LocalWorkItems is the given list of ids.
        /// </summary>
        public static M.Checkout CreateCheckout(List<Uri> localWorkItemIds)
        {
            return new M.Checkout { LocalWorkItems = localWorkItemIds };
        }

        /// <summary>
        /// A new local job (new LocalId, created now) holding the work item's classification,
        /// demographics and links; its document and audio are downloaded afterwards. The
        /// demographics it came with are kept apart as its original dictation.
        /// </summary>
        public static J.Job CreateJobFromWorkItem(WorkItemContainer container)
        {
            // A container without content is treated as an empty work item, so every field below
            // falls back to its default and no item access needs a null check.
            M.WorkItem item = container.Content ?? new M.WorkItem();
            // Links come from the container and everything else from its content. Nullable flags
            // and counters from the work item are flattened with GetValueOrDefault, so a missing
            // value becomes false or 0 on the job. Child collections are rebuilt with
            // Select/ToList or a new ObservableCollection, and a missing collection stays null.
            // Patient is the one exception: it is never null, because a missing patient becomes an
            // empty J.Patient. ToOriginalDictation depends on that, since it reads job.Patient
            // without a check.
            var job = new J.Job
            {
                DateCreated = DateTime.Now,
                RemoteId = container.Id,
                EditMediaURL = container.EditMediaURL,
                TranscriptionURL = container.TranscriptionURL,
                DictationURL = container.DictationURL,
                CorrectionDictationURL = container.CorrectionDictationURL,
                HasCorrectionDictation = container.CorrectionDictationURL != null,
                QAProgramURL = container.QAProgramURL,
                ClientURL = container.ClientURL,
                WorkItemHistoryURL = container.WorkItemHistoryURL,
                HeaderConfigurationURL = container.HeaderConfigurationURL,
                LatentInformationURL = container.LatentInformationURL,
                STTDraftURL = container.STTDraftURL,
                ReprocessInstaNoteJobURL = container.ReprocessInstaNoteJobURL,
                FilterMedicalTermsURL = container.FilterMedicalTermsURL,
                FilterPHITermsURL = container.FilterPHITermsURL,
                IsModified = item.IsModified,
                Client = item.Client,
                Author = item.Author,
                Location = item.Location,
                DocumentType = item.DocumentType,
                PatientLetter = item.PatientLetter,
                HeaderConfiguration = item.HeaderConfiguration,
                DateDictated = item.DateDictated?.DateTime,
                AppointmentDate = item.AppointmentDate?.DateTime,
                OrderNumber = item.Data?.OrderNumber,
                UserField1 = item.Data?.UserField1,
                UserField2 = item.Data?.UserField2,
                UserField3 = item.Data?.UserField3,
                UserField4 = item.Data?.UserField4,
                UserField5 = item.Data?.UserField5,
                Comments = item.Comments,
                TranscriptionID = item.TranscriptionID,
                OriginalTranscriptionID = item.OriginalTranscriptionID,
                AppendTranscriptionID = item.AppendTranscriptionID,
                CorrectionTranscriptionID = item.CorrectionTranscriptionID,
                Priority = item.Priority,
                DateDictationReceived = item.DateDictationReceived,
                DueDate = item.DueDate,
                DictationLength = item.DictationLength,
                WorkflowOverride = item.WorkflowOverride,
                IsMarkedForClientReview = item.IsMarkedForClientReview.GetValueOrDefault(),
                IsMarkedForQA = item.IsMarkedForQA.GetValueOrDefault(),
                WasSplit = item.WasSplit.GetValueOrDefault(),
                TranscriptionContentType = item.ContentType,
                TotalIdleTime = item.TotalIdleTime,
                InitialIdleTime = item.InitialIdleTime,
                TotalActiveTime = item.TotalActiveTime,
                AutoTextCharacters = item.AutoTextCharacters.GetValueOrDefault(),
                TemplateQTVisibleCharacters = item.TemplateQTVisibleCharacters.GetValueOrDefault(),
                TemplateQTNonVisibleCharacters = item.TemplateQTNonVisibleCharacters.GetValueOrDefault(),
                DictationIndex = item.DictationIndex,
                Description = item.Description,
                AdmitDate = item.AdmitDate,
                DischargeDate = item.DischargeDate,
                AccountNumber = item.AccountNumber,
                Bed = item.Bed,
                Floor = item.Floor,
                PatientLocation = item.PatientLocation,
                AudioPlayed = item.AudioPlayed,
                AudioPlayedFully = item.AudioPlayedFully,
                Tags = item.Tags == null ? null : new ObservableCollection<Uri>(item.Tags),
                Authenticators = item.AdditionalAuthenticators?.Select(i => new J.Authenticator { FullName = i.Name, Uri = i.Authenticator }).ToList(),
                Associates = item.Associates?.Select(ToJobAssociate).ToList(),
                DiscreteDataFields = item.OptionalVariables?.Select(i => new J.Field { Name = i.Name, Value = i.Value }).ToList(),
                QAFeedbackRatings = item.QAFeedbackRatings?.Select(i => new J.QAFeedbackRating { RatingId = i.QARating, Notes = i.Comment, ErrorMarker = i.ErrorMarker, DictationTime = i.DictationTime }).ToList(),
                PoolSettings = Copy<M.PoolSettings, J.PoolSettings>(item.PoolSettings),
                QARatingSettings = Copy<M.QARatingSettings, J.QARatingSettings>(item.QARatingSettings),
                Patient = item.Patient == null ? new J.Patient() : ToJobPatient(item.Patient),
                PatientVisit = Copy<M.PatientVisit, J.PatientVisit>(item.PatientVisit),
                PatientOrders = item.PatientOrders == null ? null : new ObservableCollection<J.PatientOrder>(item.PatientOrders.Select(Copy<M.PatientOrder, J.PatientOrder>)),
                Dictation = item.Dictation == null ? null : ToJobDictation(item.Dictation),
            };
            // Must run after the initializer, because it reads the job's already-mapped fields
            // rather than the work item. The original dictation therefore matches the job exactly
            // as first created, before any later edits.
            job.OriginalDictation = ToOriginalDictation(job);
            // The returned job has DateCreated set to DateTime.Now (local time).
            // HasCorrectionDictation is true exactly when the container carried a
            // CorrectionDictationURL.
            return job;
        }

        /// <summary>
        /// The demographics of a job as it was made from its work item.
        /// </summary>
        private static J.OriginalDictationInfo ToOriginalDictation(J.Job job)
        {
            // Copies single values out of the job, so later changes to the job's fields do not
            // change this snapshot. AppointmentDate and AppointmentTime both take
            // job.AppointmentDate. PatientVisit may be null, because Copy returns null for a
            // missing visit, so its physician and class fields are read with ?. and come out null
            // in that case. Patient is read directly because CreateJobFromWorkItem always supplies
            // one.
            return new J.OriginalDictationInfo
            {
                Gender = job.Patient.Gender,
                Code = job.Patient.Code,
                FullName = job.Patient.FullName,
                Birthdate = job.Patient.Birthdate,
                AppointmentDate = job.AppointmentDate,
                AppointmentTime = job.AppointmentDate,
                DateDictated = job.DateDictated,
                AdmitDate = job.AdmitDate,
                DischargeDate = job.DischargeDate,
                OrderNumber = job.OrderNumber,
                UserField1 = job.UserField1,
                UserField2 = job.UserField2,
                UserField3 = job.UserField3,
                UserField4 = job.UserField4,
                UserField5 = job.UserField5,
                AccountNumber = job.AccountNumber,
                Description = job.Description,
                Bed = job.Bed,
                Floor = job.Floor,
                Author = job.Author,
                DocumentType = job.DocumentType,
                Location = job.Location,
                PatientLetter = job.PatientLetter,
                ReferringPhysician = job.PatientVisit?.ReferringPhysician,
                AttendingPhysician = job.PatientVisit?.AttendingPhysician,
                ConsultingPhysician = job.PatientVisit?.ConsultingPhysician,
                AdmittingPhysician = job.PatientVisit?.AdmittingPhysician,
                PrimaryCarePhysician = job.PatientVisit?.PrimaryCarePhysician,
                PatientClass = job.PatientVisit?.PatientClass,
                PatientType = job.PatientVisit?.PatientType,
            };
        }

        /// <summary>
        /// The work item sent with the job's transcription on upload.
        /// </summary>
        public static M.WorkItem CreateWorkItem(J.Job job)
        {
            // Mirrors CreateJobFromWorkItem but sets nothing from the container side: RemoteId,
            // the URLs, HasCorrectionDictation and Dictation are not put on the outgoing item.
            // Data is always a new UserFieldsConstruct, even when every user field is null. Unlike
            // the incoming direction, a null job Patient stays null here. The job's boolean flags
            // are sent as set values, so a flag that arrived missing goes back as false.
            return new M.WorkItem
            {
                IsModified = job.IsModified,
                Client = job.Client,
                Author = job.Author,
                Location = job.Location,
                DocumentType = job.DocumentType,
                PatientLetter = job.PatientLetter,
                HeaderConfiguration = job.HeaderConfiguration,
                DateDictated = job.DateDictated,
                AppointmentDate = job.AppointmentDate,
                Data = new M.UserFieldsConstruct { OrderNumber = job.OrderNumber, UserField1 = job.UserField1, UserField2 = job.UserField2, UserField3 = job.UserField3, UserField4 = job.UserField4, UserField5 = job.UserField5 },
                Comments = job.Comments,
                TranscriptionID = job.TranscriptionID,
                OriginalTranscriptionID = job.OriginalTranscriptionID,
                AppendTranscriptionID = job.AppendTranscriptionID,
                CorrectionTranscriptionID = job.CorrectionTranscriptionID,
                Priority = job.Priority,
                DateDictationReceived = job.DateDictationReceived,
                DueDate = job.DueDate,
                DictationLength = job.DictationLength,
                WorkflowOverride = job.WorkflowOverride,
                IsMarkedForClientReview = job.IsMarkedForClientReview,
                IsMarkedForQA = job.IsMarkedForQA,
                WasSplit = job.WasSplit,
                ContentType = job.TranscriptionContentType,
                TotalIdleTime = job.TotalIdleTime,
                InitialIdleTime = job.InitialIdleTime,
                TotalActiveTime = job.TotalActiveTime,
                AutoTextCharacters = job.AutoTextCharacters,
                TemplateQTVisibleCharacters = job.TemplateQTVisibleCharacters,
                TemplateQTNonVisibleCharacters = job.TemplateQTNonVisibleCharacters,
                DictationIndex = job.DictationIndex,
                Description = job.Description,
                AdmitDate = job.AdmitDate,
                DischargeDate = job.DischargeDate,
                AccountNumber = job.AccountNumber,
                Bed = job.Bed,
                Floor = job.Floor,
                PatientLocation = job.PatientLocation,
                AudioPlayed = job.AudioPlayed,
                AudioPlayedFully = job.AudioPlayedFully,
                Tags = job.Tags?.ToList(),
                AdditionalAuthenticators = job.Authenticators?.Select(i => new M.Authentication { Name = i.FullName, Authenticator = i.Uri }).ToList(),
                Associates = job.Associates?.Select(ToWorkItemAssociate).ToList(),
                OptionalVariables = job.DiscreteDataFields?.Select(i => new M.OptionalVariable { Name = i.Name, Value = i.Value }).ToList(),
                QAFeedbackRatings = job.QAFeedbackRatings?.Select(i => new M.QAFeedbackRating { QARating = i.RatingId, Comment = i.Notes, ErrorMarker = i.ErrorMarker, DictationTime = i.DictationTime }).ToList(),
                PoolSettings = Copy<J.PoolSettings, M.PoolSettings>(job.PoolSettings),
                QARatingSettings = Copy<J.QARatingSettings, M.QARatingSettings>(job.QARatingSettings),
                Patient = job.Patient == null ? null : ToWorkItemPatient(job.Patient),
                PatientVisit = Copy<J.PatientVisit, M.PatientVisit>(job.PatientVisit),
                PatientOrders = job.PatientOrders?.Select(Copy<J.PatientOrder, M.PatientOrder>).ToList(),
            };
        }

        /// <summary>
        /// Copies every property the two record types share by name and type (pool and QA
        /// settings, visits and orders are laid out alike on both sides).
        /// </summary>
        private static TTarget Copy<TSource, TTarget>(TSource source) where TTarget : new()
        {
            // A missing source gives default(TTarget), which is null for the reference-type
            // records used here. Callers therefore pass null through without a check of their own.
            if (source == null)
            {
                // For example, Copy<M.PatientVisit, J.PatientVisit>(null) yields null, so
                // job.PatientVisit stays null.
                return default;
            }
            // TTarget's parameterless constructor sets the starting values. Any property that is
            // not matched below keeps whatever that constructor set.
            var target = new TTarget();
            // Only public properties of the target with a setter are considered. Read-only target
            // properties are left as constructed.
            foreach (var targetProperty in typeof(TTarget).GetProperties().Where(i => i.CanWrite))
            {
                // The match is made by exact property name. A target property with no same-named
                // property on the source is skipped.
                var sourceProperty = typeof(TSource).GetProperty(targetProperty.Name);
                // The types must be identical, with no conversion. For example, if a date were a
                // DateTimeOffset? on one side and a DateTime? on the other, it would be skipped
                // and keep its default.
                if (sourceProperty != null && sourceProperty.PropertyType == targetProperty.PropertyType)
                {
                    // The source value is assigned as is. This is a shallow copy: a property
                    // holding a list or another object ends up referencing the same instance on
                    // both records.
                    targetProperty.SetValue(target, sourceProperty.GetValue(source));
                }
            }
            // Property by property, the result is a new TTarget. Only the properties that agree in
            // both name and type carry the source's values.
            return target;
        }

        /// <summary>
        /// Flattens the nested Name, Address and Data constructs of the work item patient into the
        /// job patient's flat fields.
        /// </summary>
        private static J.Patient ToJobPatient(M.Patient patient)
        {
            // Each nested construct is read with ?., so a missing Name, Address or Data leaves its
            // group of fields null instead of throwing. The two dates are unwrapped through
            // .DateTime, and a null date stays null.
            return new J.Patient
            {
                Id = patient.Id,
                Code = patient.Code,
                Gender = patient.Gender,
                Birthdate = patient.Birthdate?.DateTime,
                AppointmentDate = patient.AppointmentDate?.DateTime,
                HomePhone = patient.HomePhone,
                WorkPhone = patient.WorkPhone,
                FullName = patient.Name?.FullName,
                FirstName = patient.Name?.First,
                MiddleName = patient.Name?.Middle,
                LastName = patient.Name?.Last,
                Company = patient.Company,
                Address1 = patient.Address?.Address1,
                Address2 = patient.Address?.Address2,
                Address3 = patient.Address?.Address3,
                City = patient.Address?.City,
                State = patient.Address?.State,
                ZipCode = patient.Address?.ZipCode,
                OrderNumber = patient.Data?.OrderNumber,
                UserField1 = patient.Data?.UserField1,
                UserField2 = patient.Data?.UserField2,
                UserField3 = patient.Data?.UserField3,
                UserField4 = patient.Data?.UserField4,
                UserField5 = patient.Data?.UserField5,
                AddToDB = patient.AddToDB,
            };
        }

        /// <summary>
        /// The reverse of ToJobPatient. It regroups the flat fields into Name, Address and Data
        /// constructs.
        /// </summary>
        private static M.Patient ToWorkItemPatient(J.Patient patient)
        {
            // Name, Address and Data are always created, even when all their fields are null. A
            // round trip can therefore turn a missing construct into an empty one.
            return new M.Patient
            {
                Id = patient.Id,
                Code = patient.Code,
                Gender = patient.Gender,
                Birthdate = patient.Birthdate,
                AppointmentDate = patient.AppointmentDate,
                HomePhone = patient.HomePhone,
                WorkPhone = patient.WorkPhone,
                Name = new M.NameConstruct { FullName = patient.FullName, First = patient.FirstName, Middle = patient.MiddleName, Last = patient.LastName },
                Company = patient.Company,
                Address = new M.AddressConstruct { Address1 = patient.Address1, Address2 = patient.Address2, Address3 = patient.Address3, City = patient.City, State = patient.State, ZipCode = patient.ZipCode },
                Data = new M.UserFieldsConstruct { OrderNumber = patient.OrderNumber, UserField1 = patient.UserField1, UserField2 = patient.UserField2, UserField3 = patient.UserField3, UserField4 = patient.UserField4, UserField5 = patient.UserField5 },
                AddToDB = patient.AddToDB,
            };
        }

        /// <summary>
        /// Flattens a work item associate into a job associate. Both the name (with prefix and
        /// suffix) and the address (with country) are taken from their nested constructs.
        /// </summary>
        private static J.Associate ToJobAssociate(M.Associate associate)
        {
            // The nullable flags become plain booleans, with a missing value read as false. Two
            // are also renamed: IsPCP becomes IsPCPForPatient and AddToDB becomes AddAssociate.
            // AssociateTypes is assigned as the same value, not rebuilt.
            return new J.Associate
            {
                Id = associate.Id,
                Code = associate.Code,
                Specialty = associate.Specialty,
                Greeting = associate.Greeting,
                BusinessName = associate.BusinessName,
                FullName = associate.Name?.FullName,
                FirstName = associate.Name?.First,
                MiddleName = associate.Name?.Middle,
                LastName = associate.Name?.Last,
                Prefix = associate.Name?.Prefix,
                Suffix = associate.Name?.Suffix,
                Address1 = associate.Address?.Address1,
                Address2 = associate.Address?.Address2,
                Address3 = associate.Address?.Address3,
                City = associate.Address?.City,
                State = associate.Address?.State,
                ZipCode = associate.Address?.ZipCode,
                Country = associate.Address?.Country,
                Company = associate.Company,
                Phone = associate.Phone,
                Fax = associate.Fax,
                Email = associate.Email,
                AutoFax = associate.AutoFax.GetValueOrDefault(),
                IsInformal = associate.IsInformal.GetValueOrDefault(),
                IsPrimary = associate.IsPrimary.GetValueOrDefault(),
                IsPCPForPatient = associate.IsPCP.GetValueOrDefault(),
                AddAssociate = associate.AddToDB.GetValueOrDefault(),
                AssociateTypes = associate.AssociateTypes,
                ReferralLocation = associate.ReferralLocation,
                ReferralUser = associate.ReferralUser,
            };
        }

        /// <summary>
        /// The reverse of ToJobAssociate, used by CreateWorkItem for each job associate.
        /// </summary>
        private static M.Associate ToWorkItemAssociate(J.Associate associate)
        {
            // As with patients, Name and Address are always built, here including Prefix, Suffix
            // and Country. The flags map back as IsPCPForPatient to IsPCP and AddAssociate to
            // AddToDB. Because they come from booleans, a flag that was missing on the way in is
            // sent as false.
            return new M.Associate
            {
                Id = associate.Id,
                Code = associate.Code,
                Specialty = associate.Specialty,
                Greeting = associate.Greeting,
                BusinessName = associate.BusinessName,
                Name = new M.NameConstruct { FullName = associate.FullName, First = associate.FirstName, Middle = associate.MiddleName, Last = associate.LastName, Prefix = associate.Prefix, Suffix = associate.Suffix },
                Address = new M.AddressConstruct { Address1 = associate.Address1, Address2 = associate.Address2, Address3 = associate.Address3, City = associate.City, State = associate.State, ZipCode = associate.ZipCode, Country = associate.Country },
                Company = associate.Company,
                Phone = associate.Phone,
                Fax = associate.Fax,
                Email = associate.Email,
                AutoFax = associate.AutoFax,
                IsInformal = associate.IsInformal,
                IsPrimary = associate.IsPrimary,
                IsPCP = associate.IsPCPForPatient,
                AddToDB = associate.AddAssociate,
                AssociateTypes = associate.AssociateTypes,
                ReferralLocation = associate.ReferralLocation,
                ReferralUser = associate.ReferralUser,
            };
        }

        /// <summary>
        /// Copies the work item's dictation details into the job. It is called only when the work
        /// item has a dictation, and nothing maps it back in CreateWorkItem.
        /// </summary>
        private static J.Dictation ToJobDictation(M.DictationInfo dictation)
        {
            // The work item's Patient value goes into PatientId. OrderNumber is read from the
            // dictation itself, not from its Data construct. Only the five user fields come from
            // Data, and they are read with ?., so they are null when Data is missing.
            return new J.Dictation
            {
                AccountNumber = dictation.AccountNumber,
                AppointmentDate = dictation.AppointmentDate,
                Client = dictation.Client,
                Comment = dictation.Comment,
                DictationSource = dictation.DictationSource,
                DocumentType = dictation.DocumentType,
                IsStat = dictation.IsStat,
                Location = dictation.Location,
                OrderNumber = dictation.OrderNumber,
                PatientId = dictation.Patient,
                User = dictation.User,
                UserField1 = dictation.Data?.UserField1,
                UserField2 = dictation.Data?.UserField2,
                UserField3 = dictation.Data?.UserField3,
                UserField4 = dictation.Data?.UserField4,
                UserField5 = dictation.Data?.UserField5,
            };
        }
    }
}
