/*
 * Merges incoming service payloads into local entity objects for QA programs, categories and
 * ratings, locations, users, associates, templates, tags, settings, labels, document-type links,
 * problem-list categories and patients. Most overloads take field values from the container's
 * Content and link URLs from the container itself, and modify the entity stored under
 * container.Id. A non-null incoming value replaces the stored one; a null keeps the stored value,
 * so a partial payload leaves the fields it omits untouched. ClientLabels is copied without that
 * null check, and ClientPatient, like an associate not yet in entitiesClientAssociate, starts from
 * a freshly constructed object. Nested name, address and data groups are merged only when the
 * group itself is present.
 */
namespace Solridex.InScribe.Subsystems.Database;
using System;
using System.Linq;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.ServiceProxy.Containers;

public partial class DatabaseSubsystem
{
    /// <summary>
    /// Merges a QA program payload into the entity fetched through GetEntity from
    /// entitiesCompanyQAProgram and returns that same object.
    /// </summary>
    public CompanyQAProgram Update(QAProgramContainer container)
    {
        var source = container.Content;
        var target = GetEntity<CompanyQAProgram>(container.Id, entitiesCompanyQAProgram);
        // The ?? merge tests only for null. For example, a stored Description "A" with incoming
        // Description null and IsActive false ends with Description "A" and IsActive false,
        // because false is a real value and overwrites.
        target.Description = source.Description ?? target.Description;
        target.IsActive = source.IsActive ?? target.IsActive;
        target.Name = source.Name ?? target.Name;
        // The link URLs are read from the container rather than from Content, so a payload that
        // carries fields but no links leaves the stored links as they were.
        target.QAProgramURL = container.QAProgramURL ?? target.QAProgramURL;
        target.QACategoriesURL = container.QACategoriesURL ?? target.QACategoriesURL;
        target.QARatingsURL = container.QARatingsURL ?? target.QARatingsURL;
        return target;
    }

    /// <summary>
    /// Merges a QA category. Because ?? tests only for null, an incoming MaxErrorCount or
    /// MaxErrorDeduction of 0, or a SortOrder of 0, replaces the stored number rather than being
    /// treated as absent.
    /// </summary>
    public CompanyQACategory Update(QACategoryContainer container)
    {
        var source = container.Content;
        var target = GetEntity<CompanyQACategory>(container.Id, entitiesCompanyQACategory);
        target.IsActive = source.IsActive ?? target.IsActive;
        target.Name = source.Name ?? target.Name;
        target.MaxErrorCount = source.MaxErrorCount ?? target.MaxErrorCount;
        target.MaxErrorDeduction = source.MaxErrorDeduction ?? target.MaxErrorDeduction;
        target.SortOrder = source.SortOrder ?? target.SortOrder;
        return target;
    }

    /// <summary>
    /// Merges a QA rating, including its Category and the program and category link URLs, which
    /// come from the container and not from Content.
    /// </summary>
    public CompanyQARating Update(QARatingContainer container)
    {
        var source = container.Content;
        var target = GetEntity<CompanyQARating>(container.Id, entitiesCompanyQARating);
        target.Category = source.Category ?? target.Category;
        target.Description = source.Description ?? target.Description;
        target.IsActive = source.IsActive ?? target.IsActive;
        target.Points = source.Points ?? target.Points;
        target.Shortcut = source.Shortcut ?? target.Shortcut;
        target.SortOrder = source.SortOrder ?? target.SortOrder;
        target.QAProgramURL = container.QAProgramURL ?? target.QAProgramURL;
        target.QACategoryURL = container.QACategoryURL ?? target.QACategoryURL;
        return target;
    }

    /// <summary>
    /// Merges a client location. Code, Name and LocationId come from Content; LocationURL comes
    /// from the container.
    /// </summary>
    public ClientLocation Update(LocationContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientLocation>(container.Id, entitiesClientLocation);
        target.Code = source.Code ?? target.Code;
        target.LocationURL = container.LocationURL ?? target.LocationURL;
        target.Name = source.Name ?? target.Name;
        target.LocationId = source.LocationId ?? target.LocationId;
        return target;
    }

