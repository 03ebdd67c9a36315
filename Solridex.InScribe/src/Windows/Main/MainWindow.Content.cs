using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.GrammarError;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.ArtifactTypeChange;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.InScribe.Windows.TemplateChange;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.GrammarCheck;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.TextSearch;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.FormatProviders.Rtf;
using UserSettings = Solridex.InScribe.Subsystems.Settings.Entities.User;
using Associate = Solridex.InScribe.Subsystems.Job.Associate;
using Field = Solridex.Model.HeaderConfiguration.Field;
using HeaderConfigurationContainer = Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer;

namespace Solridex.InScribe.Windows.Main;

/// <summary>
/// The job's content: author, document type and template changes, the demographics built from the
/// header configuration, the associates, dictation templates and what is inserted into the editor.
/// </summary>
public partial class MainWindow
{
    #region Change information

    /// <summary>
    /// The user's answer to the last template change prompt; CheckForJobTemplateChangeAsync sets it
    /// and ApplyContentChangeToJobAsync, always called right after, reads it.
    /// </summary>
    private TemplateChangeAction pendingTemplateChangeAction;

    #endregion

    #region Author

    /// <summary>The combo box has already written the new author to the job; the old one is passed.</summary>
    private AuthorChangeInformation CreateAuthorChangeInformation(Job job, Uri oldAuthor) =>
        new AuthorChangeInformation
        {
            OldAuthor = oldAuthor,
            NewAuthor = job.Author,
            OldContentFormat = job.TranscriptionContentType,
            NewContentFormat = job.TranscriptionContentType,
            ShouldUpdateContentFormat = false,
        };

    /// <summary>The model is updated first, then its list entry is rebuilt from it.</summary>
    private void ApplyAuthorToJob(Uri author, Job job)
    {
        job.Author = author;
        RefreshAvailableJob(job);
    }

