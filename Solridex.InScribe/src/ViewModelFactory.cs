/*
 * Maps job, database, service-container and settings entities onto view-model objects through
 * static methods grouped by screen area. Most methods copy fields one to one. Others resolve URI
 * references through DatabaseSubsystem, the training proxy or ActionSubsystem, skip any reference
 * that is null or not found, and pick display text from user options, such as showing document
 * types by description or names first-name-first. The refresh methods rebuild a view model from
 * current data and copy the values onto the existing instance, so callers keep the same object.
 * The class holds no state, and only associate codes and pool turnaround times depend on the
 * current clock.
 */
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Windows.Shortcuts;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.ShadowSync.Model;
using Solridex.FootPedals;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Backup.Entities;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Windows.Main;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Solridex.Core;
using TranscriptionTag = Solridex.InScribe.Subsystems.Database.Entities.TranscriptionTag;
using ClientAssociate = Solridex.InScribe.Subsystems.Database.Entities.ClientAssociate;
using ClientAssociateType = Solridex.InScribe.Subsystems.Database.Entities.ClientAssociateType;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using ClientLabels = Solridex.InScribe.Subsystems.Database.Entities.ClientLabels;
using CompanyClientRelationship = Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship;
using ClientUserDictationTemplate = Solridex.InScribe.Subsystems.Database.Entities.ClientUserDictationTemplate;
using ClientUserDocumentTemplate = Solridex.InScribe.Subsystems.Database.Entities.ClientUserDocumentTemplate;
using WorkItem = Solridex.ShadowSync.Model.WorkItem;
using QAFeedbackRating = Solridex.InScribe.Subsystems.Job.QAFeedbackRating;
using Device = Solridex.FootPedals.Device;
using System.IO;

namespace Solridex.InScribe
{
    /// <summary>
    /// Converts subsystem entities and service containers into view models, keeping the windows
    /// themselves thinner.
    /// </summary>
    public static class ViewModelFactory
    {
        #region AvailableJobs

        /// <summary>
        /// Builds the row for one loaded job. Plain values are copied from the job and upload state
        /// comes from the transfer subsystem. Client, author, document type, location and lesson
        /// text are resolved from their URI references. A reference that is null or not found
        /// leaves its text at the view model's default instead of failing, so a job whose client is
        /// missing from the local database still produces a row.
        /// </summary>
        public static AvailableJobViewModel CreateAvailableJobViewModel(Subsystems.Job.Job job, JobSubsystem jobSubsystem, DatabaseSubsystem databaseSubsystem,
                                                                        TransferSubsystem transferSubsystem, TrainingSubsystem trainingSubystem, bool? showDocumentTypesByDescription)
        {
            // The transfer subsystem is asked about this job when the row is built, so the upload
            // flags describe that moment. RefreshAvailableJobViewModel is what recomputes them
            // later.
            var viewModel = new AvailableJobViewModel
            {
                DateDictated = job.DateDictated,
                DictationLength = job.DictationLength,
                LocalId = job.LocalId,
                RemoteId = job.RemoteId,
                TranscriptionID = job.TranscriptionID,
                Priority = job.Priority,
                DueDate = job.DueDate,
                IsDone = job.IsDone,
                IsUpload = transferSubsystem.IsUploadingJob(job),
                IsUploading = transferSubsystem.IsUploadingJob(job),
                DateQueued = job.DateQueued
            };
            //Create TIDString
            if (job.TranscriptionID.HasValue)
            {
                // A job that already has a transcription ID shows that number alone, e.g. 4512
                // becomes "4512". Any split or copy origin is then not shown.
                viewModel.TranscriptionInfo = job.TranscriptionID.Value.ToString();
            }
            else if (job.OriginalTranscriptionID.GetValueOrDefault() != 0)
            {
                // Reached only when there is no transcription ID and the original ID is neither
                // null nor 0, because GetValueOrDefault turns null into 0. With IsSplit true and
                // original 987 the text is "Split from 987"; with IsSplit false it is "Copy of
                // 987".
                viewModel.TranscriptionInfo = string.Format("{0} {1}", job.IsSplit ? "Split from" : "Copy of", job.OriginalTranscriptionID.Value);
            }
            else
            {
                // Neither ID is usable, so the row is labelled as a new job.
                viewModel.TranscriptionInfo = "New";
            }

            //Client Code
            if (null != job.Client)
            {
                Solridex.InScribe.Subsystems.Database.Entities.Client client;
                // TryGetClient reports failure instead of throwing, so an unknown client URI
                // leaves Client unset. Only the client's short code goes into the row.
                if (databaseSubsystem.TryGetClient(job.Client, out client))
                {
                    viewModel.Client = client.Code;
                }
            }

            //Author Name
            if (null != job.Author)
            {
                ClientUser clientUser;
                // GetClinicianFullName builds the name from its parts, passing the
                // comma-before-suffix flag as false when it is unset. When it returns null, the
                // stored FullName is used instead.
                if (databaseSubsystem.TryGetClientUser(job.Author, out clientUser))
                {
                    //Depends on the setting, so this is just the default
                    viewModel.Author = NameExtensions.GetClinicianFullName(clientUser.FirstName, clientUser.MiddleName, clientUser.LastName, clientUser.Suffix, clientUser.UseCommaBeforeSuffix.GetValueOrDefault()) ?? clientUser.FullName;
                }
            }

            //Document Type Name
            if (null != job.DocumentType)
            {
                ClientDocumentType clientDocumentType;
                if (databaseSubsystem.TryGetClientDocumentType(job.DocumentType, out clientDocumentType))
                {
                    // A null showDocumentTypesByDescription counts as false, so the short code is
                    // shown unless the option is explicitly true.
                    viewModel.DocumentType = showDocumentTypesByDescription.GetValueOrDefault() ? clientDocumentType.Name : clientDocumentType.Code;
                }
            }

            //Location Name
            if (null != job.Location)
            {
                ClientLocation clientLocation;
                if (databaseSubsystem.TryGetClientLocation(job.Location, out clientLocation))
                {
                    // Locations show their Name in this row, not their code.
                    viewModel.Location = clientLocation.Name;
                }
            }

            //Training
            var trainingProxy = trainingSubystem.GetProxy();
            TrainingProxy.Entities.Program trainingProgram;
            // The proxy is fetched before the null check, so GetProxy runs for every job, but the
            // program lookup runs only when the job names a program.
            if (null != job.TrainingProgram && trainingProxy.TryGetProgram(job.TrainingProgram, out trainingProgram))
            {
                // Lessons are matched by Id against the job's TrainingLesson. When none matches,
                // FirstOrDefault yields null and both lesson fields keep their defaults. If
                // several lessons share an Id, the first in program order wins.
                Lesson lesson = trainingProgram.Lessons.Where(i => i.Id == job.TrainingLesson).FirstOrDefault();
                if (lesson != null)
                {
                    viewModel.LessonName = lesson.Name;
                    viewModel.LessonTopic = lesson.Topic;
                }
            }

            return viewModel;
        }

        /// <summary>
        /// Re-derives an existing row from the currently loaded job with the same LocalId and
        /// writes the new values into that same object. Any collection or window holding the row
        /// keeps its reference while seeing the new values. LocalId is the lookup key and is not
        /// reassigned.
        /// </summary>
        public static void RefreshAvailableJobViewModel(AvailableJobViewModel availableJob, JobSubsystem jobSubsystem, DatabaseSubsystem databaseSubsystem,
                                                        TransferSubsystem transferSubsystem, TrainingSubsystem trainingSubsystem, bool? showDocumentTypesByDescription)
        {
            // The loaded jobs are scanned in order. If the job is no longer loaded, the row is
            // left exactly as it was.
            var job = jobSubsystem.GetLoadedJobs().Where(i => i.LocalId == availableJob.LocalId).FirstOrDefault();
            if (job == null) return;

            // A complete new view model is built only as a source of values and is discarded once
            // the fields below are copied from it.
            AvailableJobViewModel newAvailJob = CreateAvailableJobViewModel(job, jobSubsystem, databaseSubsystem, transferSubsystem, trainingSubsystem, showDocumentTypesByDescription);
            availableJob.Author = newAvailJob.Author;
            availableJob.DateDictated = newAvailJob.DateDictated;
            availableJob.DictationLength = newAvailJob.DictationLength;
            availableJob.Client = newAvailJob.Client;
            availableJob.DocumentType = newAvailJob.DocumentType;
            availableJob.Location = newAvailJob.Location;
            availableJob.RemoteId = newAvailJob.RemoteId;
            availableJob.TranscriptionID = newAvailJob.TranscriptionID;
            availableJob.Priority = newAvailJob.Priority;
            availableJob.DueDate = newAvailJob.DueDate;
            availableJob.IsDone = newAvailJob.IsDone;
            availableJob.IsUpload = newAvailJob.IsUpload;
            availableJob.IsUploading = newAvailJob.IsUploading;
            // TranscriptionInfo is recomputed as well. A job that has since received its
            // transcription ID therefore changes from "New" to the number.
            availableJob.TranscriptionInfo = newAvailJob.TranscriptionInfo;
        }

        /// <summary>
        /// Refreshes each row in turn, and a null sequence means there is nothing to do. Each row
        /// costs a scan of the loaded jobs plus its own database and training lookups, so the work
        /// grows with the number of rows times the number of loaded jobs.
        /// </summary>
        public static void RefreshAvailableJobViewModels(IEnumerable<AvailableJobViewModel> availableJobs, JobSubsystem jobSubsystem, DatabaseSubsystem databaseSubsystem,
                                                         TransferSubsystem transferSubsystem, TrainingSubsystem trainingSubsystem, bool? showDocumentTypesByDescription)
        {
            if (availableJobs == null) return;
            foreach (var availableJob in availableJobs)
            {
                RefreshAvailableJobViewModel(availableJob, jobSubsystem, databaseSubsystem, transferSubsystem, trainingSubsystem, showDocumentTypesByDescription);
            }
        }
        #endregion

        #region Authenticators
        /// <summary>
        /// Maps a job's authenticator to the view model, taking its Id from the authenticator's
        /// Uri. displayByFirstName chooses between a first-name-first and a last-name-first display
        /// name. Either name builder returning null falls back to the stored FullName.
        /// </summary>
        public static AuthenticatorViewModel CreateAuthenticatorViewModel(Subsystems.Job.Authenticator signature, bool displayByFirstName)
        {
            var viewModel = new AuthenticatorViewModel
            {
                Id = signature.Uri,
                FullName = signature.FullName,
                FirstName = signature.FirstName,
                MiddleName = signature.MiddleName,
                LastName = signature.LastName,
                Prefix = signature.Prefix,
                Suffix = signature.Suffix,
            };

            if (displayByFirstName)
            {
                viewModel.DisplayName = NameExtensions.GetClinicianFullName(signature.FirstName, signature.MiddleName, signature.LastName, signature.Suffix, signature.UseCommaBeforeSuffix.GetValueOrDefault()) ?? signature.FullName;
            }
            else
            {
                viewModel.DisplayName = NameExtensions.GetClinicianByLastNameAndFirstName(signature.FirstName, signature.MiddleName, signature.LastName, signature.Suffix, signature.UseCommaBeforeSuffix.GetValueOrDefault()) ?? signature.FullName;
            }

            return viewModel;
        }
        #endregion

