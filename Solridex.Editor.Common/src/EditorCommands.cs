/*
 * Declares the editor's routed UI commands as shared static instances that hosts and the editor
 * control refer to by identity. Each one is built the same way: the same string serves as display
 * text and name, and this class is the owner. A command carries no behaviour of its own; what it
 * does and when it is enabled come from the CommandBinding that handles it. Because routing
 * matches the command object, a binding for a built-in command with a similar name does not catch
 * these.
 */
using System.Windows.Input;

namespace Solridex.Editor.Common;

/// <summary>
/// The editor's routed commands: the host binds menus, toolbars and hot keys to them, the editor
/// control handles them.
/// </summary>
public static class EditorCommands
{
    /// <summary>
    /// The arguments are text, name and owner type. Since text equals name, a menu item bound
    /// without its own header shows the raw name, e.g. "AddSubsection".
    /// </summary>
    public static readonly RoutedUICommand AddSection = new("AddSection", "AddSection", typeof(EditorCommands));
    public static readonly RoutedUICommand AddSubsection = new("AddSubsection", "AddSubsection", typeof(EditorCommands));
    public static readonly RoutedUICommand AlignCenter = new("AlignCenter", "AlignCenter", typeof(EditorCommands));
    public static readonly RoutedUICommand AlignJustify = new("AlignJustify", "AlignJustify", typeof(EditorCommands));
    public static readonly RoutedUICommand AlignLeft = new("AlignLeft", "AlignLeft", typeof(EditorCommands));
    public static readonly RoutedUICommand AlignRight = new("AlignRight", "AlignRight", typeof(EditorCommands));
    /// <summary>
    /// No input gestures are passed, so no command here has a default key; hot keys such as Ctrl+B
    /// come only from InputBindings the host adds.
    /// </summary>
    public static readonly RoutedUICommand Bold = new("Bold", "Bold", typeof(EditorCommands));
    public static readonly RoutedUICommand BulletedList = new("BulletedList", "BulletedList", typeof(EditorCommands));
    /// <summary>
    /// Nothing here ties the table commands to a table; when there is none, only the handler's
    /// CanExecute can disable them.
    /// </summary>
    public static readonly RoutedUICommand DeleteCell = new("DeleteCell", "DeleteCell", typeof(EditorCommands));
    public static readonly RoutedUICommand DeleteColumn = new("DeleteColumn", "DeleteColumn", typeof(EditorCommands));
    public static readonly RoutedUICommand DeleteNextWord = new("DeleteNextWord", "DeleteNextWord", typeof(EditorCommands));
    public static readonly RoutedUICommand DeletePreviousWord = new("DeletePreviousWord", "DeletePreviousWord", typeof(EditorCommands));
    public static readonly RoutedUICommand DeleteRow = new("DeleteRow", "DeleteRow", typeof(EditorCommands));
    public static readonly RoutedUICommand DeleteTable = new("DeleteTable", "DeleteTable", typeof(EditorCommands));
    public static readonly RoutedUICommand DemoteSection = new("DemoteSection", "DemoteSection", typeof(EditorCommands));
    public static readonly RoutedUICommand EditWithWord = new("EditWithWord", "EditWithWord", typeof(EditorCommands));
    public static readonly RoutedUICommand ExtendSelectionToNextWord = new("ExtendSelectionToNextWord", "ExtendSelectionToNextWord", typeof(EditorCommands));
    public static readonly RoutedUICommand ExtendSelectionToPreviousWord = new("ExtendSelectionToPreviousWord", "ExtendSelectionToPreviousWord", typeof(EditorCommands));
    public static readonly RoutedUICommand GoToEnd = new("GoToEnd", "GoToEnd", typeof(EditorCommands));
    public static readonly RoutedUICommand GoToStart = new("GoToStart", "GoToStart", typeof(EditorCommands));
    /// <summary>
    /// Executed and CanExecute route from the focused element up the tree to the first
    /// CommandBinding for this instance. If no binding is found, CanExecute is false and bound
    /// controls are disabled.
    /// </summary>
    public static readonly RoutedUICommand Indent = new("Indent", "Indent", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertCellAfter = new("InsertCellAfter", "InsertCellAfter", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertCellBefore = new("InsertCellBefore", "InsertCellBefore", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertColumnAfter = new("InsertColumnAfter", "InsertColumnAfter", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertColumnBefore = new("InsertColumnBefore", "InsertColumnBefore", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertHorizontalRule = new("InsertHorizontalRule", "InsertHorizontalRule", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertPageBreak = new("InsertPageBreak", "InsertPageBreak", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertRowAfter = new("InsertRowAfter", "InsertRowAfter", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertRowBefore = new("InsertRowBefore", "InsertRowBefore", typeof(EditorCommands));
    public static readonly RoutedUICommand InsertTable = new("InsertTable", "InsertTable", typeof(EditorCommands));
    public static readonly RoutedUICommand Italic = new("Italic", "Italic", typeof(EditorCommands));
    public static readonly RoutedUICommand MergeCell = new("MergeCell", "MergeCell", typeof(EditorCommands));
    /// <summary>
    /// MergeCellDown and MergeCellRight are instances distinct from MergeCell, so a binding for one
    /// does not handle the others.
    /// </summary>
    public static readonly RoutedUICommand MergeCellDown = new("MergeCellDown", "MergeCellDown", typeof(EditorCommands));
    public static readonly RoutedUICommand MergeCellRight = new("MergeCellRight", "MergeCellRight", typeof(EditorCommands));
    public static readonly RoutedUICommand MoveSectionContentDown = new("MoveSectionContentDown", "MoveSectionContentDown", typeof(EditorCommands));
    public static readonly RoutedUICommand MoveSectionContentUp = new("MoveSectionContentUp", "MoveSectionContentUp", typeof(EditorCommands));
    public static readonly RoutedUICommand MoveSectionDown = new("MoveSectionDown", "MoveSectionDown", typeof(EditorCommands));
    public static readonly RoutedUICommand MoveSectionUp = new("MoveSectionUp", "MoveSectionUp", typeof(EditorCommands));
    public static readonly RoutedUICommand MoveToNextWord = new("MoveToNextWord", "MoveToNextWord", typeof(EditorCommands));
    public static readonly RoutedUICommand MoveToPreviousWord = new("MoveToPreviousWord", "MoveToPreviousWord", typeof(EditorCommands));
    /// <summary>
    /// The static initializers run in this order when the class is first used; none refers to
    /// another, so lines can be added or reordered freely.
    /// </summary>
    public static readonly RoutedUICommand NumberedList = new("NumberedList", "NumberedList", typeof(EditorCommands));
    public static readonly RoutedUICommand Outdent = new("Outdent", "Outdent", typeof(EditorCommands));
    public static readonly RoutedUICommand PromoteSection = new("PromoteSection", "PromoteSection", typeof(EditorCommands));
    public static readonly RoutedUICommand RemoveContentAfterCursor = new("RemoveContentAfterCursor", "RemoveContentAfterCursor", typeof(EditorCommands));
    public static readonly RoutedUICommand RemoveFormat = new("RemoveFormat", "RemoveFormat", typeof(EditorCommands));
    public static readonly RoutedUICommand RemoveSection = new("RemoveSection", "RemoveSection", typeof(EditorCommands));
    public static readonly RoutedUICommand RemoveSectionContents = new("RemoveSectionContents", "RemoveSectionContents", typeof(EditorCommands));
    /// <summary>
    /// Being readonly, each field keeps the instance that every existing binding refers to.
    /// </summary>
    public static readonly RoutedUICommand SectionProperties = new("SectionProperties", "SectionProperties", typeof(EditorCommands));
    public static readonly RoutedUICommand SetBackgroundColor = new("SetBackgroundColor", "SetBackgroundColor", typeof(EditorCommands));
    public static readonly RoutedUICommand SetFontFamily = new("SetFontFamily", "SetFontFamily", typeof(EditorCommands));
    /// <summary>
    /// A command object holds no data, so any value a command such as SetFontSize needs travels as
    /// the CommandParameter of the source that executes it.
    /// </summary>
    public static readonly RoutedUICommand SetFontSize = new("SetFontSize", "SetFontSize", typeof(EditorCommands));
    public static readonly RoutedUICommand SetStyle = new("SetStyle", "SetStyle", typeof(EditorCommands));
    public static readonly RoutedUICommand SetTextColor = new("SetTextColor", "SetTextColor", typeof(EditorCommands));
    /// <summary>
    /// SetZoomLevel, like the other Set commands, reaches the handler with whatever parameter its
    /// source supplies, or null when none is set.
    /// </summary>
    public static readonly RoutedUICommand SetZoomLevel = new("SetZoomLevel", "SetZoomLevel", typeof(EditorCommands));
    public static readonly RoutedUICommand ShowCellProperties = new("ShowCellProperties", "ShowCellProperties", typeof(EditorCommands));
    public static readonly RoutedUICommand ShowGlyphs = new("ShowGlyphs", "ShowGlyphs", typeof(EditorCommands));
    public static readonly RoutedUICommand ShowTableBorderProperties = new("ShowTableBorderProperties", "ShowTableBorderProperties", typeof(EditorCommands));
    public static readonly RoutedUICommand ShowTableProperties = new("ShowTableProperties", "ShowTableProperties", typeof(EditorCommands));
    public static readonly RoutedUICommand SpellCheck = new("SpellCheck", "SpellCheck", typeof(EditorCommands));
    public static readonly RoutedUICommand SplitCellHorizontally = new("SplitCellHorizontally", "SplitCellHorizontally", typeof(EditorCommands));
    /// <summary>
    /// Bound controls query CanExecute again when CommandManager raises RequerySuggested, such as
    /// after input or focus changes, so their enabled state follows the selection without extra
    /// code.
    /// </summary>
    public static readonly RoutedUICommand SplitCellVertically = new("SplitCellVertically", "SplitCellVertically", typeof(EditorCommands));
    public static readonly RoutedUICommand Strike = new("Strike", "Strike", typeof(EditorCommands));
    public static readonly RoutedUICommand Subscript = new("Subscript", "Subscript", typeof(EditorCommands));
    public static readonly RoutedUICommand Superscript = new("Superscript", "Superscript", typeof(EditorCommands));
    public static readonly RoutedUICommand TabBackward = new("TabBackward", "TabBackward", typeof(EditorCommands));
    public static readonly RoutedUICommand TabForward = new("TabForward", "TabForward", typeof(EditorCommands));
    public static readonly RoutedUICommand ToggleCase = new("ToggleCase", "ToggleCase", typeof(EditorCommands));
    public static readonly RoutedUICommand ToggleScayt = new("ToggleScayt", "ToggleScayt", typeof(EditorCommands));
    /// <summary>
    /// A new command needs one more line in the same pattern and becomes usable only once some
    /// element registers a CommandBinding for it.
    /// </summary>
    public static readonly RoutedUICommand Underline = new("Underline", "Underline", typeof(EditorCommands));
}