    /// <summary>
    /// Merges a client user. Name parts come from the nested Name group, and the five link URLs
    /// come from the container.
    /// </summary>
    public ClientUser Update(ClientUserContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientUser>(container.Id, entitiesClientUser);

        // The whole Name group is optional. Without this guard, a payload that omits Name would
        // throw when its members are read; with it, all name fields keep their stored values in
        // that case.
        if (source.Name is not null)
        {
            target.FullName = source.Name.FullName ?? target.FullName;
            target.FirstName = source.Name.First ?? target.FirstName;
            target.MiddleName = source.Name.Middle ?? target.MiddleName;
            target.LastName = source.Name.Last ?? target.LastName;
            target.Prefix = source.Name.Prefix ?? target.Prefix;
            target.Suffix = source.Name.Suffix ?? target.Suffix;
            target.UseCommaBeforeSuffix = source.Name.UseCommaBeforeSuffix ?? target.UseCommaBeforeSuffix;
        }

        // These links are merged whether or not a Name group was sent.
        target.DictationTemplatesURL = container.DictationTemplatesURL ?? target.DictationTemplatesURL;
        target.ClientUserSettingsURL = container.ClientUserSettingsURL ?? target.ClientUserSettingsURL;
        target.AuthenticatorsURL = container.AuthenticatorsURL ?? target.AuthenticatorsURL;
        target.AssociatesURL = container.AssociatesURL ?? target.AssociatesURL;
        target.UserURL = container.UserURL ?? target.UserURL;
        return target;
    }

    /// <summary>
    /// Unlike the other overloads, this one reads entitiesClientAssociate directly rather than
    /// going through GetEntity.
    /// </summary>
    public ClientAssociate Update(AssociateContainer container)
    {
        var source = container.Content;
        // When no associate is stored under this Id, a new ClientAssociate carrying only the Id
        // becomes the target. Every ?? fallback below then yields that new object's initial
        // values. This method does not put the new object into entitiesClientAssociate; the caller
        // receives it as the return value.
        if (!entitiesClientAssociate.TryGetValue(container.Id, out var target))
        {
            target = new ClientAssociate { Id = container.Id };
        }
        target.Greeting = source.Greeting ?? target.Greeting;
        target.Specialty = source.Specialty ?? target.Specialty;
        target.AutoFax = source.AutoFax ?? target.AutoFax;
        target.Code = source.Code ?? target.Code;
        // Like the neighbouring fields, a null incoming DeliveryType keeps the cached value.
        target.DeliveryType = source.DeliveryType ?? target.DeliveryType;
        target.Email = source.Email ?? target.Email;
        target.Fax = source.Fax ?? target.Fax;
        target.Phone = source.Phone ?? target.Phone;
        target.BusinessName = source.BusinessName ?? target.BusinessName;
        target.Company = source.Company ?? target.Company;
        target.ReferralLocation = source.ReferralLocation ?? target.ReferralLocation;
        target.ReferralUser = source.ReferralUser ?? target.ReferralUser;
        target.IsInformal = source.IsInformal ?? target.IsInformal;
        // The incoming names differ from the entity's: AddToDB feeds AddAssociate, and IsPCP feeds
        // IsPCPForPatient.
        target.AddAssociate = source.AddToDB ?? target.AddAssociate;
        target.IsPCPForPatient = source.IsPCP ?? target.IsPCPForPatient;
        // AssociateTypes is replaced as a whole rather than merged item by item. A null sequence
        // keeps the stored list, an empty sequence leaves an empty list, and ToList builds a new
        // list, so the entity does not hold the payload's own sequence object.
        if (source.AssociateTypes is not null)
        {
            target.AssociateTypes = source.AssociateTypes.ToList();
        }
        // Name fields are merged only when a Name group is present, as in the client-user
        // overload.
        if (source.Name is not null)
        {
            target.LastName = source.Name.Last ?? target.LastName;
            target.FirstName = source.Name.First ?? target.FirstName;
            target.MiddleName = source.Name.Middle ?? target.MiddleName;
            target.Prefix = source.Name.Prefix ?? target.Prefix;
            target.Suffix = source.Name.Suffix ?? target.Suffix;
            target.FullName = source.Name.FullName ?? target.FullName;
        }

        // Address fields are merged only when an Address group is present. Within the group each
        // line is still null-checked, so sending only City changes City and keeps Address1 to
        // Address3, State, ZipCode and Country.
        if (source.Address is not null)
        {
            target.Address1 = source.Address.Address1 ?? target.Address1;
            target.Address2 = source.Address.Address2 ?? target.Address2;
            target.Address3 = source.Address.Address3 ?? target.Address3;
            target.City = source.Address.City ?? target.City;
            target.State = source.Address.State ?? target.State;
            target.ZipCode = source.Address.ZipCode ?? target.ZipCode;
            target.Country = source.Address.Country ?? target.Country;
        }
        return target;
    }