        #region Comments
        /// <summary>
        /// Copies the tag's Id, Name and Color unchanged. The color is passed through in whatever
        /// form the entity stores it.
        /// </summary>
        public static CommentTagViewModel CreateCommentTagViewModel(TranscriptionTag entity)
        {
            return new CommentTagViewModel
            {
                Id = entity.Id,
                Name = entity.Name,
                Color = entity.Color
            };
        }
        #endregion

        #region Associates
        /// <summary>
        /// Builds the editable view of an associate attached to a job by resolving its delivery
        /// type and its associate type URIs. Every other field is copied as is, including IsPrimary
        /// and AssociateCreationType as the job recorded them.
        /// </summary>
        public static AssociateViewModel CreateAssociateViewModel(Subsystems.Job.Associate associate, DatabaseSubsystem databaseSubsystem)
        {
            Uri associateDeliveryUri;
            // The delivery type falls back to the mail URI in two cases: when the job's associate
            // has no delivery type, and when AssociateDeliveryTypes cannot turn its value into a
            // URI.
            if (!associate.DeliveryType.HasValue || !AssociateDeliveryTypes.TryGetUri(associate.DeliveryType.Value, out associateDeliveryUri))
            {
                associateDeliveryUri = AssociateDeliveryTypes.MailUri;
            }

            var viewModel = new AssociateViewModel
            {
                Id = associate.Id,
                Code = associate.Code,
                BusinessName = associate.BusinessName,
                DeliveryType = associateDeliveryUri,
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
                ReferralLocation = associate.ReferralLocation,
                ReferralUser = associate.ReferralUser
            };

            // Each associate type URI is resolved through the database, and URIs with no matching
            // entry are skipped without notice. The result can therefore hold fewer types than the
            // job lists, in the same order. A null list gives an empty collection, not null.
            List<AssociateTypeViewModel> associateTypes = new List<AssociateTypeViewModel>();
            if (associate.AssociateTypes != null)
            {
                foreach (Uri associateTypeUri in associate.AssociateTypes)
                {
                    ClientAssociateType associateType;
                    if (databaseSubsystem.TryGetClientAssociateType(associateTypeUri, out associateType))
                    {
                        AssociateTypeViewModel viewModelAssociateType = CreateAssociateTypeViewModel(associateType);
                        associateTypes.Add(viewModelAssociateType);
                    }
                }
            }
            viewModel.AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(associateTypes);

            return viewModel;
        }

        /// <summary>
        /// Builds an associate view model from a client's stored associate, with the creation type
        /// supplied by the caller. DeliveryType is copied directly, with no fallback to mail. Unset
        /// nullable flags become false. IsPrimary starts false whatever the record holds, so the
        /// caller decides which associate is primary.
        /// </summary>
        public static AssociateViewModel CreateAssociateViewModel(ClientAssociate associate, AssociateCreationType associateCreationType, DatabaseSubsystem databaseSubsystem)
        {
            var viewModel = new AssociateViewModel
            {
                Id = associate.Id,
                Code = associate.Code,
                BusinessName = associate.BusinessName,
                DeliveryType = associate.DeliveryType,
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
                ReferralUser = associate.ReferralUser,
                ReferralLocation = associate.ReferralLocation
            };

            // Same type resolution as the job overload: unknown URIs are dropped, order is kept,
            // and a null list gives an empty collection.
            List<AssociateTypeViewModel> associateTypes = new List<AssociateTypeViewModel>();
            if (associate.AssociateTypes != null)
            {
                foreach (Uri associateTypeUri in associate.AssociateTypes)
                {
                    ClientAssociateType associateType;
                    if (databaseSubsystem.TryGetClientAssociateType(associateTypeUri, out associateType))
                    {
                        AssociateTypeViewModel viewModelAssociateType = CreateAssociateTypeViewModel(associateType);
                        associateTypes.Add(viewModelAssociateType);
                    }
                }
            }
            viewModel.AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(associateTypes);

            return viewModel;
        }

        /// <summary>
        /// Returns a lazy projection, so nothing is built until the result is enumerated. Each
        /// enumeration builds new view models and repeats the database lookups, so a caller that
        /// needs stable instances must materialize the result once.
        /// </summary>
        public static IEnumerable<AssociateViewModel> CreateAssociateViewModels(IEnumerable<ClientAssociate> associates, AssociateCreationType associateCreationType, DatabaseSubsystem databaseSubsystem)
        {
            return associates.Select(i => CreateAssociateViewModel(i, associateCreationType, databaseSubsystem));
        }

        /// <summary>
        /// Creates a generic "To Whom It May Concern" recipient, used as both full name and
        /// greeting. It has a clock-based code, no Id, no address, an empty type list and the New
        /// creation type.
        /// </summary>
        public static AssociateViewModel CreateTWIMCAssociateViewModel(bool isPrimary)
        {
            var viewModel = new AssociateViewModel
            {
                Code = GenerateUniqueAssociateCode(),
                FullName = "To Whom It May Concern",
                Greeting = "To Whom It May Concern",
                AssociateCreationType = AssociateCreationType.New,
                IsPrimary = isPrimary,
                AssociateTypes = new ObservableCollection<AssociateTypeViewModel>()
            };

            return viewModel;
        }

        /// <summary>
        /// Builds "X" followed by the local year and then month, day, hour, minute and second, each
        /// padded to two digits, so a four-digit year gives a 15-character code. The code changes
        /// only once per second, so codes made within the same second are equal.
        /// </summary>
        public static string GenerateUniqueAssociateCode()
        {
            DateTime date = DateTime.Now;
            return string.Format("X{0}{1:00}{2:00}{3:00}{4:00}{5:00}", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }

        /// <summary>
        /// Turns the job's patient into an associate of the Patient creation type, using the code
        /// the caller supplies. The patient's full name doubles as the greeting and the home phone
        /// becomes the phone. The type list starts empty.
        /// </summary>
        public static AssociateViewModel CreatePatientAssociateViewModel(Subsystems.Job.Patient jobPatient, string associateCode, bool isPrimary)
        {
            //Assume default name order
            string firstName;
            string middleName;
            string lastName;
            bool? suffixUseCommaBeforeSuffix;
            // GetNameParts supplies the split name through out parameters. FullName is still
            // copied whole beside the parts.
            jobPatient.GetNameParts(out firstName, out middleName, out lastName, out suffixUseCommaBeforeSuffix);

            return new AssociateViewModel
            {
                Code = associateCode,
                FullName = jobPatient.FullName,
                FirstName = firstName,
                MiddleName = middleName,
                LastName = lastName,
                Greeting = jobPatient.FullName,
                Company = jobPatient.Company,
                Address1 = jobPatient.Address1,
                Address2 = jobPatient.Address2,
                Address3 = jobPatient.Address3,
                City = jobPatient.City,
                State = jobPatient.State,
                ZipCode = jobPatient.ZipCode,
                Phone = jobPatient.HomePhone,
                AssociateCreationType = AssociateCreationType.Patient,
                IsPrimary = isPrimary,
                AssociateTypes = new ObservableCollection<AssociateTypeViewModel>()
            };
        }
        #endregion

        #region Clients
        /// <summary>
        /// Builds a pool list entry from a work item. The client, author, location and document
        /// type are resolved into view models, and the time left until the due date is computed.
        /// Author, location and document type are looked up only after the client resolves, so an
        /// unknown client leaves all four null even when the other references exist.
        /// </summary>
        public static PoolItemViewModel CreatePoolItemViewModel(WorkItem poolItem, DatabaseSubsystem databaseSubsystem, bool? showDocumentTypesByDescription, bool displayAuthorByFirstName)
        {
            ClientViewModel clientViewModel = null;
            AuthorViewModel authorViewModel = null;
            LocationViewModel locationViewModel = null;
            DocumentTypeViewModel documentTypeViewModel = null;

            if (null != poolItem.Client)
            {
                Solridex.InScribe.Subsystems.Database.Entities.Client client;
                if (databaseSubsystem.TryGetClient(poolItem.Client, out client))
                {
                    clientViewModel = CreateClientViewModel(client);

                    ClientUser user;
                    // Each reference is checked for null before its lookup, and a failed lookup
                    // leaves that view model null.
                    if (poolItem.Author != null && databaseSubsystem.TryGetClientUser(poolItem.Author, out user))
                    {
                        authorViewModel = CreateAuthorViewModel(user, displayAuthorByFirstName);
                    }

                    ClientLocation location;
                    if (poolItem.Location != null && databaseSubsystem.TryGetClientLocation(poolItem.Location, out location))
                    {
                        locationViewModel = CreateLocationViewModel(location);
                    }

                    ClientDocumentType documentType;
                    if (poolItem.DocumentType != null && databaseSubsystem.TryGetClientDocumentType(poolItem.DocumentType, out documentType))
                    {
                        documentTypeViewModel = CreateDocumentTypeViewModel(documentType, showDocumentTypesByDescription);
                    }
                }
            }

            TimeSpan? turnAroundTime;
            // TurnAroundTime is the due date minus now. DateTimeOffset subtraction compares
            // instants, so the local-time conversions do not change the result. An item due 90
            // minutes from now gives 01:30:00, an overdue item gives a negative span, and an item
            // with no due date gives null.
            if (poolItem.DueDate.HasValue)
            {
                DateTimeOffset utcDueDate = poolItem.DueDate.Value.ToLocalTime();
                DateTimeOffset now = DateTimeOffset.Now.ToLocalTime();
                turnAroundTime = utcDueDate.Subtract(now);
            }
            else
            {
                turnAroundTime = null;
            }

            return new PoolItemViewModel
            {
                Client = clientViewModel,
                Author = authorViewModel,
                DocumentType = documentTypeViewModel,
                Location = locationViewModel,
                DateDictationReceived = poolItem.DateDictationReceived,
                Length = poolItem.DictationLength,
                Priority = poolItem.Priority,
                ReceiptCode = poolItem.ReceiptCode,
                TranscriptionId = poolItem.TranscriptionID,
                DueDate = poolItem.DueDate,
                TurnAroundTime = turnAroundTime
            };
        }

        /// <summary>
        /// Only the Id, Code and the address fields are filled. Everything else on the client view
        /// model keeps its default.
        /// </summary>
        public static ClientViewModel CreateClientViewModel(Solridex.InScribe.Subsystems.Database.Entities.Client entity)
        {
            return new ClientViewModel
            {
                Id = entity.Id,
                Code = entity.Code,
                Address1 = entity.Address1,
                Address2 = entity.Address2,
                Address3 = entity.Address3,
                City = entity.City,
                State = entity.State,
                ZipCode = entity.ZipCode
            };
        }

        /// <summary>
        /// Copies an associate type's Id, ClientCode and Name unchanged.
        /// </summary>
        public static AssociateTypeViewModel CreateAssociateTypeViewModel(ClientAssociateType entity)
        {
            return new AssociateTypeViewModel
            {
                Id = entity.Id,
                ClientCode = entity.ClientCode,
                Name = entity.Name
            };
        }

        /// <summary>
        /// Copies the user's name parts, including UseCommaBeforeSuffix, and computes DisplayName.
        /// It is first-name-first when displayByFirstName is true and last-name-first otherwise. A
        /// null result from either builder falls back to the stored FullName.
        /// </summary>
        public static AuthorViewModel CreateAuthorViewModel(ClientUser entity, bool displayByFirstName)
        {
            var viewModel = new AuthorViewModel
            {
                Id = entity.Id,
                FullName = entity.FullName,
                FirstName = entity.FirstName,
                MiddleName = entity.MiddleName,
                LastName = entity.LastName,
                Prefix = entity.Prefix,
                Suffix = entity.Suffix,
                UseCommaBeforeSuffix = entity.UseCommaBeforeSuffix
            };

            if (displayByFirstName)
            {
                viewModel.DisplayName = NameExtensions.GetClinicianFullName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix.GetValueOrDefault()) ?? entity.FullName;
            }
            else
            {
                viewModel.DisplayName = NameExtensions.GetClinicianByLastNameAndFirstName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix.GetValueOrDefault()) ?? entity.FullName;
            }

