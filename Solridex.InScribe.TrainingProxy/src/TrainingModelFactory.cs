/*
 * Converts entity objects into container objects, each of which pairs an Id and a set of link URLs
 * with a separate Content model that holds the entity's data fields. Every overload is a static
 * copy that reads its input and returns a new object, and no state is shared between calls, so
 * they can run in any order. Most overloads copy properties one to one. A few reshape the data:
 * flat name and address fields become nested construct objects, an enum value becomes its name,
 * minutes become a TimeSpan, and section lists are rebuilt. The collection search-row overload
 * runs an ArtifactSearchResultsVisitor over every column of every row, then passes the resulting
 * fields to the single-row overload, which picks the row's Id and links from a source string.
 */
using System.Diagnostics;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.TrainingProxy.ArtifactSearch;
using Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.TrainingProxy;

/// <summary>
/// Every method is named Create and differs only by parameter types, so the compiler picks the
/// overload from the declared type of the argument.
/// </summary>
public static class TrainingModelFactory
{
    /// <summary>
    /// Only Code and Name go into Content. Everything else the container carries is the Id and a
    /// flat set of link URLs, copied property by property under matching names, so a new link has
    /// to be added on both sides of this initializer.
    /// </summary>
    public static ClientContainer Create(Entities.Client item)
    {
        return new ClientContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.Client
            {
                Code = item.Code,
                Name = item.Name
            },
            HeaderConfigurationsURL = item.HeaderConfigurationsURL,
            HeaderConfigurationSearchURL = item.HeaderConfigurationSearchURL,
            UsersURL = item.UsersURL,
            LocationsURL = item.LocationsURL,
            DocumentTypesURL = item.DocumentTypesURL,
            ClientURL = item.ClientURL,
            CompanyClientRelationshipURL = item.CompanyClientRelationshipURL,
            DocumentTemplateInfoSearchURL = item.DocumentTemplateInfoSearchURL,
            DictationTemplateInfoSearchURL = item.DictationTemplateInfoSearchURL,
            DocumentTypeLocationsURL = item.DocumentTypeLocationsURL,
            DocumentTypeQAProgramsURL = item.DocumentTypeQAProgramsURL,
            CompanyUserClientPoolDefaultsURL = item.CompanyUserClientPoolDefaultsURL,
            LabelsURL = item.LabelsURL,
            TranscriptionTagsURL = item.TranscriptionTagsURL,
            PatientsSearchURL = item.PatientsSearchURL,
            AppointmentsSearchURL = item.AppointmentsSearchURL,
            AssociatesSearchURL = item.AssociatesSearchURL,
            AssociateTypesURL = item.AssociateTypesURL,
            ClientSettingsURL = item.ClientSettingsURL,
            QAProgramURL = item.QAProgramURL,
            DocumentTypeGroupsURL = item.DocumentTypeGroupsURL,
            ProblemListCategoriesURL = item.ProblemListCategoriesURL,
            PatientsURL = item.PatientsURL,
            PatientLettersURL = item.PatientLettersURL,
            ArtifactSearchURL = item.ArtifactSearchURL,
            DocumentTypesPatientLettersURL = item.DocumentTypesPatientLettersURL,
            AddressConfigurationURL = item.AddressConfigurationURL
        };
    }

    /// <summary>
    /// An Author entity becomes a client-user container. AuthorURL becomes UserURL and
    /// AuthorSettingsURL becomes ClientUserSettingsURL. Only FullName, First and Last go into the
    /// NameConstruct; middle name, prefix and suffix are not set here, unlike the patient and
    /// associate overloads.
    /// </summary>
    public static ClientUserContainer Create(Entities.Author item)
    {
        return new ClientUserContainer
        {
            Id = item.Id, 
            Content = new ShadowSync.Model.ClientUser
            {
                Name = new ShadowSync.Model.NameConstruct
                {
                    FullName = item.FullName,
                    First = item.FirstName,
                    Last = item.LastName
                }
            },
            UserURL = item.AuthorURL,
            ClientUserSettingsURL = item.AuthorSettingsURL,
            AssociatesURL = item.AssociatesURL,
            AuthenticatorsURL = item.AuthenticatorsURL,
            DictationTemplatesURL = item.DictationTemplatesURL
        };
    }

    /// <summary>
    /// Code and Name go into Content, and the type's own link and its settings link stay on the
    /// container.
    /// </summary>
    public static DocumentTypeContainer Create(Entities.DocumentType item)
    {
        return new DocumentTypeContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.DocumentType
            {
                Code = item.Code,
                Name = item.Name
            },
            DocumentTypeURL = item.DocumentTypeURL,
            DocumentTypeSettingsURL = item.DocumentTypeSettingsURL
        };
    }

    /// <summary>
    /// LocationId is a separate field from the container Id, and both are copied. This container
    /// keeps the entity Id on the container, not on the model.
    /// </summary>
    public static LocationContainer Create(Entities.Location item)
    {
        return new LocationContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.Location
            {
                Code = item.Code,
                LocationId = item.LocationId,
                Name = item.Name
            },
            LocationURL = item.LocationURL
        };
    }
    
    /// <summary>
    /// Every label field is copied unchanged into the model, and the container gets no links. The
    /// model's Order has no matching field on the entity, so it takes item.OrderDescription, the
    /// same value that OrderDescription receives.
    /// </summary>
    public static ClientLabelsContainer Create(Entities.ClientLabels item)
    {
        return new ClientLabelsContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.ClientLabels
            {
                Encounter = item.Encounter,
                AppointmentDate = item.AppointmentDate,
                Birthdate = item.Birthdate,
                Dictator = item.Dictator,
                Gender = item.Gender,
                OrderNumber = item.OrderNumber,
                PatientId = item.PatientId,
                PatientName = item.PatientName,
                UserField1 = item.UserField1,
                UserField2 = item.UserField2,
                UserField3 = item.UserField3,
                UserField4 = item.UserField4,
                UserField5 = item.UserField5,
                PatientLetter = item.PatientLetter,
                Patient = item.Patient,
                Patients = item.Patients,
                AccountNumber = item.AccountNumber,
                AdmitDate = item.AdmitDate,
                DischargeDate = item.DischargeDate,
                PatientClass = item.PatientClass,
                PatientType = item.PatientType,
                Floor = item.Floor,
                Bed = item.Bed,
                Orders = item.Orders,
                OrdersOrderNumber = item.OrdersOrderNumber,
                OrderDescription = item.OrderDescription,
                Appointments = item.Appointments,
                Appointment = item.Appointment,
                Order = item.OrderDescription
            }
        };
    }

    /// <summary>
    /// Only the Id and six settings are carried, and the container has no link URLs.
    /// </summary>
    public static ClientSettingsContainer Create (Entities.ClientSettings item)
    {
        return new ClientSettingsContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.ClientSettings
            {
                CanSaveInSyncPassword = item.CanSaveInSyncPassword,
                CanSaveMobilePassword = item.CanSaveMobilePassword,
                IsBenchmarkKBEnabled = item.IsBenchmarkKBEnabled,
                PreferredTranscriptionFormat = item.PreferredTranscriptionFormat,
                UseProblemList = item.UseProblemList,
                ShowCommentOnCopy = item.ShowCommentOnCopy
            }
        };
    }

    /// <summary>
    /// The ten relationship settings are copied into Content, and the container gets no URLs.
    /// </summary>
    public static CompanyClientRelationshipContainer Create(Entities.CompanyClientRelationship item)
    {
        return new CompanyClientRelationshipContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.CompanyClientRelationship
            {
                StatusLevels = item.StatusLevels,
                AutomaticDictationCheckIn = item.AutomaticDictationCheckIn,
                MarkTextFromPriorTranscriptionAsQT = item.MarkTextFromPriorTranscriptionAsQT,
                EnableRetrieveAndCorrect = item.EnableRetrieveAndCorrect,
                EnableClientFeedback = item.EnableClientFeedback,
                CanKeepWorkLocal = item.CanKeepWorkLocal,
                QABeforeRelease = item.QABeforeRelease,
                CanAddAssociates = item.CanAddAssociates,
                QAIsOptional = item.QAIsOptional,
                IsClientPrimaryCompany = item.IsClientPrimaryCompany
            }
        };
    }

    /// <summary>
    /// Unlike the other overloads, this one builds no Content. The entity's existing Model object
    /// is assigned directly, so if Model is a reference type, the container and the entity point at
    /// the same model instance. The entity's HeaderConfigurationURL is exposed as ConfigurationURL.
    /// </summary>
    public static HeaderConfigurationContainer Create(Entities.HeaderConfigurationContainer item)
    {
        return new HeaderConfigurationContainer
        {
            Id = item.Id,
            Content = item.Model,
            ConfigurationURL = item.HeaderConfigurationURL
        };
    }

    /// <summary>
    /// Author settings go into a client-user settings model. Each of the eight fields is copied
    /// unchanged, and the container gets no links.
    /// </summary>
    public static ClientUserSettingsContainer Create(Entities.AuthorSettings item)
    {
        return new ClientUserSettingsContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.ClientUserSettings
            {
                SessionTimeout = item.SessionTimeout,
                CanSaveMobilePassword = item.CanSaveMobilePassword,
                CanResumeMobileSession = item.CanResumeMobileSession,
                CanSaveInSyncPassword = item.CanSaveInSyncPassword,
                CanDictate = item.CanDictate,
                CanAccessSearchAll = item.CanAccessSearchAll,
                PreferredTranscriptionFormat = item.PreferredTranscriptionFormat,
                RequiresAdditionalSignature = item.RequiresAdditionalSignature
            }
        };
    }

    /// <summary>
    /// The three document-type settings are copied into Content, and there are no links.
    /// </summary>
    public static DocumentTypeSettingsContainer Create(Entities.DocumentTypeSettings item)
    {
        return new DocumentTypeSettingsContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.DocumentTypeSettings
            {
                PreferredTranscriptionFormat = item.PreferredTranscriptionFormat,
                RequiresAdditionalSignature = item.RequiresAdditionalSignature,
                UpdateAllArtifactFieldsOnApply = item.UpdateAllArtifactFieldsOnApply
            }
        };
    }

    /// <summary>
    /// The company container keeps four link URLs beside the Id, and Content holds only Code and
    /// Name.
    /// </summary>
    public static CompanyContainer Create(Entities.Company item)
    {
        return new CompanyContainer
        {
            Id = item.Id,
            ClientsURL = item.ClientsURL,
            PasswordComplexitySettingsURL = item.PasswordComplexitySettingsURL,
            QAProgramsURL = item.QAProgramsURL,
            SupportInformationURL = item.SupportInformationURL,
            Content = new ShadowSync.Model.Company
            {
                Code = item.Code,
                Name = item.Name
            }
        };
    }

    /// <summary>
    /// The entity's CheckoutWorkItemsURL feeds the container's CheckoutWorkItemURL; all other links
    /// keep their names. Contact and identity fields go into Content, and the links stay on the
    /// container.
    /// </summary>
    public static CompanyUserContainer Create(Entities.CompanyUser item)
    {
        return new CompanyUserContainer
        {
            Id = item.Id,
            CheckoutWorkItemURL = item.CheckoutWorkItemsURL,
            ClientsURL = item.ClientsURL,
            CompanyURL = item.CompanyURL,
            Content = new ShadowSync.Model.CompanyUser
            {
                Email = item.Email,
                UserId = item.UserId,
                UserName = item.UserName,
                Phone1 = item.Phone1,
                Phone2 = item.Phone2
            },
            IncomingPackagesURL = item.IncomingPackagesURL,
            WorkItemsURL = item.WorkItemsURL,
            PasswordURL = item.PasswordURL,
            QAFeedbackCountsURL = item.QAFeedbackCountsURL,
            SettingsURL = item.SettingsURL,
            TicketsURL = item.TicketsURL,
            TranscriptionLogSearchURL = item.TranscriptionLogSearchURL,
            TranscriptionPoolCountsURL = item.TranscriptionPoolCountsURL,
            TranscriptionPoolURL = item.TranscriptionPoolURL,
            TranscriptionPreviewsURL = item.TranscriptionPreviewsURL,
            TranscriptionsSearchURL = item.TranscriptionsSearchURL,
        };
    }

    /// <summary>
    /// Two descriptive fields go into Content, and the support-notes link stays on the container.
    /// </summary>
    public static CompanySupportInformationContainer Create(Entities.CompanySupportInformation item)
    {
        return new CompanySupportInformationContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.CompanySupportInformation
            {
                LicenseDescription = item.LicenseDescription,
                SystemName = item.SystemName
            },
            InScribeSupportNotesURL = item.InScribeSupportNotesURL
        };
    }

    public static CompanyUserSettingsContainer Create(Entities.CompanyUserSettings item)
    {
        // Receives the text name of the email verification policy, which the lookup below writes.
        string enumName;
        // The lookup's bool result is ignored. A policy value with no entry in ValueToName leaves
        // enumName at whatever TryGetValue writes on failure, which is null for a standard
        // dictionary. That null then flows into EmailVerificationPolicy without any error.
        EmailVerificationPolicyType.ValueToName.TryGetValue(item.EmailVerificationPolicy, out enumName);
        // The five link URLs stay on the container and the settings go into Content.
        // EmailExpirationMinutes goes through TimeSpan.FromMinutes, so 90 becomes 1 hour 30
        // minutes and 0 becomes TimeSpan.Zero.
        return new CompanyUserSettingsContainer
        {
            Id = item.Id,
            BenchmarkKBInformationURL = item.BenchmarkKBInformationURL,
            EditorURL = item.EditorURL,
            FeedbackURL = item.FeedbackURL,
            KnowledgeBaseURL = item.KnowledgeBaseURL,
            SoftwareURL = item.SoftwareURL,
            Content = new ShadowSync.Model.CompanyUserSettings
            {
                CanAddAssociates = item.CanAddAssociates,
                CanCheckForNewDictations = item.CanCheckForNewDictations,
                MaximumIncompleteLocalWorkItemCount = item.MaximumIncompleteLocalWorkItemCount,
                CanCreateNewTranscriptions = item.CanCreateNewTranscriptions,
                CanEditPatient = item.CanEditPatient,
                CanViewPool = item.CanViewPool,
                CanViewPriorTranscriptions = item.CanViewPriorTranscriptions,
                MaximumLocalWorkItemCount = item.MaximumLocalWorkItemCount,
                QALevel = item.QALevel,
                ShowFinalCounts = item.ShowFinalCounts,
                EmailVerificationPolicy = enumName,
                EmailVerificationExpiration = System.TimeSpan.FromMinutes(item.EmailExpirationMinutes),
            }
        };
    }

    /// <summary>
    /// Users on the model is filled from the entity's Authors. DocumentTypes and Authors are
    /// assigned as they are, not rebuilt item by item.
    /// </summary>
    public static DocumentTypeGroupContainer Create(Entities.ClientDocumentTypeGroup item)
    {
        return new DocumentTypeGroupContainer
        {
            Id = item.Id, 
            Content = new ShadowSync.Model.DocumentTypeGroup
            {
                Name = item.Name,
                DocumentTypes = item.DocumentTypes,
                Users = item.Authors
            }
        };
    }
    
    /// <summary>
    /// The dictation-template overload mirrors the document-template one below. This one carries
    /// Code and DictationTemplateURL, while the document form carries Description,
    /// DocumentTemplateURL and CDAOptionsURL. The visible and non-visible character fields are
    /// copied unchanged.
    /// </summary>
    public static DictationTemplateInfoContainer Create(Entities.ClientUserDictationTemplate item)
    {
        return new DictationTemplateInfoContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.DictationTemplateInfo
            {
                CanDismiss = item.CanDismiss,
                Code = item.Code,
                ContentType = item.ContentType,
                Client = item.Client,
                DocumentType = item.DocumentType,
                Location = item.Location,
                User = item.User,
                MTNotes = item.MTNotes,
                NonVisibleCharacters = item.NonVisibleCharacters,
                TemplateNonVisibleCharacters = item.TemplateNonVisibleCharacters,
                TemplateVisibleCharacters = item.TemplateVisibleCharacters,
                VisibleCharacters = item.VisibleCharacters
            },
            DictationTemplateURL= item.DictationTemplateURL,
            DocumentTypeURL = item.DocumentTypeURL,
            EditMediaURL = item.EditMediaURL,
            LocationURL = item.LocationURL,
            UserURL = item.UserURL
        };
    }

    /// <summary>
    /// The document-template counterpart of the overload above. CDAOptionsURL is the one link the
    /// dictation form does not have.
    /// </summary>
    public static DocumentTemplateInfoContainer Create(Entities.ClientUserDocumentTemplate item)
    {
        return new DocumentTemplateInfoContainer
        {
            Id = item.Id,
            CDAOptionsURL = item.CDAOptionsURL,
            Content = new ShadowSync.Model.DocumentTemplateInfo
            {
                CanDismiss = item.CanDismiss,
                Client = item.Client,
                ContentType = item.ContentType,
                Description = item.Description,
                DocumentType = item.DocumentType,
                Location = item.Location,
                MTNotes = item.MTNotes,
                NonVisibleCharacters = item.NonVisibleCharacters,
                TemplateNonVisibleCharacters = item.TemplateNonVisibleCharacters,
                TemplateVisibleCharacters = item.TemplateVisibleCharacters,
                User = item.User,
                VisibleCharacters = item.VisibleCharacters
            },
            DocumentTemplateURL = item.DocumentTemplateURL,
            DocumentTypeURL = item.DocumentTypeURL,
            EditMediaURL = item.EditMediaURL,
            LocationURL = item.LocationURL,
            UserURL = item.UserURL
        };
    }
    
    /// <summary>
    /// All nine password rules are copied unchanged, and the container has no links.
    /// </summary>
    public static PasswordComplexitySettingsContainer Create(Entities.CompanyPasswordComplexitySettings item)
    {
        return new PasswordComplexitySettingsContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.PasswordComplexitySettings
            {
                HistoryCount = item.HistoryCount,
                IsCaseSensitive = item.IsCaseSensitive,
                MinimumLength = item.MinimumLength,
                PatternLength = item.PatternLength,
                RequireLowerCase = item.RequireLowerCase,
                RequireNumerical = item.RequireNumerical,
                RequireSpecial = item.RequireSpecial,
                RequireUpperCase = item.RequireUpperCase,
                UsernamePatternLength = item.UsernamePatternLength
            }
        };
    }

    /// <summary>
    /// Returns bare media content rather than a container. There is no Id, only the template text
    /// and its media type.
    /// </summary>
    public static ServiceProxy.Data.StringMediaContent Create(Entities.ClientTemplateContent item)
    {
        return new ServiceProxy.Data.StringMediaContent
        {
            ContentString = item.Content,
            MediaType = item.MediaType
        };
    }

    public static CDAOptionsContainer Create(Entities.CDAOptions item)
    {
        // A new list of model sections is built, so the model gets its own section objects instead
        // of the entity's section objects.
        var sections = new List<ShadowSync.Model.CDASection>();

        // Sections keep their input order, and an empty AvailableSections gives an empty list. A
        // null AvailableSections throws NullReferenceException here, before any container is
        // built.
        foreach (var section in item.AvailableSections)
        {
            sections.Add(new ShadowSync.Model.CDASection
            {
                Code = section.Code,
                CodeSystem = section.CodeSystem,
                CodeSystemName = section.CodeSystemName,
                ParentSectionId = section.ParentSectionId,
                SectionId = section.SectionId,
                Title = section.Title
            });
        }

        // Version and MaximumDepth pass straight through beside the rebuilt section list.
        return new CDAOptionsContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.CDAOptions
            {
                Version = item.Version,
                MaximumDepth = item.MaximumDepth,
                AvailableSections = sections
            },
        };
    }

    public static PatientContainer Create(Entities.ClientPatient item)
    {
        // The model's Id is set to the same item.Id as the container. The entity's flat address,
        // user-field and name properties are grouped into AddressConstruct, UserFieldsConstruct
        // and NameConstruct.
        var patientContainer = new PatientContainer
        {
            Id = item.Id,
            AssociatesURL = item.AssociatesURL,
            PrimaryAssociateURL = item.PrimaryAssociateURL,
            ProblemListURL = item.ProblemListURL,
            Content = new ShadowSync.Model.Patient
            {
                Birthdate = item.Birthdate,
                AppointmentDate = item.AppointmentDate,
                Address = new ShadowSync.Model.AddressConstruct
                {
                    Address1 = item.Address1,
                    Address2 = item.Address2,
                    Address3 = item.Address3,
                    City = item.City,
                    Country = item.Country,
                    ZipCode = item.ZipCode,
                    State = item.State
                },
                AddToDB = item.AddToDB,
                Code = item.Code,
                Data = new ShadowSync.Model.UserFieldsConstruct
                {
                    OrderNumber = item.OrderNumber,
                    UserField1 = item.UserField1,
                    UserField2 = item.UserField2,
                    UserField3 = item.UserField3,
                    UserField4 = item.UserField4,
                    UserField5 = item.UserField5
                },
                Gender = item.Gender,
                HomePhone = item.HomePhone,
                WorkPhone = item.WorkPhone,
                Id = item.Id,
                Name = new ShadowSync.Model.NameConstruct
                {
                    First = item.FirstName,
                    FullName = item.FullName,
                    Last = item.LastName,
                    Middle = item.MiddleName,
                    Prefix = item.Prefix,
                    Suffix = item.Suffix
                }
            }
        };

        // Location is optional. When item.Location is null, the model's Location keeps its initial
        // value. When it is present, it is copied into a new model Location that also carries Id
        // on the model itself, unlike the LocationContainer overload.
        if (item.Location != null)
        {
            patientContainer.Content.Location = new ShadowSync.Model.Location
            {
                Code = item.Location.Code,
                LocationId = item.Location.LocationId,
                Id = item.Location.Id,
                Name = item.Location.Name
            };
        }

        return patientContainer;
    }

    /// <summary>
    /// Both the container Id and the model Id take item.Id. Every other visit field is copied one
    /// to one, and AssociatesURL is the only container link.
    /// </summary>
    public static PatientVisitContainer Create(Entities.ClientPatientVisit item)
    {
        return new PatientVisitContainer
        {
            Id = item.Id,
            AssociatesURL = item.AssociatesURL,
            Content = new ShadowSync.Model.PatientVisit
            {
                Id = item.Id,
                AdmitDate = item.AdmitDate,
                AccountNumber = item.AccountNumber,
                AdmittingPhysician = item.AdmittingPhysician,
                AppointmentClientCode = item.AppointmentClientCode,
                AppointmentDate = item.AppointmentDate,
                AppointmentStatusID = item.AppointmentStatusID,
                AttendingPhysician = item.AttendingPhysician,
                Bed = item.Bed,
                ConsultingPhysician = item.ConsultingPhysician,
                Description = item.Description,
                DischargeDate = item.DischargeDate,
                Facility = item.Facility,
                Floor = item.Floor,
                Location = item.Location,
                OrderNumber = item.OrderNumber,
                Patient = item.Patient,
                PatientClass = item.PatientClass,
                PatientLocation = item.PatientLocation,
                PatientType = item.PatientType,
                PrimaryCarePhysician = item.PrimaryCarePhysician,
                ReferringPhysician = item.ReferringPhysician,
                Room = item.Room,
                Type = item.Type,
                UserField1 = item.UserField1,
                UserField2 = item.UserField2,
                UserField3 = item.UserField3,
                UserField4 = item.UserField4,
                UserField5 = item.UserField5
            }
        };
    }

    /// <summary>
    /// AssociatesURL is set to null explicitly, so order containers built here never carry an
    /// associates link, unlike patient and visit containers.
    /// </summary>
    public static PatientOrderContainer Create(Entities.ClientPatientOrder item)
    {
        return new PatientOrderContainer
        {
            Id = item.Id,
            AssociatesURL = null,
            Content = new ShadowSync.Model.PatientOrder
            {
                AccessionNumber = item.AccessionNumber,
                AccountNumber = item.AccountNumber,
                Appointment = item.Appointment,
                DateObserved = item.DateObserved,
                DateRequested = item.DateRequested,
                Description = item.Description,
                Id = item.Id,
                ItemCode = item.ItemCode,
                Notes = item.Notes,
                OrderingPhysician = item.OrderingPhysician,
                OrderNumber = item.OrderNumber,
                OrderStatusCode = item.OrderStatusCode,
                Patient = item.Patient,
                UserField1 = item.UserField1,
                UserField2 = item.UserField2,
                UserField3 = item.UserField3,
                UserField4 = item.UserField4,
                UserField5 = item.UserField5
            }
        };
    }

    /// <summary>
    /// AddToDB comes from the entity's AddAssociate, and IsPCP comes from IsPCPForPatient.
    /// IsPrimary is always false here, whatever the entity holds.
    /// </summary>
    public static AssociateContainer Create(Entities.ClientAssociate item)
    {
        return new AssociateContainer()
        {
            Id = item.Id,
            AssociateURL = item.AssociateURL,
            Content = new ShadowSync.Model.Associate()
            {
                Address = new ShadowSync.Model.AddressConstruct
                {
                    Address1 = item.Address1,
                    Address2 = item.Address2,
                    Address3 = item.Address3,
                    City = item.City,
                    State = item.State,
                    Country = item.Country,
                    ZipCode = item.ZipCode
                },
                AddToDB = item.AddAssociate,
                AutoFax = item.AutoFax,
                AssociateTypes = item.AssociateTypes,
                BusinessName = item.BusinessName,
                Code = item.Code,
                DeliveryType = item.DeliveryType,
                Email = item.Email,
                Fax = item.Fax,
                Greeting = item.Greeting,
                Id = item.Id,
                IsInformal = item.IsInformal,
                IsPCP = item.IsPCPForPatient,
                IsPrimary = false,
                Name = new ShadowSync.Model.NameConstruct
                {
                    FullName = item.FullName,
                    First = item.FirstName,
                    Last = item.LastName,
                    Middle = item.MiddleName,
                    Prefix = item.Prefix,
                    Suffix = item.Suffix
                },
                Phone = item.Phone,
                ReferralLocation = item.ReferralLocation,
                ReferralUser = item.ReferralUser,
                Specialty = item.Specialty
            }

        };
    }

    /// <summary>
    /// Only ClientCode and Name go into Content.
    /// </summary>
    public static AssociateTypeContainer Create(Entities.ClientAssociateType item)
    {
        return new AssociateTypeContainer()
        {
            Id = item.Id, 
            Content = new ShadowSync.Model.AssociateType
            {
                ClientCode = item.ClientCode,
                Name = item.Name
            }
        };
    }

    /// <summary>
    /// Builds one search-result row and chooses its Id and links from source, which must be exactly
    /// Patient, PatientVisit or Order. The == test is an ordinal, case-sensitive string comparison.
    /// </summary>
    public static HeaderConfigurationSearchRowContainer Create(ArtifactSearchRow item, string source,
        List<FieldData> fields)
    {
        Uri rowId;
        Uri alternateLink;
        Uri patientLink;
        // The visit and order links start as null and are filled only by the branches that have
        // them, so a Patient row leaves both null.
        Uri? patientVisitLink = null;
        Uri? patientOrderLink = null;

        var patientRow = item.Patient;
        var patientVisitRow = item.PatientVisit;
        var orderRow = item.PatientOrder;

        // For a Patient row, the row Id, AlternateLink and PatientLink all come from the patient.
        // item.Patient must be non-null here, or a NullReferenceException is thrown.
        if (source == "Patient")
        {
            rowId = patientRow.Id;
            alternateLink = patientRow.PatientURL;

            patientLink = patientRow.PatientURL;
        }
        else if (source == "PatientVisit")
        {
            // A PatientVisit row uses the visit's Id and URL. It needs both item.Patient and
            // item.PatientVisit to be non-null, because it reads a link from each.
            rowId = patientVisitRow.Id;
            alternateLink = patientVisitRow.PatientVisitURL;

            patientLink = patientRow.PatientURL;
            patientVisitLink = patientVisitRow.PatientVisitURL;
        }
        else if (source == "Order")
        {
            // An Order row needs item.Patient and item.PatientOrder, and the visit is optional.
            // For example, an order with no visit gets its Id and AlternateLink from the order,
            // PatientLink from the patient, a set PatientOrderLink and a null PatientVisitLink.
            rowId = orderRow.Id;
            alternateLink = orderRow.ClientPatientOrderURL;

            patientLink = patientRow.PatientURL;
            patientOrderLink = orderRow.ClientPatientOrderURL;

            if (patientVisitRow != null)
            {
                patientVisitLink = patientVisitRow.PatientVisitURL;
            }
        }
        else
        {
            // Any other source ends here, including differently cased text such as patient or the
            // name PatientOrder. The fields passed in are discarded.
            throw new InvalidOperationException("Invalid Source specified");
        }

        // The same rowId goes into the container Id and the Row's Id, and source is stored on the
        // Row exactly as given.
        return new HeaderConfigurationSearchRowContainer
        {
            Id = rowId,
            AlternateLink = alternateLink,
            Content = new Model.HeaderConfiguration.Searching.Row
            {
                Id = rowId,
                Fields = fields,
                Source = source
            },
            PatientLink = patientLink,
            PatientVisitLink = patientVisitLink,
            PatientOrderLink = patientOrderLink
        };
    }

    /// <summary>
    /// The tag Id is set on both the container and the model, beside Color and Name.
    /// </summary>
    public static TranscriptionTagContainer Create(Entities.TranscriptionTag item)
    {
        return new TranscriptionTagContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.TranscriptionTag
            {
                Id = item.Id,
                Color = item.Color,
                Name = item.Name
            }
        };
    }

    /// <summary>
    /// The ten work-item fields are copied unchanged into Content, and the container has no links.
    /// </summary>
    public static WorkItemContainer Create(Entities.WorkItem item)
    {
        return new WorkItemContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.WorkItem
            {
                TranscriptionID = item.TranscriptionID,
                Client = item.Client,
                Author = item.Author,
                Location = item.Location,
                DocumentType = item.DocumentType,
                Priority = item.Priority,
                DateDictationReceived = item.DateDictationReceived,
                DueDate = item.DueDate,
                DictationLength = item.DictationLength,
                ReceiptCode = item.ReceiptCode
            }
        };
    }

    /// <summary>
    /// The eight address labels are copied unchanged, and the container has no links.
    /// </summary>
    public static ClientAddressConfigurationContainer Create(Entities.AddressConfiguration item)
    {
        return new ClientAddressConfigurationContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.AddressConfiguration
            {
                Address1Label = item.Address1Label,
                Address2Label = item.Address2Label,
                Address3Label = item.Address3Label,
                CityLabel = item.CityLabel,
                StateLabel = item.StateLabel,
                CompanyLabel = item.CompanyLabel,
                CountryLabel = item.CountryLabel,
                ZipLabel = item.ZipLabel
            }
        };
    }

    /// <summary>
    /// Email and the two phone numbers go into Content, and the container has no links.
    /// </summary>
    public static CompanyUserContactInfoContainer Create(Entities.CompanyUserContactInfo item)
    {
        return new CompanyUserContactInfoContainer
        {
            Id = item.Id,
            Content = new ShadowSync.Model.CompanyUserContactInfo
            {
                Email = item.Email,
                Phone1 = item.Phone1,
                Phone2 = item.Phone2
            }
        };
    }
    
    /// <summary>
    /// Maps each item through createFunction, for example a lambda that calls one of the overloads
    /// above. ToList runs the function on every item at once, so exceptions surface during this
    /// call, and the result is a List exposed as IEnumerable. A null items throws
    /// ArgumentNullException from Select.
    /// </summary>
    public static IEnumerable<T2> Create<T1, T2>(IEnumerable<T1> items, Func<T1, T2> createFunction)
    {
        return items.Select(i => createFunction.Invoke(i)).ToList();
    }

    /// <summary>
    /// Turns raw search rows into row containers. Each column's value for a row comes from a
    /// visitor, and the same source string is applied to every row.
    /// </summary>
    public static IEnumerable<HeaderConfigurationSearchRowContainer> Create(IEnumerable<ArtifactSearchRow> items, List<Entities.Location> locations, string source, List<Field> columns, TraceSource traceSource)
    {
        // Rows are collected in input order. An empty items gives an empty list, and source is
        // then never checked.
        List<HeaderConfigurationSearchRowContainer> returnRows = new List<HeaderConfigurationSearchRowContainer>();
        foreach (ArtifactSearchRow item in items)
        {
            // A new visitor is created for each row because it is built around that row together
            // with the shared locations list and trace source.
            ArtifactSearchResultsVisitor visitor = new ArtifactSearchResultsVisitor(item, locations, traceSource);
            var fields = new List<FieldData>();

            // Fields are added in column order, so fields[i] belongs to columns[i]. With 3 rows
            // and 4 columns, the visitor is applied 12 times and 3 rows of 4 fields come back.
            foreach (Field column in columns)
            {
                FieldData fieldData = column.ApplyVisitor<FieldData>(visitor);
                fields.Add(fieldData);
            }
        
            // The source check happens only inside this call. An invalid source therefore throws
            // InvalidOperationException after the first row's columns have already been visited.
            var row = Create(item, source, fields);
            returnRows.Add(row);
        }
        return returnRows;
    }
}
