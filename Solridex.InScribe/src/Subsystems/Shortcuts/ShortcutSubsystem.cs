/*
 * Builds the keyboard shortcut map for the application: a dictionary from command id strings to
 * Shortcut objects, each holding an optional KeyGesture. Three private builders each return a
 * freshly built table of defaults for one preset: classic, modified and ASR-enhanced.
 * GetShortcutKeys is the only public method. It picks one of those tables, or copies the user's
 * custom map, according to ShortcutSettings.Shortcuts. It can then blank the invalidate and repool
 * gestures, and it wraps every entry in a new Shortcut whose Id equals its key. Each method
 * brackets its work with Start and Stop events on the one TraceSource created in the constructor.
 */
using System.Diagnostics;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Shortcuts;

/// <summary>
/// Keeps no shortcut data between calls; the trace source is its only field. Every call to
/// GetShortcutKeys builds new dictionaries and new Shortcut objects, so a change to the settings
/// object shows up on the next call. Adding, removing or replacing entries in a returned dictionary
/// has no effect on what later calls return. The preset tables are ordinary method bodies, not
/// static fields, so nothing here is shared between instances or between calls.
/// </summary>
public class ShortcutSubsystem
{
    /// <summary>
    /// Receives the Start and Stop events written by every method in this class. Each Start carries
    /// the method name as its message, and each Stop carries no message. In a trace, a Stop
    /// therefore belongs to the nearest unmatched Start before it.
    /// </summary>
    private TraceSource traceSource;

    /// <summary>
    /// Has no parameters and no dependencies beyond the logger factory. After this runs the
    /// instance is ready, and GetShortcutKeys can be called any number of times.
    /// </summary>
    public ShortcutSubsystem()
    {
        // GetType() returns the runtime type, not the declaring type. A subclass of this class
        // would therefore get a trace source under its own full name.
        traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
    }