    public ClientAssociateType Update(AssociateTypeContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientAssociateType>(container.Id, entitiesClientAssociateType);
        target.ClientCode = source.ClientCode ?? target.ClientCode;
        target.Name = source.Name ?? target.Name;
        return target;
    }

    /// <summary>
    /// Merges a dictation template and stamps LastMTNotesUpdate when the notes change. The
    /// remaining fields follow the usual null-keeps rule.
    /// </summary>
    public ClientUserDictationTemplate Update(DictationTemplateInfoContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientUserDictationTemplate>(container.Id, entitiesClientUserDictationTemplate);
        // This comparison must run before MTNotes is merged on the next lines. It compares the
        // stored notes with the incoming ones, using the != operator of MTNotes's type. For
        // example, stored "a" and incoming "b" differ, so LastMTNotesUpdate becomes the current
        // local time with offset. Moving the line after the merge would compare the notes with
        // themselves whenever the incoming value is non-null, and the timestamp would then never
        // advance.
        target.LastMTNotesUpdate = target.MTNotes != source.MTNotes ? DateTimeOffset.Now : target.LastMTNotesUpdate;
        target.Code = source.Code ?? target.Code;
        target.MTNotes = source.MTNotes ?? target.MTNotes;
        target.CanDismiss = source.CanDismiss ?? target.CanDismiss;
        target.User = source.User ?? target.User;
        target.DocumentType = source.DocumentType ?? target.DocumentType;
        target.Location = source.Location ?? target.Location;
        target.UserURL = container.UserURL ?? target.UserURL;
        target.DocumentTypeURL = container.DocumentTypeURL ?? target.DocumentTypeURL;
        target.LocationURL = container.LocationURL ?? target.LocationURL;
        target.EditMediaURL = container.EditMediaURL ?? target.EditMediaURL;
        target.DictationTemplateURL = container.DictationTemplateURL ?? target.DictationTemplateURL;
        // The four character values are merged independently, so a payload can update the template
        // counts without touching the visible or non-visible counts.
        target.VisibleCharacters = source.VisibleCharacters ?? target.VisibleCharacters;
        target.NonVisibleCharacters = source.NonVisibleCharacters ?? target.NonVisibleCharacters;
        target.TemplateVisibleCharacters = source.TemplateVisibleCharacters ?? target.TemplateVisibleCharacters;
        target.TemplateNonVisibleCharacters = source.TemplateNonVisibleCharacters ?? target.TemplateNonVisibleCharacters;
        return target;
    }