            return viewModel;
        }

        /// <summary>
        /// LocationId is copied next to the URI Id, and the two are kept as separate values.
        /// </summary>
        public static LocationViewModel CreateLocationViewModel(ClientLocation entity)
        {
            return new LocationViewModel
            {
                Id = entity.Id,
                Name = entity.Name,
                Code = entity.Code,
                LocationId = entity.LocationId
            };
        }

        /// <summary>
        /// Title is the Name when the option is true and the Code when it is false or null. For
        /// example, a type with code ABC and name Discharge Summary shows "ABC" unless descriptions
        /// are switched on.
        /// </summary>
        public static DocumentTypeViewModel CreateDocumentTypeViewModel(ClientDocumentType documentTypeEntity, bool? showDocumentTypesByDescription)
        {
            return new DocumentTypeViewModel
            {
                Id = documentTypeEntity.Id,
                Title = showDocumentTypesByDescription.GetValueOrDefault() ? documentTypeEntity.Name : documentTypeEntity.Code
            };
        }

        /// <summary>
        /// Applies a changed display option to document type view models that already exist. A null
        /// sequence does nothing.
        /// </summary>
        public static void RefreshDocumentTypeViewModels(IEnumerable<DocumentTypeViewModel> documentTypeViewModels, DatabaseSubsystem databaseSubsystem, bool? showDocumentTypesByDescription)
        {
            if (documentTypeViewModels == null) return;
            foreach (var item in documentTypeViewModels)
            {
                RefreshDocumentTypeViewModel(item, databaseSubsystem, showDocumentTypesByDescription);
            }
        }

        /// <summary>
        /// Looks the type up again by its Id and replaces only Title. When the Id no longer
        /// resolves, the view model is left untouched.
        /// </summary>
        public static void RefreshDocumentTypeViewModel(DocumentTypeViewModel currentDocumentTypeViewModel, DatabaseSubsystem databaseSubsystem, bool? showDocumentTypesByDescription)
        {
            ClientDocumentType documentType;
            if (!databaseSubsystem.TryGetClientDocumentType(currentDocumentTypeViewModel.Id, out documentType)) return;

            var newDocumentTypeViewModel = CreateDocumentTypeViewModel(documentType, showDocumentTypesByDescription);
            currentDocumentTypeViewModel.Title = newDocumentTypeViewModel.Title;
        }

        /// <summary>
        /// Copies a patient letter's Id and Name.
        /// </summary>
        public static PatientLetterViewModel CreatePatientLetterViewModel(ClientPatientLetter patientLetterEntity)
        {
            return new PatientLetterViewModel
            {
                Id = patientLetterEntity.Id,
                Name = patientLetterEntity.Name
            };
        }

        /// <summary>
        /// Adds an empty PatientLetterViewModel for the purpose of clearing the letter, when requested
        /// and the list holds at least one letter.
        /// </summary>
        public static IEnumerable<PatientLetterViewModel> CreatePatientLetterViewModels(IEnumerable<ClientPatientLetter> patientLetterEntities, bool createEmpty)
        {
            // The list is built eagerly with ToList so that the blank entry can be appended. Two
            // letters with createEmpty true give three entries, with the blank one last. No
            // letters give an empty list whatever createEmpty is.
            List<PatientLetterViewModel> letterViewModels = patientLetterEntities.Select(i => CreatePatientLetterViewModel(i)).ToList();

            if (createEmpty && letterViewModels.Count() != 0)
            {
                // The blank entry has no Id and no Name.
                letterViewModels.Add(new PatientLetterViewModel { });
            }

            return letterViewModels;
        }

        /// <summary>
        /// Copies every label one to one. The only name that differs is the entity's Birthdate,
        /// which becomes BirthDate.
        /// </summary>
        public static ClientLabelsViewModel CreateLabelsViewModel(ClientLabels entity)
        {
            return new ClientLabelsViewModel
            {
                AppointmentDate = entity.AppointmentDate,
                BirthDate = entity.Birthdate,
                Dictator = entity.Dictator,
                Encounter = entity.Encounter,
                Gender = entity.Gender,
                OrderNumber = entity.OrderNumber,
                PatientId = entity.PatientId,
                PatientName = entity.PatientName,
                UserField1 = entity.UserField1,
                UserField2 = entity.UserField2,
                UserField3 = entity.UserField3,
                UserField4 = entity.UserField4,
                UserField5 = entity.UserField5,
                PatientLetter = entity.PatientLetter,
                Patient = entity.Patient,
                Patients = entity.Patients,
                PatientClass = entity.PatientClass,
                PatientType = entity.PatientType,
                AccountNumber = entity.AccountNumber,
                AdmitDate = entity.AdmitDate,
                Appointment = entity.Appointment,
                Appointments = entity.Appointments,
                Bed = entity.Bed,
                DischargeDate = entity.DischargeDate,
                Floor = entity.Floor,
                Order = entity.Order,
                OrderDescription = entity.OrderDescription,
                Orders = entity.Orders,
                OrdersOrderNumber = entity.OrdersOrderNumber
            };
        }
        #endregion

        #region Configuration

        /// <summary>
        /// Uses the same display-name rule as the author mapping but produces an authenticator for
        /// a client user. UseCommaBeforeSuffix is carried over.
        /// </summary>
        public static AuthenticatorViewModel CreateAuthenticatorViewModel(Solridex.InScribe.Subsystems.Database.Entities.ClientUser entity, bool displayByFirstName)
        {
            var viewModel = new AuthenticatorViewModel
            {
                Id = entity.Id,
                FullName = entity.FullName,
                FirstName = entity.FirstName,
                MiddleName = entity.MiddleName,
                LastName = entity.LastName,
                Prefix = entity.Prefix,
                Suffix = entity.Suffix,
                UseCommaBeforeSuffix = entity.UseCommaBeforeSuffix
            };

            if (displayByFirstName)
            {
                viewModel.DisplayName = NameExtensions.GetClinicianFullName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix.GetValueOrDefault()) ?? entity.FullName;
            }
            else
            {
                viewModel.DisplayName = NameExtensions.GetClinicianByLastNameAndFirstName(entity.FirstName, entity.MiddleName, entity.LastName, entity.Suffix, entity.UseCommaBeforeSuffix.GetValueOrDefault()) ?? entity.FullName;
            }

