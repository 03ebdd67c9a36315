/*
 * Wires up the main window's commands. The method first derives condition flows from five sources:
 * the window's view model (through a Source filled at the end), the session, the current job, the
 * audio player and the header configuration. It also picks up a set of editor control containers.
 * Each view model command is then built by CreateCommand or CreateCommandWithParameter from a
 * name, the flows it depends on, a handler and, for many commands, an Operation with a status
 * description. Many flows, such as jobFlow and isJobNotDoneFlow, are shared across dozens of
 * commands. The view model source and three subsystem containers are filled after every command
 * exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Session;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.InScribe.Controls;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.NewTranscription;
using Solridex.InScribe.Windows.Options;
using Job = Solridex.InScribe.Subsystems.Job;
using Operation = Solridex.InScribe.Subsystems.Operation;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow
{
  /// <summary>
  /// Builds the flows as locals so several commands can share them. For example,
  /// isMediaPlayerAvailableFlow is passed to the six transport commands, the four dictation-index
  /// commands and SetVolume.
  /// </summary>
  private void InitializeCommandBindings()
  {
    // Upper-cases the value with the invariant culture before matching, so "audio/x-wav" and
    // "Audio/MPEG" both pass while "audio/ogg" does not. A null value makes ?. produce null, which
    // matches neither pattern, so it yields false. Both the dictation and the correction
    // media-type filters use this check.
    bool IsMediaTypeValid(string? mediaType) =>
      mediaType?.ToUpperInvariant() is "AUDIO/MPEG" or "AUDIO/X-WAV";

    // Starts without a view model. It receives MainWindowViewModel through the Fill call at the
    // end of the method, and every flow built on mwvmSource reads its properties from that
    // instance.
    var mwvmSource = new Source<MainWindowViewModel>();

    // Aliases the audio player container. That same container is filled with AudioPlayerSubsystem
    // at the end, which is where CanUseMediaControls is read from.
    var asSource = _AudioPlayerSubsystemContainer;
    // Session source shared by most commands. Permission flows such as canUploadFlow and the
    // company user settings are derived from it.
    var sessionFlow = __sessionContainer;

    // Two complementary tests on IsTrainingMode. The true flow is given to SelectTrainingLessons
    // and the false flow to ViewFeedback.
    var isTrainingModeFlow = sessionFlow.PropertyEquals(nameof(Session.IsTrainingMode), static s => s.IsTrainingMode, true);
    var isNotTrainingModeFlow = sessionFlow.PropertyEquals(nameof(Session.IsTrainingMode), static s => s.IsTrainingMode, false);
    // Uses a string literal for the property name rather than nameof. The flow is passed only to
    // ShowShortcutKeyList, together with sessionFlow.
    var shortcutSettingsFlow = mwvmSource.PropertyNotNull("ShortcutSettings", static mwvm => mwvm.ShortcutSettings);

    // CanViewPool is unwrapped by PropertyHasValue and then tested by IsTrue. ShowPool is the one
    // command given this flow.
    IFlow<bool> canViewPoolFlow =
      mwvmSource
        .PropertyHasValue(nameof(MainWindowViewModel.CanViewPool), static vm => vm.CanViewPool)
        .IsTrue();

    // Maps each session value through CompanyUserSettingsFunc. The two permission flows below both
    // derive from this single mapping rather than calling the function separately.
    IFlow<CompanyUserSettings> companyUserSettingsForSession = sessionFlow.Select(CompanyUserSettingsFunc);

    // Passed to NewTranscription alongside sessionFlow.
    IFlow<bool> canCreateNewTranscriptionsFlow =
      companyUserSettingsForSession
        .Select(static settings => settings.CanCreateNewTranscriptions)
        .IsTrue();

    // The property pattern also matches a null settings object, yielding false instead of
    // throwing. A null result from CompanyUserSettingsFunc therefore reads as no permission to
    // view priors.
    IFlow<bool> canViewPriorTransctiptionFlow =
      companyUserSettingsForSession
        .Select(static i => i is { CanViewPriorTranscriptions: true })
        .IsTrue();

    // Current-job source. It is the base of most job-derived flows and is passed directly to most
    // commands that act on the job.
    var jobFlow = __jobContainer;

    // Matches when IsDone is false. Commands that change job content take this flow, while
    // read-only ones such as Find, JumpToDictationIndex and ShowMTNotes leave it out.
    var isJobNotDoneFlow =
      jobFlow.PropertyEquals(nameof(Job.Job.IsDone), static i => i.IsDone, false);

    // A job flow produced by TransferSubsystem from jobFlow. Lock, Copy Transcription, Copy
    // Dictation, Copy Dictation And Header, Split and Complete use it in place of jobFlow and
    // isJobNotDoneFlow.
    IFlow<Job.Job> groundedJobFlow = TransferSubsystem.CreateGroundedJobFlow(jobFlow);

    // Requires non-null PoolSettings, a non-null CanViewPrior, and that value being true.
    // ViewPriorTranscriptions receives both this pool-level switch and the company-level
    // canViewPriorTransctiptionFlow.
    var jobAllowsToViewPriorFlow =
      jobFlow
        .PropertyNotNull(nameof(Job.Job.PoolSettings), static i => i.PoolSettings)
        .PropertyHasValue(nameof(PoolSettings.CanViewPrior), static i => i.CanViewPrior)
        .IsTrue();

    // Header configuration source. It is passed to the patient and appointment searches and to
    // PreviewDemographics.
    var hceFlow = __headerConfigurationContainer;

    // Non-null patient of the current job. It is the base for jobPatientFullNameFlow and
    // jobPatientCodeFlow and is also passed directly to patient-related commands.
    var jobPatientFlow = jobFlow.PropertyNotNull(nameof(Job.Patient), static i => i.Patient);

    // QA level choice is offered when the pool marks QA optional or allows choosing the level, but
    // never for a correction job. A missing PoolSettings counts as neither option, and a null or
    // zero CorrectionTranscriptionID counts as not a correction. Example: QAIsOptional true with
    // CorrectionTranscriptionID 57 leaves the flow empty.
    var jobCanChooseLevelFlow = 
      jobFlow.Select(
        static job =>
        {
          var poolSettings = job.PoolSettings;

          bool isOptional = poolSettings?.QAIsOptional ?? false;

          bool canChooseLevel = poolSettings?.CanChooseQALevel ?? false;

          bool isCorrection = (job.CorrectionTranscriptionID ?? 0) != 0;

          return (isOptional || canChooseLevel) && !isCorrection;
        })
        .IsTrue();

    // Dictation index present on the job. Jump and Clear take this flow, while Mark and Insert do
    // not, since they are what set an index.
    var dictationIndexJobFlow = jobFlow.PropertyHasValue(nameof(Job.Job.DictationIndex), static i => i.DictationIndex);

    // Drops null and empty Comments. ClearComments is given this flow, so a job whose Comments is
    // "" produces no value here.
    var commentsFlow =
      jobFlow
        .Property(nameof(Job.Job.Comments), static i => i.Comments)
        .Filter(static i => !string.IsNullOrEmpty(i));

    // Property name given as a literal. A null or empty selected canned comment is filtered out
    // before InsertCannedComment sees the flow.
    var cannedCommentFlow =
      mwvmSource
        .Property("SelectedCannedComment", static i => i.SelectedCannedComment)
        .Filter(static i => !string.IsNullOrEmpty(i));

    // Same non-empty filter, applied to the selected auto text item. The result is passed to
    // InsertAutoText.
    var autoTextFlow =
      mwvmSource
        .Property("SelectedAutoTextItem", static i => i.SelectedAutoTextItem)
        .Filter(static i => !string.IsNullOrEmpty(i));

    // Only DeleteCommentTag takes the selected tag. AddCommentTag depends on the job flows alone.
    var selectedCurrentCommentTagFlow = 
      mwvmSource
        .PropertyNotNull(nameof(MainWindowViewModel.SelectedCurrentCommentTag), static i => i.SelectedCurrentCommentTag);

    // A job without PoolSettings counts as not invalidatable, because the null-conditional falls
    // back to false. The result gates InvalidateTranscription.
    var canInvalidateFlow =
      jobFlow
        .Select(static i => i.PoolSettings?.CanInvalidate ?? false)
        .IsTrue();

    // Job has a TranscriptionID. RepoolTranscription and FindExistingTranscription take it.
    var transctiptionIDJobFlow = jobFlow.PropertyHasValue(nameof(Job.Job.TranscriptionID), static i => i.TranscriptionID);

    // Reads CanUploadContent from the session's UserSettings. EditPatient is the command given
    // this flow.
    IFlow<bool> canUploadFlow = sessionFlow
      .Select(s => s.UserSettings.CanUploadContent)
      .IsTrue();

    // OrderNumber must be neither null nor empty. It feeds SearchAppointmentsByOrderNumber.
    var orderNumberFlow = jobFlow
      .Property(nameof(Job.Job.OrderNumber), static i => i.OrderNumber)
      .IsNotNullOrEmpty();

    mwvmSource.PropertyNotNull(nameof(MainWindowViewModel.SelectedAuthenticator), static i => i.SelectedAuthenticator);

    // Selected authenticator. It is used by the delete and move commands and as the item located
    // by authenticatorPositionFlow below.
    var currentJobAuthenticatorFlow =
      mwvmSource.PropertyNotNull(
        nameof(MainWindowViewModel.SelectedAuthenticator),
        static i => i.SelectedAuthenticator);

    // Selected associate. EditCC and MakeAssociatePrimary take it.
    var currentJobAssociateFlow =
      mwvmSource.PropertyNotNull(
        nameof(MainWindowViewModel.SelectedCurrentAssociate),
        static i => i.SelectedCurrentAssociate);

    // Typed associate name with null and empty values filtered out. It is passed to
    // SearchAssociateByFullName.
    var availableAssociateNameChanged =
      mwvmSource
        .Property(nameof(MainWindowViewModel.AvailableAssociateName), static i => i.AvailableAssociateName)
        .Filter(static i => !string.IsNullOrEmpty(i));

    // Selected discrete data field. Shared by EditDiscreteData and DeleteDiscreteData.
    var currentDiscreteDataFlow =
      mwvmSource
        .PropertyNotNull(
          nameof(MainWindowViewModel.SelectedDiscreteDataField),
          static i => i.SelectedDiscreteDataField);

    mwvmSource
      .PropertyNotNull(
        nameof(MainWindowViewModel.SelectedQARating),
        static i => i.SelectedQARating);

    // The as cast yields null when SelectedQARating is not a QARatingViewModel, so a selection of
    // another type looks the same as no selection to PropertyNotNull. AddQARating and
    // AddOrSelectQARating take this flow.
    var currentQARatingFeedbackFlow =
      mwvmSource
        .PropertyNotNull(
          nameof(MainWindowViewModel.SelectedQARating),
          static i => i.SelectedQARating as QARatingViewModel);

    // Reads the same SelectedQARating but casts to QAFeedbackRatingViewModel. Which of the two
    // flows carries a value thus depends on the selection's runtime type. RemoveQARating and
    // SelectQARating take this one.
    var selectedQAFeedbackRatingFlow =
      mwvmSource
        .PropertyNotNull(
          nameof(MainWindowViewModel.SelectedQARating),
          static i => i.SelectedQARating as QAFeedbackRatingViewModel);


    // Job author. It is required by both template commands and by SearchAppointmentsByAuthor.
    var jobAuthorFlow = jobFlow.PropertyNotNull(nameof(Job.Job.Author), static i => i.Author);
    // DocumentType is needed in addition to the author by GetDocumentTemplates.
    var jobDocumentTypeFlow = jobFlow.PropertyNotNull(nameof(Job.Job.DocumentType), static i => i.DocumentType);
    // AppointmentDate must have a value for SearchAppointmentsByAuthor.
    var jobAppointmentDateFlow = jobFlow.PropertyHasValue(nameof(Job.Job.AppointmentDate), static i => i.AppointmentDate);
    // FullName is taken without a filter here. The non-empty test is applied where
    // SearchPatientsByFullName is built.
    var jobPatientFullNameFlow = jobPatientFlow.Property(nameof(Job.Patient.FullName), static i => i.FullName);

    // Patient code that is neither null nor empty. It feeds InsertProblemList, EditProblemList,
    // SearchPatientsByID and SearchAppointmentsByPatient.
    var jobPatientCodeFlow =
      jobPatientFlow
        .Property(nameof(Job.Patient.Code), static i => i.Code)
        .IsNotNullOrEmpty();

    // The == true comparison maps a null ShowRatingsTab to false, so only an explicit true
    // matches. JumpToQARatings takes this flow.
    var showRatingsTabFlow = 
      mwvmSource
        .PropertyEquals(nameof(MainWindowViewModel.ShowRatingsTab), static i => i.ShowRatingsTab == true, true);

    // Same == true mapping for ShowSTTDraftsTab. It gates JumpToSTTDraft.
    var showSTTDraftsTabFlow =
      mwvmSource
        .PropertyEquals(nameof(MainWindowViewModel.ShowSTTDraftsTab), static i => i.ShowSTTDraftsTab == true, true);

    // Compares the content type's AbsoluteUri against one fixed URI using ordinary string
    // equality, which is case-sensitive and exact. AddSection and AddSubsection take the resulting
    // flag.
    var jobContentTypeFlow =
      jobFlow
        .PropertyNotNull(
          nameof(Job.Job.TranscriptionContentType), static i => i.TranscriptionContentType)
        .Select(static i => i.AbsoluteUri == "http://atom.solridex.com/ContentType/CDA")
        .IsTrue();

    // Needs a non-null Client for which IsTemplateClient returns true. Among the problem-list
    // commands, only InsertProblemList takes this flow.
    var locationCanBeChangedFlow =
      jobFlow
        .PropertyNotNull(
          nameof(Job.Job.Client),
          static i => i.Client)
        .Select(IsTemplateClient)
        .IsTrue();

    // Re-reads AvailableJobs when the collection changes and passes it on only when it holds more
    // than one job. With a single job, 1 > 1 is false; with two jobs, the predicate holds. Next
    // and Previous job use this flow.
    var availableJobsAvailableFlow =
      mwvmSource
        .PropertyNotNull(nameof(MainWindowViewModel.AvailableJobs), static i => i.AvailableJobs)
        .CollectionChanged()
        .Filter(static i => i.Count > 1);

    // ZoomLevel values that CanDecreaseZoomLevel accepts. DecreaseEditorZoomLevel is given this
    // flow.
    IFlow<double> zoomLevelMinBoundary =
      mwvmSource
        .FilterProperty(nameof(MainWindowViewModel.ZoomLevel), static i => i.ZoomLevel, CanDecreaseZoomLevel);

    // Same property filtered through CanIncreaseZoomLevel. It gates IncreaseEditorZoomLevel.
    IFlow<double> zoomLevelMaxBoundary =
      mwvmSource
        .FilterProperty(nameof(MainWindowViewModel.ZoomLevel), static i => i.ZoomLevel, CanIncreaseZoomLevel);

    // The length test is strict, so a dictation of exactly 1 second fails and one of 1.5 seconds
    // passes.
    var dictationLengthFlow =
      jobFlow
        .PropertyHasValue(nameof(Job.Job.DictationLength), static i => i.DictationLength)
        .Filter(static i => i > TimeSpan.FromSeconds(1));

    // Uses the local IsMediaTypeValid, so only the two listed audio types pass, in any letter
    // case.
    var dictationMediaTypeFlow =
      jobFlow
        .PropertyNotNull(nameof(Job.Job.DictationMediaType), static i => i.DictationMediaType)
        .Filter(IsMediaTypeValid);

    FlowFactory.Join(dictationLengthFlow, dictationMediaTypeFlow).Select(static i => true);

    // Correction playback needs three job facts. HasCorrectionDictation must be true, the
    // correction length must be over one second, and the correction media type must be valid.
    var hasCorrectionDictationFlow =
      jobFlow.PropertyEquals(nameof(Job.Job.HasCorrectionDictation), static i => i.HasCorrectionDictation, true);

    // Strict comparison as with the main dictation. A 0.8-second correction recording with type
    // "audio/mpeg" still fails this test.
    var correctionDictationLengthFlow =
      jobFlow
        .PropertyHasValue(nameof(Job.Job.CorrectionDictationLength), static i => i.CorrectionDictationLength)
        .Filter(static i => i > TimeSpan.FromSeconds(1));

    var correctionDictationMediaTypeFlow =
      jobFlow
        .PropertyNotNull(nameof(Job.Job.CorrectionDictationMediaType), static i => i.CorrectionDictationMediaType)
        .Filter(IsMediaTypeValid);

    // Join combines the three correction conditions. Select replaces the combined value with true,
    // so the result is typed IFlow<bool> for ToggleCorrectionPlayback.
    IFlow<bool> dictationCorrectionsAvailableFlow =
      FlowFactory
        .Join(hasCorrectionDictationFlow, correctionDictationLengthFlow, correctionDictationMediaTypeFlow)
        .Select(static i => true);

    // Reads CanUseMediaControls from the audio player container, not from the view model. It is
    // shared by the transport commands, the dictation-index commands other than Clear, and
    // SetVolume.
    var isMediaPlayerAvailableFlow =
      asSource.PropertyEquals(nameof(AudioPlayerSubsystem.CanUseMediaControls), static i => i.CanUseMediaControls, true);

    // IsASR true. Both voice-cursor commands depend on it.
    var isASRFlow =
      mwvmSource.PropertyEquals(nameof(MainWindowViewModel.IsASR), static i => i.IsASR, true);

    // MTNotesEntry present. ShowMTNotes takes it.
    var mtNotesEntryAvailableJobFlow =
      jobFlow.PropertyNotNull(nameof(Job.Job.MTNotesEntry), static i => i.MTNotesEntry);

    // Locates the selected authenticator within CurrentJobAuthenticators and is re-evaluated when
    // that collection changes. Each value carries Index and Count, which the two move flows test.
    var authenticatorPositionFlow =
      mwvmSource
        .PropertyNotNull(nameof(MainWindowViewModel.CurrentJobAuthenticators), static i => i.CurrentJobAuthenticators)
        .CollectionChanged()
        .Position(currentJobAuthenticatorFlow);

    // The first entry (Index 0) fails this test, so it cannot be offered a move up.
    var canMoveAuthenticatorUpFlow =
      authenticatorPositionFlow.Filter(static i => i.Index > 0);

    // With three authenticators, Index 2 fails (2 < 2 is false) and Index 1 passes, so the last
    // entry cannot be moved down.
    var canMoveAuthenticatorDownFlow =
      authenticatorPositionFlow.Filter(static i => i.Index < i.Count - 1);

    // Passes when no current associate has creation type Patient. A null type becomes the enum
    // default through GetValueOrDefault before the comparison. All returns true for an empty
    // collection, so a job with no associates also passes. CreatePatientAssociate uses this
    // together with jobPatientFlow.
    IFlow<bool> isPatientAssociatesModeAFlow =
      mwvmSource
        .PropertyNotNull(nameof(MainWindowViewModel.CurrentJobAssociates), static i => i.CurrentJobAssociates)
        .Filter(static i => i.All(static j => j.AssociateCreationType.GetValueOrDefault() != AssociateCreationType.Patient))
        .Select(static i => true);

    // Control containers for the header panels. patientIDGroup is passed to every demographic
    // JumpTo command, while the others are each paired with a single Jump and a single OnFocus
    // command.
    IFlow<UIElement> patientIDGroup = __demographicsControlContainer;
    IFlow<TranscriptionCCsControl> jobCCControl = __ccControlContainer;
    IFlow<AdditionalAuthenticatorsControl> additionalAuthenticatorsControl = __additionalAuthenticatorsControlContainer;
    IFlow<CommentTagsControl> commentTagsControl = __commentTagsControlContainer;
    IFlow<CommentsControl> commentsControl = __commentsControlContainer;
    IFlow<DiscreteDataControl> discreteDataControl = __discreteDataControlContainer;

    // One container per demographic field. Each JumpTo command below pairs patientIDGroup with one
    // of these and windowConfigurationFlow, and all of them share OnJumpToDemographicsFieldAsync.
    IFlow<UIElement> patientTypeIDGroup = __patientIdControlContainer;
    IFlow<UIElement> patientNameGroup = __patientNameControlContainer;
    IFlow<UIElement> patientGenderGroup = __patientGenderControlContainer;
    IFlow<UIElement> patientBirthdateGroup = __patientBirthdateControlContainer;
    IFlow<UIElement> appointmentDateGroup = __appointmentDateControlContainer;
    IFlow<UIElement> orderNumberGroup = __orderNumberControlContainer;
    IFlow<UIElement> authorIDGroup = __authorControlContainer;
    IFlow<UIElement> documentTypeGroup = __documentTypeControlContainer;
    IFlow<UIElement> locationGroup = __locationControlContainer;
    IFlow<UIElement> patientLetterGroup = __patientLetterControlContainer;
    IFlow<UIElement> userField1 = __userField1ControlContainer;
    IFlow<UIElement> userField2 = __userField2ControlContainer;
    IFlow<UIElement> userField3 = __userField3ControlContainer;
    IFlow<UIElement> userField4 = __userField4ControlContainer;
    IFlow<UIElement> userField5 = __userField5ControlContainer;

    // Volume strictly below 1.0 feeds SetVolumeLouder. A volume of exactly 1.0 fails the
    // predicate.
    IFlow<decimal> dictationVolumeMinimumBoundaryHit =
      mwvmSource
        .Property(nameof(MainWindowViewModel.DictationVolume), static i => i.DictationVolume)
        .Filter(static i => i < 1.0M);

    // Volume strictly above 0.1 feeds SetVolumeSofter. A volume of 0.1 fails the predicate.
    IFlow<decimal> dictationVolumeMinChanged =
      mwvmSource
        .Property(nameof(MainWindowViewModel.DictationVolume), static i => i.DictationVolume)
        .Filter(static i => i > 0.1M);

    // Speed strictly below 2.0 feeds SetPlaybackRateFaster. 2.0 fails and 1.9 passes.
    IFlow<decimal> dictationSpeedMaximumBoundaryHit =
      mwvmSource
        .Property(nameof(MainWindowViewModel.DictationSpeed), static i => i.DictationSpeed)
        .Filter(static i => i < 2.0M);

    // Speed strictly above 0.5 feeds SetPlaybackRateSlower. 0.5 fails and 0.6 passes.
    IFlow<decimal> dictationSpeedMinimumBoundaryHit =
      mwvmSource
        .Property(nameof(MainWindowViewModel.DictationSpeed), static i => i.DictationSpeed)
        .Filter(static i => i > 0.5M);

    // HasLatentInformation true. It gates ToggleSkipSilences.
    IFlow<bool> hasLatentInformationFlow =
      jobFlow
        .Property(nameof(Job.Job.HasLatentInformation), static i => i.HasLatentInformation)
        .IsTrue();

    // Read with Property, not PropertyNotNull, so the type stays nullable. Every demographic
    // JumpTo command receives it.
    IFlow<WindowConfigurationViewModel?> windowConfigurationFlow =
      mwvmSource
        .Property(nameof(MainWindowViewModel.WindowConfiguration), static i => i.WindowConfiguration);

    #region Command Bindings

    // Built from a name and handler alone, with no condition flows, as are ShowCharacterMap,
    // ShowDiscreteData and ShowComments.
    MainWindowViewModel.Exit = CreateCommand(nameof(MainWindowViewModel.Exit), OnExitAsync);

    // Explore, Backup and Restore all depend on the session alone. Only Backup and Restore carry
    // an Operation, whose descriptions come from LocalizationSubsystem.
    MainWindowViewModel.ExplorePersonalFiles =
      CreateCommand(
        nameof(MainWindowViewModel.ExplorePersonalFiles),
        sessionFlow,
        OnExplorePersonalFilesAsync);

    MainWindowViewModel.BackupPersonalFiles =
      CreateCommand(
        nameof(MainWindowViewModel.BackupPersonalFiles),
        sessionFlow,
        OnBackupPersonalFilesAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupOperation });

    MainWindowViewModel.RestorePersonalFiles =
      CreateCommand(
        nameof(MainWindowViewModel.RestorePersonalFiles),
        sessionFlow,
        OnRestorePersonalFilesAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreOperation });

    // Needs both the session and a current job, and carries a localized status description.
    MainWindowViewModel.PreviewTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.PreviewTranscription),
        sessionFlow,
        jobFlow,
        OnPreviewTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.PreviewTranscriptionStatus });

    // Command names here are literals rather than nameof values. The About and Support operations
    // use literal descriptions instead of localized ones.
    MainWindowViewModel.KnowledgeBase =
      CreateCommand("Knowledgebase", sessionFlow, OnKnowledgeBaseAsync);

    MainWindowViewModel.InScribeWebsite =
      CreateCommand(nameof(MainWindowViewModel.InScribeWebsite), sessionFlow, OnInScribeWebsiteAsync);

    MainWindowViewModel.AboutInScribe =
      CreateCommand(
        "About InScribe",
        sessionFlow,
        OnAboutInScribeAsync,
        new Operation.Operation { Description = "About InScribe..." });

    MainWindowViewModel.Support =
      CreateCommand(
        "Support",
        sessionFlow,
        OnSupportAsync,
        new Operation.Operation { Description = "Support..." });

    //bind save
    MainWindowViewModel.Save =
      CreateCommand(
        "Save",
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnSaveAsync,
        new Operation.Operation { Description = "Saving..." });

    // Session-only command without an Operation.
    MainWindowViewModel.StopDownloads =
      CreateCommand(nameof(MainWindowViewModel.StopDownloads), sessionFlow, OnStopDownloadsAsync);

    // Mark and Insert both require a job that is not done and usable media controls. Each carries
    // an Operation with no Description.
    MainWindowViewModel.MarkDictationIndex =
      CreateCommand(
        nameof(MainWindowViewModel.MarkDictationIndex),
        jobFlow,
        isJobNotDoneFlow,
        isMediaPlayerAvailableFlow,
        OnMarkDictationIndexAsync,
        new Operation.Operation());

    MainWindowViewModel.InsertDictationIndex =
      CreateCommand(
        nameof(MainWindowViewModel.InsertDictationIndex),
        jobFlow,
        isJobNotDoneFlow,
        isMediaPlayerAvailableFlow,
        OnInsertDictationIndexAsync,
        new Operation.Operation());

    // Takes dictationIndexJobFlow where Mark and Insert take isJobNotDoneFlow, so jumping to an
    // index does not depend on IsDone.
    MainWindowViewModel.JumpToDictationIndex =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToDictationIndex),
        jobFlow,
        dictationIndexJobFlow,
        isMediaPlayerAvailableFlow,
        OnJumpToDictationIndexAsync,
        new Operation.Operation());

    // Clearing needs both a job that is not done and an existing dictation index. Its command name
    // is the literal "ClearIndex".
    MainWindowViewModel.ClearDictationIndex =
      CreateCommand(
        "ClearIndex",
        jobFlow,
        isJobNotDoneFlow,
        dictationIndexJobFlow,
        OnClearDictationIndexAsync,
        new Operation.Operation());

    // CreateCommandWithParameter builds seven commands here: SetPlaybackRate, SetVolume,
    // SearchPatientsByFullName, SetEditorZoomLevel, and the Author, Location and DocumentType
    // change commands.
    MainWindowViewModel.SetPlaybackRate =
      CreateCommandWithParameter(
        "Set Playback Rate",
        sessionFlow,
        OnSetPlaybackRateAsync);

    // Depends on the session only, without the speed boundary flows used by Faster and Slower.
    MainWindowViewModel.SetPlaybackRateToNormal =
      CreateCommand(
        nameof(MainWindowViewModel.SetPlaybackRateToNormal),
        sessionFlow,
        OnResetPlaybackRateAsync);

    // Named after IncreasePlaybackRate and gated by the speed < 2.0 flow rather than by the
    // session.
    MainWindowViewModel.SetPlaybackRateFaster =
      CreateCommand(
        nameof(MainWindowViewModel.IncreasePlaybackRate),
        dictationSpeedMaximumBoundaryHit,
        OnIncreasePlaybackRateAsync);

    // Named after DecreasePlaybackRate and gated by the speed > 0.5 flow.
    MainWindowViewModel.SetPlaybackRateSlower =
      CreateCommand(
        nameof(MainWindowViewModel.DecreasePlaybackRate),
        dictationSpeedMinimumBoundaryHit,
        OnDecreasePlaybackRateAsync);

    // Parameterised volume set. It needs session, job and usable media controls.
    MainWindowViewModel.SetVolume =
      CreateCommandWithParameter(
        nameof(MainWindowViewModel.SetVolume),
        sessionFlow,
        jobFlow,
        isMediaPlayerAvailableFlow,
        OnSetVolumeAsync);

    // Named after IncreaseVolume and gated by the volume < 1.0 flow.
    MainWindowViewModel.SetVolumeLouder =
      CreateCommand(
        nameof(MainWindowViewModel.IncreaseVolume),
        dictationVolumeMinimumBoundaryHit,
        OnIncreaseVolumeAsync);

    // Named after DecreaseVolume and gated by the volume > 0.1 flow.
    MainWindowViewModel.SetVolumeSofter =
      CreateCommand(
        nameof(MainWindowViewModel.DecreaseVolume),
        dictationVolumeMinChanged,
        OnDecreaseVolumeAsync);

    // Uses the joined correction flow, plus job and not-done conditions.
    MainWindowViewModel.ToggleCorrectionPlayback =
      CreateCommand(
        nameof(MainWindowViewModel.ToggleCorrectionPlayback),
        jobFlow,
        isJobNotDoneFlow,
        dictationCorrectionsAvailableFlow,
        OnToggleCorrectionPlaybackAsync,
        new Operation.Operation { Description = "Toggling correction playback..." });

    // Both voice-cursor commands depend on isASRFlow alone.
    MainWindowViewModel.MoveVoiceToEditCursor =
      CreateCommand(
        nameof(MainWindowViewModel.MoveToEditCursor),
        isASRFlow,
        OnMoveVoiceToEditCursorAsync,
        new Operation.Operation { Description = "Moving voice to cursor..." });

    MainWindowViewModel.AttachVoiceCursorToEditCursor =
      CreateCommand(
        nameof(MainWindowViewModel.AttachVoiceCursor),
        isASRFlow,
        OnAttachVoiceCursorToEditCursorAsync);

    // Depends on latent information in the job, not on the media player flow.
    MainWindowViewModel.ToggleSkipSilences =
      CreateCommand(
        nameof(MainWindowViewModel.ToggleSkipSilences),
        hasLatentInformationFlow,
        OnSkipSilencesAsync);

    // Find only needs a job. Replace, below, also requires the job not to be done.
    MainWindowViewModel.Find =
      CreateCommand(
        nameof(MainWindowViewModel.Find),
        jobFlow,
        OnFindAsync);

    MainWindowViewModel.Replace =
      CreateCommand(
        nameof(MainWindowViewModel.FindReplace),
        jobFlow,
        isJobNotDoneFlow,
        OnReplaceAsync);

    // Gated by the company permission flow derived from the session, with a localized status.
    MainWindowViewModel.NewTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.NewTranscription),
        sessionFlow,
        canCreateNewTranscriptionsFlow,
        OnNewTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.NewTranscriptionWindow.Status });

    // Registered under the MarkForClientReview name.
    MainWindowViewModel.MarkForReview =
      CreateCommand(
        nameof(MainWindowViewModel.MarkForClientReview),
        jobFlow,
        isJobNotDoneFlow,
        OnMarkForReviewAsync,
        new Operation.Operation { Description = "Marking for review..." });

    // Adds jobCanChooseLevelFlow to the usual session, job and not-done conditions, so pool QA
    // settings and the correction ID decide availability.
    MainWindowViewModel.MarkForQA =
      CreateCommand(
        nameof(MainWindowViewModel.MarkForQA),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobCanChooseLevelFlow,
        OnMarkForQAAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideOperation });

    // Uses groundedJobFlow alone and has no Operation.
    MainWindowViewModel.LockTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.LockTranscription),
        groundedJobFlow,
        OnLockTranscriptionAsync);

    // The copy, split and complete commands below share the pattern sessionFlow plus
    // groundedJobFlow with a localized Operation.
    MainWindowViewModel.CopyTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.CopyTranscription),
        sessionFlow,
        groundedJobFlow,
        OnCopyTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTranscriptionOperation });

    MainWindowViewModel.CopyDictation =
      CreateCommand(
        nameof(MainWindowViewModel.CopyDictation),
        sessionFlow,
        groundedJobFlow,
        OnCopyDictationAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationOperation });

    MainWindowViewModel.CopyDictationAndHeader =
      CreateCommand(
        nameof(MainWindowViewModel.CopyDictationAndHeader),
        sessionFlow,
        groundedJobFlow,
        OnCopyDictationAndHeaderAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationAndHeaderOperation });

    MainWindowViewModel.SplitTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.SplitTranscription),
        sessionFlow,
        groundedJobFlow,
        OnSplitTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionStatus });

    // Invalidation needs the pool's CanInvalidate in addition to a job that is not done.
    MainWindowViewModel.InvalidateTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.InvalidateTranscription),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        canInvalidateFlow,
        OnInvalidateTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InvalidateOperation });

    // Repool needs a TranscriptionID but does not take isJobNotDoneFlow.
    MainWindowViewModel.RepoolTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.Repool),
        sessionFlow,
        jobFlow,
        transctiptionIDJobFlow,
        OnRepoolTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.RepoolOperation });

    // Spellcheck uses the job and not-done flows without the session.
    MainWindowViewModel.SpellCheck =
      CreateCommand(
        nameof(MainWindowViewModel.SpellCheck),
        jobFlow,
        isJobNotDoneFlow,
        OnSpellcheckAsync,
        new Operation.Operation { Description = "Performing spellcheck..." });

    MainWindowViewModel.CompleteTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.CompleteTranscription),
        sessionFlow,
        groundedJobFlow,
        OnCompleteTranscriptionAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CompleteJobStatus });

    // Next and Previous take the more-than-one-job flow before jobFlow.
    MainWindowViewModel.SelectNextJob =
      CreateCommand(
        nameof(MainWindowViewModel.NextTranscription),
        availableJobsAvailableFlow,
        jobFlow,
        OnSelectNextJobAsync,
        new Operation.Operation { Description = "Selecting Next Job..." });

    MainWindowViewModel.SelectPreviousJob =
      CreateCommand(
        nameof(MainWindowViewModel.PreviousTranscription),
        availableJobsAvailableFlow,
        jobFlow,
        OnSelectPreviousJobAsync,
        new Operation.Operation { Description = "Selecting Previous Job..." });

    // Upload and DownloadNextJob depend on the session only. Upload's description is a literal
    // string, while DownloadNextJob's is localized.
    MainWindowViewModel.UploadJobs =
      CreateCommand(
        "Upload",
        sessionFlow,
        OnUploadJobsAsync,
        new Operation.Operation { Description = "Uploading Jobs..."});

    MainWindowViewModel.DownloadNextJob =
      CreateCommand(
        nameof(MainWindowViewModel.DownloadNextJob),
        sessionFlow,
        OnDownloadNextJobAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNext });

    // Needs a TranscriptionID and a job that is not done.
    MainWindowViewModel.FindExistingTranscription =
      CreateCommand(
        nameof(MainWindowViewModel.FindExistingTranscription),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        transctiptionIDJobFlow,
        OnFindExistingTranscriptionAsync,
        new Operation.Operation { Description = "Finding Existing Transcription ..." });

    // ReprocessInstaNote and the two highlight commands depend on session and job only, without
    // the not-done condition.
    MainWindowViewModel.ReprocessInstaNote =
      CreateCommand(
        nameof(MainWindowViewModel.ReprocessInstaNote),
        sessionFlow,
        jobFlow,
        OnReprocessInstaNoteJobAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ReprocessInstaNote });

    MainWindowViewModel.HighlightMedicalTerms =
      CreateCommand(
        nameof(MainWindowViewModel.HighlightMedicalTerms),
        sessionFlow,
        jobFlow,
        OnHighlightMedicalTerms,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.HighlightMedicalTerms });

    MainWindowViewModel.HighlightPHITerms =
      CreateCommand(
        nameof(MainWindowViewModel.HighlightPHITerms),
        sessionFlow,
        jobFlow,
        OnHighlightPHITerms,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.HighlightPHITerms });

    // Clear remaining fields and jump to next field both act on a job that is not done.
    MainWindowViewModel.ClearRemainingFields =
      CreateCommand(
        nameof(MainWindowViewModel.ClearRemainingFields),
        jobFlow,
        isJobNotDoneFlow,
        OnClearRemainingFieldsAsync,
        new Operation.Operation { Description = "Clearing fields..." });

    MainWindowViewModel.JumpToNextField =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToNextField),
        jobFlow,
        isJobNotDoneFlow,
        OnJumpToNextFieldAsync,
        new Operation.Operation { Description = "Next field..." });

    // Editing the patient also requires the session's CanUploadContent permission.
    MainWindowViewModel.EditPatient =
      CreateCommand(
        nameof(MainWindowViewModel.EditPatient),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        canUploadFlow,
        OnEditPatientAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.EditPatientOperation });

    // Name search passes the header configuration and the patient name and ID containers in
    // addition to the job conditions.
    MainWindowViewModel.SearchPatientsByName =
      CreateCommand(
        nameof(MainWindowViewModel.PatientNameSearch),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        hceFlow,
        patientNameGroup,
        patientTypeIDGroup,
        OnSearchPatientsByNameAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatients });

    // The full name's non-empty test is attached here, so a patient with a blank FullName does not
    // satisfy this command's conditions.
    MainWindowViewModel.SearchPatientsByFullName =
      CreateCommandWithParameter(
        nameof(MainWindowViewModel.PatientsFullNameSearch),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobPatientFlow,
        jobPatientFullNameFlow.IsNotNullOrEmpty(),
        patientTypeIDGroup,
        patientNameGroup,
        hceFlow,
        OnSearchPatientsByFullNameAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatients });

    // Inserting a problem list needs a patient with a code and a client accepted by
    // IsTemplateClient.
    MainWindowViewModel.InsertProblemList =
      CreateCommand(
        nameof(MainWindowViewModel.InsertProblemList),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobPatientFlow,
        jobPatientCodeFlow,
        locationCanBeChangedFlow,
        OnInsertProblemListAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInserting });

    // Editing a problem list needs the patient code but not the client check.
    MainWindowViewModel.EditProblemList =
      CreateCommand(
        nameof(MainWindowViewModel.EditProblemList),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobPatientCodeFlow,
        OnEditProblemListAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListEditing });

    // Combines the company permission and the pool's CanViewPrior, plus the job conditions.
    MainWindowViewModel.ViewPriorTranscriptions =
      CreateCommand(
        nameof(MainWindowViewModel.ViewPriorTranscriptions),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        canViewPriorTransctiptionFlow,
        jobAllowsToViewPriorFlow,
        OnViewPriorTranscriptionsAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorOperation });

    // Session-only command without an Operation.
    MainWindowViewModel.ShowAutoText =
      CreateCommand(
        nameof(MainWindowViewModel.ShowAutoText),
        sessionFlow,
        OnShowAutoTextAsync);

    // Dictation templates need an author. Document templates, below, also need a document type.
    MainWindowViewModel.GetDictationTemplates =
      CreateCommand(
        nameof(MainWindowViewModel.GetDictationTemplates),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobAuthorFlow,
        OnGetDictationTemplatesAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesStatus });

    MainWindowViewModel.GetDocumentTemplates =
      CreateCommand(
        nameof(MainWindowViewModel.GetDocumentTemplates),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobAuthorFlow,
        jobDocumentTypeFlow,
        OnGetDocumentTemplatesAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDocTemplateOperation });

    // Search by ID needs a patient code, the header configuration and the patient ID and name
    // containers.
    MainWindowViewModel.SearchPatientsByID =
      CreateCommand(
        nameof(MainWindowViewModel.PatientIDSearch),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobPatientFlow,
        jobPatientCodeFlow,
        patientTypeIDGroup,
        patientNameGroup,
        hceFlow,
        OnSearchPatientsByIDAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatients });

    // Search by author needs both the job author and an appointment date.
    MainWindowViewModel.SearchAppointmentsByAuthor =
      CreateCommand(
        nameof(MainWindowViewModel.AppointmentAuthorSearch),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobAuthorFlow,
        jobAppointmentDateFlow,
        hceFlow,
        patientTypeIDGroup,
        patientNameGroup,
        OnSearchAppointmentsByAuthorAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsStatus });

    // Search by patient needs a patient code but not the name container.
    MainWindowViewModel.SearchAppointmentsByPatient =
      CreateCommand(
        nameof(MainWindowViewModel.AppointmentsPatientSearch),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        jobPatientFlow,
        jobPatientCodeFlow,
        patientTypeIDGroup,
        hceFlow,
        OnSearchAppointmentsByPatientAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsStatus });

    // Search by order number needs a non-empty OrderNumber.
    MainWindowViewModel.SearchAppointmentsByOrderNumber =
      CreateCommand(
        nameof(MainWindowViewModel.AppointmentsOrderNumberSearch),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        orderNumberFlow,
        hceFlow,
        OnSearchAppointmentsByOrderNumberAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsStatus });

    // Insert author and insert associate share the session, job and not-done conditions.
    MainWindowViewModel.InsertAuthor =
      CreateCommand(
        nameof(MainWindowViewModel.InsertAuthor),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnInsertAuthorAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAuthorOperation });

    MainWindowViewModel.InsertAssociate =
      CreateCommand(
        nameof(MainWindowViewModel.InsertAssociate),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnInsertAssociateAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAssociateOperation });

    // Adding a section or subsection requires the job's content type to match the fixed URI tested
    // by jobContentTypeFlow.
    MainWindowViewModel.AddSection =
      CreateCommand(
        nameof(MainWindowViewModel.AddSection),
        jobFlow,
        isJobNotDoneFlow,
        jobContentTypeFlow,
        OnAddSection,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddSection });

    MainWindowViewModel.AddSubsection =
      CreateCommand(
        nameof(MainWindowViewModel.AddSubsection),
        jobFlow,
        isJobNotDoneFlow,
        jobContentTypeFlow,
        OnAddSubsection,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddSubsection });

    // Session-only command without an Operation.
    MainWindowViewModel.ShowTranscriptionLog =
      CreateCommand(
        nameof(MainWindowViewModel.ShowTranscriptionLog),
        sessionFlow,
        OnShowTranscriptionLogAsync);

    // Depends on the operation and jump subsystem containers rather than the session. Both
    // containers are filled at the end of the method.
    MainWindowViewModel.Jump =
      CreateCommand(
        nameof(MainWindowViewModel.Jump),
        _OperationSubsystemContainer,
        _JumpSubsystemContainer,
        OnJumpAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpOperation });

    // Depends on the view model source itself, as does MaximizeEditor.
    MainWindowViewModel.ResetPanelSizes =
      CreateCommand(
        nameof(MainWindowViewModel.ResetPanelSizes),
        mwvmSource,
        OnResetPanelSizesAsync);

    // Needs the session and CanViewPool true.
    MainWindowViewModel.ShowPool =
      CreateCommand(
        nameof(MainWindowViewModel.ShowPool),
        sessionFlow,
        canViewPoolFlow,
        OnShowPoolAsync);

    // Foot pedal configuration needs the session and carries a literal description.
    MainWindowViewModel.ConfigureFootPedal =
      CreateCommand(
        "Configure Foot Pedal",
        sessionFlow,
        OnConfigureFootPedalAsync,
        new Operation.Operation { Description = "Configuring Foot Pedal..." });

    // Available outside training mode, through isNotTrainingModeFlow.
    MainWindowViewModel.ViewFeedback =
      CreateCommand(
        nameof(MainWindowViewModel.ViewFeedback),
        sessionFlow,
        isNotTrainingModeFlow,
        OnViewFeedbackAsync);

    // The zoom commands use the flows filtered by CanDecreaseZoomLevel and CanIncreaseZoomLevel.
    MainWindowViewModel.DecreaseEditorZoomLevel =
      CreateCommand(
        nameof(MainWindowViewModel.DecreaseZoomLevel),
        zoomLevelMinBoundary,
        OnDecreaseZoomLevelAsync);

    MainWindowViewModel.IncreaseEditorZoomLevel =
      CreateCommand(
        nameof(MainWindowViewModel.IncreaseZoomLevel),
        zoomLevelMaxBoundary,
        OnIncreaseZoomLevelAsync);

    // Resetting zoom depends on jobFlow, not on a zoom boundary.
    MainWindowViewModel.SetDefaultZoomLevel =
      CreateCommand(
        nameof(MainWindowViewModel.SetDefaultZoomLevel),
        jobFlow,
        OnSetDefaultZoomLevelAsync);

    MainWindowViewModel.ShowCharacterMap =
      CreateCommand(
        nameof(MainWindowViewModel.ShowCharacterMap),
        OnShowCharacterMapAsync);

    // Character count needs session and job, with a localized status.
    MainWindowViewModel.GetCharacterCount =
      CreateCommand(
        nameof(MainWindowViewModel.GetCharacterCount),
        sessionFlow,
        jobFlow,
        OnGetCharacterCountAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CharacterCountStatus });

    // Showing MT notes needs an MTNotesEntry on the job.
    MainWindowViewModel.ShowMTNotes =
      CreateCommand(
        nameof(MainWindowViewModel.ShowMTNotes),
        jobFlow,
        mtNotesEntryAvailableJobFlow,
        OnShowMTNotesAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.NotesOperation });

    // Needs the session and non-null ShortcutSettings.
    MainWindowViewModel.ShowShortcutKeyList =
      CreateCommand(
        nameof(MainWindowViewModel.ShowShortcutKeyList),
        sessionFlow,
        shortcutSettingsFlow,
        OnShowShortcutKeyListAsync);

    MainWindowViewModel.MaximizeEditor =
      CreateCommand(
        nameof(MainWindowViewModel.MaximizeEditor),
        mwvmSource,
        OnMaximizeEditorAsync);

    // Parameterised zoom set. It depends on the session, not on the zoom boundary flows.
    MainWindowViewModel.SetEditorZoomLevel =
      CreateCommandWithParameter(
        nameof(MainWindowViewModel.SetEditorZoomLevel),
        sessionFlow,
        OnSetEditorZoomLevelAsync);

    // Dictation details need session and job, without an Operation.
    MainWindowViewModel.ShowDictationDetails =
      CreateCommand(
        nameof(MainWindowViewModel.ShowDictationDetails),
        sessionFlow,
        jobFlow,
        OnShowDictationDetailsAsync);

    // Registered under the PreviewDemographics_ID name. It needs the job and the header
    // configuration.
    MainWindowViewModel.PreviewDemographics =
      CreateCommand(
        nameof(MainWindowViewModel.PreviewDemographics_ID),
        jobFlow,
        hceFlow,
        OnPreviewDemographicsAsync);

    // Clearing the patient letter needs a job that is not done.
    MainWindowViewModel.ClearPatientLetter =
      CreateCommand(
        nameof(MainWindowViewModel.ClearPatientLetter),
        jobFlow,
        isJobNotDoneFlow,
        OnClearPatientLetterAsync,
        new Operation.Operation { Description = "Clearing patient letter..." });

    // Options need the session, with a localized status.
    MainWindowViewModel.ShowOptions =
      CreateCommand(
        nameof(MainWindowViewModel.ShowOptions),
        sessionFlow,
        OnShowOptionsAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.UpdateOptionsOperation });

    // Session-only command without an Operation.
    MainWindowViewModel.ListDocumentTypesByDescriptionChanged =
      CreateCommand(
        nameof(MainWindowViewModel.ListDocumentTypesByDescriptionChanged),
        sessionFlow,
        OnListDocumentTypesByDescriptionChangedAsync);

    // Available only in training mode, through isTrainingModeFlow.
    MainWindowViewModel.SelectTrainingLessons =
      CreateCommand(
        nameof(MainWindowViewModel.SelectTrainingLessons),
        sessionFlow,
        isTrainingModeFlow,
        OnSelectTrainingLessonsAsync,
        new Operation.Operation { Description = "Select Training Lessons..." });

    // The author, location and document type change commands are parameterised and share session,
    // job and not-done conditions, each with its own localized Operation.
    MainWindowViewModel.AuthorChanged =
      CreateCommandWithParameter(
        nameof(MainWindowViewModel.AuthorChanged),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnAuthorChangedAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorOperation });

    MainWindowViewModel.LocationChanged =
      CreateCommandWithParameter(
        nameof(MainWindowViewModel.LocationChanged),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnLocationChangedAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeLocationOperation });

    MainWindowViewModel.DocumentTypeChanged =
      CreateCommandWithParameter(
        nameof(MainWindowViewModel.DocumentTypeChanged),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnDocumentTypeChangedAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeOperation });

    // Append by TID needs session, job and a job that is not done.
    MainWindowViewModel.AppendByTID =
      CreateCommand(
        nameof(MainWindowViewModel.AppendByTID),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnAppendByTIDAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionOperation });

    // Session-only command without an Operation.
    MainWindowViewModel.OpenBenchMarkKBWebsite =
      CreateCommand(
        nameof(MainWindowViewModel.OpenBenchMarkKBWebsite),
        sessionFlow,
        OnOpenBenchMarkKBWebsite);

    // The QA rating commands below all carry an Operation without a Description.
    MainWindowViewModel.QARatingNotesChanged =
      CreateCommand(
        nameof(MainWindowViewModel.QARatingNotesChanged),
        jobFlow,
        isJobNotDoneFlow,
        OnQARatingNotesChangedAsync,
        new Operation.Operation());

    // Add and AddOrSelect use the QARatingViewModel cast of the selection.
    MainWindowViewModel.AddQARating =
      CreateCommand(
        nameof(MainWindowViewModel.AddQARating),
        jobFlow,
        isJobNotDoneFlow,
        currentQARatingFeedbackFlow,
        OnAddQARatingAsync,
        new Operation.Operation());

    // Remove and Select use the QAFeedbackRatingViewModel cast of the same selection.
    MainWindowViewModel.RemoveQARating =
      CreateCommand(
        nameof(MainWindowViewModel.RemoveQARating),
        jobFlow,
        isJobNotDoneFlow,
        selectedQAFeedbackRatingFlow,
        OnDeleteQARatingAsync,
        new Operation.Operation());

    MainWindowViewModel.SelectQARating =
      CreateCommand(
        nameof(MainWindowViewModel.SelectQARating),
        jobFlow,
        isJobNotDoneFlow,
        selectedQAFeedbackRatingFlow,
        OnSelectQARatingAsync,
        new Operation.Operation());

    MainWindowViewModel.AddOrSelectQARating =
      CreateCommand(
        nameof(MainWindowViewModel.AddOrSelectQARating),
        jobFlow,
        isJobNotDoneFlow,
        currentQARatingFeedbackFlow,
        OnAddOrSelectQARatingAsync,
        new Operation.Operation());


    //Jumps
    MainWindowViewModel.JumpToEditor =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToEditor),
        jobFlow,
        OnJumpToEditorAsync);

    // Each demographic jump combines patientIDGroup, the target field's container and the window
    // configuration, then routes to the shared OnJumpToDemographicsFieldAsync handler.
    MainWindowViewModel.JumpToPatientID =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToPatientID),
        patientIDGroup,
        patientTypeIDGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToPatientName =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToPatientName),
        patientIDGroup,
        patientNameGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToGender =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToGender),
        patientIDGroup,
        patientGenderGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToBirthdate =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToBirthdate),
        patientIDGroup,
        patientBirthdateGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToAppointmentDate =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToAppointmentDate),
        patientIDGroup,
        appointmentDateGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToOrderNumber =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToOrderNumber),
        patientIDGroup,
        orderNumberGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToAuthor =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToAuthor),
        patientIDGroup,
        authorIDGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToDocumentType =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToDocumentType),
        patientIDGroup,
        documentTypeGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToLocation =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToLocation),
        patientIDGroup,
        locationGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToPatientLetter =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToPatientLetter),
        patientIDGroup,
        patientLetterGroup,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToUserField1 =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToUserField1),
        patientIDGroup,
        userField1,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToUserField2 =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToUserField2),
        patientIDGroup,
        userField2,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToUserField3 =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToUserField3),
        patientIDGroup,
        userField3,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToUserField4 =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToUserField4),
        patientIDGroup,
        userField4,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    MainWindowViewModel.JumpToUserField5 =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToUserField5),
        patientIDGroup,
        userField5,
        windowConfigurationFlow,
        OnJumpToDemographicsFieldAsync);

    // The associates, signatures, comment tags and comments jumps each depend on their own control
    // container and have separate handlers.
    MainWindowViewModel.JumpToAssociates =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToAssociates),
        jobCCControl,
        OnJumpToAssociatesFieldAsync);

    MainWindowViewModel.JumpToSignatures =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToSignatures),
        additionalAuthenticatorsControl,
        OnJumpToSignaturesFieldAsync);

    MainWindowViewModel.JumpToCommentTags =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToCommentTags),
        commentTagsControl,
        OnJumpToCommentTagsFieldAsync);

    MainWindowViewModel.JumpToComments =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToComments),
        commentsControl,
        OnJumpToCommentsFieldAsync);

    // Gated by ShowRatingsTab being exactly true.
    MainWindowViewModel.JumpToQARatings =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToQARatings),
        showRatingsTabFlow,
        OnJumpToQARatingsFieldAsync);

    // Needs a job that is not done rather than a control container.
    MainWindowViewModel.JumpToFirstDataCommand =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToFirstDataCommand),
        jobFlow,
        isJobNotDoneFlow,
        OnJumpToFirstDataCommandAsync);

    // Gated by ShowSTTDraftsTab being exactly true.
    MainWindowViewModel.JumpToSTTDraft =
      CreateCommand(
        nameof(MainWindowViewModel.JumpToSTTDraft),
        showSTTDraftsTabFlow,
        OnJumpToSTTDraftAsync);

    // Needs non-empty Comments on the job in addition to the not-done condition.
    MainWindowViewModel.ClearComments =
      CreateCommand(
        nameof(MainWindowViewModel.ClearComments),
        jobFlow,
        isJobNotDoneFlow,
        commentsFlow,
        OnClearCommentsAsync,
        new Operation.Operation { Description = "Clearing comments..." });

    MainWindowViewModel.ShowDiscreteData =
      CreateCommand(
        nameof(MainWindowViewModel.ShowDiscreteData),
        OnShowDiscreteDataAsync);

    // Needs a non-empty selected canned comment.
    MainWindowViewModel.InsertCannedComment =
      CreateCommand(
        nameof(MainWindowViewModel.InsertCannedComment),
        jobFlow,
        isJobNotDoneFlow,
        cannedCommentFlow,
        OnInsertCannedCommentAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertCannedCommentOperation });

    // Needs a non-empty selected auto text item.
    MainWindowViewModel.InsertAutoText =
      CreateCommand(
        nameof(MainWindowViewModel.InsertAutoText),
        jobFlow,
        isJobNotDoneFlow,
        autoTextFlow,
        OnInsertAutoTextAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAutoTextOperation });

    // Focus commands depend on the same control container as the matching Jump command.
    MainWindowViewModel.OnFocusComments =
      CreateCommand(
        nameof(MainWindowViewModel.OnFocusComments),
        commentsControl,
        OnFocusCommentsAsync);

    // Adding a comment tag needs no selection. Deleting one, below, needs the selected tag.
    MainWindowViewModel.AddCommentTag =
      CreateCommand(
        nameof(MainWindowViewModel.AddCommentTag),
        jobFlow,
        isJobNotDoneFlow,
        OnAddCommentTagAsync,
        new Operation.Operation { Description = "Adding comment tag..."});

    MainWindowViewModel.DeleteCommentTag =
      CreateCommand(
        nameof(MainWindowViewModel.DeleteCommentTag),
        jobFlow,
        isJobNotDoneFlow,
        selectedCurrentCommentTagFlow,
        OnDeleteCommentTagAsync,
        new Operation.Operation { Description = "Deleting comment tag..."});

    MainWindowViewModel.OnFocusCommentTags =
      CreateCommand(
        nameof(MainWindowViewModel.OnFocusCommentTags),
        commentTagsControl,
        OnFocusCommentTagsAsync);

    // Edit and delete both need the selected discrete data field.
    MainWindowViewModel.EditDiscreteData =
      CreateCommand(
        nameof(MainWindowViewModel.EditDiscreteData),
        jobFlow,
        isJobNotDoneFlow,
        currentDiscreteDataFlow,
        OnEditDiscreteDataAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.DiscreteDataEditing});

    MainWindowViewModel.DeleteDiscreteData =
      CreateCommand(
        nameof(MainWindowViewModel.DeleteDiscreteData),
        jobFlow,
        isJobNotDoneFlow,
        currentDiscreteDataFlow,
        OnDeleteDiscreteDataAsync,
        new Operation.Operation { Description = "Deleting discrete data..."});

    MainWindowViewModel.ShowComments =
      CreateCommand(
        nameof(MainWindowViewModel.ShowComments),
        OnShowCommentsAsync);

    MainWindowViewModel.OnFocusDiscreteData =
      CreateCommand(
        nameof(MainWindowViewModel.OnFocusDiscreteData),
        discreteDataControl,
        OnFocusDiscreteDataAsync);

    // Restart and the transport commands below depend on CanUseMediaControls alone.
    MainWindowViewModel.RestartDictation =
      CreateCommand(
        nameof(MainWindowViewModel.RestartDictation),
        isMediaPlayerAvailableFlow,
        OnRestartDictationAsync);

    MainWindowViewModel.Play =
      CreateCommand(
        nameof(MainWindowViewModel.Play),
        isMediaPlayerAvailableFlow,
        OnPlayDictationAsync);

    MainWindowViewModel.Pause =
      CreateCommand(
        nameof(MainWindowViewModel.Pause),
        isMediaPlayerAvailableFlow,
        OnPauseDictationAsync);

    MainWindowViewModel.Stop =
      CreateCommand(
        nameof(MainWindowViewModel.Stop),
        isMediaPlayerAvailableFlow,
        OnStopDictationAsync);

    MainWindowViewModel.Rewind =
      CreateCommand(
        nameof(MainWindowViewModel.Rewind),
        isMediaPlayerAvailableFlow,
        OnRewindDictationAsync);

    MainWindowViewModel.FastForward =
      CreateCommand(
        nameof(MainWindowViewModel.FastForward),
        isMediaPlayerAvailableFlow,
        OnFastForwardDictationAsync);

    // AddCC is registered under the AddAssociate name. DeleteCC and EditCC likewise use the
    // associate names.
    MainWindowViewModel.AddCC =
      CreateCommand(
        nameof(MainWindowViewModel.AddAssociate),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        OnAddCCAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociate });

    MainWindowViewModel.DeleteCC =
      CreateCommand(
        nameof(MainWindowViewModel.DeleteAssociate),
        jobFlow,
        isJobNotDoneFlow,
        OnDeleteCCAsync,
        new Operation.Operation { Description = "Deleting associate..."});

    // Shares the AddAssociate description with AddCC and CreatePatientAssociate.
    MainWindowViewModel.InsertToWhom =
      CreateCommand(
        nameof(MainWindowViewModel.InsertToWhom),
        jobFlow,
        isJobNotDoneFlow,
        OnInsertToWhomAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociate });

    // Editing needs the selected associate, as does MakeAssociatePrimary.
    MainWindowViewModel.EditCC =
      CreateCommand(
        nameof(MainWindowViewModel.EditAssociate),
        sessionFlow,jobFlow,
        isJobNotDoneFlow,
        currentJobAssociateFlow,
        OnEditCCAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEdit });

    MainWindowViewModel.MakeAssociatePrimary =
      CreateCommand(
        nameof(MainWindowViewModel.MakeAssociatePrimary),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        currentJobAssociateFlow,
        OnMakeAssociatePrimaryAsync,
        new Operation.Operation { Description = "Setting primary associate..."});

    // Offered for a job that has a patient and no associate of Patient creation type.
    MainWindowViewModel.CreatePatientAssociate =
      CreateCommand(
        nameof(MainWindowViewModel.CreatePatientAssociate),
        jobFlow,
        isJobNotDoneFlow,
        jobPatientFlow,
        isPatientAssociatesModeAFlow,
        OnCreatePatientAssociateAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociate });

    // Needs a non-empty typed associate name.
    MainWindowViewModel.SearchAssociateByFullName =
      CreateCommand(
        nameof(MainWindowViewModel.SearchAssociateByFullName),
        sessionFlow,
        jobFlow,
        isJobNotDoneFlow,
        availableAssociateNameChanged,
        OnSearchAssociateByFullNameAsync,
        new Operation.Operation { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAssociate });

    MainWindowViewModel.OnFocusAssociates =
      CreateCommand(
        nameof(MainWindowViewModel.OnFocusAssociates),
        jobCCControl,
        OnFocusAssociatesAsync);

    // Adding an authenticator needs no selection. The delete and move commands need the selected
    // one.
    MainWindowViewModel.AddAuthenticator =
      CreateCommand(
        nameof(MainWindowViewModel.AddAuthenticator),
        jobFlow,
        isJobNotDoneFlow,
        OnAddAuthenticatorAsync,
        new Operation.Operation { Description = "Adding authenticator..."});

    MainWindowViewModel.DeleteAuthenticator =
      CreateCommand(
        nameof(MainWindowViewModel.DeleteAuthenticator),
        jobFlow,
        isJobNotDoneFlow,
        currentJobAuthenticatorFlow,
        OnDeleteAuthenticatorAsync,
        new Operation.Operation { Description = "Deleting authenticator..."});

    // Moving up also needs the selected authenticator's index to be above 0.
    MainWindowViewModel.MoveAuthenticatorUp =
      CreateCommand(
        nameof(MainWindowViewModel.MoveAuthenticatorUp),
        jobFlow,
        isJobNotDoneFlow,
        currentJobAuthenticatorFlow,
        canMoveAuthenticatorUpFlow,
        OnMoveAuthenticatorUpAsync,
        new Operation.Operation { Description = "Moving authenticator..."});

    // Moving down also needs the index to be below Count - 1.
    MainWindowViewModel.MoveAuthenticatorDown =
      CreateCommand(
        nameof(MainWindowViewModel.MoveAuthenticatorDown),
        jobFlow,
        isJobNotDoneFlow,
        currentJobAuthenticatorFlow,
        canMoveAuthenticatorDownFlow,
        OnMoveAuthenticatorDownAsync,
        new Operation.Operation { Description = "Moving authenticator..."});

    MainWindowViewModel.OnFocusAuthenticators =
      CreateCommand(
        nameof(MainWindowViewModel.OnFocusAuthenticators),
        additionalAuthenticatorsControl,
        OnFocusAuthenticatorsAsync);

    // Loading content from disk needs a job that is not done. Its Operation has a literal
    // description.
    MainWindowViewModel.LoadJobFromDisk =
      CreateCommand(
        nameof(MainWindowViewModel.LoadJobFromDisk),
        jobFlow,
        isJobNotDoneFlow,
        OnLoadJobFromDiskAsync,
        new Operation.Operation { Description = "Load Job Content From disk" });

    // Fill last.
    mwvmSource.Fill(MainWindowViewModel);
    // Fills the audio player container that asSource and isMediaPlayerAvailableFlow are built on.
    _AudioPlayerSubsystemContainer.Fill(AudioPlayerSubsystem);
    // Fills the operation container used by the Jump command.
    _OperationSubsystemContainer.Fill(OperationSubsystem);
    // Fills the jump container, which the Jump command also takes.
    _JumpSubsystemContainer.Fill(JumpSubsystem);

    #endregion
  }
}