    /// <summary>
    /// Merges a document template in the same way as the dictation-template overload. It adds
    /// Description and CDAOptionsURL and has no Code.
    /// </summary>
    public ClientUserDocumentTemplate Update(DocumentTemplateInfoContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientUserDocumentTemplate>(container.Id, entitiesClientUserDocumentTemplate);
        // As in the dictation-template overload, the timestamp is decided against the stored notes
        // before MTNotes is overwritten below.
        target.LastMTNotesUpdate = target.MTNotes != source.MTNotes ? DateTimeOffset.Now : target.LastMTNotesUpdate;
        target.Description = source.Description ?? target.Description;
        target.MTNotes = source.MTNotes ?? target.MTNotes;
        target.CanDismiss = source.CanDismiss ?? target.CanDismiss;
        target.User = source.User ?? target.User;
        target.DocumentType = source.DocumentType ?? target.DocumentType;
        target.Location = source.Location ?? target.Location;
        target.UserURL = container.UserURL ?? target.UserURL;
        target.DocumentTypeURL = container.DocumentTypeURL ?? target.DocumentTypeURL;
        target.LocationURL = container.LocationURL ?? target.LocationURL;
        target.CDAOptionsURL = container.CDAOptionsURL ?? target.CDAOptionsURL;
        target.EditMediaURL = container.EditMediaURL ?? target.EditMediaURL;
        target.DocumentTemplateURL = container.DocumentTemplateURL ?? target.DocumentTemplateURL;
        target.VisibleCharacters = source.VisibleCharacters ?? target.VisibleCharacters;
        target.NonVisibleCharacters = source.NonVisibleCharacters ?? target.NonVisibleCharacters;
        target.TemplateVisibleCharacters = source.TemplateVisibleCharacters ?? target.TemplateVisibleCharacters;
        target.TemplateNonVisibleCharacters = source.TemplateNonVisibleCharacters ?? target.TemplateNonVisibleCharacters;
        return target;
    }

    /// <summary>
    /// Merges a transcription tag's Name and Color.
    /// </summary>
    public TranscriptionTag Update(TranscriptionTagContainer container)
    {
        var source = container.Content;
        var target = GetEntity<TranscriptionTag>(container.Id, entitiesTranscriptionTag);
        target.Name = source.Name ?? target.Name;
        target.Color = source.Color ?? target.Color;
        return target;
    }

    /// <summary>
    /// Merges client-wide settings. Each flag or format is replaced only when the payload supplies
    /// it, so a payload carrying just IsGenAIEnabled changes that flag alone.
    /// </summary>
    public ClientSettings Update(ClientSettingsContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientSettings>(container.Id, entitiesClientSettings);
        target.CanSaveInSyncPassword = source.CanSaveInSyncPassword ?? target.CanSaveInSyncPassword;
        target.CanSaveMobilePassword = source.CanSaveMobilePassword ?? target.CanSaveMobilePassword;
        target.PreferredTranscriptionFormat = source.PreferredTranscriptionFormat ?? target.PreferredTranscriptionFormat;
        target.UseProblemList = source.UseProblemList ?? target.UseProblemList;
        target.IsBenchmarkKBEnabled = source.IsBenchmarkKBEnabled ?? target.IsBenchmarkKBEnabled;
        target.ShowCommentOnCopy = source.ShowCommentOnCopy ?? target.ShowCommentOnCopy;
        target.MatchDocumentTypeOnAppend = source.MatchDocumentTypeOnAppend ?? target.MatchDocumentTypeOnAppend;
        target.IsGenAIEnabled = source.IsGenAIEnabled ?? target.IsGenAIEnabled;
        return target;
    }

    /// <summary>
    /// Merges per-user settings. SessionTimeout follows the same null-keeps rule as the flags, so
    /// an incoming 0 overwrites it while a missing value does not.
    /// </summary>
    public ClientUserSettings Update(ClientUserSettingsContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientUserSettings>(container.Id, entitiesClientUserSettings);
        target.CanAccessSearchAll = source.CanAccessSearchAll ?? target.CanAccessSearchAll;
        target.CanDictate = source.CanDictate ?? target.CanDictate;
        target.CanResumeMobileSession = source.CanResumeMobileSession ?? target.CanResumeMobileSession;
        target.CanSaveInSyncPassword = source.CanSaveInSyncPassword ?? target.CanSaveInSyncPassword;
        target.CanSaveMobilePassword = source.CanSaveMobilePassword ?? target.CanSaveMobilePassword;
        target.PreferredTranscriptionFormat = source.PreferredTranscriptionFormat ?? target.PreferredTranscriptionFormat;
        target.SessionTimeout = source.SessionTimeout ?? target.SessionTimeout;
        target.RequiresAdditionalSignature = source.RequiresAdditionalSignature ?? target.RequiresAdditionalSignature;
        target.IsMultispeakerDraftScribingEnabled = source.IsMultispeakerDraftScribingEnabled ?? target.IsMultispeakerDraftScribingEnabled;
        return target;
    }

