using System.Windows.Media;

namespace Solridex.Editor.Common;

/// <summary>
/// Formatting state of the editor's current selection, kept in step with the toolbar toggles.
/// </summary>
public class SelectionState
{
    public FontFamily FontFamily { get; set; }
    public double FontSize { get; set; }
    public bool IsBold { get; set; }
    public bool IsItalic { get; set; }
    public bool IsUnderline { get; set; }
    public bool IsStrike { get; set; }
    public bool IsSuperscript { get; set; }
    public bool IsSubscript { get; set; }
    public bool IsBulletedList { get; set; }
    public bool IsNumberedList { get; set; }
    public bool IsAlignLeft { get; set; }
    public bool IsAlignCenter { get; set; }
    public bool IsAlignRight { get; set; }
    public bool IsAlignJustify { get; set; }
}