    /// <summary>
    /// Default table for the Classic preset. GetShortcutKeys also uses it when the preset is null
    /// or matches none of its explicit cases. Each key is a command id, and each value is the
    /// gesture that triggers it. A null value lists a command with no key assigned. GetShortcutKeys
    /// keeps such entries as Shortcut objects with a null gesture rather than dropping them, so the
    /// command stays listed even with no key.
    /// </summary>
    private Dictionary<string, KeyGesture?> GetClassicShortcutKeys(ShortcutSettings shortcutSettings)
    {
        // The message names the method, so the trace shows which preset table was built during a
        // given GetShortcutKeys call.
        traceSource.TraceEvent(TraceEventType.Start, 0, "GetClassicShortcutKeys");
        // No exception is caught here; the try exists so the finally below can write the Stop
        // event. If building the table fails, the Stop event is still written before the exception
        // reaches GetShortcutKeys and its caller.
        try
        {
            // The collection initializer calls Add for each entry, so two entries that resolve to
            // the same string throw ArgumentException at run time, not at compile time. Keys come
            // from three sources. nameof gives only the member's simple name, so
            // nameof(IEditorService.Copy) becomes "Copy" and the interface name never reaches the
            // key. Shortcuts.X reads that constant's value. A few keys are plain string literals.
            // ModifierKeys is a flags enum, so Control | Alt and Alt | Control are the same value.
            return new Dictionary<string, KeyGesture?>
            {
                {
                    nameof(IAssociateViewModel.AddAssociate),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.DeleteAssociate),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control)
                },
                {
                    nameof(IAssociateViewModel.EditAssociate), ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control)
                },
                {
                    nameof(IAuthenticatorViewModel.AddAuthenticator),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ICommentTagViewModel.AddCommentTag),
                    ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Alt)
                },
                {
                    nameof(IAppointmentsViewModel.AppointmentAuthorSearch),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IAssociateViewModel.AppointmentsPatientSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.AppointmentsOrderNumberSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.SearchAssociateByFullName),
                    null
                },
                {
                    nameof(IAssociateViewModel.CreatePatientAssociate),
                    ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Control)
                },
                {
                    nameof(ICommentsViewModel.ClearComments),
                    null
                },
                {
                    nameof(IAuthenticatorViewModel.DeleteAuthenticator),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ICommentTagViewModel.DeleteCommentTag),
                    ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Alt)
                },
                {
                    Shortcuts.DeleteDiscreteData, ModelFactory.CreateKeyGesture(Key.D,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.EditDiscreteData, ModelFactory.CreateKeyGesture(Key.E,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.EditPatient, ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    Shortcuts.EditProblemList, ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ICorrectEditorService.InsertAutoText), null
                },
                {
                    nameof(ICorrectEditorService.InsertCannedComment), null
                },
                {
                    Shortcuts.InsertProblemList,
                    ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ICorrectEditorService.InsertToWhom), null
                },
                {
                    Shortcuts.ListDocumentTypesByDescriptionChanged,
                    ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.MakeAssociatePrimary),
                    ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Control)
                },
                {
                    nameof(IAuthenticatorViewModel.MoveAuthenticatorDown),
                    null
                },
                {
                    nameof(IAuthenticatorViewModel.MoveAuthenticatorUp),
                    null
                },
                {
                    nameof(IAssociateViewModel.PatientIDSearch),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control)
                },
                {
                    nameof(IAssociateViewModel.PatientNameSearch),
                    ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control)
                },
                {
                    nameof(IAssociateViewModel.PatientsFullNameSearch),
                    null
                },
                {
                    nameof(ICommentsViewModel.ShowComments),
                    null
                },
                {
                    nameof(IDiscreteDataViewModel.ShowDiscreteData),
                    null
                },
                {
                    Shortcuts.AttachVoiceCursor, ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control)
                },
                {
                    Shortcuts.ClearIndex,
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.DecreasePlaybackRate, ModelFactory.CreateKeyGesture(Key.OemComma,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.DecreaseVolume, ModelFactory.CreateKeyGesture(Key.D8,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.FastForward,
                    ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.IncreasePlaybackRate, ModelFactory.CreateKeyGesture(Key.OemPeriod,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.IncreaseVolume,
                    ModelFactory.CreateKeyGesture(Key.D9, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.InsertDictationIndex,
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    Shortcuts.JumpToDictationIndex,
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.MarkDictationIndex, ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.MoveToEditCursor, ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Pause, ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Play,
                    ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Rewind, ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.RestartDictation,
                    ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.SetPlaybackRateToNormal, ModelFactory.CreateKeyGesture(Key.OemCloseBrackets,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.ToggleCorrectionPlayback, ModelFactory.CreateKeyGesture(Key.R,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.ToggleSkipSilences, ModelFactory.CreateKeyGesture(Key.W,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ICorrectEditorService.ClearPatientLetter), null
                },
                {
                    nameof(IEditorService.Copy), ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Cut), ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.DeleteRow),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.DeletePreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Back, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.DeleteNextWord),
                    ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control)
                },
                {
                    Shortcuts.DeleteTable, null
                },
                {
                    Shortcuts.DeleteCell, null
                },
                {
                    Shortcuts.DeleteColumn, null
                },
                {
                    Shortcuts.EditWithWord, null
                },
                {
                    nameof(IEditorService.Find), ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.GoToStart),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.GoToEnd),
                    ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    Shortcuts.InsertCellBefore, null
                },
                {
                    Shortcuts.InsertCellAfter, null
                },
                {
                    Shortcuts.InsertColumnBefore, null
                },
                {
                    Shortcuts.InsertColumnAfter, null
                },
                {
                    Shortcuts.InsertHorizontalRule, null
                },
                {
                    Shortcuts.InsertPageBreak, null
                },
                {
                    Shortcuts.InsertRowAfter,
                    ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    Shortcuts.InsertRowBefore, null
                },
                {
                    nameof(IEditorService.InsertTable), null
                },
                {
                    nameof(IEditorService.MergeCell), null
                },
                {
                    Shortcuts.MergeCellDown, null
                },
                {
                    Shortcuts.MergeCellRight, null
                },
                {
                    Shortcuts.MoveToBottomOfReportOrSection, ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToEndOfLine), ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.None)
                },
                {
                    nameof(IEditorService.MoveToNextParagraph), null
                },
                {
                    nameof(IEditorService.MoveToNextWord), ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToPreviousParagraph), null
                },
                {
                    nameof(IEditorService.MoveToPreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToStartOfLine), ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.None)
                },
                {
                    nameof(IEditorService.MoveToTopOfReportOrSection),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Paste), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Redo), ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.RemoveContentAfterCursor),
                    ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.FindReplace),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.ShowCellProperties, null
                },
                {
                    Shortcuts.ShowTableProperties, null
                },
                {
                    nameof(IEditorService.SetBackgroundColor), null
                },
                {
                    nameof(IEditorService.SetFontFamily), null
                },
                {
                    nameof(IEditorService.SetFontSize), null
                },
                {
                    nameof(IEditorService.SetStyle), null
                },
                {
                    nameof(IEditorService.SetTextColor), null
                },
                {
                    nameof(IEditorService.SplitCellHorizontally), null
                },
                {
                    nameof(IEditorService.SplitCellVertically), null
                },
                {
                    nameof(IEditorService.SelectAll), ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectEndOfLine),
                    ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Shift | ModifierKeys.None)
                },
                {
                    nameof(IEditorService.SelectNextParagraph),
                    ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectNextWord),
                    ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectPreviousParagraph),
                    ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectPreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectStartOfLine),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Shift | ModifierKeys.None)
                },
                {
                    nameof(IEditorService.ShowGlyphs), null
                },
                {
                    Shortcuts.ShowTableBorderProperties, null
                },
                {
                    Shortcuts.Stop, null
                },
                {
                    nameof(IEditorService.ToggleCase), ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.ToggleScayt), null
                },
                {
                    nameof(IEditorService.Undo), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.AlignLeft), ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignCenter),
                    ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignRight),
                    ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignJustify), ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.Bold), ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.BulletedList), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.Italic), ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Indent), null
                },
                {
                    nameof(IEditorService.NumberedList), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.Unindent), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.RemoveFormat), null
                },
                {
                    nameof(IEditorService.Strike), null
                },
                {
                    nameof(IEditorService.Superscript), null
                },
                {
                    nameof(IEditorService.Subscript), null
                },
                {
                    nameof(IEditorService.Underline), ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control)
                },
                {
                    nameof(IInScribeService.AddQARating), null
                },
                {
                    nameof(IFileMaintenanceService.BackupPersonalFiles), null
                },
                {
                    nameof(IInScribeService.Exit), ModelFactory.CreateKeyGesture(Key.F4, ModifierKeys.Alt)
                },
                {
                    nameof(IFileMaintenanceService.ExplorePersonalFiles), null
                },
                {
                    nameof(IInScribeService.Jump), ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt)
                },
                {
                    nameof(IInScribeService.RemoveQARating), null
                },
                {
                    nameof(IPanelManagementService.ResetPanelSizes), null
                },
                {
                    nameof(IFileMaintenanceService.RestorePersonalFiles), null
                },
                {
                    nameof(IInScribeService.ShowAutoText),
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.ShowOptions), null
                },
                {
                    nameof(IInScribeService.ShowShortcutKeyList),
                    ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.StopDownloads), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IInScribeService.ToggleRibbonShortcuts), null
                },
                {
                    nameof(IInScribeService.ViewFeedback), ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientID), ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientName), ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToGender), ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToBirthdate), ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAppointmentDate),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToOrderNumber), ModelFactory.CreateKeyGesture(Key.D6, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAuthor),
                    ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToDocumentType),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToLocation),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientLetter),
                    ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField1), ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField2), ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField3), ModelFactory.CreateKeyGesture(Key.D3, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField4), ModelFactory.CreateKeyGesture(Key.D4, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField5), ModelFactory.CreateKeyGesture(Key.D5, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAssociates), ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToSignatures), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToCommentTags), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToComments), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToQARatings), ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToNextField), ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToSTTDraft), ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.ShowTranscriptionLog),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.ShowPool),
                    ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ShowMTNotes), null
                },
                {
                    nameof(Shortcuts.GetDictationTemplates),
                    ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.GetDocumentTemplates),
                    ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.AppendByTID),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.AddSection),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.AddSubsection),
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.CopyDictation),
                    ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.CopyDictationAndHeader), null
                },
                {
                    nameof(ISpeechEditorService.CopyTranscription),
                    ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ClearRemainingFields),
                    ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.CompleteTranscription),
                    ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.DecreaseZoomLevel), null
                },
                {
                    nameof(ITemplateService.DemoteSection), ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.DownloadNextJob),
                    ModelFactory.CreateKeyGesture(Key.Enter, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.GetCharacterCount),
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.FindExistingTranscription),
                    null
                },
                {
                    nameof(Shortcuts.JumpToEditor), ModelFactory.CreateKeyGesture(Key.OemSemicolon, ModifierKeys.Alt)
                },
                {
                    nameof(ISpeechEditorService.IncreaseZoomLevel), null
                },
                {
                    nameof(Shortcuts.InsertAuthor), ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.InsertAssociate), ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.InvalidateTranscription),
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.Repool),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.LockTranscription),
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.NewTranscription),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.NextTranscription),
                    ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.MaximizeEditor),
                    ModelFactory.CreateKeyGesture(Key.Tab, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MarkForQA),
                    ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MarkForClientReview),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MoveSectionUp), ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MoveSectionDown), ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    "MoveSectionContentUp",
                    ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    "MoveSectionContentDown",
                    ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.PromoteSubsection), ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.PreviousTranscription),
                    ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.PreviewTranscription),
                    ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.RemoveSection),
                    ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.RemoveSectionContents),
                    ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.Save), ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.SectionProperties),
                    ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.SetDefaultZoomLevel), null
                },
                {
                    nameof(ISpeechEditorService.SetPlaybackRate), null
                },
                {
                    nameof(ISpeechEditorService.SetVolume), null
                },
                {
                    nameof(ISpeechEditorService.SetZoomLevel), null
                },
                {
                    nameof(Shortcuts.ShowCharacterMap), null
                },
                {
                    nameof(ISpeechEditorService.ShowDictationDetails),
                    ModelFactory.CreateKeyGesture(Key.OemQuestion, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.SpellCheck),
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control)
                },{
                    nameof(Shortcuts.SpellCheckOptions), null
                },
                {
                    nameof(Shortcuts.SplitTranscription),
                    ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.Upload),
                    ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Alt)
                },
                {
                    nameof(ISpeechEditorService.ViewPriorTranscriptions),
                    ModelFactory.CreateKeyGesture(Key.F1, ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ReprocessInstaNote), ModelFactory.CreateKeyGesture(Key.F5, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.HighlightMedicalTerms), ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.HighlightPHITerms), ModelFactory.CreateKeyGesture(Key.F7, ModifierKeys.Alt)
                }
            };
        }
        finally
        {
            // Runs whether the dictionary was built and returned or the initializer threw. On
            // success it runs after the return value is fully built, so the Stop event follows the
            // whole construction.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Default table for the Modified preset, mostly the same gestures as Classic. Ctrl+Down and
    /// Ctrl+Up now go to MoveToNextParagraph and MoveToPreviousParagraph, which are null in
    /// Classic. NextTranscription and PreviousTranscription move from Ctrl+Down and Ctrl+Up to
    /// Ctrl+Alt+Down and Ctrl+Alt+Up, so the paragraph and transcription commands do not share
    /// those keys. The value type is declared as non-nullable KeyGesture while many entries are
    /// null. That annotation only drives compile-time nullability analysis; at run time the
    /// dictionary stores null like the other tables.
    /// </summary>
    private Dictionary<string, KeyGesture> GetModifiedShortcutKeys(ShortcutSettings shortcutSettings)
    {
        // The Start message names this builder, which tells a trace reader that the Modified
        // branch of GetShortcutKeys was taken.
        traceSource.TraceEvent(TraceEventType.Start, 0, "GetModifiedShortcutKeys");
        // As in the other builders, the try exists only for the finally, so a failure inside the
        // initializer still produces a Stop event before it reaches GetShortcutKeys.
        try
        {
            // "MoveSectionContentUp" and "MoveSectionContentDown" are string literals, unlike the
            // nameof keys beside them. Renaming a member elsewhere will not update them, so any
            // lookup of these commands must use exactly these strings. This table keys
            // MoveToBottomOfReportOrSection with nameof(IEditorService...), giving the member
            // name, while Classic uses the Shortcuts.MoveToBottomOfReportOrSection constant. The
            // two tables name that command with the same key only while the constant's value
            // equals the member name.
            return new Dictionary<string, KeyGesture>
            {
                {
                    nameof(IAssociateViewModel.AddAssociate),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.DeleteAssociate),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control)
                },
                {
                    nameof(IAssociateViewModel.EditAssociate), ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control)
                },
                {
                    nameof(IAuthenticatorViewModel.AddAuthenticator),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ICommentTagViewModel.AddCommentTag),
                    ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Alt)
                },
                {
                    nameof(IAppointmentsViewModel.AppointmentAuthorSearch),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IAssociateViewModel.AppointmentsOrderNumberSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.AppointmentsPatientSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.SearchAssociateByFullName),
                    null
                },
                {
                    nameof(IAssociateViewModel.CreatePatientAssociate),
                    ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Control)
                },
                {
                    nameof(ICommentsViewModel.ClearComments),
                    null
                },
                {
                    nameof(IAuthenticatorViewModel.DeleteAuthenticator),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ICommentTagViewModel.DeleteCommentTag),
                    ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Alt)
                },
                {
                    Shortcuts.DeleteDiscreteData, ModelFactory.CreateKeyGesture(Key.D,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.EditDiscreteData, ModelFactory.CreateKeyGesture(Key.E,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.EditPatient, ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    Shortcuts.EditProblemList, ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ICorrectEditorService.InsertCannedComment), null
                },
                {
                    Shortcuts.InsertProblemList,
                    ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ICorrectEditorService.InsertToWhom), null
                },
                {
                    nameof(ICorrectEditorService.InsertAutoText), null
                },
                {
                    Shortcuts.ListDocumentTypesByDescriptionChanged,
                    ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.MakeAssociatePrimary),
                    ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Control)
                },
                {
                    nameof(IAuthenticatorViewModel.MoveAuthenticatorUp),
                    null
                },
                {
                    nameof(IAuthenticatorViewModel.MoveAuthenticatorDown),
                    null
                },
                {
                    nameof(IAssociateViewModel.PatientsFullNameSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.PatientIDSearch),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control)
                },
                {
                    nameof(IAssociateViewModel.PatientNameSearch),
                    ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control)
                },
                {
                    nameof(ICommentsViewModel.ShowComments),
                    null
                },
                {
                    nameof(IDiscreteDataViewModel.ShowDiscreteData),
                    null
                },
                {
                    Shortcuts.AttachVoiceCursor, ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control)
                },
                {
                    Shortcuts.ClearIndex,
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.DecreasePlaybackRate, ModelFactory.CreateKeyGesture(Key.OemComma,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.DecreaseVolume, ModelFactory.CreateKeyGesture(Key.D8,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.FastForward,
                    ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.IncreasePlaybackRate, ModelFactory.CreateKeyGesture(Key.OemPeriod,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.IncreaseVolume,
                    ModelFactory.CreateKeyGesture(Key.D9, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.InsertDictationIndex,
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    Shortcuts.JumpToDictationIndex,
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.MarkDictationIndex, ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Pause, ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Play,
                    ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.RestartDictation,
                    ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Rewind, ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.MoveToEditCursor, ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.SetPlaybackRateToNormal, ModelFactory.CreateKeyGesture(Key.OemCloseBrackets,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.ToggleCorrectionPlayback, ModelFactory.CreateKeyGesture(Key.R,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.ToggleSkipSilences, ModelFactory.CreateKeyGesture(Key.W,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.Copy), ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control)
                },
                {
                    nameof(ICorrectEditorService.ClearPatientLetter), null
                },
                {
                    nameof(IEditorService.Cut), ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control)
                },
                {
                    Shortcuts.DeleteTable, null
                },
                {
                    nameof(IEditorService.DeleteRow),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    Shortcuts.DeleteColumn, null
                },
                {
                    Shortcuts.DeleteCell, null
                },
                {
                    nameof(IEditorService.DeletePreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Back, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.DeleteNextWord),
                    ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control)
                },
                {
                    Shortcuts.EditWithWord, null
                },
                {
                    nameof(IEditorService.Find), ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.GoToStart),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.GoToEnd),
                    ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    Shortcuts.InsertCellBefore, null
                },
                {
                    Shortcuts.InsertCellAfter, null
                },
                {
                    Shortcuts.InsertColumnBefore, null
                },
                {
                    Shortcuts.InsertColumnAfter, null
                },
                {
                    Shortcuts.InsertHorizontalRule, null
                },
                {
                    Shortcuts.InsertPageBreak, null
                },
                {
                    Shortcuts.InsertRowBefore, null
                },
                {
                    Shortcuts.InsertRowAfter,
                    ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.InsertTable), null
                },
                {
                    nameof(IEditorService.MergeCell), null
                },
                {
                    Shortcuts.MergeCellRight, null
                },
                {
                    Shortcuts.MergeCellDown, null
                },
                {
                    nameof(IEditorService.MoveToPreviousParagraph), ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToNextParagraph), ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToNextWord), ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToPreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToTopOfReportOrSection),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToBottomOfReportOrSection), ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToStartOfLine), ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.None)
                },
                {
                    nameof(IEditorService.MoveToEndOfLine), ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.None)
                },
                {
                    nameof(IEditorService.FindReplace),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.Paste), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Redo), ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.RemoveContentAfterCursor),
                    ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectAll), ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectEndOfLine),
                    ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Shift | ModifierKeys.None)
                },
                {
                    nameof(IEditorService.SelectNextParagraph),
                    ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectNextWord),
                    ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectPreviousParagraph),
                    ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectPreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectStartOfLine),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Shift | ModifierKeys.None)
                },
                {
                    nameof(IEditorService.SetBackgroundColor), null
                },
                {
                    nameof(IEditorService.SetFontFamily), null
                },
                {
                    nameof(IEditorService.SetFontSize), null
                },
                {
                    nameof(IEditorService.SetStyle), null
                },
                {
                    nameof(IEditorService.SetTextColor), null
                },
                {
                    Shortcuts.ShowCellProperties, null
                },
                {
                    nameof(IEditorService.ShowGlyphs), null
                },
                {
                    Shortcuts.ShowTableBorderProperties, null
                },
                {
                    Shortcuts.ShowTableProperties, null
                },
                {
                    nameof(IEditorService.SplitCellHorizontally), null
                },
                {
                    nameof(IEditorService.SplitCellVertically), null
                },
                {
                    Shortcuts.Stop, null
                },
                {
                    nameof(IEditorService.ToggleScayt), null
                },
                {
                    nameof(IEditorService.ToggleCase), ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.Undo), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.AlignLeft), ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignCenter),
                    ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignRight),
                    ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignJustify), ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.Bold), ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.BulletedList), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.Indent), null
                },
                {
                    nameof(IEditorService.Italic), ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.NumberedList), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.Unindent), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.RemoveFormat), null
                },
                {
                    nameof(IEditorService.Strike), null
                },
                {
                    nameof(IEditorService.Subscript), null
                },
                {
                    nameof(IEditorService.Superscript), null
                },
                {
                    nameof(IEditorService.Underline), ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control)
                },
                {
                    nameof(IInScribeService.AddQARating), null
                },
                {
                    nameof(IFileMaintenanceService.BackupPersonalFiles), null
                },
                {
                    nameof(IInScribeService.Exit), ModelFactory.CreateKeyGesture(Key.F4, ModifierKeys.Alt)
                },
                {
                    nameof(IFileMaintenanceService.ExplorePersonalFiles), null
                },
                {
                    nameof(IInScribeService.Jump), ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt)
                },
                {
                    nameof(IInScribeService.RemoveQARating), null
                },
                {
                    nameof(IPanelManagementService.ResetPanelSizes), null
                },
                {
                    nameof(IFileMaintenanceService.RestorePersonalFiles), null
                },
                {
                    nameof(IInScribeService.ShowAutoText),
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.ShowOptions), null
                },
                {
                    nameof(IInScribeService.ShowShortcutKeyList),
                    ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.StopDownloads), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IInScribeService.ToggleRibbonShortcuts), null
                },
                {
                    nameof(IInScribeService.ViewFeedback), ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAppointmentDate),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAssociates), ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAuthor),
                    ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToBirthdate), ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToComments), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToCommentTags), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToDocumentType),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToGender), ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToLocation),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToOrderNumber), ModelFactory.CreateKeyGesture(Key.D6, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToNextField), ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToPatientID), ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientLetter),
                    ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientName), ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField1), ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField2), ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField3), ModelFactory.CreateKeyGesture(Key.D3, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField4), ModelFactory.CreateKeyGesture(Key.D4, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField5), ModelFactory.CreateKeyGesture(Key.D5, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToQARatings), ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToSignatures), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToSTTDraft), ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.ShowMTNotes), null
                },
                {
                    nameof(Shortcuts.ShowPool),
                    ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ShowTranscriptionLog),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.GetDictationTemplates),
                    ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.GetDocumentTemplates),
                    ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.AddSection),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.AddSubsection),
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.AppendByTID),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ClearRemainingFields),
                    ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.CompleteTranscription),
                    ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.CopyTranscription),
                    ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.CopyDictation),
                    ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.CopyDictationAndHeader), null
                },
                {
                    nameof(ISpeechEditorService.DecreaseZoomLevel), null
                },
                {
                    nameof(ITemplateService.DemoteSection), ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.DownloadNextJob),
                    ModelFactory.CreateKeyGesture(Key.Enter, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ISpeechEditorService.FindExistingTranscription),
                    null
                },
                {
                    nameof(Shortcuts.GetCharacterCount),
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.IncreaseZoomLevel), null
                },
                {
                    nameof(Shortcuts.InsertAuthor), ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.InsertAssociate), ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.InvalidateTranscription),
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToEditor), ModelFactory.CreateKeyGesture(Key.OemSemicolon, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.LockTranscription),
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MarkForQA),
                    ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MarkForClientReview),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.MaximizeEditor),
                    ModelFactory.CreateKeyGesture(Key.Tab, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MoveSectionUp), ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MoveSectionDown), ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    "MoveSectionContentUp",
                    ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    "MoveSectionContentDown",
                    ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.NewTranscription),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.NextTranscription),
                    ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ITemplateService.PromoteSubsection), ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.PreviewTranscription),
                    ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.PreviousTranscription),
                    ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ITemplateService.RemoveSection),
                    ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.RemoveSectionContents),
                    ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.Repool),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.SetZoomLevel), null
                },
                {
                    nameof(Shortcuts.SpellCheckOptions), null
                },
                {
                    nameof(Shortcuts.SectionProperties),
                    ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.Save), ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.SetDefaultZoomLevel), null
                },
                {
                    nameof(ISpeechEditorService.SetPlaybackRate), null
                },
                {
                    nameof(ISpeechEditorService.SetVolume), null
                },
                {
                    nameof(Shortcuts.ShowCharacterMap), null
                },
                {
                    nameof(ISpeechEditorService.ShowDictationDetails),
                    ModelFactory.CreateKeyGesture(Key.OemQuestion, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.SpellCheck),
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.SplitTranscription),
                    ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.Upload),
                    ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Alt)
                },
                {
                    nameof(ISpeechEditorService.ViewPriorTranscriptions),
                    ModelFactory.CreateKeyGesture(Key.F1, ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ReprocessInstaNote), ModelFactory.CreateKeyGesture(Key.F5, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.HighlightMedicalTerms), ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.HighlightPHITerms), ModelFactory.CreateKeyGesture(Key.F7, ModifierKeys.Alt)
                }
            };
        }
        finally
        {
            // Written after the Modified table is complete, or after the initializer throws, so
            // each Start from this builder is matched by a Stop.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private Dictionary<string, KeyGesture?> GetASRShortcutKeys(ShortcutSettings shortcutSettings)
    {
        // Marks the start of building the ASR table; the matching Stop comes from the finally at
        // the end of this method.
        traceSource.TraceEvent(TraceEventType.Start, 0, "GetASRShortcutKeys");
        // Same try/finally pattern as the other builders: nothing is caught, and the finally only
        // guarantees the Stop event.
        try
        {
            // More remaps compared with Classic. IncreasePlaybackRate takes Ctrl+T, so
            // GetCharacterCount has no key. SetPlaybackRateToNormal takes Ctrl+R, so
            // JumpToQARatings moves to Ctrl+OemTilde. DecreasePlaybackRate takes Ctrl+E, so
            // EditAssociate has no key. AddSection takes Ctrl+N and AddSubsection takes
            // Ctrl+Shift+N. As a result PatientIDSearch moves to Shift+Alt+P and NewTranscription
            // to Ctrl+OemPlus. Find takes Ctrl+F, so PatientNameSearch moves to Shift+Alt+N.
            // AttachVoiceCursor gets Ctrl+Space and MoveToEditCursor gets Ctrl+Shift+Space.
            // InsertAuthor and InsertAssociate move to Ctrl+Shift+F12 and Ctrl+Alt+F10.
            return new Dictionary<string, KeyGesture?>
            {
                {
                    nameof(IAssociateViewModel.AddAssociate),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.DeleteAssociate),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Control)
                },
                {
                    nameof(IAssociateViewModel.EditAssociate), null
                },
                {
                    nameof(ICommentTagViewModel.AddCommentTag),
                    ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Alt)
                },
                {
                    nameof(IAuthenticatorViewModel.AddAuthenticator),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(IAppointmentsViewModel.AppointmentAuthorSearch),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.AppointmentsOrderNumberSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.AppointmentsPatientSearch),
                    null
                },
                {
                    nameof(IAssociateViewModel.SearchAssociateByFullName),
                    null
                },
                {
                    nameof(ICommentsViewModel.ClearComments),
                    null
                },
                {
                    nameof(IAssociateViewModel.CreatePatientAssociate),
                    ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Control)
                },
                {
                    nameof(IAuthenticatorViewModel.DeleteAuthenticator),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ICommentTagViewModel.DeleteCommentTag),
                    ModelFactory.CreateKeyGesture(Key.OemCloseBrackets, ModifierKeys.Alt)
                },
                {
                    Shortcuts.DeleteDiscreteData, ModelFactory.CreateKeyGesture(Key.D,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.EditDiscreteData, ModelFactory.CreateKeyGesture(Key.E,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.EditPatient, ModelFactory.CreateKeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    Shortcuts.EditProblemList, ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ICorrectEditorService.InsertAutoText), null
                },
                {
                    nameof(ICorrectEditorService.InsertCannedComment), null
                },
                {
                    Shortcuts.InsertProblemList,
                    ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ICorrectEditorService.InsertToWhom), null
                },
                {
                    Shortcuts.ListDocumentTypesByDescriptionChanged,
                    ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.MakeAssociatePrimary),
                    ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Control)
                },
                {
                    nameof(IAuthenticatorViewModel.MoveAuthenticatorDown),
                    null
                },
                {
                    nameof(IAuthenticatorViewModel.MoveAuthenticatorUp),
                    null
                },
                {
                    nameof(IAssociateViewModel.PatientIDSearch),
                    ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.PatientNameSearch),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    nameof(IAssociateViewModel.PatientsFullNameSearch),
                    null
                },
                {
                    nameof(ICommentsViewModel.ShowComments),
                    null
                },
                {
                    nameof(IDiscreteDataViewModel.ShowDiscreteData),
                    null
                },
                {
                    Shortcuts.AttachVoiceCursor, ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control)
                },
                {
                    Shortcuts.ClearIndex,
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.DecreasePlaybackRate, ModelFactory.CreateKeyGesture(Key.E,
                        ModifierKeys.Control)
                },
                {
                    Shortcuts.DecreaseVolume, ModelFactory.CreateKeyGesture(Key.D8,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.FastForward,
                    ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.JumpToDictationIndex,
                    ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.IncreasePlaybackRate, ModelFactory.CreateKeyGesture(Key.T,
                        ModifierKeys.Control)
                },
                {
                    Shortcuts.IncreaseVolume,
                    ModelFactory.CreateKeyGesture(Key.D9, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.InsertDictationIndex,
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    Shortcuts.MarkDictationIndex, null
                },
                {
                    Shortcuts.MoveToEditCursor, ModelFactory.CreateKeyGesture(Key.Space, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Pause, ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.Play,
                    ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.RestartDictation,
                    ModelFactory.CreateKeyGesture(Key.F5, ModifierKeys.Control)
                },
                {
                    Shortcuts.Rewind, ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.SetPlaybackRateToNormal, ModelFactory.CreateKeyGesture(Key.R,
                        ModifierKeys.Control)
                },
                {
                    Shortcuts.ToggleCorrectionPlayback, ModelFactory.CreateKeyGesture(Key.R,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    Shortcuts.ToggleSkipSilences, ModelFactory.CreateKeyGesture(Key.W,
                        ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ICorrectEditorService.ClearPatientLetter), null
                },
                {
                    nameof(IEditorService.Copy), ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Cut), ModelFactory.CreateKeyGesture(Key.X, ModifierKeys.Control)
                },
                {
                    Shortcuts.DeleteCell, null
                },
                {
                    Shortcuts.DeleteColumn, null
                },
                {
                    nameof(IEditorService.DeleteNextWord),
                    ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.DeletePreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Back, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.DeleteRow),
                    ModelFactory.CreateKeyGesture(Key.D, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    Shortcuts.DeleteTable, null
                },
                {
                    Shortcuts.EditWithWord, null
                },
                {
                    Shortcuts.InsertCellAfter, null
                },
                {
                    Shortcuts.InsertCellBefore, null
                },
                {
                    Shortcuts.InsertColumnAfter, null
                },
                {
                    Shortcuts.InsertColumnBefore, null
                },
                {
                    Shortcuts.InsertHorizontalRule, null
                },
                {
                    Shortcuts.InsertPageBreak, null
                },
                {
                    Shortcuts.InsertRowAfter,
                    ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    Shortcuts.InsertRowBefore, null
                },
                {
                    Shortcuts.InsertTable, null
                },
                {
                    nameof(IEditorService.Paste), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Find), ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.GoToEnd),
                    ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.GoToStart),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MergeCell), null
                },
                {
                    Shortcuts.MergeCellRight, null
                },
                {
                    Shortcuts.MergeCellDown, null
                },
                {
                    nameof(IEditorService.MoveToBottomOfReportOrSection), ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToEndOfLine), ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.None)
                },
                {
                    nameof(IEditorService.MoveToNextParagraph), ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToNextWord), ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToPreviousParagraph), ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToPreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.MoveToStartOfLine), ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.None)
                },
                {
                    nameof(IEditorService.MoveToTopOfReportOrSection),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Redo), ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.RemoveContentAfterCursor),
                    ModelFactory.CreateKeyGesture(Key.Delete, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.FindReplace),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.SelectAll), ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectPreviousParagraph),
                    ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectNextParagraph),
                    ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectNextWord),
                    ModelFactory.CreateKeyGesture(Key.Right, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectPreviousWord),
                    ModelFactory.CreateKeyGesture(Key.Left, ModifierKeys.Shift | ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.SelectStartOfLine),
                    ModelFactory.CreateKeyGesture(Key.Home, ModifierKeys.Shift | ModifierKeys.None)
                },
                {
                    nameof(IEditorService.SelectEndOfLine),
                    ModelFactory.CreateKeyGesture(Key.End, ModifierKeys.Shift | ModifierKeys.None)
                },
                {
                    nameof(IEditorService.SetBackgroundColor), null
                },
                {
                    nameof(IEditorService.SetFontFamily), null
                },
                {
                    nameof(IEditorService.SetFontSize), null
                },
                {
                    nameof(IEditorService.SetStyle), null
                },
                {
                    nameof(IEditorService.SetTextColor), null
                },
                {
                    Shortcuts.Stop, null
                },
                {
                    Shortcuts.ShowCellProperties, null
                },
                {
                    nameof(IEditorService.ShowGlyphs), null
                },
                {
                    Shortcuts.ShowTableBorderProperties, null
                },
                {
                    Shortcuts.ShowTableProperties, null
                },
                {
                    nameof(IEditorService.SplitCellHorizontally), null
                },
                {
                    nameof(IEditorService.SplitCellVertically), null
                },
                {
                    nameof(IEditorService.ToggleCase),
                    ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.ToggleScayt), null
                },
                {
                    nameof(IEditorService.Undo), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.AlignLeft), ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignCenter),
                    ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignRight),
                    ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.AlignJustify), ModelFactory.CreateKeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IEditorService.Bold), ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.BulletedList), ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Indent), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control)
                },
                {
                    nameof(IEditorService.Italic), ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.NumberedList), ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.Unindent), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IEditorService.RemoveFormat), null
                },
                {
                    nameof(IEditorService.Strike), null
                },
                {
                    nameof(IEditorService.Superscript), null
                },
                {
                    nameof(IEditorService.Subscript), null
                },
                {
                    nameof(IEditorService.Underline), ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.AddQARating), null
                },
                {
                    nameof(IFileMaintenanceService.BackupPersonalFiles), null
                },
                {
                    nameof(IInScribeService.Exit), ModelFactory.CreateKeyGesture(Key.F4, ModifierKeys.Alt)
                },
                {
                    nameof(IFileMaintenanceService.ExplorePersonalFiles), null
                },
                {
                    nameof(IInScribeService.Jump), ModelFactory.CreateKeyGesture(Key.J, ModifierKeys.Alt)
                },
                {
                    nameof(IInScribeService.RemoveQARating), null
                },
                {
                    nameof(IPanelManagementService.ResetPanelSizes), null
                },
                {
                    nameof(IFileMaintenanceService.RestorePersonalFiles), null
                },
                {
                    nameof(IInScribeService.ShowAutoText),
                    ModelFactory.CreateKeyGesture(Key.T, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.ShowOptions), null
                },
                {
                    nameof(IInScribeService.ShowShortcutKeyList),
                    ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(IInScribeService.StopDownloads), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(IInScribeService.ToggleRibbonShortcuts), null
                },
                {
                    nameof(IInScribeService.ViewFeedback), ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAppointmentDate),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAssociates), ModelFactory.CreateKeyGesture(Key.C, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToAuthor),
                    ModelFactory.CreateKeyGesture(Key.R, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToBirthdate), ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToCommentTags), ModelFactory.CreateKeyGesture(Key.V, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToComments), ModelFactory.CreateKeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToDocumentType),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToGender), ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToOrderNumber), ModelFactory.CreateKeyGesture(Key.D6, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientID), ModelFactory.CreateKeyGesture(Key.I, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientLetter),
                    ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToPatientName), ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToLocation),
                    ModelFactory.CreateKeyGesture(Key.L, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToNextField), ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToUserField1), ModelFactory.CreateKeyGesture(Key.D1, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField2), ModelFactory.CreateKeyGesture(Key.D2, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField3), ModelFactory.CreateKeyGesture(Key.D3, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField4), ModelFactory.CreateKeyGesture(Key.D4, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToUserField5), ModelFactory.CreateKeyGesture(Key.D5, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToSignatures), ModelFactory.CreateKeyGesture(Key.Z, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToQARatings), ModelFactory.CreateKeyGesture(Key.OemTilde, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.JumpToSTTDraft), ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.ShowMTNotes), null
                },
                {
                    nameof(Shortcuts.ShowPool),
                    ModelFactory.CreateKeyGesture(Key.P, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ShowTranscriptionLog),
                    ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift)

                },
                {
                    nameof(Shortcuts.GetDictationTemplates),
                    ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.GetDocumentTemplates),
                    ModelFactory.CreateKeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.AddSection),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control)
                },
                {
                    nameof(ITemplateService.AddSubsection),
                    ModelFactory.CreateKeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.AppendByTID),
                    ModelFactory.CreateKeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ISpeechEditorService.CopyTranscription),
                    ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.CopyDictation),
                    ModelFactory.CreateKeyGesture(Key.Y, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ITemplateService.CopyDictationAndHeader),
                    null
                },
                {
                    nameof(Shortcuts.ClearRemainingFields),
                    ModelFactory.CreateKeyGesture(Key.OemOpenBrackets, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.FindExistingTranscription),
                    null
                },
                {
                    nameof(Shortcuts.Save), ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.CompleteTranscription),
                    ModelFactory.CreateKeyGesture(Key.O, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.NewTranscription),
                    ModelFactory.CreateKeyGesture(Key.OemPlus, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MarkForQA),
                    ModelFactory.CreateKeyGesture(Key.Q, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MarkForClientReview),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.DecreaseZoomLevel), null
                },
                {
                    nameof(ITemplateService.DemoteSection), ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.DownloadNextJob),
                    ModelFactory.CreateKeyGesture(Key.Enter, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ISpeechEditorService.GetCharacterCount), null
                },
                {
                    nameof(Shortcuts.InsertAuthor), ModelFactory.CreateKeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.InsertAssociate), ModelFactory.CreateKeyGesture(Key.F10, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(ISpeechEditorService.IncreaseZoomLevel), null
                },
                {
                    nameof(Shortcuts.InvalidateTranscription),
                    ModelFactory.CreateKeyGesture(Key.W, ModifierKeys.Shift | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.JumpToEditor), ModelFactory.CreateKeyGesture(Key.OemSemicolon, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.LockTranscription),
                    ModelFactory.CreateKeyGesture(Key.K, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.MaximizeEditor),
                    ModelFactory.CreateKeyGesture(Key.D0, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MoveSectionUp), ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.MoveSectionDown), ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    "MoveSectionContentUp",
                    ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    "MoveSectionContentDown",
                    ModelFactory.CreateKeyGesture(Key.OemPeriod, ModifierKeys.Alt | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.NextTranscription),
                    ModelFactory.CreateKeyGesture(Key.Down, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.PreviewTranscription),
                    ModelFactory.CreateKeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.PreviousTranscription),
                    ModelFactory.CreateKeyGesture(Key.Up, ModifierKeys.Alt | ModifierKeys.Control)
                },
                {
                    nameof(ITemplateService.PromoteSubsection), ModelFactory.CreateKeyGesture(Key.OemComma, ModifierKeys.Control)
                },
                {
                    nameof(ITemplateService.RemoveSection),
                    ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(ITemplateService.RemoveSectionContents),
                    ModelFactory.CreateKeyGesture(Key.OemPipe, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.Repool),
                    ModelFactory.CreateKeyGesture(Key.H, ModifierKeys.Control)
                },
                {
                    nameof(Shortcuts.SectionProperties),
                    ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Control)
                },
                {
                    nameof(ISpeechEditorService.SetDefaultZoomLevel), null
                },
                {
                    nameof(ISpeechEditorService.SetPlaybackRate), null
                },
                {
                    nameof(ISpeechEditorService.SetVolume), null
                },
                {
                    nameof(ISpeechEditorService.SetZoomLevel), null
                },
                {
                    nameof(Shortcuts.ShowCharacterMap), null
                },
                {
                    nameof(ISpeechEditorService.ShowDictationDetails),
                    ModelFactory.CreateKeyGesture(Key.OemQuestion, ModifierKeys.Control | ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.SpellCheck),
                    ModelFactory.CreateKeyGesture(Key.F9, ModifierKeys.Control)
                },{
                    nameof(Shortcuts.SpellCheckOptions), null
                },
                {
                    nameof(Shortcuts.SplitTranscription),
                    ModelFactory.CreateKeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.Upload),
                    ModelFactory.CreateKeyGesture(Key.U, ModifierKeys.Alt)
                },
                {
                    nameof(ISpeechEditorService.ViewPriorTranscriptions),
                    ModelFactory.CreateKeyGesture(Key.F1, ModifierKeys.Shift)
                },
                {
                    nameof(Shortcuts.ReprocessInstaNote), ModelFactory.CreateKeyGesture(Key.F5, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.HighlightMedicalTerms), ModelFactory.CreateKeyGesture(Key.F6, ModifierKeys.Alt)
                },
                {
                    nameof(Shortcuts.HighlightPHITerms), ModelFactory.CreateKeyGesture(Key.F7, ModifierKeys.Alt)
                }
            };
        }
        finally
        {
            // Closes the ASR builder's trace bracket whether the table was returned or
            // construction threw.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Returns the shortcut map for the preset chosen in shortcutSettings. Every entry becomes a
    /// Shortcut whose Id repeats its dictionary key, and whose KeyGesture may be null when the
    /// command has no key. shortcutSettings must not be null, because it is read at the switch
    /// without a check. The dictionary and the Shortcut objects are created on each call, and the
    /// caller owns them. For the Custom preset, though, the KeyGesture references are the same
    /// objects held by the settings.
    /// </summary>
    public Dictionary<string, Shortcut> GetShortcutKeys(ShortcutSettings shortcutSettings)
    {
        // Opens the outer trace bracket. A builder's own Start and Stop pair appears nested inside
        // it when a preset table is used.
        traceSource.TraceEvent(TraceEventType.Start, 0, "GetShortcutKeys");
        // Nothing is caught. An exception from the builders, the custom copy or the final loop
        // reaches the caller after the finally writes Stop.
        try
        {
            // Starts empty because only the Custom branch fills this instance. The other branches
            // replace it with the dictionary a builder returns.
            Dictionary<string, KeyGesture?> shortcutKeys = new();
            // ?? turns a null preset into Classic. The default arm also handles Classic itself and
            // any value not named in a case. Exactly one source then feeds the rest of the method.
            // For example, Shortcuts null becomes Classic, takes the default arm and uses the
            // Classic table.
            switch (shortcutSettings.Shortcuts ?? ShortcutTypes.Classic)
            {
                // A custom map is used as it is, with no preset merged under it. A command missing
                // from CustomShortcuts has no entry in the result at all, rather than falling back
                // to a default gesture. The only exception is the two keys the disable step below
                // may add.
                case ShortcutTypes.Custom:
                    // Each entry's dictionary key becomes the command id; the stored Shortcut's
                    // own Id is never read here. If CustomShortcuts is null, foreach throws
                    // NullReferenceException. An empty collection yields an empty map, apart from
                    // the disable step below.
                    foreach (KeyValuePair<string, Shortcut> item in shortcutSettings.CustomShortcuts)
                    {
                        // Add throws ArgumentException if the same key comes up twice. A null
                        // item.Value throws NullReferenceException when its KeyGesture is read. A
                        // null KeyGesture is accepted and kept as an unassigned command.
                        shortcutKeys.Add(item.Key, item.Value.KeyGesture);
                    }

                    break;
                // Modified preset: the whole table comes from GetModifiedShortcutKeys and replaces
                // the empty dictionary created above.
                case ShortcutTypes.Modified:
                    // The ! only silences the compile-time nullability warning for assigning a
                    // non-nullable KeyGesture dictionary to a nullable one. Both have the same
                    // run-time type, and nothing is converted or checked.
                    shortcutKeys = GetModifiedShortcutKeys(shortcutSettings)!;
                    break;
                // ASR-enhanced preset: the table comes from GetASRShortcutKeys, with the remapped
                // gestures described on that method.
                case ShortcutTypes.ASREnhanced:
                    // The builder returns a new dictionary. The overrides below therefore change
                    // only this call's copy, and the next call starts again from the unmodified
                    // defaults.
                    shortcutKeys = GetASRShortcutKeys(shortcutSettings)!;
                    break;
                // Handles Classic, the null fallback from the ?? above, and any value without its
                // own case.
                default:
                    // GetClassicShortcutKeys already returns nullable values, so the ! here has no
                    // effect even on the compiler's analysis.
                    shortcutKeys = GetClassicShortcutKeys(shortcutSettings)!;
                    break;
            }

            // A null setting counts as false, so the gestures are kept unless the flag is
            // explicitly true. The check runs after every branch, so it also clears gestures the
            // user set in a custom map.
            if (shortcutSettings.DisableShortcutsforRepoolAndInvalidate ?? false)
            {
                // The indexer setter adds or overwrites and never throws for a missing key. A
                // custom map without this command therefore gains an entry with a null gesture.
                // The key is the member name "InvalidateTranscription". For example, under
                // Classic, Ctrl+J becomes null; under ASR, Shift+Alt+W becomes null.
                shortcutKeys[nameof(Shortcuts.InvalidateTranscription)] = null;
                // Same add-or-overwrite rule for "Repool": under any of the three presets Ctrl+H
                // becomes null, and the entry stays in the map with no gesture.
                shortcutKeys[nameof(Shortcuts.Repool)] = null;
            }

            // Both dictionaries use the default string comparer, so keys that were distinct in
            // shortcutKeys stay distinct here.
            Dictionary<string, Shortcut> result = new();

            // Every entry is copied, including those with null gestures, so commands without keys
            // still appear in the result. Dictionary enumeration order is unspecified, so callers
            // should not rely on the order of the result.
            foreach (var shortcutKey in shortcutKeys)
            {
                // Id is set to the key so each Shortcut identifies its command without the
                // surrounding dictionary. The source keys are unique under the same comparer, so
                // this Add cannot throw for a duplicate.
                result.Add(shortcutKey.Key, new Shortcut { Id = shortcutKey.Key, KeyGesture = shortcutKey.Value });
            }

            // The caller receives a dictionary built during this call, in which every key equals
            // its Shortcut's Id.
            return result;
        }
        finally
        {
            // Closes the outer bracket opened at the start of this method, after any builder's own
            // Start and Stop pair.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
}