    /// <summary>
    /// Merges per-document-type settings, including the scribing and generative flags.
    /// </summary>
    public ClientDocumentTypeSettings Update(DocumentTypeSettingsContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientDocumentTypeSettings>(container.Id, entitiesClientDocumentTypeSettings);
        target.PreferredTranscriptionFormat = source.PreferredTranscriptionFormat ?? target.PreferredTranscriptionFormat;
        target.RequiresAdditionalSignature = source.RequiresAdditionalSignature ?? target.RequiresAdditionalSignature;
        target.UpdateAllArtifactFieldsOnApply = source.UpdateAllArtifactFieldsOnApply ?? target.UpdateAllArtifactFieldsOnApply;
        target.IsGenAIEnabled = source.IsGenAIEnabled ?? target.IsGenAIEnabled;
        target.IsScribingEnabled = source.IsScribingEnabled ?? target.IsScribingEnabled;
        return target;
    }

    /// <summary>
    /// Merges client label captions for patient, order, appointment and encounter fields.
    /// </summary>
    public ClientLabels Update(ClientLabelsContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientLabels>(container.Id, entitiesClientLabels);
        // Unlike every other overload here, labels are assigned without ??, so the payload
        // replaces all of them. For example, stored Floor "Ward" with incoming Floor null leaves
        // Floor null, and a caller that sends only the labels it changed clears the rest.
        target.AppointmentDate = source.AppointmentDate;
        target.Birthdate = source.Birthdate;
        target.Dictator = source.Dictator;
        target.Encounter = source.Encounter;
        target.Gender = source.Gender;
        target.OrderNumber = source.OrderNumber;
        target.PatientId = source.PatientId;
        target.PatientName = source.PatientName;
        target.UserField1 = source.UserField1;
        target.UserField2 = source.UserField2;
        target.UserField3 = source.UserField3;
        target.UserField4 = source.UserField4;
        target.UserField5 = source.UserField5;
        target.PatientLetter = source.PatientLetter;
        target.Patient = source.Patient;
        target.Patients = source.Patients;
        target.AccountNumber = source.AccountNumber;
        target.AdmitDate = source.AdmitDate;
        target.DischargeDate = source.DischargeDate;
        target.PatientClass = source.PatientClass;
        target.PatientType = source.PatientType;
        target.Floor = source.Floor;
        target.Bed = source.Bed;
        target.Orders = source.Orders;
        target.OrdersOrderNumber = source.OrdersOrderNumber;
        target.OrderDescription = source.OrderDescription;
        target.Appointments = source.Appointments;
        target.Appointment = source.Appointment;
        target.Order = source.Order;
        return target;
    }

    /// <summary>
    /// Merges a document-type-to-location link.
    /// </summary>
    public ClientDocumentTypeLocation Update(DocumentTypeLocationContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientDocumentTypeLocation>(container.Id, entitiesClientDocumentTypeLocation);
        // Every value here is read from the container itself. Content is fetched into source but
        // is not used for any field.
        target.DocumentType = container.DocumentType ?? target.DocumentType;
        target.Location = container.Location ?? target.Location;
        target.DocumentTypeLocationURL = container.DocumentTypeLocationURL ?? target.DocumentTypeLocationURL;
        target.DocumentTypeURL = container.DocumentTypeURL ?? target.DocumentTypeURL;
        target.LocationURL = container.LocationURL ?? target.LocationURL;
        return target;
    }

