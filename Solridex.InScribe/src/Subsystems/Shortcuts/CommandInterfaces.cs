/*
 * Declares each command set as an interface of methods that take no arguments and return nothing,
 * grouped by the editor, service or view model that carries them out. The interfaces hold no
 * behaviour; they fix which command names exist, so adding, renaming or removing a member adds,
 * renames or removes an action id and the shortcut map entries keyed by it.
 */
namespace Solridex.InScribe.Subsystems.Shortcuts;

// The commands of each part of the program, by name: ShortcutSubsystem keys its shortcut maps with
// nameof these members, which are the action ids of ActionSubsystem.

public interface IEditorService
{
    /// <summary>
    /// nameof yields only the member's own name, not its interface, so two interfaces declaring the
    /// same method name would give one id to two commands; every name across these interfaces is
    /// distinct, and a new member must keep it so.
    /// </summary>
    void AlignCenter();
    void AlignJustify();
    void AlignLeft();
    void AlignRight();
    void Bold();
    void BulletedList();
    void Copy();
    void Cut();
    void DeleteNextWord();
    void DeletePreviousWord();
    void DeleteRow();
    void Find();
    void FindReplace();
    void GoToEnd();
    void GoToStart();
    void Indent();
    void InsertTable();
    void Italic();
    void MergeCell();
    void MoveToBottomOfReportOrSection();
    void MoveToEndOfLine();
    void MoveToNextParagraph();
    void MoveToNextWord();
    void MoveToPreviousParagraph();
    void MoveToPreviousWord();
    void MoveToStartOfLine();
    void MoveToTopOfReportOrSection();
    void NumberedList();
    void Paste();
    void Redo();
    void RemoveContentAfterCursor();
    void RemoveFormat();
    void SelectAll();
    /// <summary>
    /// The Select members pair with the Move members of the same motion (word, line end,
    /// paragraph), each a separate id so extending the selection and moving the cursor can take
    /// different shortcuts.
    /// </summary>
    void SelectEndOfLine();
    void SelectNextParagraph();
    void SelectNextWord();
    void SelectPreviousParagraph();
    void SelectPreviousWord();
    void SelectStartOfLine();
    void SetBackgroundColor();
    void SetFontFamily();
    void SetFontSize();
    void SetStyle();
    void SetTextColor();
    void ShowGlyphs();
    void SplitCellHorizontally();
    void SplitCellVertically();
    void Strike();
    void Subscript();
    void Superscript();
    void ToggleCase();
    void ToggleScayt();
    void Underline();
    void Undo();
    void Unindent();
}

public interface ISpeechEditorService
{
    void CopyTranscription();
    /// <summary>
    /// Zoom has four ids, increase, decrease, set and default, so each can be bound to a key of its
    /// own.
    /// </summary>
    void DecreaseZoomLevel();
    void FindExistingTranscription();
    void GetCharacterCount();
    void IncreaseZoomLevel();
    void MaximizeEditor();
    void PreviewTranscription();
    void SetDefaultZoomLevel();
    void SetPlaybackRate();
    void SetVolume();
    void SetZoomLevel();
    void ShowDictationDetails();
    void ViewPriorTranscriptions();
}

public interface IAssociateViewModel
{
    void AddAssociate();
    void AppointmentsOrderNumberSearch();
    void AppointmentsPatientSearch();
    void CreatePatientAssociate();
    void DeleteAssociate();
    void EditAssociate();
    void MakeAssociatePrimary();
    void PatientIDSearch();
    void PatientNameSearch();
    void PatientsFullNameSearch();
    void SearchAssociateByFullName();
}

public interface IInScribeService
{
    void AddQARating();
    void Exit();
    void Jump();
    void RemoveQARating();
    void ShowAutoText();
    void ShowOptions();
    void ShowShortcutKeyList();
    void StopDownloads();
    void ToggleRibbonShortcuts();
    void ViewFeedback();
}

public interface ITemplateService
{
    void AddSection();
    void AddSubsection();
    void CopyDictation();
    void CopyDictationAndHeader();
    void DemoteSection();
    void PromoteSubsection();
    void RemoveSection();
    void RemoveSectionContents();
}

public interface ICorrectEditorService
{
    void ClearPatientLetter();
    void InsertAutoText();
    void InsertCannedComment();
    void InsertToWhom();
}

public interface IAuthenticatorViewModel
{
    void AddAuthenticator();
    void DeleteAuthenticator();
    /// <summary>
    /// Moving down and up are two commands rather than one taking a direction, since every command
    /// here is parameterless.
    /// </summary>
    void MoveAuthenticatorDown();
    void MoveAuthenticatorUp();
}

public interface IFileMaintenanceService
{
    void BackupPersonalFiles();
    void ExplorePersonalFiles();
    void RestorePersonalFiles();
}

public interface ICommentsViewModel
{
    void ClearComments();
    void ShowComments();
}

public interface ICommentTagViewModel
{
    void AddCommentTag();
    void DeleteCommentTag();
}

public interface IPanelManagementService
{
    void ResetPanelSizes();
}

public interface IDiscreteDataViewModel
{
    void ShowDiscreteData();
}

public interface IAppointmentsViewModel
{
    void AppointmentAuthorSearch();
}