            return viewModel;
        }

        /// <summary>
        /// Converts an author that is already built into an authenticator. It copies the fields,
        /// including the computed DisplayName, so the name order matches the author's.
        /// </summary>
        public static AuthenticatorViewModel CreateAuthenticatorViewModel(AuthorViewModel author)
        {
            return new AuthenticatorViewModel
            {
                Id = author.Id,
                FullName = author.FullName,
                FirstName = author.FirstName,
                MiddleName = author.MiddleName,
                LastName = author.LastName,
                Prefix = author.Prefix,
                Suffix = author.Suffix,
                DisplayName = author.DisplayName,
            };
        }

        /// <summary>
        /// Resolves each function key's stored assignment into the action it names through
        /// ActionSubsystem.GetAction. CreateFunctionKeyAssignmentsViewModel, by contrast, keeps the
        /// raw assignments.
        /// </summary>
        public static FunctionKeysViewModel CreateFunctionKeysViewModel(FunctionKeyAssignments functionKeyAssignments, ActionSubsystem actionSubsystem)
        {
            FunctionKeysViewModel viewModel = new FunctionKeysViewModel
            {
                F1 = actionSubsystem.GetAction(functionKeyAssignments.F1),
                F2 = actionSubsystem.GetAction(functionKeyAssignments.F2),
                F3 = actionSubsystem.GetAction(functionKeyAssignments.F3),
                F4 = actionSubsystem.GetAction(functionKeyAssignments.F4),
                F5 = actionSubsystem.GetAction(functionKeyAssignments.F5),
                F6 = actionSubsystem.GetAction(functionKeyAssignments.F6),
                F7 = actionSubsystem.GetAction(functionKeyAssignments.F7),
                F8 = actionSubsystem.GetAction(functionKeyAssignments.F8),
                F9 = actionSubsystem.GetAction(functionKeyAssignments.F9),
                F10 = actionSubsystem.GetAction(functionKeyAssignments.F10),
                F11 = actionSubsystem.GetAction(functionKeyAssignments.F11),
                F12 = actionSubsystem.GetAction(functionKeyAssignments.F12)
            };

            return viewModel;
        }

        /// <summary>
        /// DisplayName comes from the credentials' combined user name and company code. LastLogin
        /// and ServerId are copied as stored.
        /// </summary>
        public static LoginCredentialsViewModel CreateLoginCredentialsViewModel(LoginCredentials loginCredentials)
        {
            return new LoginCredentialsViewModel
            {
                Id = loginCredentials.Id,
                CompanyCode = loginCredentials.CompanyCode,
                UserName = loginCredentials.UserName,
                DisplayName = loginCredentials.UserNameandCompanyCode,
                LastLogin = loginCredentials.LastLogin,
                ServerId = loginCredentials.ServerId
            };
        }

        /// <summary>
        /// A missing SortPriority becomes 0.
        /// </summary>
        public static ServerViewModel CreateServerViewModel(Server server)
        {
            return new ServerViewModel
            {
                Id = server.Id,
                Name = server.Name,
                Address = server.Address,
                LastConnection = server.LastConnection,
                SortPriority = server.SortPriority.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Maps the nine password rules from a settings object. The overload below maps the same
        /// rules from the company database entity, so a new rule has to be added to both.
        /// </summary>
        public static PasswordComplexitySettingsViewModel CreatePasswordComplexitySettingsViewModel(PasswordComplexitySettings passwordComplexitySettings)
        {
            return new PasswordComplexitySettingsViewModel
            {
                HistoryCount = passwordComplexitySettings.HistoryCount,
                IsCaseSensitive = passwordComplexitySettings.IsCaseSensitive,
                MinimumLength = passwordComplexitySettings.MinimumLength,
                PatternLength = passwordComplexitySettings.PatternLength,
                RequireLowerCase = passwordComplexitySettings.RequireLowerCase,
                RequireNumerical = passwordComplexitySettings.RequireNumerical,
                RequireUpperCase = passwordComplexitySettings.RequireUpperCase,
                UsernamePatternLength = passwordComplexitySettings.UsernamePatternLength,
                RequireSpecial = passwordComplexitySettings.RequireSpecial
            };
        }

        /// <summary>
        /// Same mapping as the overload above, with the company's password complexity entity as the
        /// source.
        /// </summary>
        public static PasswordComplexitySettingsViewModel CreatePasswordComplexitySettingsViewModel(Subsystems.Database.Entities.CompanyPasswordComplexitySettings passwordComplexitySettings)
        {
            return new PasswordComplexitySettingsViewModel
            {
                HistoryCount = passwordComplexitySettings.HistoryCount,
                IsCaseSensitive = passwordComplexitySettings.IsCaseSensitive,
                MinimumLength = passwordComplexitySettings.MinimumLength,
                PatternLength = passwordComplexitySettings.PatternLength,
                RequireLowerCase = passwordComplexitySettings.RequireLowerCase,
                RequireNumerical = passwordComplexitySettings.RequireNumerical,
                RequireUpperCase = passwordComplexitySettings.RequireUpperCase,
                UsernamePatternLength = passwordComplexitySettings.UsernamePatternLength,
                RequireSpecial = passwordComplexitySettings.RequireSpecial
            };
        }

        /// <summary>
        /// Copies the company-client options one to one, with no defaults applied.
        /// </summary>
        public static CompanyClientRelationshipViewModel CreateCompanyClientRelationshipViewModel(CompanyClientRelationship relationship)
        {
            return new CompanyClientRelationshipViewModel
            {
                Id = relationship.Id,
                AutomaticDictationCheckIn = relationship.AutomaticDictationCheckIn,
                CanAddAssociates = relationship.CanAddAssociates,
                CanKeepWorkLocal = relationship.CanKeepWorkLocal,
                EnableClientFeedback = relationship.EnableClientFeedback,
                EnableRetrieveAndCorrect = relationship.EnableRetrieveAndCorrect,
                MarkTextFromPriorTranscriptionAsQT = relationship.MarkTextFromPriorTranscriptionAsQT,
                QABeforeRelease = relationship.QABeforeRelease,
                QAIsOptional = relationship.QAIsOptional,
                StatusLevels = relationship.StatusLevels,
                IsClientPrimaryCompany = relationship.IsClientPrimaryCompany
            };
        }
#endregion

        #region Jobs

        /// <summary>
        /// Copies a field's Name and Value.
        /// </summary>
        public static FieldViewModel CreateFieldViewModel(Field field)
        {
            return new FieldViewModel
            {
                Name = field.Name,
                Value = field.Value
            };
        }

        /// <summary>
        /// QA categories start expanded, unselected and with no parent. The Id, name, active flag
        /// and sort order come from the company category.
        /// </summary>
        public static QACategoryViewModel CreateQACategoryViewModel(CompanyQACategory category)
        {
            return new QACategoryViewModel
            {
                Id = category.Id,
                IsActive = category.IsActive,
                IsExpanded = true,
                IsSelected = false,
                Name = category.Name,
                Parent = null,
                SortOrder = category.SortOrder
            };
        }

        /// <summary>
        /// A rating's Description becomes its Name, and CategoryId holds the category it sits
        /// under. Ratings also start expanded, unselected and without a parent. Points and Shortcut
        /// are copied unchanged.
        /// </summary>
        public static QARatingViewModel CreateQARatingViewModel(CompanyQARating rating)
        {
            return new QARatingViewModel
            {
                CategoryId = rating.Category,
                Id = rating.Id,
                IsActive = rating.IsActive,
                IsExpanded = true,
                IsSelected = false,
                Name = rating.Description,
                Parent = null,
                SortOrder = rating.SortOrder,
                Shortcut = rating.Shortcut,
                Points = rating.Points
            };
        }

        /// <summary>
        /// Every feedback rating shows the fixed name "Error Identified". The category and rating
        /// IDs, the error marker, the notes and the dictation time come from the entity.
        /// </summary>
        public static QAFeedbackRatingViewModel CreateQAFeedbackRatingViewModel(QAFeedbackRating feedbackRating)
        {
            return new QAFeedbackRatingViewModel
            {
                CategoryId = feedbackRating.CategoryId,
                RatingId = feedbackRating.RatingId,
                Id = feedbackRating.Id,
                ErrorMarker = feedbackRating.ErrorMarker,
                IsExpanded = true,
                IsSelected = false,
                Name = "Error Identified",
                Parent = null,
                Notes = feedbackRating.Notes,
                DictationTime = feedbackRating.DictationTime
            };
        }

        /// <summary>
        /// A dictation template is named by its Code and has no CDA options URL. Its template URL
        /// comes from DictationTemplateURL, and its character counts are copied.
        /// </summary>
        public static TemplateViewModel CreateTemplateViewModel(ClientUserDictationTemplate dictationTemplate)
        {
            return new TemplateViewModel
            {
                Id = dictationTemplate.Id,
                Name = dictationTemplate.Code,
                EditMediaURL = dictationTemplate.EditMediaURL,
                CanDismiss = dictationTemplate.CanDismiss,
                MTNotes = dictationTemplate.MTNotes,
                LastMTNotesUpdate = dictationTemplate.LastMTNotesUpdate,
                TemplateURL = dictationTemplate.DictationTemplateURL,
                CDAOptionsURL = null,
                VisibleCharacters = dictationTemplate.VisibleCharacters,
                NonVisibleCharacters = dictationTemplate.NonVisibleCharacters,
                TemplateVisibleCharacters = dictationTemplate.TemplateVisibleCharacters,
                TemplateNonVisibleCharacters = dictationTemplate.TemplateNonVisibleCharacters
            };
        }

        /// <summary>
        /// A document template is named by its Description, and its CDAOptionsURL and
        /// DocumentTemplateURL are copied. The other fields match the dictation template mapping
        /// above.
        /// </summary>
        public static TemplateViewModel CreateTemplateViewModel(ClientUserDocumentTemplate documentTemplate)
        {
            return new TemplateViewModel
            {
                Id = documentTemplate.Id,
                Name = documentTemplate.Description,
                EditMediaURL = documentTemplate.EditMediaURL,
                CanDismiss = documentTemplate.CanDismiss,
                MTNotes = documentTemplate.MTNotes,
                LastMTNotesUpdate = documentTemplate.LastMTNotesUpdate,
                TemplateURL = documentTemplate.DocumentTemplateURL,
                CDAOptionsURL = documentTemplate.CDAOptionsURL,
                VisibleCharacters = documentTemplate.VisibleCharacters,
                NonVisibleCharacters = documentTemplate.NonVisibleCharacters,
                TemplateVisibleCharacters = documentTemplate.TemplateVisibleCharacters,
                TemplateNonVisibleCharacters = documentTemplate.TemplateNonVisibleCharacters
            };
        }

        /// <summary>
        /// Flattens a transcription returned by the service into a view model. Author, location,
        /// document type and patient are built inline from the nested objects instead of being
        /// looked up in the local database. The container supplies the preview, version-format and
        /// dictation URLs. Each nested object that is null leaves its view model null.
        /// </summary>
        public static TranscriptionViewModel CreateTranscriptionViewModel(TranscriptionContainer transcriptionContainer, bool showDocumentTypesByDescription)
        {
            var transcription = transcriptionContainer.Content;

            AuthorViewModel author = null;
            if (null != transcription.User)
            {
                author = new AuthorViewModel
                {
                    Id = transcription.User.Id
                };

                // Name parts and DisplayName are set only when the user has a Name object. In this
                // method DisplayName is first-name-first, with a fallback to FullName.
                if (null != transcription.User.Name)
                {
                    NameConstruct name = transcription.User.Name;
                    author.FullName = name.FullName;
                    author.LastName = name.Last;
                    author.MiddleName = name.Middle;
                    author.FirstName = name.First;
                    author.Prefix = name.Prefix;
                    author.Suffix = name.Suffix;
                    author.DisplayName = NameExtensions.GetClinicianFullName(name.First, name.Middle, name.Last, name.Suffix, name.UseCommaBeforeSuffix.GetValueOrDefault()) ?? name.FullName;
                }
            }

            LocationViewModel location = null;
            if (null != transcription.Location)
            {
                location = new LocationViewModel
                {
                    Id = transcription.Location.Id,
                    Code = transcription.Location.Code,
                    Name = transcription.Location.Name,
                    LocationId = transcription.Location.LocationId
                };
            }

            DocumentTypeViewModel documentType = null;
            // showDocumentTypesByDescription is a plain bool here, so there is no null case. True
            // picks the work type's Name and false picks its Code.
            if (null != transcription.WorkType)
            {
                documentType = new DocumentTypeViewModel
                {
                    Id = transcription.WorkType.Id,
                    Title = showDocumentTypesByDescription ? transcription.WorkType.Name : transcription.WorkType.Code
                };
            }

            PatientViewModel patient = null;
            if (null != transcription.Patient)
            {
                Solridex.ShadowSync.Model.Patient jobPatient = transcription.Patient;

                // Birthdate keeps only its date part. AppointmentDate takes the clock time of the
                // offset value without converting it to local time. AddToDB starts false.
                patient = new PatientViewModel
                {
                    Id = jobPatient.Id,
                    Code = jobPatient.Code,
                    Birthdate = jobPatient.Birthdate == null ? (DateTime?)null : jobPatient.Birthdate.Value.Date,
                    Gender = jobPatient.Gender,
                    AppointmentDate = jobPatient.AppointmentDate == null ? (DateTime?)null : jobPatient.AppointmentDate.Value.DateTime,
                    HomePhone = jobPatient.HomePhone,
                    WorkPhone = jobPatient.WorkPhone,
                    AddToDB = false
                };

                // Name, address and data fields are each filled only when their nested object
                // exists, so a partial patient record still maps.
                if (null != jobPatient.Name)
                {
                    patient.FirstName = jobPatient.Name.First;
                    patient.LastName = jobPatient.Name.Last;
                    patient.MiddleName = jobPatient.Name.Middle;
                    patient.FullName = jobPatient.Name.FullName;
                }

                if (null != jobPatient.Address)
                {
                    patient.Address1 = jobPatient.Address.Address1;
                    patient.Address2 = jobPatient.Address.Address2;
                    patient.Address3 = jobPatient.Address.Address3;
                    patient.City = jobPatient.Address.City;
                    patient.State = jobPatient.Address.State;
                    patient.ZipCode = jobPatient.Address.ZipCode;
                }

                if (null != jobPatient.Data)
                {
                    patient.OrderNumber = jobPatient.Data.OrderNumber;
                    patient.UserField1 = jobPatient.Data.UserField1;
                    patient.UserField2 = jobPatient.Data.UserField2;
                    patient.UserField3 = jobPatient.Data.UserField3;
                    patient.UserField4 = jobPatient.Data.UserField4;
                    patient.UserField5 = jobPatient.Data.UserField5;
                }

                // The patient's location is kept only when it has an Id, so a location object
                // without one is dropped.
                if (null != jobPatient.Location && jobPatient.Location.Id != null)
                {
                    patient.Location = new LocationViewModel
                    {
                        Id = jobPatient.Location.Id,
                        Code = jobPatient.Location.Code,
                        Name = jobPatient.Location.Name,
                        LocationId = jobPatient.Location.LocationId
                    };
                }
            }

            // The order number and user fields come from the transcription's own Data, not from
            // the patient's Data copied above. IsArchived is true exactly when DateArchived has a
            // value, and MediaIconPath is a fixed relative image path.
            var transcriptionViewModel = new TranscriptionViewModel
            {
                TranscriptionId = transcription.Id,
                AppointmentDate = transcription.AppointmentDate,
                DateDictated = transcription.DateDictated,
                DateArchived = transcription.DateArchived,
                Author = author,
                DocumentType = documentType,
                Location = location,
                Patient = patient,
                ReceiptCode = transcription.ReceiptCode,
                OrderNumber = transcription.Data == null ? null : transcription.Data.OrderNumber,
                UserField1 = transcription.Data == null ? null : transcription.Data.UserField1,
                UserField2 = transcription.Data == null ? null : transcription.Data.UserField2,
                UserField3 = transcription.Data == null ? null : transcription.Data.UserField3,
                UserField4 = transcription.Data == null ? null : transcription.Data.UserField4,
                UserField5 = transcription.Data == null ? null : transcription.Data.UserField5,
                IsArchived = transcription.DateArchived.HasValue ? true : false,
                PreviewURL = transcriptionContainer.TranscriptionPreviewURL,
                DocumentVersionFormatURL = transcriptionContainer.TranscriptionDocumentVersionFormatURL,
                ContentVersionFormatURL = transcriptionContainer.TranscriptionContentVersionFormatURL,
                DictationURL = transcriptionContainer.DictationURL,
                MediaIconPath = "/Images/Icons16/play_s.png",
            };

            return transcriptionViewModel;
        }

        /// <summary>
        /// The prior transcriptions screen for the job: a search option starts on only when the
        /// job has its field and the user's settings turn it on (no setting counts as off), and the
        /// view options follow the settings.
        /// </summary>
        public static Windows.PriorTranscriptions.PriorTranscriptionsViewModel CreatePriorTranscriptionsViewModel(Job job, PriorTranscriptionsSettings settings, ClientLabelsViewModel labels, decimal dictationVolume)
        {
            // A patient counts as present only when it exists and has a non-empty Code. Author and
            // document type only need a non-null reference.
            bool hasPatient = !string.IsNullOrEmpty(job.Patient?.Code);
            bool hasAuthor = job.Author != null;
            bool hasDocumentType = job.DocumentType != null;
            // With ByPatient on in the settings but a patient without a code, ByPatient and
            // HasPatient are both false. A null settings object turns every settings-driven option
            // off. ByTranscriptionId holds the appended transcription ID, and IsJobAppended is
            // true when it is set.
            return new Windows.PriorTranscriptions.PriorTranscriptionsViewModel
            {
                Labels = labels,
                ByPatient = hasPatient && settings?.ByPatient == true,
                ByAuthor = hasAuthor && settings?.ByAuthor == true,
                ByDocumentType = hasDocumentType && settings?.ByDocumentType == true,
                ByTranscriptionId = job.AppendTranscriptionID,
                HasPatient = hasPatient,
                HasAuthor = hasAuthor,
                HasDocumentType = hasDocumentType,
                IsJobAppended = job.AppendTranscriptionID.HasValue,
                IsFilteredByPatient = false,
                IsContentReadyToView = true,
                IsSearching = false,
                ViewWithTemplate = settings?.ViewWithTemplate == true,
                ViewInNewWindow = settings?.ViewInNewWindow == true,
                DictationVolume = dictationVolume,
            };
        }

        /// <summary>
        /// Builds one row of the transcription log and sorts its lines into typed or ShadowScribe
        /// work. With 40 lines and IsShadowScribe true, Lines is 0, ShadowScribeLines is 40,
        /// ActualLines is 40 and JobType is "Edited". With the flag false or null, Lines is 40,
        /// ShadowScribeLines is 0 and JobType is "Typed". Missing numbers become 0.
        /// </summary>
        public static TranscriptionLogEntryViewModel CreateTranscriptionLogEntryViewModel(TranscriptionReportEntryContainer logEntryContainer)
        {
            var entry = logEntryContainer.Content;
            // Minutes are written with at least one integer digit and exactly three decimals. For
            // example, 90 seconds is 1.5 minutes, written "1.500", with the decimal separator of
            // the current culture.
            string formatDoubleTimeSpanSeconds = "#0.000";

            return new TranscriptionLogEntryViewModel
            {
                Lines = entry.IsShadowScribe.GetValueOrDefault() ? 0 : entry.Lines.GetValueOrDefault(),
                QTLines = entry.QTLines.GetValueOrDefault(),
                ShadowScribeLines = entry.IsShadowScribe.GetValueOrDefault() ? entry.Lines.GetValueOrDefault() : 0,
                ActualLines = entry.Lines.GetValueOrDefault(),
                DocumentPrice = entry.DocumentPrice.GetValueOrDefault(),
                Author = entry.Author,
                DocumentType = entry.DocumentType,
                Location = entry.Location,
                PatientId = entry.PatientId,
                PatientName = entry.PatientName,
                ReceiptCode = entry.ReceiptCode,
                TranscriptionId = entry.TranscriptionId,
                IsStat = entry.IsStat,
                TemplateRate = entry.TemplateRate.GetValueOrDefault(),
                JobType = entry.IsShadowScribe.GetValueOrDefault() ? "Edited" : "Typed",
                DictationMinutes = TimeSpan.FromSeconds(entry.TranscriptionLengthInSeconds.GetValueOrDefault()).TotalMinutes.ToString(formatDoubleTimeSpanSeconds),
                Client = entry.Client
            };
        }
        #endregion

        #region AutoText

        /// <summary>
        /// Copies an AutoText file's name, its canned-comment flag and both file paths.
        /// </summary>
        public static AutoTextFileViewModel CreateAutoTextFileViewModel(AutoTextFile autoTextfile)
        {
            return new AutoTextFileViewModel
            {
                Name = autoTextfile.Name,
                IsCannedComment = autoTextfile.IsCannedComment,
                AutoTextFilePath = autoTextfile.AutoTextFilePath,
                CannedCommentFilePath = autoTextfile.CannedCommentFilePath
            };
        }

        /// <summary>
        /// Copies an AutoText field's name, description and value.
        /// </summary>
        public static AutoTextFieldViewModel CreateAutoTextFieldViewModel(AutoTextField autoTextField)
        {
            return new AutoTextFieldViewModel
            {
                Name = autoTextField.Name,
                Description = autoTextField.Description,
                Value = autoTextField.Value
            };
        }

        /// <summary>
        /// Copies an AutoText function's name, description and value.
        /// </summary>
        public static AutoTextFunctionViewModel CreateAutoTextFunctionViewModel(AutoTextFunction autoTextFunction)
        {
            return new AutoTextFunctionViewModel
            {
                Name = autoTextFunction.Name,
                Description = autoTextFunction.Description,
                Value = autoTextFunction.Value
            };
        }
        #endregion

        #region ProblemLists
        /// <summary>
        /// A problem list category becomes a problem entry keyed by the category Id. The category's
        /// Order becomes SortOrder.
        /// </summary>
        public static PatientProblemViewModel CreatePatientProblemViewModel(ClientProblemListCategory problemListCategory)
        {
            return new PatientProblemViewModel
            {
                CategoryId = problemListCategory.Id,
                Name = problemListCategory.Name,
                SortOrder = problemListCategory.Order
            };
        }
        #endregion

        #region Dictionaries
        /// <summary>
        /// Copies a dictionary file's name, path and compiled flag.
        /// </summary>
        public static DictionaryFileViewModel CreateDictionaryFileViewModel(DictionaryFile dictionaryFile)
        {
            return new DictionaryFileViewModel
            {
                Name = dictionaryFile.Name,
                FilePath = dictionaryFile.FilePath,
                IsCompiledDictionary = dictionaryFile.IsCompiledDictionary
            };
        }
        #endregion

        #region Backups
        /// <summary>
        /// Copies a backup set's name and file path.
        /// </summary>
        public static BackupSetViewModel CreateBackupSetViewModel(BackupSet backupSet)
        {
            return new BackupSetViewModel
            {
                Name = backupSet.Name,
                FilePath = backupSet.FilePath
            };
        }
        #endregion

        #region NameValueData
        public static NameIntValueViewModel CreateNameIntValueViewModel(int value, string name)
        {
            return new NameIntValueViewModel { Value = value, Name = name };
        }

        /// <summary>
        /// Ten priorities from 1 to 10, in ascending order. Only 1, 4 and 10 carry a label, marking
        /// highest, standard and lowest, so a lower number means a higher priority.
        /// </summary>
        public static List<NameIntValueViewModel> CreatePriorityViewModelList()
        {
            return new List<NameIntValueViewModel>
            {
                CreateNameIntValueViewModel(1, "1 (Highest)"),
                CreateNameIntValueViewModel(2, "2"),
                CreateNameIntValueViewModel(3, "3"),
                CreateNameIntValueViewModel(4, "4 (Standard)"),
                CreateNameIntValueViewModel(5, "5"),
                CreateNameIntValueViewModel(6, "6"),
                CreateNameIntValueViewModel(7, "7"),
                CreateNameIntValueViewModel(8, "8"),
                CreateNameIntValueViewModel(9, "9"),
                CreateNameIntValueViewModel(10, "10 (Lowest)")
            };
        }

        public static NameDoubleValueViewModel CreateNameDoubleValueViewModel(double value, string name)
        {
            return new NameDoubleValueViewModel { Value = value, Name = name };
        }

        /// <summary>
        /// Thirteen zoom levels from 4.0 down to 0.1, highest first. Each label is the factor times
        /// 100 with a percent sign, e.g. 1.75 shows "175%". The labels are literal numbers, so a
        /// new level needs its value and its label written to match.
        /// </summary>
        public static List<NameDoubleValueViewModel> CreateZoomLevelList()
        {
            string formatLabel = "{0}%";

            return new List<NameDoubleValueViewModel>()
            {
                CreateNameDoubleValueViewModel(4.0,      string.Format(formatLabel, 400)), 
                CreateNameDoubleValueViewModel(3.5,      string.Format(formatLabel, 350)), 
                CreateNameDoubleValueViewModel(3.0,      string.Format(formatLabel, 300)), 
                CreateNameDoubleValueViewModel(2.5,      string.Format(formatLabel, 250)), 
                CreateNameDoubleValueViewModel(2.0,      string.Format(formatLabel, 200)), 
                CreateNameDoubleValueViewModel(1.75,     string.Format(formatLabel, 175)), 
                CreateNameDoubleValueViewModel(1.5,      string.Format(formatLabel, 150)), 
                CreateNameDoubleValueViewModel(1.25,     string.Format(formatLabel, 125)), 
                CreateNameDoubleValueViewModel(1.0,      string.Format(formatLabel, 100)), 
                CreateNameDoubleValueViewModel(.75,      string.Format(formatLabel, 75)), 
                CreateNameDoubleValueViewModel(.5,       string.Format(formatLabel, 50)), 
                CreateNameDoubleValueViewModel(.25,      string.Format(formatLabel, 25)), 
                CreateNameDoubleValueViewModel(.1,       string.Format(formatLabel, 10)),
            };
        }
        #endregion

        #region TranscriptionDetails
        /// <summary>
        /// Builds the character and line counts for a transcription. The service's counts come from
        /// the container, and the caller supplies the AutoText and template QT character counts.
        /// The template QT figure depends on whether QT counting is on and whether only visible
        /// characters count.
        /// </summary>
        public static TranscriptionCountsViewModel CreateTranscriptionCountsViewModel(TranscriptionCountsContainer transcriptionCountsContainer, int autoTextCharacters, int templateQTVisibleCharacters, int templateQTNonVisibleCharacters)
        {
            var countsContainer = transcriptionCountsContainer.Content;
            bool useQT = countsContainer.UseQT.GetValueOrDefault();
            // Visible counting applies only when CharacterCountType equals the
            // visible-black-characters URI. Any other value, null included, counts both visible
            // and non-visible characters.
            bool useVisible = countsContainer.CharacterCountType == CharacterCountTypes.VisibleBlackCharactersUri;
            int templateQT;

            // With QT on and template counts of 120 visible and 30 non-visible characters, the
            // template QT total is 120 in visible mode and 150 otherwise. With QT off or unset it
            // is 0 whatever the counts.
            if (useQT)
            {
                if (useVisible)
                {
                    templateQT = templateQTVisibleCharacters;
                }
                else
                {
                    templateQT = templateQTVisibleCharacters + templateQTNonVisibleCharacters;
                }
            }
            else
            {
                templateQT = 0;
            }

            // Missing counts from the service become 0 or false. CharactersPerUnit is shown as
            // CharactersPerLine.
            return new TranscriptionCountsViewModel
            {
                UseAAMT = countsContainer.UseAAMT.GetValueOrDefault(),
                UseQT = useQT,
                UseVisibleCharacters = useVisible,
                CharactersPerLine = countsContainer.CharactersPerUnit.GetValueOrDefault(),
                TotalCharacters = countsContainer.TotalCharacterCount.GetValueOrDefault(),
                QTCharacters = countsContainer.QTCharacterCount.GetValueOrDefault(),
                StandardCharacters = countsContainer.StandardCharacterCount.GetValueOrDefault(),
                TotalLines = countsContainer.TotalLineCount.GetValueOrDefault(),
                QTLines = countsContainer.QTLineCount.GetValueOrDefault(),
                StandardLines = countsContainer.StandardLineCount.GetValueOrDefault(),
                AutoTextCharacters = autoTextCharacters,
                TemplateQTCharacters = templateQT
            };
        }        
        #endregion

        #region Training
        /// <summary>
        /// Copies a lesson's name, topic, number and file path.
        /// </summary>
        public static TrainingLessonViewModel CreateTrainingLessonViewModel(Lesson lesson)
        {
            return new TrainingLessonViewModel
            {
                LessonName = lesson.Name,
                LessonTopic = lesson.Topic,
                Number = lesson.Number,
                FilePath = lesson.FilePath
            };
        }

        /// <summary>
        /// The program Id is turned into a string. The lesson projection is lazy, but the
        /// ObservableCollection constructor reads it at once, so each lesson view model is built
        /// once and in program order.
        /// </summary>
        public static TrainingProgramViewModel CreateTrainingProgramViewModel(TrainingProxy.Entities.Program program)
        {
            IEnumerable<TrainingLessonViewModel> lessons = program.Lessons.Select(i => CreateTrainingLessonViewModel(i));

            return new TrainingProgramViewModel
            {
                Id = program.Id.ToString(),
                Name = program.Name,
                TrainingLessons = new ObservableCollection<TrainingLessonViewModel>(lessons)
            };
        }
        #endregion

        #region Footpedals
        /// <summary>
        /// Keeps a reference to the Device itself next to its Id and Name.
        /// </summary>
        public static FootPedalViewModel CreateFootPedalViewModel(Device device)
        {
            return new FootPedalViewModel
            {
                Id = device.Id,
                Name = device.Name,
                Device = device
            };
        }

        #endregion

        #region Settings

        /// <summary>
        /// Copies the AutoText options as stored, without defaults.
        /// </summary>
        public static AutoTextSettingsViewModel CreateAutoTextSettingsViewModel(AutoTextSettings autoTextSettings)
        {
            return new AutoTextSettingsViewModel
            {
                AutomaticallyExpand = autoTextSettings.AutomaticallyExpand,
                JumpToNextBracket = autoTextSettings.JumpToNextBracket,
                SetCursorToStart = autoTextSettings.SetCursorToStart,
                ShowAutoTextInComments = autoTextSettings.ShowAutoTextInComments,
                UseAllAutoTextAsCannedComments = autoTextSettings.UseAllAutoTextAsCannedComments,
                UseDoubleSpaceAfterSentence = autoTextSettings.UseDoubleSpaceAfterSentence
            };
        }

        /// <summary>
        /// Copies the raw assignment of each of the twelve function keys without resolving actions.
        /// CreateFunctionKeysViewModel is the method that resolves them.
        /// </summary>
        public static FunctionKeyAssignmentsViewModel CreateFunctionKeyAssignmentsViewModel(FunctionKeyAssignments functionKeyAssignments)
        {
            return new FunctionKeyAssignmentsViewModel
            {
                F1 = functionKeyAssignments.F1,
                F2 = functionKeyAssignments.F2,
                F3 = functionKeyAssignments.F3,
                F4 = functionKeyAssignments.F4,
                F5 = functionKeyAssignments.F5,
                F6 = functionKeyAssignments.F6,
                F7 = functionKeyAssignments.F7,
                F8 = functionKeyAssignments.F8,
                F9 = functionKeyAssignments.F9,
                F10 = functionKeyAssignments.F10,
                F11 = functionKeyAssignments.F11,
                F12 = functionKeyAssignments.F12
            };
        }

        /// <summary>
        /// Copies one MT note setting's Id, hidden flag and last-update value.
        /// </summary>
        public static MTNoteSettingsViewModel CreateMTNoteSettingsViewModel(MTNoteSettings mtNoteSettings)
        {
            return new MTNoteSettingsViewModel
            {
                Id = mtNoteSettings.Id,
                IsHidden = mtNoteSettings.IsHidden,
                LastUpdate = mtNoteSettings.LastUpdate
            };
        }

        /// <summary>
        /// Copies every playback option unchanged. Unlike the per-author settings below, no
        /// defaults are filled in.
        /// </summary>
        public static PlaybackSettingsViewModel CreatePlaybackSettingsViewModel(PlaybackSettings playbackSettings)
        {
            return new PlaybackSettingsViewModel
            {
                AttachVoiceCursorOnJumpToIndex = playbackSettings.AttachVoiceCursorOnJumpToIndex,
                AttachVoiceCursorOnPlay = playbackSettings.AttachVoiceCursorOnPlay,
                AttachVoiceCursorOnRewindAndFastForward = playbackSettings.AttachVoiceCursorOnRewindAndFastForward,
                AudioPlayerType = playbackSettings.AudioPlayerType,
                ContinuePlaybackAfterRewindOrForward = playbackSettings.ContinuePlaybackAfterRewindOrForward,
                FastForwardIntervalInSeconds = playbackSettings.FastForwardIntervalInSeconds,
                PauseIntervalInSeconds = playbackSettings.PauseIntervalInSeconds,
                Rate = playbackSettings.Rate,
                RememberVolumeAndRateByAuthor = playbackSettings.RememberVolumeAndRateByAuthor,
                RewindIntervalInSeconds = playbackSettings.RewindIntervalInSeconds,
                SeparatePlayAndPause = playbackSettings.SeparatePlayAndPause,
                VoiceCursorColor = playbackSettings.VoiceCursorColor,
                Volume = playbackSettings.Volume,
                WavePlayerType = playbackSettings.WavePlayerType
            };
        }

        /// <summary>
        /// An unset Rate or Volume becomes 1.0. For example, an author saved with only a volume of
        /// 0.8 gets rate 1.0 and volume 0.8.
        /// </summary>
        public static AuthorPlaybackSettingsViewModel CreateAuthorPlaybackSettingsViewModel(AuthorPlaybackSettings authorPlaybackSettings)
        {
            return new AuthorPlaybackSettingsViewModel
            {
                Author = authorPlaybackSettings.Author,
                Rate = authorPlaybackSettings.Rate.GetValueOrDefault(1.0M),
                Volume = authorPlaybackSettings.Volume.GetValueOrDefault(1.0M)
            };
        }

        /// <summary>
        /// Copies the two problem list options as stored.
        /// </summary>
        public static ProblemListSettingsViewModel CreateProblemListSettingsViewModel(ProblemListSettings problemListSettings)
        {
            return new ProblemListSettingsViewModel
            {
                AutomaticallyInvalidate = problemListSettings.AutomaticallyInvalidate,
                AutomaticallySpellCheck = problemListSettings.AutomaticallySpellCheck
            };
        }

        /// <summary>
        /// Copies each prompt option as stored, including the time threshold for unfinished
        /// dictation.
        /// </summary>
        public static PromptSettingsViewModel CreatePromptSettingsViewModel(Subsystems.Settings.Entities.PromptSettings promptSettings)
        {
            return new PromptSettingsViewModel
            {
                AppointmentDateAfterDictationDate = promptSettings.AppointmentDateAfterDictationDate,
                AuthorFieldChanged = promptSettings.AuthorFieldChanged,
                DictationNotFinishedPlaying = promptSettings.DictationNotFinishedPlaying,
                DictationNotFinishedPlayingTimeInSeconds = promptSettings.DictationNotFinishedPlayingTimeInSeconds,
                HighPriorityJobRecieved = promptSettings.HighPriorityJobRecieved,
                MarkForQA = promptSettings.MarkForQA,
                MarkForQAForCommentsOrCommentTags = promptSettings.MarkForQAForCommentsOrCommentTags,
                QueueIsEmptyAndNewWorkExists = promptSettings.QueueIsEmptyAndNewWorkExists,
                ShowShutdownConfirmation = promptSettings.ShowShutdownConfirmation,
                UnselectedJobRemovedFromPool = promptSettings.UnselectedJobRemovedFromPool
            };
        }

        /// <summary>
        /// IsMaximized becomes false when unset. Position and size are copied as stored.
        /// </summary>
        public static QAFeedbackSettingsViewModel CreateQAFeedbackSettingsViewModel(QAFeedbackSettings feedbackSettings)
        {
            return new QAFeedbackSettingsViewModel
            {
                Height = feedbackSettings.Height,
                Width = feedbackSettings.Width,
                IsMaximized = feedbackSettings.IsMaximized.GetValueOrDefault(),
                Left = feedbackSettings.Left,
                Top = feedbackSettings.Top
            };
        }

        /// <summary>
        /// Copies the search options as stored.
        /// </summary>
        public static SearchSettingsViewModel CreateSearchSettingsViewModel(SearchSettings searchSettings)
        {
            return new SearchSettingsViewModel
            {
                AutoLoadFirstAppointment = searchSettings.AutoLoadFirstAppointment,
                ShowSinglePatientArtifactFromAuthorListing = searchSettings.ShowSinglePatientArtifactFromAuthorListing,
                SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = searchSettings.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel,
                SearchForPatientRelatedArtifactsOnLoadAtQALevel = searchSettings.SearchForPatientRelatedArtifactsOnLoadAtQALevel,
                ShowSinglePatientRelatedArtifacts = searchSettings.ShowSinglePatientRelatedArtifacts,
                ShowSinglePatientForPartialMatch = searchSettings.ShowSinglePatientForPartialMatch
            };
        }

        /// <summary>
        /// Builds both shortcut tables, custom and all, through CreateShortcutViewModel with the
        /// same selected list, so a selected key shows as selected in both. The settings' Shortcuts
        /// value is copied into ShortcutType.
        /// </summary>
        public static ShortcutSettingsViewModel CreateShortcutSettingsViewModel(ShortcutSettings shortcutSettings, ActionSubsystem actionSubsystem)
        {
            return new ShortcutSettingsViewModel
            {
                AdditionalOptionsSectionExpanded = shortcutSettings.AdditionalOptionsSectionExpanded,
                DisableShortcutsforRepoolAndInvalidate = shortcutSettings.DisableShortcutsforRepoolAndInvalidate,
                FontSize = shortcutSettings.FontSize,
                FormattingSectionExpanded = shortcutSettings.FormattingSectionExpanded,
                JumpSectionExpanded = shortcutSettings.JumpSectionExpanded,
                NavigationSectionExpanded = shortcutSettings.NavigationSectionExpanded,
                PlaybackSectionExpanded = shortcutSettings.PlaybackSectionExpanded,
                ShortcutType = shortcutSettings.Shortcuts,
                SelectedShortcuts = shortcutSettings.SelectedShortcuts,
                CustomShortcuts = CreateShortcutViewModel(shortcutSettings.CustomShortcuts, shortcutSettings.SelectedShortcuts, actionSubsystem),
                AllShortcuts = CreateShortcutViewModel(shortcutSettings.AllShortcuts, shortcutSettings.SelectedShortcuts, actionSubsystem),
                ShowFavorites = shortcutSettings.ShowFavorites
            };
        }

        /// <summary>
        /// Builds a table with the same keys as the input. Each non-null shortcut keeps its key
        /// gesture, takes its label from the action found under the same key, and is marked
        /// selected when that key appears in selectedShortcuts by exact, case-sensitive match.
        /// Entries whose shortcut is null are left out, so the result can be smaller than the
        /// input.
        /// </summary>
        public static Dictionary<string, ShortcutViewModel> CreateShortcutViewModel(Dictionary<string, Shortcut> shortcuts, List<string> selectedShortcuts, ActionSubsystem actionSubsystem)
        {
            Dictionary<string, ShortcutViewModel> shortcutViewModels = new Dictionary<string, ShortcutViewModel>();
            foreach(KeyValuePair<string, Shortcut> shortcutKey in shortcuts)
            {
                if (shortcutKey.Value != null)
                {
                    // Add cannot meet a duplicate here, because the keys come from another
                    // dictionary.
                    shortcutViewModels.Add(shortcutKey.Key, new ShortcutViewModel
                    {
                        Key = shortcutKey.Value.KeyGesture,
                        Display = actionSubsystem.GetAction(shortcutKey.Key).Label,
                        IsSelected = selectedShortcuts.Any(i => i.Equals(shortcutKey.Key))
                    });
                }
            }
            return shortcutViewModels;
        }

        /// <summary>
        /// Copies each spellcheck option as stored, including unset values. Dictionaries are
        /// converted only when the stored list exists; otherwise Dictionaries keeps the view
        /// model's default.
        /// </summary>
        public static SpellcheckSettingsViewModel CreateSpellcheckSettingsViewModel(SpellcheckSettings spellcheckSettings)
        {
            SpellcheckSettingsViewModel spellcheckSettingsViewModel = new SpellcheckSettingsViewModel();

            spellcheckSettingsViewModel.CapitalizeFirstLetterOfSentence = spellcheckSettings.CapitalizeFirstLetterOfSentence;
            spellcheckSettingsViewModel.SpellcheckAsYouType = spellcheckSettings.SpellcheckAsYouType;
            spellcheckSettingsViewModel.DisableSpellCheck = spellcheckSettings.DisableSpellCheck;
            spellcheckSettingsViewModel.AllowPossessives = spellcheckSettings.AllowPossessives;
            spellcheckSettingsViewModel.CaseSensitive = spellcheckSettings.CaseSensitive;
            spellcheckSettingsViewModel.CheckWordParts = spellcheckSettings.CheckWordParts;
            spellcheckSettingsViewModel.IgnoreCapitalizedWords = spellcheckSettings.IgnoreCapitalizedWords;
            spellcheckSettingsViewModel.IgnoreDomainNames = spellcheckSettings.IgnoreDomainNames;
            spellcheckSettingsViewModel.IgnoreMixedCaseWords = spellcheckSettings.IgnoreMixedCaseWords;
            spellcheckSettingsViewModel.IgnoreNumbers = spellcheckSettings.IgnoreNumbers;
            spellcheckSettingsViewModel.IgnoreWordsInAllCaps = spellcheckSettings.IgnoreWordsInAllCaps;
            spellcheckSettingsViewModel.IgnoreWordsWithDigits = spellcheckSettings.IgnoreWordsWithDigits;
            spellcheckSettingsViewModel.ReportDoubledWords = spellcheckSettings.ReportDoubledWords;
            spellcheckSettingsViewModel.ReportMixedCaseWords = spellcheckSettings.ReportMixedCaseWords;
            spellcheckSettingsViewModel.ReportUncapitalizedWords = spellcheckSettings.ReportUncapitalizedWords;
            spellcheckSettingsViewModel.ReportWordsWithDigits = spellcheckSettings.ReportWordsWithDigits;
            spellcheckSettingsViewModel.SplitContractedWords = spellcheckSettings.SplitContractedWords;
            spellcheckSettingsViewModel.SplitHyphenatedWords = spellcheckSettings.SplitHyphenatedWords;
            spellcheckSettingsViewModel.SuggestPhoneticWords = spellcheckSettings.SuggestPhoneticWords;
            spellcheckSettingsViewModel.SuggestSplitWords = spellcheckSettings.SuggestSplitWords;
            spellcheckSettingsViewModel.SuggestTypographicalWords = spellcheckSettings.SuggestTypographicalWords;

            if (spellcheckSettings.Dictionaries != null)
            {
                // The lazy dictionary sequence is read once here, by the ObservableCollection
                // constructor.
                var dictionaryFiles = CreateEditorSpellcheckDictionaries(spellcheckSettings.Dictionaries);
                spellcheckSettingsViewModel.Dictionaries = new ObservableCollection<Solridex.Editor.Common.Spellchecking.DictionaryFile>(dictionaryFiles);
            }

            return spellcheckSettingsViewModel;
        }

        /// <summary>
        /// Builds the editor's settings object, starting from its own defaults. Each option set in
        /// the stored settings overrides its default, and each unset one keeps it. Null stored
        /// settings return the defaults unchanged.
        /// </summary>
        public static Solridex.Editor.Common.Spellchecking.SpellcheckSettings CreateEditorSpellcheckSettings(SpellcheckSettings spellcheckSettings)
        {
            Solridex.Editor.Common.Spellchecking.SpellcheckSettings editorSettings = new Solridex.Editor.Common.Spellchecking.SpellcheckSettings();

            if (spellcheckSettings != null)
            {
                // Passing the editor's current value to GetValueOrDefault is what keeps the
                // default. A stored null leaves AllowPossessives as the new instance had it, and
                // the same holds for every line below.
                editorSettings.AllowPossessives = spellcheckSettings.AllowPossessives.GetValueOrDefault(editorSettings.AllowPossessives);
                editorSettings.CaseSensitive = spellcheckSettings.CaseSensitive.GetValueOrDefault(editorSettings.CaseSensitive);
                editorSettings.CheckWordParts = spellcheckSettings.CheckWordParts.GetValueOrDefault(editorSettings.CheckWordParts);
                editorSettings.IgnoreCapitalizedWords = spellcheckSettings.IgnoreCapitalizedWords.GetValueOrDefault(editorSettings.IgnoreCapitalizedWords);
                editorSettings.IgnoreDomainNames = spellcheckSettings.IgnoreDomainNames.GetValueOrDefault(editorSettings.IgnoreDomainNames);
                editorSettings.IgnoreMixedCaseWords = spellcheckSettings.IgnoreMixedCaseWords.GetValueOrDefault(editorSettings.IgnoreMixedCaseWords);
                editorSettings.IgnoreNumbers = spellcheckSettings.IgnoreNumbers.GetValueOrDefault(editorSettings.IgnoreNumbers);
                editorSettings.IgnoreWordsInAllCaps = spellcheckSettings.IgnoreWordsInAllCaps.GetValueOrDefault(editorSettings.IgnoreWordsInAllCaps);
                editorSettings.IgnoreWordsWithDigits = spellcheckSettings.IgnoreWordsWithDigits.GetValueOrDefault(editorSettings.IgnoreWordsWithDigits);
                editorSettings.ReportDoubledWords = spellcheckSettings.ReportDoubledWords.GetValueOrDefault(editorSettings.ReportDoubledWords);
                editorSettings.ReportMixedCaseWords = spellcheckSettings.ReportMixedCaseWords.GetValueOrDefault(editorSettings.ReportMixedCaseWords);
                editorSettings.ReportUncapitalizedWords = spellcheckSettings.ReportUncapitalizedWords.GetValueOrDefault(editorSettings.ReportUncapitalizedWords);
                editorSettings.ReportWordsWithDigits = spellcheckSettings.ReportWordsWithDigits.GetValueOrDefault(editorSettings.ReportWordsWithDigits);
                editorSettings.SplitContractedWords = spellcheckSettings.SplitContractedWords.GetValueOrDefault(editorSettings.SplitContractedWords);
                editorSettings.SplitHyphenatedWords = spellcheckSettings.SplitHyphenatedWords.GetValueOrDefault(editorSettings.SplitHyphenatedWords);
                editorSettings.SuggestPhoneticWords = spellcheckSettings.SuggestPhoneticWords.GetValueOrDefault(editorSettings.SuggestPhoneticWords);
                editorSettings.SuggestSplitWords = spellcheckSettings.SuggestSplitWords.GetValueOrDefault(editorSettings.SuggestSplitWords);
                editorSettings.SuggestTypographicalWords = spellcheckSettings.SuggestTypographicalWords.GetValueOrDefault(editorSettings.SuggestTypographicalWords);
            }

            return editorSettings;

        }

        /// <summary>
        /// This is an iterator, so nothing runs until the result is enumerated, and a null list
        /// yields an empty sequence instead of null. Each file is named by its file name, e.g. a
        /// path ending in medical.dic gets the name medical.dic. Unset flags become false.
        /// </summary>
        public static IEnumerable<Solridex.Editor.Common.Spellchecking.DictionaryFile> CreateEditorSpellcheckDictionaries(List<DictionaryFileSettings> dictionaries)
        {
            if (dictionaries == null)
            {
                yield break;
            }
            else
            {
                foreach (var dictionary in dictionaries)
                {
                    var dictFile = new Solridex.Editor.Common.Spellchecking.DictionaryFile();
                    dictFile.FilePath = dictionary.FilePath;
                    dictFile.IsActive = dictionary.IsActive.GetValueOrDefault();
                    dictFile.IsUserDefaultDictionary = dictionary.IsUserDefaultDictionary.GetValueOrDefault();
                    dictFile.IsUserDictionary = dictionary.IsUserDictionary.GetValueOrDefault();
                    dictFile.Name = Path.GetFileName(dictionary.FilePath);
                    yield return dictFile;
                }
            }
        }

        /// <summary>
        /// Copies which toolbar panels are shown.
        /// </summary>
        public static ToolBarConfigurationViewModel CreateToolbarConfigurationViewModel(ToolBarConfiguration toolbarConfiguration)
        {
            return new ToolBarConfigurationViewModel
            {
                ShowDemographics = toolbarConfiguration.ShowDemographics,
                ShowEditor = toolbarConfiguration.ShowEditor,
                ShowLists = toolbarConfiguration.ShowLists,
                ShowRatings = toolbarConfiguration.ShowRatings,
                ShowStatusBar = toolbarConfiguration.ShowStatusBar
            };
        }

        /// <summary>
        /// Only IsMaximized gets a default, false. Position, size and every panel and column width
        /// are copied as stored.
        /// </summary>
        public static WindowConfigurationViewModel CreateWindowConfigurationViewModel(WindowConfiguration windowConfiguration)
        {
            return new WindowConfigurationViewModel
            {
                Left = windowConfiguration.Left,
                Top = windowConfiguration.Top,
                Height = windowConfiguration.Height,
                Width = windowConfiguration.Width,
                IsMaximized = windowConfiguration.IsMaximized.GetValueOrDefault(),
                ShowDiscreteData = windowConfiguration.ShowDiscreteData,
                MaximizeEditor = windowConfiguration.MaximizeEditor,
                DemographicsColumnWidth = windowConfiguration.DemographicsColumnWidth,
                DemographicsLabelsColumnWidth = windowConfiguration.DemographicsLabelsColumnWidth,
                AvailableJobsHeight = windowConfiguration.AvailableJobsHeight,
                AdditionalPanelsHeight = windowConfiguration.AdditionalPanelsHeight,
                OrdersPanelHeight = windowConfiguration.OrdersPanelHeight,
                AssociatesPanelWidth = windowConfiguration.AssociatesPanelWidth,
                AuthorizersPanelWidth = windowConfiguration.AuthorizersPanelWidth,
                CommentTagsPanelWidth = windowConfiguration.CommentTagsPanelWidth,
                CommentsPanelWidth = windowConfiguration.CommentsPanelWidth,
                PriorityColumnWidth = windowConfiguration.PriorityColumnWidth,
                TIDColumnWidth = windowConfiguration.TIDColumnWidth,
                ClientColumnWidth = windowConfiguration.ClientColumnWidth,
                DocumentTypeColumnWidth = windowConfiguration.DocumentTypeColumnWidth,
                AuthorColumnWidth = windowConfiguration.AuthorColumnWidth,
                LocationColumnWidth = windowConfiguration.LocationColumnWidth,
                DateDictatedColumnWidth = windowConfiguration.DateDictatedColumnWidth,
                DictationLengthColumnWidth = windowConfiguration.DictationLengthColumnWidth,
                DueDateColumnWidth = windowConfiguration.DueDateColumnWidth,
                StatusColumnWidth = windowConfiguration.StatusColumnWidth,
                LessonNameColumnWidth = windowConfiguration.LessonNameColumnWidth,
                LessonTopicColumnWidth = windowConfiguration.LessonTopicColumnWidth,
                DateQueuedColumnWidth = windowConfiguration.DateQueuedColumnWidth
            };
        }

        /// <summary>
        /// Copies the two associate options as stored.
        /// </summary>
        public static AssociateSettingsViewModel CreateAssociateSettingsViewModel(AssociateSettings associateSettings)
        {
            return new AssociateSettingsViewModel
            {
                AutoSearchOnNewCopy = associateSettings.AutoSearchOnNewCopy,
                PunctuateGreeting = associateSettings.PunctuateGreeting
            };
        }

        /// <summary>
        /// Copies the saved search options and window placement unchanged.
        /// CreatePriorTranscriptionsViewModel applies its own rule that an unset option counts as
        /// off.
        /// </summary>
        public static PriorTranscriptionsSettingsViewModel CreatePriorTranscriptionsSettingsViewModel(PriorTranscriptionsSettings priorTranscriptionsSettings)
        {
            return new PriorTranscriptionsSettingsViewModel
            {
                ByAuthor = priorTranscriptionsSettings.ByAuthor,
                ByDocumentType = priorTranscriptionsSettings.ByDocumentType,
                ByPatient = priorTranscriptionsSettings.ByPatient,
                ViewWithTemplate = priorTranscriptionsSettings.ViewWithTemplate,
                Height = priorTranscriptionsSettings.Height,
                IsMaximized = priorTranscriptionsSettings.IsMaximized,
                Left = priorTranscriptionsSettings.Left,
                Top = priorTranscriptionsSettings.Top,
                Width = priorTranscriptionsSettings.Width,
                ViewInNewWindow = priorTranscriptionsSettings.ViewInNewWindow
            };
        }

        /// <summary>
        /// Copies the preview window's placement and maximized state unchanged.
        /// </summary>
        public static PreviewTranscriptionSettingsViewModel CreatePreviewTranscriptionSettingsViewModel(PreviewTranscriptionSettings previewTranscriptionsSettings)
        {
            return new PreviewTranscriptionSettingsViewModel
            {
                Height = previewTranscriptionsSettings.Height,
                IsMaximized = previewTranscriptionsSettings.IsMaximized,
                Left = previewTranscriptionsSettings.Left,
                Top = previewTranscriptionsSettings.Top,
                Width = previewTranscriptionsSettings.Width
            };
        }

        /// <summary>
        /// Copies the dictation template window's placement and maximized state unchanged.
        /// </summary>
        public static DictationTemplateSettingsViewModel CreateDictationTemplateSettingsViewModel(DictationTemplateSettings dictationTemplateSettings)
        {
            return new DictationTemplateSettingsViewModel
            {
                Height = dictationTemplateSettings.Height,
                IsMaximized = dictationTemplateSettings.IsMaximized,
                Left = dictationTemplateSettings.Left,
                Top = dictationTemplateSettings.Top,
                Width = dictationTemplateSettings.Width
            };
        }

        /// <summary>
        /// Builds the whole settings view model, converting each nested settings group with its own
        /// factory method. A group missing from the stored user stays null instead of getting
        /// defaults. Note and per-author playback lists are copied into new lists with ToList.
        /// NewBenchmarkPassword starts null, and HasBenchmarkSiteLicense is true exactly when a
        /// BenchmarkSiteID is stored.
        /// </summary>
        public static UserSettingsViewModel CreateUserSettingsViewModel(Subsystems.Settings.Entities.User user, ActionSubsystem actionSubsystem)
        {
            return new UserSettingsViewModel
            {
                AutoCheckForNewDictations = user.AutoCheckForNewDictations,
                AutoCheckForNewDictationsDuration = user.AutoCheckForNewDictationsDuration,
                AutomaticallyFillTemplateFields = user.AutomaticallyFillTemplateFields,
                AutoSaveJob = user.AutoSaveJob,
                AutoSaveJobDuration = user.AutoSaveJobDuration,
                AutoTextSettings = user.AutoTextSettings == null ? null : CreateAutoTextSettingsViewModel(user.AutoTextSettings),
                CurrentBenchmarkPassword = user.BenchmarkPassword,
                NewBenchmarkPassword = null,
                BenchmarkUserName = user.BenchmarkUserName,
                Password = user.Password,
                RetrieveRecalledJobs = user.RetrieveRecalledJobs,
                UseOrdersTab = user.UseOrdersTab,
                DisplayJavaScriptErrors = user.DisplayJavaScriptErrors,
                CanHighlightMedicalWords = user.CanHighlightMedicalWords,
                CanHighlightPHIWords = user.CanHighlightPHIWords,
                MedicalTermsHighlightColor = user.MedicalTermsHighlightColor,
                PHITermsHighlightColor = user.PHITermsHighlightColor,
                FunctionKeyAssignments = user.FunctionKeyAssignments == null ? null : CreateFunctionKeyAssignmentsViewModel(user.FunctionKeyAssignments),
                GetDocumentTemplateOnLocationChange = user.GetDocumentTemplateOnLocationChange,
                ProcessBracketedFieldsAfterInsertingDictationTemplate = user.ProcessBracketedFieldsAfterInsertingDictationTemplate,
                Id = user.Id,
                MTNotesSettings = user.MTNotesSettings == null ? null : user.MTNotesSettings.Select(i => CreateMTNoteSettingsViewModel(i)).ToList(),
                PlaybackSettings = user.PlaybackSettings == null ? null : CreatePlaybackSettingsViewModel(user.PlaybackSettings),
                PlaybackSettingsForAuthors = user.PlaybackSettingsForAuthors == null ? null : user.PlaybackSettingsForAuthors.Select(i => CreateAuthorPlaybackSettingsViewModel(i)).ToList(),
                ProblemListSettings = user.ProblemListSettings == null ? null : CreateProblemListSettingsViewModel(user.ProblemListSettings),
                PromptSettings = user.PromptSettings == null ? null : CreatePromptSettingsViewModel(user.PromptSettings), 
                QAFeedbackSettings = user.QAFeedbackSettings == null ? null : CreateQAFeedbackSettingsViewModel(user.QAFeedbackSettings),
                SearchSettings = user.SearchSettings == null ? null : CreateSearchSettingsViewModel(user.SearchSettings),
                ShortcutSettings = user.ShortcutSettings == null ? null : CreateShortcutSettingsViewModel(user.ShortcutSettings, actionSubsystem),
                ShowCharacterCountOnComplete = user.ShowCharacterCountOnComplete,
                ShowDocumentTypesByDescription = user.ShowDocumentTypesByDescription,
                ResizeListPanelsOnFocus = user.ResizeListPanelsOnFocus,
                HidePoolCount = user.HidePoolCount,
                SpellcheckSettings = user.SpellcheckSettings == null ? null : CreateSpellcheckSettingsViewModel(user.SpellcheckSettings),
                ToolBarConfiguration = user.ToolBarConfiguration == null ? null : CreateToolbarConfigurationViewModel(user.ToolBarConfiguration),
                UseGlobalFunctionKeys = user.UseGlobalFunctionKeys,
                UseGlobalFootPedals = user.UseGlobalFootPedals,
                ShowRibbonShortcuts = user.ShowRibbonShortcuts,
                UseToggleForFootPedalPlay = user.UseToggleForFootPedalPlay,
                WindowConfiguration = user.WindowConfiguration == null ? null : CreateWindowConfigurationViewModel(user.WindowConfiguration),
                AssociateSettings = user.AssociateSettings == null ? null : CreateAssociateSettingsViewModel(user.AssociateSettings),
                PriorTranscriptionsSettings = user.PriorTranscriptionsSettings == null ? null : CreatePriorTranscriptionsSettingsViewModel(user.PriorTranscriptionsSettings),
                PreviewTranscriptionSettings = user.PreviewTranscriptionSettings == null ? null : CreatePreviewTranscriptionSettingsViewModel(user.PreviewTranscriptionSettings),
                DictationTemplateSettings = user.DicationTemplateSettings == null ? null : CreateDictationTemplateSettingsViewModel(user.DicationTemplateSettings),
                UseMSecTimestamp = user.UseMSecTimestamp,
                HasBenchmarkSiteLicense = (user.BenchmarkSiteID == null ? false : true)
            };
        }

        /// <summary>
        /// Copies the client's custom labels for each address part, company and country.
        /// </summary>
        public static ClientAddressConfigurationViewModel CreateClientAddressConfigurationViewModel(ClientAddressConfiguration entity)
        {
            return new ClientAddressConfigurationViewModel()
            {
                Address1Label = entity.Address1Label,
                Address2Label = entity.Address2Label,
                Address3Label = entity.Address3Label,
                CityLabel = entity.CityLabel,
                StateLabel = entity.StateLabel,
                ZipLabel = entity.ZipLabel,
                CompanyLabel = entity.CompanyLabel,
                CountryLabel = entity.CountryLabel
            };
        }
        #endregion
    }
}