    /// <summary>
    /// Merges a document-type-to-QA-program link. As in the previous overload, all values come from
    /// the container rather than from Content.
    /// </summary>
    public ClientDocumentTypeProgram Update(DocumentTypeProgramContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientDocumentTypeProgram>(container.Id, entitiesClientDocumentTypeProgram);
        target.DocumentType = container.DocumentType ?? target.DocumentType;
        target.QAProgram = container.QAProgram ?? target.QAProgram;
        target.DocumentTypeURL = container.DocumentTypeURL ?? target.DocumentTypeURL;
        target.QAProgramURL = container.QAProgramURL ?? target.QAProgramURL;
        return target;
    }

    /// <summary>
    /// Merges a problem-list category's Order and Name, and its URL, which comes from the
    /// container.
    /// </summary>
    public ClientProblemListCategory Update(ClientProblemListCategoryContainer container)
    {
        var source = container.Content;
        var target = GetEntity<ClientProblemListCategory>(container.Id, entitiesClientProblemListCategory);
        target.Order = source.Order ?? target.Order;
        target.Name = source.Name ?? target.Name;
        target.ProblemListCategoryURL = container.ProblemListCategoryURL ?? target.ProblemListCategoryURL;
        return target;
    }

    /// <summary>
    /// Builds a patient entity from the payload.
    /// </summary>
    public ClientPatient Update(PatientContainer container)
    {
        var source = container.Content;
        // No stored patient is looked up. Each call starts from a new ClientPatient holding only
        // the Id, so every ?? fallback below yields that new object's initial value, never a
        // previously cached one. A field the payload omits therefore ends up at its initial value
        // rather than at an earlier value.
        var target = new ClientPatient
        {
            Id = container.Id
        };
        target.AddToDB = source.AddToDB ?? target.AddToDB;
        target.AppointmentDate = source.AppointmentDate ?? target.AppointmentDate;
        target.AssociatesURL = container.AssociatesURL ?? target.AssociatesURL;
        target.Birthdate = source.Birthdate ?? target.Birthdate;
        target.Code = source.Code ?? target.Code;
        target.Company = source.Company ?? target.Company;
        target.Gender = source.Gender ?? target.Gender;
        target.HomePhone = source.HomePhone ?? target.HomePhone;
        target.PrimaryAssociateURL = container.PrimaryAssociateURL ?? target.PrimaryAssociateURL;
        target.ProblemListURL = container.ProblemListURL ?? target.ProblemListURL;
        target.WorkPhone = source.WorkPhone ?? target.WorkPhone;
        // The Address, Name and Data groups are each applied only when present. A missing group
        // leaves the corresponding fields at the new object's initial values.
        if (source.Address is not null)
        {
            target.Address1 = source.Address.Address1 ?? target.Address1;
            target.Address2 = source.Address.Address2 ?? target.Address2;
            target.Address3 = source.Address.Address3 ?? target.Address3;
            target.City = source.Address.City ?? target.City;
            target.State = source.Address.State ?? target.State;
            target.Country = source.Address.Country ?? target.Country;
            target.ZipCode = source.Address.ZipCode ?? target.ZipCode;
        }
        if (source.Name is not null)
        {
            target.FirstName = source.Name.First ?? target.FirstName;
            target.FullName = source.Name.FullName ?? target.FullName;
            target.LastName = source.Name.Last ?? target.LastName;
            target.MiddleName = source.Name.Middle ?? target.MiddleName;
            target.Prefix = source.Name.Prefix ?? target.Prefix;
            target.Suffix = source.Name.Suffix ?? target.Suffix;
        }
        // The Data group holds the five user fields and the order number. Each is taken
        // individually when non-null.
        if (source.Data is not null)
        {
            target.UserField1 = source.Data.UserField1 ?? target.UserField1;
            target.UserField2 = source.Data.UserField2 ?? target.UserField2;
            target.UserField3 = source.Data.UserField3 ?? target.UserField3;
            target.UserField4 = source.Data.UserField4 ?? target.UserField4;
            target.UserField5 = source.Data.UserField5 ?? target.UserField5;
            target.OrderNumber = source.Data.OrderNumber ?? target.OrderNumber;
        }
        return target;
    }
}