    /// <summary>The job's list entry, where it has one, is rebuilt from the model.</summary>
    private void RefreshAvailableJob(Job job)
    {
        var viewModelJob = MainWindowViewModel.AvailableJobs.FirstOrDefault(i => i.LocalId == job.LocalId);
        if (viewModelJob != null)
        {
            ViewModelFactory.RefreshAvailableJobViewModel(viewModelJob, JobSubsystem, DatabaseSubsystem,
                TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
        }
    }

    /// <summary>
    /// Associates and authenticators attached through the old author go with it; the user confirms
    /// their removal when there are any, then the template of the new author is checked.
    /// </summary>
    private async Task<bool> ConfirmAuthorChangeAsync(AuthorChangeInformation authorChange, Job job, UserSettings userSettings, string dictatorLabel,
        IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        bool hasAttached = job.Associates?.Any(i => i.AssociateCreationType == AssociateCreationType.ClinicianAttached) == true
            || job.Authenticators?.Count > 0;
        if (hasAttached && MessageBox.Show(this,
                $"Changing the {dictatorLabel} removes the associates and authenticators attached through the previous {dictatorLabel}. Continue?",
                $"Change {dictatorLabel}", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
        {
            return false;
        }
        pendingTemplateChangeAction = TemplateChangeAction.Keep;
        if (job.Client == null || job.DocumentType == null)
        {
            return true;
        }
        return await CheckForJobTemplateChangeAsync(authorChange, job, proxy, session, cancellationToken);
    }

    /// <summary>
    /// Replaces what the old author attached with the new author's associates and authenticators,
    /// then applies the new author's template.
    /// </summary>
    private async Task ApplyAuthorChangeToJobAsync(AuthorChangeInformation authorChange, Job job, UserSettings userSettings,
        IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        var associates = (job.Associates ?? new List<Associate>()).Where(i => i.AssociateCreationType != AssociateCreationType.ClinicianAttached).ToList();
        List<Authenticator> authenticators = null;
        if (authorChange.NewAuthor != null)
        {
            var authorAssociates = await GetJobAuthorAutoAssociatesAsync(authorChange.NewAuthor, cancellationToken);
            if (authorAssociates != null)
            {
                // The author's primary only stays primary when the job has no primary of its own.
                if (associates.Any(i => i.IsPrimary))
                {
                    authorAssociates.ForEach(i => i.IsPrimary = false);
                }
                associates.AddRange(authorAssociates);
            }
            authenticators = await GetJobAuthorAutoAuthenticatorsAsync(authorChange.NewAuthor, cancellationToken);
        }
        job.Associates = associates.Count > 0 ? associates : null;
        job.Authenticators = authenticators;
        if (job == JobSubsystem.GetCurrentJob())
        {
            MainWindowViewModel.CurrentJobAssociates.Clear();
            LoadAssociates(job);
            MainWindowViewModel.CurrentJobAuthenticators.Clear();
            LoadAdditionalAuthenticators(job);
        }
        await ApplyContentChangeToJobAsync(authorChange, job, proxy, session, cancellationToken);
    }

    #endregion

    #region Document type

    private void ApplyDocumentTypeToJob(Uri documentType, Job job)
    {
        job.DocumentType = documentType;
        RefreshAvailableJob(job);
    }

    /// <summary>
    /// The header configuration of the new document type is looked up; the job's current one is
    /// the old configuration.
    /// </summary>
    private async Task<DocumentTypeChangeInformation> CreateDocumentTypeChangeInformationAsync(Job job, Uri oldDocumentType, IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        var oldHeaderConfiguration = job.HeaderConfiguration != null && job.HeaderConfigurationURL != null
            ? await CachingSubsystem.GetHeaderConfigurationContainerAsync(job.HeaderConfiguration, job.HeaderConfigurationURL, cancellationToken)
            : null;
        var newHeaderConfiguration = await FindHeaderConfigurationAsync(job.Client, job.Author, job.DocumentType, job.Location, proxy, session, cancellationToken)
            ?? oldHeaderConfiguration;
        string oldTarget = oldHeaderConfiguration?.Model?.ArtifactSearching?.Target;
        string newTarget = newHeaderConfiguration?.Model?.ArtifactSearching?.Target;
        // The new document type may prefer another transcription format.
        var newContentFormat = await GetClientUserPreferredContentTypeAsync(job.Client, job.Author, job.DocumentType, job.ClientURL, proxy, session, cancellationToken) ?? job.TranscriptionContentType;
        return new DocumentTypeChangeInformation
        {
            OldDocumentType = oldDocumentType,
            NewDocumentType = job.DocumentType,
            OldHeaderConfiguration = oldHeaderConfiguration,
            NewHeaderConfiguration = newHeaderConfiguration,
            SearchForNewArtifacts = !string.IsNullOrEmpty(newTarget) && newTarget != oldTarget,
            OldContentFormat = job.TranscriptionContentType,
            NewContentFormat = newContentFormat,
            ShouldUpdateContentFormat = job.TranscriptionContentType != null && newContentFormat != job.TranscriptionContentType,
        };
    }

    /// <summary>
    /// A change is confirmed when the user keeps or removes the artifacts of a kind the new
    /// configuration does not search (keeping them skips the new search), agrees to a change of the
    /// transcription format, and answers the template question (or there is no template).
    /// </summary>
    private async Task<bool> ConfirmDocumentTypeChangeAsync(DocumentTypeChangeInformation documentTypeChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        if (documentTypeChange.SearchForNewArtifacts && (job.PatientVisit != null || job.PatientOrders?.Count > 0))
        {
            var action = await AskForArtifactTypeChangeAsync(new ArtifactTypeChangeViewModel(), cancellationToken);
            if (action == ArtifactTypeChangeAction.None)
            {
                return false;
            }
            if (action == ArtifactTypeChangeAction.Remove)
            {
                RemoveArtifacts(job, documentTypeChange.OldHeaderConfiguration?.Model?.ArtifactSearching?.Target, documentTypeChange.NewHeaderConfiguration?.Model?.RemovedArtifactsTranscriptionTag);
            }
            else
            {
                documentTypeChange.SearchForNewArtifacts = false;
            }
        }
        if (documentTypeChange.ShouldUpdateContentFormat && !await AskForTranscriptionFormatChangeAsync(new TranscriptionFormatChangeViewModel(), cancellationToken))
        {
            return false;
        }
        pendingTemplateChangeAction = TemplateChangeAction.Keep;
        return await CheckForJobTemplateChangeAsync(documentTypeChange, job, proxy, session, cancellationToken);
    }

    /// <summary>The new header configuration goes on the job and rebuilds the demographics, then the template is applied.</summary>
    private async Task ApplyDocumentTypeChangeToJobAsync(DocumentTypeChangeInformation documentTypeChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        ApplyHeaderConfigurationToJob(documentTypeChange.NewHeaderConfiguration, job);
        await ApplyContentChangeToJobAsync(documentTypeChange, job, proxy, session, cancellationToken);
        if (job == JobSubsystem.GetCurrentJob())
        {
            await RefreshDemographicsListsAsync(job, cancellationToken);
        }
    }

    private void RevertDocumentTypeAndHeaderConfigurationToJob(HeaderConfigurationContainer headerConfiguration, Uri documentType, Job job)
    {
        ApplyHeaderConfigurationToJob(headerConfiguration, job);
        ApplyDocumentTypeToJob(documentType, job);
    }

    private void ApplyHeaderConfigurationToJob(HeaderConfigurationContainer headerConfiguration, Job job)
    {
        if (headerConfiguration == null)
        {
            return;
        }
        job.HeaderConfiguration = headerConfiguration.Id;
        job.HeaderConfigurationURL = headerConfiguration.ConfigurationURL;
        if (job == JobSubsystem.GetCurrentJob())
        {
            __headerConfigurationContainer.Fill(headerConfiguration);
            BuildHeaderConfigurationControls(headerConfiguration, MainWindowViewModel.Labels, MainWindowViewModel.LocalizedStrings);
        }
    }

    #endregion

    #region Document templates

    /// <summary>
    /// Finds the document template for the job's current values. Returns false only when the user
    /// cancels; with no template, or one the user keeps out, the change goes on.
    /// </summary>
    private async Task<bool> CheckForJobTemplateChangeAsync(IContentChangeInformation contentChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        pendingTemplateChangeAction = TemplateChangeAction.Keep;
        var documentTemplate = await GetClientUserDocumentTemplateAsync(job.Client, job.Author, job.DocumentType, job.Location, job.TranscriptionContentType, proxy, session, cancellationToken);
        SetDocumentTemplate(contentChange, documentTemplate);
        if (documentTemplate?.EditMediaURL == null)
        {
            return true;
        }
        // An empty transcription takes the template without asking.
        if (!editorControl.HasVisibleContent)
        {
            pendingTemplateChangeAction = TemplateChangeAction.Overwrite;
            return true;
        }
        var action = await AskForTemplateChangeAsync(new TemplateChangeViewModel(), cancellationToken);
        if (action == TemplateChangeAction.None || action == TemplateChangeAction.Cancel)
        {
            return false;
        }
        pendingTemplateChangeAction = action;
        return true;
    }

    private static void SetDocumentTemplate(IContentChangeInformation contentChange, ClientUserDocumentTemplate documentTemplate)
    {
        switch (contentChange)
        {
            case LocationChangeInformation i: i.DocumentTemplate = documentTemplate; break;
            case DocumentTemplateChangeInformation i: i.DocumentTemplate = documentTemplate; break;
            case AuthorChangeInformation i: i.DocumentTemplate = documentTemplate; break;
            case DocumentTypeChangeInformation i: i.DocumentTemplate = documentTemplate; break;
        }
    }

    /// <summary>
    /// Puts the change's document template into the editor as the user chose (replace the
    /// transcription or insert at the caret) and saves the editor's document to the job.
    /// </summary>
    private async Task ApplyContentChangeToJobAsync(IContentChangeInformation contentChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        var action = pendingTemplateChangeAction;
        pendingTemplateChangeAction = TemplateChangeAction.None;
        if (contentChange.ShouldUpdateContentFormat)
        {
            job.TranscriptionContentType = contentChange.NewContentFormat;
        }
        var documentTemplate = contentChange.DocumentTemplate;
        if (documentTemplate?.EditMediaURL == null || (action != TemplateChangeAction.Overwrite && action != TemplateChangeAction.Insert))
        {
            return;
        }
        var content = await proxy.GetDocumentTemplateContentAsync(documentTemplate.EditMediaURL, session.Token, cancellationToken);
        if (string.IsNullOrEmpty(content?.ContentString))
        {
            return;
        }
        var encoding = new UTF8Encoding(true);
        var contentFormat = job.TranscriptionContentType.GetEditorContentType();
        using (var templateStream = new MemoryStream(encoding.GetBytes(content.ContentString)))
        {
            if (action == TemplateChangeAction.Overwrite)
            {
                await editorControl.LoadDocumentAsync(templateStream, contentFormat, encoding);
            }
            else
            {
                await editorControl.InsertTemplateAsync(templateStream, encoding, true);
            }
        }
        if (!string.IsNullOrWhiteSpace(documentTemplate.MTNotes))
        {
            job.MTNotesEntry = documentTemplate.CreateMTNotesEntry();
        }
        using var documentStream = new MemoryStream();
        await editorControl.SaveDocumentAsync(documentStream, encoding);
        documentStream.Seek(0, SeekOrigin.Begin);
        await job.LoadDocumentAsync(documentStream);
        job.IsModified = true;
    }

    #endregion

    #region Header configuration and demographics

    /// <summary>
    /// Builds one labelled control per demographic of the header configuration into the
    /// demographics panel; each control's kind follows its data type (a choice list when it has
    /// choices), and controls with a jump key become jump targets.
    /// </summary>
    private void BuildHeaderConfigurationControls(HeaderConfigurationContainer headerConfigurationContainer, ClientLabelsViewModel labels, LocalizedStrings localizedStrings)
    {
        demographicsControl.Children.Clear();
        demographicsControlJumpTargets.Clear();
        var controls = headerConfigurationContainer?.Model?.Demographics?.Controls;
        if (controls == null)
        {
            __demographicsControlContainer.Empty();
            return;
        }
        var labelVisitor = new LabelBindingFieldVisitor(MainWindowViewModel, localizedStrings);
        var jumpKeyVisitor = new JumpKeyFieldVisitor();
        foreach (var demographic in controls)
        {
            Control editor = CreateDemographicControl(demographic);
            if (editor == null)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "No control for demographic {0}.{1}", demographic.Field?.Source, demographic.Field?.Attribute);
                continue;
            }
            var label = new Label { Target = editor };
            if (!string.IsNullOrEmpty(demographic.Label))
            {
                label.Content = demographic.Label;
            }
            else if (demographic.Field.ApplyVisitor<BindingBase, DemographicControl>(labelVisitor, demographic) is BindingBase labelBinding)
            {
                label.SetBinding(ContentControl.ContentProperty, labelBinding);
            }
            var panel = new StackPanel { Margin = new Thickness(2) };
            panel.Children.Add(label);
            panel.Children.Add(editor);
            demographicsControl.Children.Add(panel);

            char jumpKey = demographic.Field.ApplyVisitor(jumpKeyVisitor);
            if (jumpKey != '\0')
            {
                demographicsControlJumpTargets.Add(new JumpTarget(jumpKey, demographic.Label ?? demographic.Field.Attribute, editor));
            }
            GetDemographicControlContainer(demographic.Field)?.Fill(editor);
        }
        var first = demographicsControl.Children.Cast<UIElement>().FirstOrDefault();
        if (first != null)
        {
            __demographicsControlContainer.Fill(first);
        }
        else
        {
            __demographicsControlContainer.Empty();
        }
    }

    private Control CreateDemographicControl(DemographicControl demographic)
    {
        if (demographic.Field == null)
        {
            return null;
        }
        if (demographic.Choices != null && demographic.Choices.Count > 0)
        {
            return demographic.Field.ApplyVisitor(new ChoiceDataFieldSelector(), demographic);
        }
        return demographic.DataType switch
        {
            FieldDataType.Date => demographic.Field.ApplyVisitor(new DateDataFieldVisitor(), demographic),
            FieldDataType.Time => demographic.Field.ApplyVisitor(new TimeDataFieldVisitor(), demographic),
            FieldDataType.Moment => demographic.Field.ApplyVisitor(new MomentDataFieldVisitor(), demographic),
            FieldDataType.Uri => demographic.Field.ApplyVisitor(new UriDataFieldVisitor(MainWindowViewModel), demographic),
            _ => demographic.Field.ApplyVisitor(new TextDataFieldVisitor(), demographic),
        };
    }

    /// <summary>The flow container a demographic's control fills, by the field's attribute.</summary>
    private Solridex.DataFlow.Source<UIElement> GetDemographicControlContainer(Field field) => field.Attribute switch
    {
        "Id" or "Code" => __patientIdControlContainer,
        "FullName" or "FirstName" or "LastName" => __patientNameControlContainer,
        "Gender" => __patientGenderControlContainer,
        "Birthdate" => __patientBirthdateControlContainer,
        "AppointmentDate" => __appointmentDateControlContainer,
        "OrderNumber" => __orderNumberControlContainer,
        "Author" => __authorControlContainer,
        "DocumentType" => __documentTypeControlContainer,
        "Location" => __locationControlContainer,
        "PatientLetter" => __patientLetterControlContainer,
        "UserField1" => __userField1ControlContainer,
        "UserField2" => __userField2ControlContainer,
        "UserField3" => __userField3ControlContainer,
        "UserField4" => __userField4ControlContainer,
        "UserField5" => __userField5ControlContainer,
        _ => null,
    };

    /// <summary>The user's per-configuration settings are kept, created if new, and saved.</summary>
    private void SaveHeaderConfigurationSettings(HeaderConfigurationContainer headerConfigurationContainer)
    {
        var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        userSettings.GetHeaderConfigurationSettings(headerConfigurationContainer.Id);
        SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
    }

    /// <summary>Fills the client's labels and choice lists (authors, document types, locations, patient letters, associate types) for the job.</summary>
    private async Task RefreshDemographicsListsAsync(Job job, CancellationToken cancellationToken)
    {
        if (job.Client == null || !DatabaseSubsystem.TryGetClient(job.Client, out var client))
        {
            return;
        }
        var usersTask = CachingSubsystem.GetClientUsersAsync(client, cancellationToken);
        var locationsTask = CachingSubsystem.GetClientLocationsAsync(client, cancellationToken);
        var documentTypesTask = CachingSubsystem.GetClientDocumentTypesAsync(client, cancellationToken);
        await Task.WhenAll(usersTask, locationsTask, documentTypesTask);
        cancellationToken.ThrowIfCancellationRequested();

        if (DatabaseSubsystem.TryGetClientLabelsForClient(client.Id, out var labels) && labels != null)
        {
            MainWindowViewModel.Labels = ViewModelFactory.CreateLabelsViewModel(labels);
        }
        Replace(MainWindowViewModel.Authors, usersTask.Result.Select(i => ViewModelFactory.CreateAuthorViewModel(i, false)).OrderBy(i => i.DisplayName));
        Replace(MainWindowViewModel.Locations, locationsTask.Result.Select(ViewModelFactory.CreateLocationViewModel).OrderBy(i => i.Name));
        Replace(MainWindowViewModel.DocumentTypes, documentTypesTask.Result.Select(i => ViewModelFactory.CreateDocumentTypeViewModel(i, MainWindowViewModel.ShowDocumentTypesByDescription)));
        Replace(MainWindowViewModel.PatientLetters, DatabaseSubsystem.TryGetClientPatientLettersForClient(client.Id, out var letters) && letters != null
            ? ViewModelFactory.CreatePatientLetterViewModels(letters, true)
            : Enumerable.Empty<PatientLetterViewModel>());
        Replace(MainWindowViewModel.AssociateTypes, DatabaseSubsystem.TryGetClientAssociateTypesForClient(client.Id, out var associateTypes) && associateTypes != null
            ? associateTypes.Select(ViewModelFactory.CreateAssociateTypeViewModel)
            : Enumerable.Empty<AssociateTypeViewModel>());
    }

    private static void Replace<T>(ObservableCollection<T> target, IEnumerable<T> items)
    {
        target.Clear();
        foreach (var item in items)
        {
            target.Add(item);
        }
    }

    /// <summary>Builds the QA rating tree of a program: its categories, each holding its active ratings.</summary>
    private async Task RefreshRatingsTreeAsync(Uri qaProgramId, CancellationToken cancellationToken)
    {
        MainWindowViewModel.QARatings.Clear();
        if (!DatabaseSubsystem.TryGetCompanyQAProgram(qaProgramId, out var program) || program == null)
        {
            return;
        }
        var categoriesTask = CachingSubsystem.GetQAProgramCategoriesAsync(program, cancellationToken);
        var ratingsTask = CachingSubsystem.GetQAProgramRatingsAsync(program, cancellationToken);
        await Task.WhenAll(categoriesTask, ratingsTask);
        foreach (var category in categoriesTask.Result.Where(i => i.IsActive != false).OrderBy(i => i.SortOrder))
        {
            var categoryNode = ViewModelFactory.CreateQACategoryViewModel(category);
            foreach (var rating in ratingsTask.Result.Where(i => i.Category == category.Id && i.IsActive != false).OrderBy(i => i.SortOrder))
            {
                var ratingNode = ViewModelFactory.CreateQARatingViewModel(rating);
                ratingNode.Parent = categoryNode;
                categoryNode.Items.Add(ratingNode);
                foreach (var feedbackRating in MainWindowViewModel.CurrentJobQAFeedbackRatings.Where(i => i.RatingId == rating.Id))
                {
                    feedbackRating.Parent = ratingNode;
                    ratingNode.Items.Add(feedbackRating);
                }
            }
            MainWindowViewModel.QARatings.Add(categoryNode);
        }
    }

    /// <summary>Shows the job's original demographics beside the header configuration's layout.</summary>
    private async Task PreviewOriginalDemographicsAsync(object viewModel, HeaderConfigurationContainer headerConfigurationContainer, CancellationToken cancellationToken)
    {
        var window = new Solridex.InScribe.Windows.Demographics.OriginalDemographicsPreviewWindow
        {
            Owner = this,
            DataContext = viewModel,
            Title = headerConfigurationContainer?.Model?.Name ?? "Original Demographics",
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
        };
        using (cancellationToken.Register(() => Dispatcher.InvokeAsync(window.Close)))
        {
            await window.ShowDialogAsync();
        }
    }

    /// <summary>
    /// The patient details dialog's state: it shows the job's patient, and "Load from
    /// Demographics" takes the patient again as the demographics now hold it.
    /// </summary>
    private PatientDetailsViewModel CreatePatientDetailsViewModel(Job job)
    {
        var viewModel = new PatientDetailsViewModel { Patient = ToPatientViewModel(job.Patient) };
        viewModel.LoadFromDemographicsCommand = new ActionCommand(_ =>
        {
            viewModel.Patient = ToPatientViewModel(job.Patient);
            viewModel.StatusMessage = job.Patient == null ? "No demographics to load." : "Demographics Loaded.";
        });
        return viewModel;
    }

    /// <summary>The job's patient as the patient details dialog edits it; empty when there is none.</summary>
    private static PatientViewModel ToPatientViewModel(Patient patient) => patient == null ? new PatientViewModel() : new PatientViewModel
    {
        Id = patient.Id,
        Code = patient.Code,
        FirstName = patient.FirstName,
        MiddleName = patient.MiddleName,
        LastName = patient.LastName,
        FullName = patient.FullName,
        Gender = patient.Gender,
        Birthdate = patient.Birthdate,
        AppointmentDate = patient.AppointmentDate,
        Company = patient.Company,
        Address1 = patient.Address1,
        Address2 = patient.Address2,
        Address3 = patient.Address3,
        City = patient.City,
        State = patient.State,
        ZipCode = patient.ZipCode,
        HomePhone = patient.HomePhone,
        WorkPhone = patient.WorkPhone,
        OrderNumber = patient.OrderNumber,
        UserField1 = patient.UserField1,
        UserField2 = patient.UserField2,
        UserField3 = patient.UserField3,
        UserField4 = patient.UserField4,
        UserField5 = patient.UserField5,
        AddToDB = patient.AddToDB == true,
    };

    /// <summary>True when the user saved the patient details; false when cancelled.</summary>
    private async Task<bool> GetPatientDetailsAsync(PatientDetailsViewModel viewModel, Window owner, CancellationToken cancellationToken)
    {
        var window = new PatientDetailsWindow
        {
            Owner = owner ?? this,
            PatientDetailsViewModel = viewModel,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
        };
        await window.ShowDialogAsync(viewModel, cancellationToken);
        return viewModel.IsApplied;
    }

    /// <summary>Writes dialog results back into the job model.</summary>
    internal static class ModelPersistence
    {
        /// <summary>
        /// A saved patient edit becomes the job's patient and marks the job modified; the patient
        /// is kept for the database when asked.
        /// </summary>
        public static void ApplyEditPatientViewModelToJob(PatientDetailsViewModel viewModel, Job job)
        {
            if (!viewModel.IsApplied)
            {
                return;
            }
            var patient = viewModel.Patient;
            ApplyPatientViewModelToJob(patient, job);
            job.Patient.Company = patient.Company;
            job.Patient.Address1 = patient.Address1;
            job.Patient.Address2 = patient.Address2;
            job.Patient.Address3 = patient.Address3;
            job.Patient.City = patient.City;
            job.Patient.State = patient.State;
            job.Patient.ZipCode = patient.ZipCode;
            job.Patient.HomePhone = patient.HomePhone;
            job.Patient.WorkPhone = patient.WorkPhone;
            job.Patient.OrderNumber = patient.OrderNumber;
            job.Patient.UserField1 = patient.UserField1;
            job.Patient.UserField2 = patient.UserField2;
            job.Patient.UserField3 = patient.UserField3;
            job.Patient.UserField4 = patient.UserField4;
            job.Patient.UserField5 = patient.UserField5;
            job.Patient.AddToDB = patient.AddToDB;
            job.IsModified = true;
        }

        /// <summary>The patient's identity and name become the job's patient.</summary>
        public static void ApplyPatientViewModelToJob(PatientViewModel patient, Job job)
        {
            job.Patient ??= new Patient();
            job.Patient.Code = patient.Code;
            job.Patient.FirstName = patient.FirstName;
            job.Patient.MiddleName = patient.MiddleName;
            job.Patient.LastName = patient.LastName;
            job.Patient.FullName = patient.FullName;
            job.Patient.Gender = patient.Gender;
            job.Patient.Birthdate = patient.Birthdate;
        }

        /// <summary>
        /// Takes the prior transcription's author, location, patient and user fields into the job;
        /// its document type only when it must match, and its artifacts only when they are kept.
        /// </summary>
        public static void ApplyPriorTranscriptionViewModelModelToJob(TranscriptionViewModel transcription, Job job, bool keepArtifacts, bool matchDocumentType)
        {
            job.Author = transcription.Author?.Id ?? job.Author;
            job.Location = transcription.Location?.Id ?? job.Location;
            if (matchDocumentType && transcription.DocumentType != null)
            {
                job.DocumentType = transcription.DocumentType.Id;
            }
            if (transcription.Patient is PatientViewModel patient)
            {
                ApplyPatientViewModelToJob(patient, job);
            }
            if (keepArtifacts)
            {
                job.OrderNumber = transcription.OrderNumber ?? job.OrderNumber;
                if (job.Patient != null && transcription.AppointmentDate != null)
                {
                    job.Patient.AppointmentDate = transcription.AppointmentDate.Value.Date;
                }
            }
            job.UserField1 = transcription.UserField1 ?? job.UserField1;
            job.UserField2 = transcription.UserField2 ?? job.UserField2;
            job.UserField3 = transcription.UserField3 ?? job.UserField3;
            job.UserField4 = transcription.UserField4 ?? job.UserField4;
            job.UserField5 = transcription.UserField5 ?? job.UserField5;
            job.IsModified = true;
        }
    }

    #endregion

    #region Associates

    /// <summary>Shows the job's associates in place of the previous job's.</summary>
    private void LoadAssociates(Job job)
    {
        if (job.Associates == null)
        {
            return;
        }
        foreach (var associate in job.Associates)
        {
            MainWindowViewModel.CurrentJobAssociates.Add(ViewModelFactory.CreateAssociateViewModel(associate, DatabaseSubsystem));
        }
    }

    /// <summary>Writes the screen's associates into the job; none gives null, as with the authenticators.</summary>
    private void SyncAssociates(Job job)
    {
        job.Associates = MainWindowViewModel.CurrentJobAssociates.Count > 0
            ? MainWindowViewModel.CurrentJobAssociates.Select(i => ModelFactory.CreateAssociate(i)).ToList()
            : null;
    }

    /// <summary>
    /// Associates attached through the previous patient or visit are offered for removal; on Yes
    /// they leave the job and the screen.
    /// </summary>
    private void AskForAttachedAssociateRemoval(Job job, AssociateCreationType associateCreationType)
    {
        var attached = MainWindowViewModel.CurrentJobAssociates.Where(i => i.AssociateCreationType == associateCreationType).ToList();
        if (attached.Count == 0)
        {
            return;
        }
        if (MessageBox.Show(this, "Remove the associates attached through the previous selection?", "Attached Associates",
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
        {
            return;
        }
        foreach (var associate in attached)
        {
            MainWindowViewModel.CurrentJobAssociates.Remove(associate);
        }
        SyncAssociates(job);
    }

    /// <summary>
    /// Fetches the associates behind a patient or visit and adds those not already on the job; the
    /// primary associate is made primary when the job has none.
    /// </summary>
    private async Task GetAndApplyAssociatesToJobAsync(AssociateCreationType associateCreationType, Uri associatesURL, Uri primaryAssociateURL, Job job, Session session, CancellationToken cancellationToken)
    {
        if (associatesURL == null)
        {
            return;
        }
        var proxy = GetProxy();
        var containers = await proxy.GetClientAssociatesAsync(associatesURL, session.Token, cancellationToken);
        if (containers == null)
        {
            return;
        }
        var entities = DatabaseSubsystem.Update(containers).ToList();
        Uri primaryId = null;
        if (primaryAssociateURL != null && !MainWindowViewModel.CurrentJobAssociates.Any(i => i.IsPrimary))
        {
            var primary = await proxy.GetClientAssociateAsync(primaryAssociateURL, session.Token, cancellationToken);
            primaryId = primary?.Id;
        }
        foreach (var viewModel in ViewModelFactory.CreateAssociateViewModels(entities, associateCreationType, DatabaseSubsystem))
        {
            if (MainWindowViewModel.CurrentJobAssociates.Any(i => i.Code == viewModel.Code && i.Id == viewModel.Id))
            {
                continue;
            }
            viewModel.IsPrimary = primaryId != null && viewModel.Id == primaryId;
            MainWindowViewModel.CurrentJobAssociates.Add(viewModel);
        }
        SyncAssociates(job);
    }

    /// <summary>The associate the user entered or edited; null when the dialog was cancelled.</summary>
    private async Task<AssociateViewModel> GetAssociateDetailsAsync(AssociateDetailsViewModel associateDetailsViewModel, CancellationToken cancellationToken)
    {
        var window = new AssociateDetailsWindow
        {
            Owner = this,
            AssociateDetailsViewModel = associateDetailsViewModel,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
        };
        bool? result = await window.ShowDialogAsync(associateDetailsViewModel, cancellationToken);
        return result == true ? associateDetailsViewModel.CurrentAssociate : null;
    }

    /// <summary>
    /// Searches the client's associates with the view model's criteria (from the first page when
    /// resetPaging is set), and Benchmark KB's too where its search is on, and shows the page of
    /// results; Benchmark KB's apply when the client has none.
    /// </summary>
    private async Task SearchAssociatesAsync(AssociateSearchViewModel viewModel, Session session, Client clientEntity, UserSettings userSettings, bool resetPaging, CancellationToken cancellationToken)
    {
        var criteria = viewModel.NewSearchCriteria;
        if (resetPaging)
        {
            criteria.PageIndex = 0;
        }
        viewModel.ClientSearchCriteria = criteria;
        var search = new Solridex.ShadowSync.Model.Associate
        {
            Code = criteria.Code,
            Specialty = criteria.Specialty,
            Name = new Solridex.ShadowSync.Model.NameConstruct { FullName = criteria.FullName, First = criteria.FirstName, Last = criteria.LastName },
            Address = new Solridex.ShadowSync.Model.AddressConstruct { City = criteria.City, State = criteria.State, ZipCode = criteria.ZipCode },
        };
        var containers = await GetProxy().PostClientAssociatesSearchAsync(search, clientEntity.AssociatesSearchURL, session.Token, cancellationToken);
        cancellationToken.ThrowIfCancellationRequested();
        var results = ViewModelFactory.CreateAssociateViewModels(DatabaseSubsystem.Update(containers), AssociateCreationType.Normal, DatabaseSubsystem).ToList();
        viewModel.ClientSearchResults = new ObservableCollection<AssociateViewModel>(results);
        try
        {
            if (viewModel.EnableBenchmarkSearch)
            {
                // Benchmark KB looks physicians up by last name: where none is given, the full name's last word, in a copy the window does not show.
                viewModel.BenchmarkSearchCriteria = string.IsNullOrWhiteSpace(criteria.LastName)
                    ? CreateAssociateSearchCriteriaViewModel(criteria.Code, criteria.FirstName, criteria.FullName?.Split(' ', StringSplitOptions.RemoveEmptyEntries).LastOrDefault(), criteria.FullName,
                        criteria.Specialty, criteria.City, criteria.State, criteria.ZipCode, criteria.PunctuateGreeting ?? false, criteria.PageIndex, criteria.PageSize)
                    : criteria;
                viewModel.BenchmarkSearchResults = new ObservableCollection<AssociateViewModel>(await SearchBenchmarkAssociatesAsync(viewModel.BenchmarkSearchCriteria, userSettings, cancellationToken) ?? new List<AssociateViewModel>());
                viewModel.SelectedBenchmarkSearchResult = viewModel.BenchmarkSearchResults.FirstOrDefault();
                viewModel.UseBenchmarkSearchResult = results.Count == 0 && viewModel.BenchmarkSearchResults.Count > 0;
            }
        }
        finally
        {
            ShowAssociateSearchPage(viewModel, criteria);
        }
    }

    /// <summary>Moves one page back or forward through the last search's results.</summary>
    private Task GetAssociateSearchPageAsync(AssociateSearchViewModel viewModel, bool previous, Session session, UserSettings userSettings, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var criteria = viewModel.ClientSearchCriteria ?? viewModel.NewSearchCriteria;
        int pageCount = criteria.PageSize > 0 ? (Math.Max(viewModel.ClientSearchResults?.Count ?? 0, 1) + criteria.PageSize - 1) / criteria.PageSize : 1;
        criteria.PageIndex = Math.Clamp(criteria.PageIndex + (previous ? -1 : 1), 0, pageCount - 1);
        ShowAssociateSearchPage(viewModel, criteria);
        return Task.CompletedTask;
    }

    private static void ShowAssociateSearchPage(AssociateSearchViewModel viewModel, AssociateSearchCriteriaViewModel criteria)
    {
        var results = viewModel.ClientSearchResults ?? new ObservableCollection<AssociateViewModel>();
        var page = criteria.PageSize > 0 ? results.Skip(criteria.PageIndex * criteria.PageSize).Take(criteria.PageSize) : results;
        viewModel.PagedClientSearchResults = new ObservableCollection<AssociateViewModel>(page);
        viewModel.SelectedClientSearchResult = viewModel.PagedClientSearchResults.FirstOrDefault();
    }

    #endregion

    #region Dictation templates

    /// <summary>The dictation templates for the current job's author, document type, location and format.</summary>
    private async Task<List<TemplateViewModel>> GetTemplatesAsync(Job job = null, CancellationToken token = default)
    {
        job ??= JobSubsystem.GetCurrentJob();
        var session = SessionSubsystem.GetCurrentSession();
        if (job?.Client == null || session == null)
        {
            return new List<TemplateViewModel>();
        }
        var templates = await SearchClientUserDictationTemplatesAsync(job.Client, job.Author, job.DocumentType, job.Location, job.TranscriptionContentType, GetProxy(), session.Token, token);
        return templates?.Select(ViewModelFactory.CreateTemplateViewModel).OrderBy(i => i.Name).ToList() ?? new List<TemplateViewModel>();
    }

    /// <summary>
    /// Runs again when the job's author, document type, location or format changes: the open
    /// template list shows the templates for the new values.
    /// </summary>
    private async void SearchForTemplatesAsync(Tuple<Uri, Uri, Uri, Uri> jobValues)
    {
        try
        {
            var templates = await GetTemplatesAsync(token: GetJobCancellationToken());
            foreach (var templateList in OwnedWindows.OfType<Window>().Select(i => i.DataContext).OfType<TemplateListViewModel>())
            {
                templateList.Templates = new ObservableCollection<TemplateViewModel>(templates);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "Template search failed: {0}", ex);
        }
    }

    /// <summary>
    /// The editor's document in the current job's format (HTML for an HTML job, RTF otherwise), as
    /// the template insert looks for its body; false when there is no document.
    /// </summary>
    private bool TryGetTranscription(Telerik.Windows.Documents.Model.RadDocument document, out string transcription)
    {
        bool isHtml = JobSubsystem.GetCurrentJob()?.TranscriptionContentType.GetEditorContentType() == ContentFormat.HTML;
        transcription = document == null ? null
            : isHtml ? Encoding.UTF8.GetString(new Solridex.Editor.TelerikEx.FormatProviders.Html.SolridexHtmlFormatProvider(new UTF8Encoding(false)).Export(document))
            : new RtfFormatProvider().Export(document);
        return !string.IsNullOrEmpty(transcription);
    }

    /// <summary>
    /// Opens room at the fixed insertion offset (27 for RTF, 34 for HTML): a space is put there so
    /// the inserted template does not join the text on either side.
    /// </summary>
    private string InsertSpacesInTranscriptionString(string transcription)
    {
        int offset = transcription.StartsWith("{\\rtf", StringComparison.Ordinal) ? 27 : 34;
        return offset > transcription.Length ? transcription + " " : transcription.Insert(offset, " ");
    }

    /// <summary>The template's counts go to the current job, which the QT counts report.</summary>
    private void AddRuleToTemplate(TemplateViewModel templateViewModel)
    {
        var job = JobSubsystem.GetCurrentJob();
        if (job == null)
        {
            return;
        }
        job.TemplateQTVisibleCharacters += templateViewModel.TemplateVisibleCharacters.GetValueOrDefault();
        job.TemplateQTNonVisibleCharacters += templateViewModel.TemplateNonVisibleCharacters.GetValueOrDefault();
        if (!string.IsNullOrWhiteSpace(templateViewModel.MTNotes))
        {
            job.MTNotesEntry = new MTNotesEntry { TemplateId = templateViewModel.Id, CanDismiss = templateViewModel.CanDismiss, MTNotes = templateViewModel.MTNotes, LastMTNotesUpdate = templateViewModel.LastMTNotesUpdate };
        }
    }

    /// <summary>
    /// The template's text is fetched and, where it is not RTF, turned into RTF from its text. The
    /// view model keeps the RTF as its content and format, so the end index the insert computes
    /// from its content is the one the editor counts with the fragment, and a second insert takes
    /// it as it stands.
    /// </summary>
    private async Task<string> GetRtfContentAsync(TemplateViewModel templateViewModel)
    {
        var session = SessionSubsystem.GetCurrentSession();
        var content = await GetProxy().GetDictationTemplateContentAsync(templateViewModel.EditMediaURL, session.Token, GetJobCancellationToken());
        string text = content?.ContentString ?? string.Empty;
        if (!text.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
        {
            if (text.Contains('<'))
            {
                text = HtmlToText(text);
            }
            text = new RtfFormatProvider().Export(new TxtFormatProvider().Import(text));
        }
        templateViewModel.Content = text;
        templateViewModel.ContentFormat = ContentFormat.RTF;
        return text;
    }

    /// <summary>The text of an HTML document, its character references decoded.</summary>
    private static string HtmlToText(string html)
    {
        var document = new HtmlAgilityPack.HtmlDocument();
        document.LoadHtml(html);
        return System.Net.WebUtility.HtmlDecode(document.DocumentNode.InnerText);
    }

    /// <summary>
    /// Bookmarks of the document before the template load that the reloaded one lost are put back
    /// where they stood: over the same stretch of its text.
    /// </summary>
    private static void FixBookmarks(RadDocument endDocument, RadDocument currentDocument, object securityToken = null)
    {
        var kept = new HashSet<string>(endDocument.GetAllBookmarks().Select(i => i.Name));
        var editor = new RadDocumentEditor(endDocument);
        foreach (var bookmark in currentDocument.GetAllBookmarks().Where(i => !kept.Contains(i.Name)).ToList())
        {
            var start = PositionAtText(endDocument, TextBefore(currentDocument, bookmark));
            endDocument.CaretPosition.MoveToPosition(start);
            endDocument.Selection.SetSelectionStart(start);
            endDocument.Selection.AddSelectionEnd(PositionAtText(endDocument, TextBefore(currentDocument, bookmark.End)));
            editor.InsertBookmark(bookmark.Name);
        }
    }

    /// <summary>How many characters of the document's text come before the element.</summary>
    private static int TextBefore(RadDocument document, DocumentElement element)
    {
        var start = new DocumentPosition(document);
        start.MoveToFirstPositionInDocument();
        var end = new DocumentPosition(document);
        end.MoveToStartOfDocumentElement(element);
        var map = new DocumentTextMap(document);
        map.InitMap(start, end);
        return map.Text.Length;
    }

    /// <summary>The position before the given character of the document's text (its end when past it).</summary>
    private static DocumentPosition PositionAtText(RadDocument document, int index)
    {
        var start = new DocumentPosition(document);
        start.MoveToFirstPositionInDocument();
        var end = new DocumentPosition(document);
        end.MoveToLastPositionInDocument();
        var map = new DocumentTextMap(document);
        map.InitMap(start, end);
        return map.MapFromIndexInText(index, 0)?.StartPosition ?? end;
    }

    /// <summary>The session's grammar findings kept by the grammar check.</summary>
    private List<GrammarError> GetUnignoredGrammarErrors(Session session) =>
        GrammarErrorSubsystem.GetUnignoredGrammarErrors(session);

    /// <summary>The findings of each paragraph the editor checks are kept for the job's session.</summary>
    private void editorControl_GrammarChecked(string paragraph, IReadOnlyList<GrammarFinding> findings)
    {
        var session = JobSubsystem.GetCurrentJob()?.Session;
        if (session != null)
        {
            GrammarErrorSubsystem.AddGrammarErrors(session, paragraph, findings);
        }
    }

    public GrammarErrorSubsystem GrammarErrorSubsystem { get; } = new GrammarErrorSubsystem();

    /// <summary>The length of the editor's selection, shown by the template toaster.</summary>
    private int GetEditorSelectionLengthForToaster(object editText) => editorControl.GetSelectedText()?.Length ?? 0;

    /// <summary>Reports a template insert: how much is selected and how many errors remain.</summary>
    private void ShowGenericToasterViewModel(Job job, int selectionLength, int errorCount)
    {
        string message = errorCount > 0
            ? $"Template inserted: {errorCount} error(s) to review."
            : $"Template inserted ({selectionLength} characters selected).";
        OperationSubsystem.UpdateStatus(message);
    }

    #endregion

    #region Inserts

    /// <summary>The named auto text file's text is added to the job's comments.</summary>
    private async Task InsertAutoTextIntoCommentsAsync(string autoTextName, CancellationToken cancellationToken)
    {
        var job = JobSubsystem.GetCurrentJob();
        var file = await AutoTextSubsystem.GetFileAsync(autoTextName, cancellationToken);
        if (job == null || file == null)
        {
            return;
        }
        using var stream = new MemoryStream();
        await AutoTextSubsystem.LoadContentAsync(file, stream, cancellationToken);
        string text = HtmlToText(Encoding.UTF8.GetString(stream.ToArray())).Trim();
        job.Comments = string.IsNullOrEmpty(job.Comments) ? text : job.Comments + Environment.NewLine + text;
    }

    /// <summary>The named auto text file is inserted at the editor's caret.</summary>
    private async Task InsertAutoTextIntoTranscriptionAsync(string autoTextName, CancellationToken cancellationToken)
    {
        var file = await AutoTextSubsystem.GetFileAsync(autoTextName, cancellationToken);
        if (file == null)
        {
            return;
        }
        using var stream = new MemoryStream();
        await AutoTextSubsystem.LoadContentAsync(file, stream, cancellationToken);
        stream.Seek(0, SeekOrigin.Begin);
        await editorControl.InsertTemplateAsync(stream, Encoding.UTF8, true);
        var job = JobSubsystem.GetCurrentJob();
        if (job != null)
        {
            job.AutoTextCharacters += (int)stream.Length;
            job.IsModified = true;
        }
    }

    /// <summary>A problem-list section is inserted as its heading followed by its content.</summary>
    private async Task InsertPatientProblemIntoTranscriptionAsync(PatientProblemViewModel patientProblem)
    {
        using var stream = new MemoryStream();
        await patientProblem.SaveDocumentAsync(stream);
        string content = Encoding.UTF8.GetString(stream.ToArray());
        editorControl.InsertHTML($"<p><b>{System.Net.WebUtility.HtmlEncode(patientProblem.Name)}</b></p>{content}");
    }

    private async Task InsertPatientProblemsIntoTranscriptionAsync(IEnumerable<PatientProblemViewModel> patientProblems)
    {
        foreach (var patientProblem in patientProblems.OrderBy(i => i.SortOrder))
        {
            await InsertPatientProblemIntoTranscriptionAsync(patientProblem);
        }
    }

    /// <summary>
    /// The patient's problem-list sections: one per client category, holding the patient's saved
    /// content for it when there is any.
    /// </summary>
    private async Task<List<PatientProblemViewModel>> RefreshPatientProblemListCategoriesAsync(Uri problemListURL, Uri clientId, Uri clientURL, IProxy proxy, Session session, CancellationToken cancellationToken)
    {
        var client = await CachingSubsystem.GetClientAsync(clientId, clientURL, cancellationToken);
        var categories = client?.ProblemListCateogiresURL == null
            ? Enumerable.Empty<Solridex.InScribe.ServiceProxy.Containers.ClientProblemListCategoryContainer>()
            : await proxy.GetClientProblemListCategoriesAsync(client.ProblemListCateogiresURL, session.Token, cancellationToken);
        var patientCategories = problemListURL == null
            ? new List<Solridex.InScribe.ServiceProxy.Containers.PatientProblemListCategoryContainer>()
            : (await proxy.GetClientPatientProblemListCategoriesAsync(problemListURL, session.Token, cancellationToken)).ToList();
        var result = new List<PatientProblemViewModel>();
        foreach (var category in categories)
        {
            var viewModel = ViewModelFactory.CreatePatientProblemViewModel(DatabaseSubsystem.Update(category));
            var patientCategory = patientCategories.FirstOrDefault(i => i.Content?.Id == viewModel.CategoryId);
            if (patientCategory != null)
            {
                viewModel.Id = patientCategory.Id;
                viewModel.ProblemURL = patientCategory.EditMediaURL;
                var content = await proxy.GetPatientProblemListCategoryContentAsync(patientCategory.EditMediaURL, session.Token, cancellationToken);
                using var stream = new MemoryStream(Encoding.UTF8.GetBytes(content?.ContentString ?? string.Empty));
                await viewModel.LoadDocumentAsync(stream);
            }
            result.Add(viewModel);
        }
        return result.OrderBy(i => i.SortOrder).ToList();
    }

    /// <summary>The current patient's problem-list section of that name; null when there is none.</summary>
    private async Task<PatientProblemViewModel> GetPatientProblemSectionByNameAsync(string name, CancellationToken cancellationToken)
    {
        var job = JobSubsystem.GetCurrentJob();
        var session = SessionSubsystem.GetCurrentSession();
        if (job?.Client == null || job.Patient?.Code == null || session == null || !DatabaseSubsystem.TryGetClient(job.Client, out var client))
        {
            return null;
        }
        var proxy = GetProxy();
        var patients = await proxy.PostClientPatientsSearchAsync(ModelFactory.CreatePatientSearch(job.Patient.Code), client.PatientsSearchURL, session.Token, cancellationToken);
        var patient = patients.FirstOrDefault();
        if (patient == null)
        {
            return null;
        }
        var sections = await RefreshPatientProblemListCategoriesAsync(patient.ProblemListURL, job.Client, job.ClientURL, proxy, session, cancellationToken);
        return sections.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    #endregion
}
