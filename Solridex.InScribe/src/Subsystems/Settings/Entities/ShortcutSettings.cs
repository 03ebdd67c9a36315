#pragma warning disable CS0612 // Type or member is obsolete

using System.Collections.Generic;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Solridex.InScribe.Windows.Shortcuts;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    // ReSharper disable once InconsistentNaming
    public class ShortcutSettings
    {
        /// <summary>
        /// Runs before any object-initializer assignment, so every value set here is a default that
        /// later assignments can replace, including with null, because each of these properties is
        /// nullable or a reference type with a public setter. The assignments do not depend on one
        /// another, so their order does not matter. Only the current properties are set; every
        /// obsolete flag below starts as null.
        /// </summary>
        public ShortcutSettings()
        {
            // Starts on ShortcutTypes.Modified. Because the property is nullable, a later
            // assignment of null leaves no choice at all, and reading .Value on it would then
            // throw InvalidOperationException.
            Shortcuts = ShortcutTypes.Modified;
            // The target-typed new makes a fresh empty dictionary for each instance, so two
            // settings objects share this collection only if a caller assigns the same one to
            // both. The default string comparer is ordinal and case-sensitive: keys "Save" and
            // "save" would be two separate entries.
            CustomShortcuts = new ();
            // Also starts empty. The constructor neither copies CustomShortcuts into it nor fills
            // it from ShortcutFactory, so it holds nothing until a caller adds entries or assigns
            // a dictionary.
            AllShortcuts = new ();
            // A fresh empty list. Unlike the dictionaries it keeps insertion order and accepts
            // duplicates, and nothing checks that its strings are keys in either dictionary.
            SelectedShortcuts = new ();
            // Copies the factory's constant into a double?, so later changes to this property
            // never touch the constant. No range check exists, so zero, negative or NaN values are
            // stored as given if a caller assigns them.
            FontSize = ShortcutFactory.DEFAULT_FONT_SIZE;
            // Starts false rather than null, so reading .Value on a freshly built instance does
            // not throw; the same holds for each flag set below.
            DisableShortcutsforRepoolAndInvalidate = false;
            ShowFavorites = false;
            // These six section flags all start false. Each shares a name with one of the regions
            // further down (Navigation, Editing, Formatting, Playback, Additional Options, Jump),
            // but the class does not connect them; the match is in naming only.
            NavigationSectionExpanded = false;
            EditingSectionExpanded = false;
            FormattingSectionExpanded = false;
            PlaybackSectionExpanded = false;
            AdditionalOptionsSectionExpanded = false;
            JumpSectionExpanded = false;
        }

        /// <summary>
        /// The public setter replaces the whole dictionary and accepts null, which undoes the
        /// constructor's empty default. After such an assignment CustomShortcuts.Count throws
        /// NullReferenceException, so code reading an instance it did not build itself cannot rely
        /// on the constructor's value.
        /// </summary>
        public Dictionary<string, Shortcut> CustomShortcuts { get; set; }
        /// <summary>
        /// Same key type as CustomShortcuts, but the two are separate objects: adding or removing a
        /// key in one leaves the other unchanged. Writing an existing key through the indexer
        /// overwrites its Shortcut, while Add with a duplicate key throws ArgumentException.
        /// </summary>
        public Dictionary<string, Shortcut> AllShortcuts { get; set; }
        /// <summary>
        /// Remove deletes only the first matching string, so a key added twice needs two removals
        /// before Contains returns false.
        /// </summary>
        public List<string> SelectedShortcuts { get; set; }
        /// <summary>
        /// Nullable enum, so null, Modified and any other ShortcutTypes value can all be assigned;
        /// casting an integer to the enum can also store a value that has no named member.
        /// </summary>
        public ShortcutTypes? Shortcuts { get; set; }
        /// <summary>
        /// null is distinct from every real size, including 0, so a reader can tell an unset size
        /// from a size explicitly set to zero.
        /// </summary>
        public double? FontSize { get; set; }
        /// <summary>
        /// The lowercase "for" in the name is part of the identifier; C# names are case-sensitive,
        /// so any code or data that refers to this property by name must match that exact spelling.
        /// </summary>
        public bool? DisableShortcutsforRepoolAndInvalidate { get; set; }
        /// <summary>
        /// Kept as bool? like the other current flags, giving three states: null, false and true.
        /// </summary>
        public bool? ShowFavorites { get; set; }
        /// <summary>
        /// Each of these flags is independent: setting one true leaves the others unchanged, so
        /// more than one section can be marked expanded at the same time.
        /// </summary>
        public bool? NavigationSectionExpanded { get; set; }
        public bool? EditingSectionExpanded { get; set; }
        public bool? FormattingSectionExpanded { get; set; }
        public bool? PlaybackSectionExpanded { get; set; }
        public bool? AdditionalOptionsSectionExpanded { get; set; }
        public bool? JumpSectionExpanded { get; set; }
        #region These are obsolete and should be removed in a future update

        #region Navigation Section

        /// <summary>
        /// Every property from here to the end of the class follows one pattern: an
        /// auto-implemented bool? with a public getter and setter, no backing logic, and no
        /// assignment in the constructor, so it reads null on a fresh instance. The Obsolete
        /// attribute carries a message but no error flag, so a reference from other code still
        /// compiles and produces a warning that shows the message.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToPreviousParagraphSelected { get; set; }

        /// <summary>
        /// Because these flags start null, null, false and true stay distinguishable, letting a
        /// reader tell a flag that was never given a value from one explicitly set false.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToNextParagraphSelected { get; set; }

        /// <summary>
        /// Setting any of these flags true adds no entry to AllShortcuts, CustomShortcuts or
        /// SelectedShortcuts; the flags and the collections are stored side by side with no link
        /// between them.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToNextWordSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToPreviousWordSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToTopOfReportOrSectionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToBottomOfReportOrSectionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ScrollToTopOfReportSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ScrollToBottomOfReportSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToStartOfLineSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveToEndOfLineSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectPreviousParagraphSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectNextParagraphSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectNextWordSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectPreviousWordSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectStartOfLineSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectEndOfLineSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SaveSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ExitSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CompleteTranscriptionSelected { get; set; }

        /// <summary>
        /// Names such as ShowPoolSelected are plain identifiers here; the class attaches no
        /// command, key binding or handler to any of them.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowPoolSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowOptionsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? NewTranscriptionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MarkForQASelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MarkForReviewSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DownloadNextJobSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? UploadJobsSelected { get; set; }

        /// <summary>
        /// The three patient-search flags are separate properties, so any combination of them can
        /// be true at once.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchPatientsByIDSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchPatientsByNameSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchPatientsByFullNameSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchAppointmentsByAuthorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchAppointmentsByPatientSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchAppointmentsByOrderNumberSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? EditPatientSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectNextJobSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectPreviousJobSelected { get; set; }

        #endregion // Navigation Section

        #region Editing Section

        /// <summary>
        /// The #region blocks only fold the source in an editor and have no effect at run time, so
        /// moving a property from one region to another changes nothing about how it behaves.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MarkDictationIndexSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToDictationIndexSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ClearDictationIndexSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InvalidateTranscriptionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RepoolTranscriptionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ResetPanelSizesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertAuthorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ListDocumentTypesByDescriptionChangedSelected { get; set; }

        #endregion // Editing Section

        #region Playback Section

        /// <summary>
        /// The Playback flags are not read by PlaybackSectionExpanded or by the constructor;
        /// changing one leaves every other property untouched.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? PlaySelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? PauseSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? StopSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RewindSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? FastForwardSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RestartDictationSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetPlaybackRateToNormalSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetPlaybackRateSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetPlaybackRateFasterSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetPlaybackRateSlowerSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetVolumeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetVolumeSofterSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetVolumeLouderSelected { get; set; }

        #endregion // Playback Section

        #region Additional Options Section

        /// <summary>
        /// As in every group, each flag here is stored on its own, with no rule tying it to the
        /// others in its region.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertDictationIndexSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CopyTranscriptionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CopyDictationSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CopyDictationAndHeaderSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ViewFeedbackSelected { get; set; }

        #endregion // Additional Options Section

        #region Jump Section

        /// <summary>
        /// A reflection scan of this type's public properties returns these obsolete flags
        /// alongside the current ones, since the Obsolete attribute does not hide a property; a
        /// scan that should skip them has to check for the attribute itself.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AddAuthenticatorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteAuthenticatorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveAuthenticatorUpSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveAuthenticatorDownSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteCommentTagSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AddCommentTagSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AddCCSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteCCSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? EditCCSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertToWhomSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MakeAssociatePrimarySelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CreatePatientAssociateSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SearchAssociateByFullNameSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ClearCommentsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowDiscreteDataSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertCannedCommentSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertAutoTextSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? EditDiscreteDataSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteDiscreteDataSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowCommentsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToNextFieldSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ClearRemainingFieldsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AddQARatingSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RemoveQARatingSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? GetDictationTemplatesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? GetDocumentTemplatesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ViewPriorTranscriptionsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowAutoTextSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? EditProblemListSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertProblemListSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowTranscriptionLogSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowMTNotesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ExplorePersonalFilesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? BackupPersonalFilesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RestorePersonalFilesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SpellCheckSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AppendByTIDSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? PreviewTranscriptionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? GetCharacterCountSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowCharacterMapSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetDefaultZoomLevelSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? IncreaseZoomLevelSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DecreaseZoomLevelSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? StopDownloadsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? LockTranscriptionSelected { get; set; }

        #endregion // Jump Section

        #region Formatting Section

        // Editor Tools
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MaximizeEditorSelected { get; set; }

        // Text Format
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? BoldSelected { get; set; }

        /// <summary>
        /// The plain comments inside this region (Editor Tools, Text Format and so on) only label
        /// subgroups; "Editor Tools" appears more than once, so those labels mark position in the
        /// file rather than unique groups.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ItalicSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? UnderlineSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? StrikeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SuperscriptSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SubscriptSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RemoveFormatSelected { get; set; }

        // Paragraph Format
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? NumberedListSelected { get; set; }

        /// <summary>
        /// NumberedListSelected and BulletedListSelected are independent flags, so both can be true
        /// together; nothing here enforces that only one list type is chosen.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? BulletedListSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? IndentSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? OutdentSelected { get; set; }

        /// <summary>
        /// The four alignment flags likewise form no exclusive group: setting AlignLeftSelected
        /// true does not clear AlignCenterSelected, AlignRightSelected or AlignJustifySelected.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AlignLeftSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AlignCenterSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AlignRightSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AlignJustifySelected { get; set; }

        // Editor Tools
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowGlyphsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetFontFamilySelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetFontSizeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetStyleSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetTextColorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetBackgroundColorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SetZoomLevelSelected { get; set; }

        // Insert
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertPageBreakSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertHorizontalRuleSelected { get; set; }

        // Edit
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? EditWithWordSelected { get; set; }

        // Table
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertTableSelected { get; set; }

        /// <summary>
        /// Each table flag stands alone, so nothing stops, for example, MergeCellSelected and
        /// SplitCellVerticallySelected from both being true.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowTablePropertiesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteTableSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowCellPropertiesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteRowSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertRowBeforeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertRowAfterSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteColumnSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertColumnBeforeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertColumnAfterSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteCellSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MergeCellSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MergeCellRightSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MergeCellDownSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SplitCellVerticallySelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SplitCellHorizontallySelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertCellBeforeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? InsertCellAfterSelected { get; set; }

        // Spell Check
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ToggleScaytSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SpellCheckOptionsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ToggleCaseSelected { get; set; }

        // Editor Tools
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeletePreviousWordSelected { get; set; }

        /// <summary>
        /// These editor-tool flags sit in the same Formatting region as the earlier subgroups, but
        /// the region only affects folding, not behavior.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DeleteNextWordSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? FindSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ReplaceSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SelectAllSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? UndoSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RedoSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CutSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? CopySelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? PasteSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowShortcutKeyListSelected { get; set; }

        #endregion // Formatting Section

        #region Sections Section

        /// <summary>
        /// The current properties include no expand flag named for this Sections group, unlike the
        /// groups that share a name with a *SectionExpanded property above.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AddSectionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AddSubsectionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveSectionUpSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveSectionContentUpSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveSectionDownSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveSectionContentDownSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RemoveSectionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RemoveSectionContentsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SectionPropertiesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? PromoteSectionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? DemoteSectionSelected { get; set; }

        #endregion // Sections Section

        #region Speech Recognition Section

        /// <summary>
        /// This Speech Recognition group likewise has no same-named expand flag among the current
        /// properties.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? AttachVoiceCursorToEditCursorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? MoveVoiceToEditCursorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? SplitTranscriptionSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ToggleCorrectionPlaybackSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? RemoveContentAfterCursorSelected { get; set; }

        #endregion // Speech Recognition Section

        #region Unused

        /// <summary>
        /// This last group follows the same pattern as the rest. Its #endregion closes only this
        /// group, and the outer #endregion that follows closes the whole obsolete block; each
        /// #region needs its matching #endregion or the file does not compile.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToEditorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToPatientIDSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToPatientNameSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToGenderSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToBirthDateSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToAppointmentDateSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToOrderNumberSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToAuthorSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToDocumentTypeSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToLocationSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToPatientLetterSelected { get; set; }

        /// <summary>
        /// The five numbered user-field flags are separate properties rather than an array, so each
        /// is read and set by its own name, and adding another means declaring another property.
        /// </summary>
        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToUserField1Selected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToUserField2Selected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToUserField3Selected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToUserField4Selected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToUserField5Selected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToAssociatesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToSignaturesSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToCommentTagsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToCommentsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? JumpToRatingsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? GoToStartSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? GoToEndSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowDictationDetailsSelected { get; set; }

        [System.Obsolete("Moved to dictionary - Remove in a future update")]
        public bool? ShowTableBorderPropertiesSelected { get; set; }

        #endregion // Unused

        #endregion // These are obsolete and should be removed in a future update

    }
}
