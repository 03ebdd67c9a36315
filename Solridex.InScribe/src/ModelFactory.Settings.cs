/*
 * Each public method takes one options view model and returns a new entity whose properties are
 * copied one to one from it. A view model property with no assignment here is not stored. The
 * methods keep no state and do not depend on call order; only the shortcut method calls a helper.
 * The shortcut and dictionary collections are rebuilt as new dictionaries and lists with new
 * element objects. A null view model throws NullReferenceException at its first property read.
 */
using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe
{
    /// <summary>
    /// The user's settings entities built back from the options view models (the reverse of
    /// ViewModelFactory's settings region), so the edited values can be stored.
    /// </summary>
    public static partial class ModelFactory
    {
        /// <summary>
        /// Copies the six auto text options as they are, with no checks.
        /// </summary>
        public static AutoTextSettings CreateAutoTextSettingsEntity(AutoTextSettingsViewModel viewModel)
        {
            return new AutoTextSettings
            {
                AutomaticallyExpand = viewModel.AutomaticallyExpand,
                JumpToNextBracket = viewModel.JumpToNextBracket,
                SetCursorToStart = viewModel.SetCursorToStart,
                ShowAutoTextInComments = viewModel.ShowAutoTextInComments,
                UseAllAutoTextAsCannedComments = viewModel.UseAllAutoTextAsCannedComments,
                UseDoubleSpaceAfterSentence = viewModel.UseDoubleSpaceAfterSentence
            };
        }

        /// <summary>
        /// Makes one assignment per function key, F1 through F12, each taken unchanged from the
        /// view model property of the same name.
        /// </summary>
        public static FunctionKeyAssignments CreateFunctionKeyAssignmentsEntity(FunctionKeyAssignmentsViewModel viewModel)
        {
            // A key added to the view model but not listed here is not stored.
            return new FunctionKeyAssignments
            {
                F1 = viewModel.F1,
                F2 = viewModel.F2,
                F3 = viewModel.F3,
                F4 = viewModel.F4,
                F5 = viewModel.F5,
                F6 = viewModel.F6,
                F7 = viewModel.F7,
                F8 = viewModel.F8,
                F9 = viewModel.F9,
                F10 = viewModel.F10,
                F11 = viewModel.F11,
                F12 = viewModel.F12
            };
        }

        /// <summary>The stored MT note setting for one edited entry.</summary>
        public static MTNoteSettings CreateMTNoteSettingsViewModel(MTNoteSettingsViewModel viewModel)
        {
            // Carries only Id, IsHidden and LastUpdate; any other state of the entry's view model
            // is dropped.
            return new MTNoteSettings
            {
                Id = viewModel.Id,
                IsHidden = viewModel.IsHidden,
                LastUpdate = viewModel.LastUpdate
            };
        }

        /// <summary>
        /// Copies the fourteen playback options, including the interval lengths in seconds, both
        /// player types and the voice cursor colour. Values are stored as edited, with no range
        /// check here.
        /// </summary>
        public static PlaybackSettings CreatePlaybackSettingsEntity(PlaybackSettingsViewModel viewModel)
        {
            // Rate and Volume here sit beside RememberVolumeAndRateByAuthor; the per-author rate
            // and volume pairs are built separately by CreateAuthorPlaybackSettingsEntity.
            return new PlaybackSettings
            {
                AttachVoiceCursorOnJumpToIndex = viewModel.AttachVoiceCursorOnJumpToIndex,
                AttachVoiceCursorOnPlay = viewModel.AttachVoiceCursorOnPlay,
                AttachVoiceCursorOnRewindAndFastForward = viewModel.AttachVoiceCursorOnRewindAndFastForward,
                AudioPlayerType = viewModel.AudioPlayerType,
                ContinuePlaybackAfterRewindOrForward = viewModel.ContinuePlaybackAfterRewindOrForward,
                FastForwardIntervalInSeconds = viewModel.FastForwardIntervalInSeconds,
                PauseIntervalInSeconds = viewModel.PauseIntervalInSeconds,
                Rate = viewModel.Rate,
                RememberVolumeAndRateByAuthor = viewModel.RememberVolumeAndRateByAuthor,
                RewindIntervalInSeconds = viewModel.RewindIntervalInSeconds,
                SeparatePlayAndPause = viewModel.SeparatePlayAndPause,
                VoiceCursorColor = viewModel.VoiceCursorColor,
                Volume = viewModel.Volume,
                WavePlayerType = viewModel.WavePlayerType
            };
        }

        /// <summary>
        /// Builds the entry for a single author: its Author value together with that author's own
        /// Rate and Volume.
        /// </summary>
        public static AuthorPlaybackSettings CreateAuthorPlaybackSettingsEntity(AuthorPlaybackSettingsViewModel viewModel)
        {
            return new AuthorPlaybackSettings
            {
                Author = viewModel.Author,
                Rate = viewModel.Rate,
                Volume = viewModel.Volume
            };
        }

        /// <summary>
        /// Copies the two problem list options, automatic invalidation and automatic spell check.
        /// </summary>
        public static ProblemListSettings CreateProblemListSettingsEntity(ProblemListSettingsViewModel viewModel)
        {
            return new ProblemListSettings
            {
                AutomaticallyInvalidate = viewModel.AutomaticallyInvalidate,
                AutomaticallySpellCheck = viewModel.AutomaticallySpellCheck
            };
        }

        /// <summary>
        /// Copies the ten prompt options unchanged, including the time in seconds that goes with
        /// the dictation-not-finished prompt.
        /// </summary>
        public static PromptSettings CreatePromptSettingsEntity(PromptSettingsViewModel viewModel)
        {
            return new PromptSettings
            {
                AppointmentDateAfterDictationDate = viewModel.AppointmentDateAfterDictationDate,
                AuthorFieldChanged = viewModel.AuthorFieldChanged,
                DictationNotFinishedPlaying = viewModel.DictationNotFinishedPlaying,
                DictationNotFinishedPlayingTimeInSeconds = viewModel.DictationNotFinishedPlayingTimeInSeconds,
                HighPriorityJobRecieved = viewModel.HighPriorityJobRecieved,
                MarkForQA = viewModel.MarkForQA,
                MarkForQAForCommentsOrCommentTags = viewModel.MarkForQAForCommentsOrCommentTags,
                QueueIsEmptyAndNewWorkExists = viewModel.QueueIsEmptyAndNewWorkExists,
                ShowShutdownConfirmation = viewModel.ShowShutdownConfirmation,
                UnselectedJobRemovedFromPool = viewModel.UnselectedJobRemovedFromPool
            };
        }

        /// <summary>
        /// Stores the QA feedback view's size, position and maximized state, the same five values
        /// used by the preview and dictation template entities.
        /// </summary>
        public static QAFeedbackSettings CreateQAFeedbackSettingsEntity(QAFeedbackSettingsViewModel viewModel)
        {
            return new QAFeedbackSettings
            {
                Height = viewModel.Height,
                Width = viewModel.Width,
                IsMaximized = viewModel.IsMaximized,
                Left = viewModel.Left,
                Top = viewModel.Top
            };
        }

        /// <summary>
        /// Copies the six search options one to one.
        /// </summary>
        public static SearchSettings CreateSearchSettingsEntity(SearchSettingsViewModel viewModel)
        {
            return new SearchSettings
            {
                AutoLoadFirstAppointment = viewModel.AutoLoadFirstAppointment,
                ShowSinglePatientArtifactFromAuthorListing = viewModel.ShowSinglePatientArtifactFromAuthorListing,
                SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = viewModel.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel,
                SearchForPatientRelatedArtifactsOnLoadAtQALevel = viewModel.SearchForPatientRelatedArtifactsOnLoadAtQALevel,
                ShowSinglePatientRelatedArtifacts = viewModel.ShowSinglePatientRelatedArtifacts,
                ShowSinglePatientForPartialMatch = viewModel.ShowSinglePatientForPartialMatch
            };
        }

        /// <summary>
        /// The shortcut settings with their key gestures; the selected (favourite) shortcuts are
        /// the ids whose entry is ticked in either list.
        /// </summary>
        public static ShortcutSettings CreateShortcutSettingsEntity(ShortcutSettingsViewModel viewModel)
        {
            // Shortcuts takes the view model's ShortcutType value, not its shortcut dictionaries.
            // CustomShortcuts and AllShortcuts each become a new dictionary of Shortcut entities,
            // and a null source gives an empty dictionary. When collecting selected ids, a null
            // list is likewise treated as empty. For example, an id ticked in both lists is listed
            // once because of Distinct, and an id ticked in neither is left out.
            return new ShortcutSettings
            {
                AdditionalOptionsSectionExpanded = viewModel.AdditionalOptionsSectionExpanded,
                DisableShortcutsforRepoolAndInvalidate = viewModel.DisableShortcutsforRepoolAndInvalidate,
                EditingSectionExpanded = viewModel.EditingSectionExpanded,
                FontSize = viewModel.FontSize,
                FormattingSectionExpanded = viewModel.FormattingSectionExpanded,
                JumpSectionExpanded = viewModel.JumpSectionExpanded,
                NavigationSectionExpanded = viewModel.NavigationSectionExpanded,
                PlaybackSectionExpanded = viewModel.PlaybackSectionExpanded,
                Shortcuts = viewModel.ShortcutType,
                CustomShortcuts = CreateShortcuts(viewModel.CustomShortcuts),
                AllShortcuts = CreateShortcuts(viewModel.AllShortcuts),
                SelectedShortcuts = (viewModel.AllShortcuts ?? new()).Concat(viewModel.CustomShortcuts ?? new())
                    .Where(i => i.Value.IsSelected).Select(i => i.Key).Distinct().ToList(),
                ShowFavorites = viewModel.ShowFavorites
            };
        }

        /// <summary>
        /// The helper keeps each key and also uses it as the Shortcut's Id. Because the source is
        /// already a dictionary, ToDictionary cannot meet a duplicate key. Only the key gesture is
        /// kept from each view model, so an entry keyed x becomes Shortcut { Id = x, KeyGesture =
        /// its Key }.
        /// </summary>
        private static Dictionary<string, Shortcut> CreateShortcuts(Dictionary<string, Windows.Shortcuts.ShortcutViewModel> shortcuts)
        {
            return shortcuts == null ? new() : shortcuts.ToDictionary(i => i.Key, i => new Shortcut { Id = i.Key, KeyGesture = i.Value.Key });
        }

        /// <summary>
        /// Copies the twenty-one spell check options and the dictionary list.
        /// </summary>
        public static SpellcheckSettings CreateSpellcheckSettingsEntity(SpellcheckSettingsViewModel viewModel)
        {
            // Dictionaries stays null when the view model's list is null, unlike the shortcut
            // dictionaries, which become empty. Otherwise each entry becomes a new
            // DictionaryFileSettings holding its path, active flag and the two user-dictionary
            // flags, in the same order.
            return new SpellcheckSettings
            {
                CapitalizeFirstLetterOfSentence = viewModel.CapitalizeFirstLetterOfSentence,
                SpellcheckAsYouType = viewModel.SpellcheckAsYouType,
                DisableSpellCheck = viewModel.DisableSpellCheck,
                AllowPossessives = viewModel.AllowPossessives,
                CaseSensitive = viewModel.CaseSensitive,
                CheckWordParts = viewModel.CheckWordParts,
                IgnoreCapitalizedWords = viewModel.IgnoreCapitalizedWords,
                IgnoreDomainNames = viewModel.IgnoreDomainNames,
                IgnoreMixedCaseWords = viewModel.IgnoreMixedCaseWords,
                IgnoreNumbers = viewModel.IgnoreNumbers,
                IgnoreWordsInAllCaps = viewModel.IgnoreWordsInAllCaps,
                IgnoreWordsWithDigits = viewModel.IgnoreWordsWithDigits,
                ReportDoubledWords = viewModel.ReportDoubledWords,
                ReportMixedCaseWords = viewModel.ReportMixedCaseWords,
                ReportUncapitalizedWords = viewModel.ReportUncapitalizedWords,
                ReportWordsWithDigits = viewModel.ReportWordsWithDigits,
                SplitContractedWords = viewModel.SplitContractedWords,
                SplitHyphenatedWords = viewModel.SplitHyphenatedWords,
                SuggestPhoneticWords = viewModel.SuggestPhoneticWords,
                SuggestSplitWords = viewModel.SuggestSplitWords,
                SuggestTypographicalWords = viewModel.SuggestTypographicalWords,
                Dictionaries = viewModel.Dictionaries?.Select(i => new DictionaryFileSettings
                {
                    FilePath = i.FilePath,
                    IsActive = i.IsActive,
                    IsUserDictionary = i.IsUserDictionary,
                    IsUserDefaultDictionary = i.IsUserDefaultDictionary
                }).ToList()
            };
        }

        /// <summary>
        /// Copies the five Show values of the toolbar configuration.
        /// </summary>
        public static ToolBarConfiguration CreateToolbarConfigurationEntity(ToolBarConfigurationViewModel viewModel)
        {
            return new ToolBarConfiguration
            {
                ShowDemographics = viewModel.ShowDemographics,
                ShowEditor = viewModel.ShowEditor,
                ShowLists = viewModel.ShowLists,
                ShowRatings = viewModel.ShowRatings,
                ShowStatusBar = viewModel.ShowStatusBar
            };
        }

        /// <summary>
        /// Copies the window's position, size and maximized state, the discrete data and editor
        /// options, the panel sizes and the list column widths. A width property added to the view
        /// model needs a line here to be saved.
        /// </summary>
        public static WindowConfiguration CreateWindowConfigurationEntity(WindowConfigurationViewModel viewModel)
        {
            // Each width is stored as the view model holds it; nothing here adjusts a width to
            // fit.
            return new WindowConfiguration
            {
                Left = viewModel.Left,
                Top = viewModel.Top,
                Height = viewModel.Height,
                Width = viewModel.Width,
                IsMaximized = viewModel.IsMaximized,
                ShowDiscreteData = viewModel.ShowDiscreteData,
                MaximizeEditor = viewModel.MaximizeEditor,
                DemographicsColumnWidth = viewModel.DemographicsColumnWidth,
                DemographicsLabelsColumnWidth = viewModel.DemographicsLabelsColumnWidth,
                AvailableJobsHeight = viewModel.AvailableJobsHeight,
                AdditionalPanelsHeight = viewModel.AdditionalPanelsHeight,
                OrdersPanelHeight = viewModel.OrdersPanelHeight,
                AssociatesPanelWidth = viewModel.AssociatesPanelWidth,
                AuthorizersPanelWidth = viewModel.AuthorizersPanelWidth,
                CommentTagsPanelWidth = viewModel.CommentTagsPanelWidth,
                CommentsPanelWidth = viewModel.CommentsPanelWidth,
                PriorityColumnWidth = viewModel.PriorityColumnWidth,
                TIDColumnWidth = viewModel.TIDColumnWidth,
                ClientColumnWidth = viewModel.ClientColumnWidth,
                DocumentTypeColumnWidth = viewModel.DocumentTypeColumnWidth,
                AuthorColumnWidth = viewModel.AuthorColumnWidth,
                LocationColumnWidth = viewModel.LocationColumnWidth,
                DateDictatedColumnWidth = viewModel.DateDictatedColumnWidth,
                DictationLengthColumnWidth = viewModel.DictationLengthColumnWidth,
                DueDateColumnWidth = viewModel.DueDateColumnWidth,
                StatusColumnWidth = viewModel.StatusColumnWidth,
                LessonNameColumnWidth = viewModel.LessonNameColumnWidth,
                LessonTopicColumnWidth = viewModel.LessonTopicColumnWidth,
                DateQueuedColumnWidth = viewModel.DateQueuedColumnWidth
            };
        }

        /// <summary>
        /// Copies the two associate options, automatic search on a new copy and greeting
        /// punctuation.
        /// </summary>
        public static AssociateSettings CreateAssociateSettingsEntity(AssociateSettingsViewModel viewModel)
        {
            return new AssociateSettings
            {
                AutoSearchOnNewCopy = viewModel.AutoSearchOnNewCopy,
                PunctuateGreeting = viewModel.PunctuateGreeting
            };
        }

        /// <summary>
        /// Keeps three things in one entity: which search criteria are on (author, document type,
        /// patient), the view options, and the window's size and position.
        /// </summary>
        public static PriorTranscriptionsSettings CreatePriorTranscriptionsSettingsEntity(PriorTranscriptionsSettingsViewModel viewModel)
        {
            return new PriorTranscriptionsSettings
            {
                ByAuthor = viewModel.ByAuthor,
                ByDocumentType = viewModel.ByDocumentType,
                ByPatient = viewModel.ByPatient,
                ViewWithTemplate = viewModel.ViewWithTemplate,
                Height = viewModel.Height,
                IsMaximized = viewModel.IsMaximized,
                Left = viewModel.Left,
                Top = viewModel.Top,
                Width = viewModel.Width,
                ViewInNewWindow = viewModel.ViewInNewWindow
            };
        }

        /// <summary>
        /// Copies size, position and maximized state for the preview view.
        /// </summary>
        public static PreviewTranscriptionSettings CreatePreviewTranscriptionSettingsEntity(PreviewTranscriptionSettingsViewModel viewModel)
        {
            return new PreviewTranscriptionSettings
            {
                Height = viewModel.Height,
                IsMaximized = viewModel.IsMaximized,
                Left = viewModel.Left,
                Top = viewModel.Top,
                Width = viewModel.Width
            };
        }

        /// <summary>
        /// Copies the same five values field for field as CreatePreviewTranscriptionSettingsEntity,
        /// but for the dictation template view.
        /// </summary>
        public static DictationTemplateSettings CreateDictationTemplateSettingsEntity(DictationTemplateSettingsViewModel viewModel)
        {
            return new DictationTemplateSettings
            {
                Height = viewModel.Height,
                IsMaximized = viewModel.IsMaximized,
                Left = viewModel.Left,
                Top = viewModel.Top,
                Width = viewModel.Width
            };
        }
    }
}
