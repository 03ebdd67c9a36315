using Solridex.Editor.TelerikEx.Utils;

namespace Solridex.Editor.TelerikEx.AutoText;

/// <summary>
/// Splits text into auto-text words: letters, digits and apostrophes make words; spaces, periods,
/// commas and breaks stand apart. Other characters (such as "/" or "#") join words when special
/// characters are allowed, and stand apart otherwise.
/// </summary>
public class AutoTextLayoutWordComparator : ILayoutWordComparator
{
    private readonly bool _allowSpecialCharacters;

    public AutoTextLayoutWordComparator(bool allowSpecialCharacters = true)
    {
        _allowSpecialCharacters = allowSpecialCharacters;
    }

    public LayoutWordType GetLayoutWordType(char chr)
    {
        switch (chr)
        {
            case ' ':
            case '\t':
            case '\u00A0':
                return LayoutWordType.WhiteSpace;
            case '.':
                return LayoutWordType.Period;
            case ',':
                return LayoutWordType.Comma;
            case '\v':
            case '\n':
            case '\r':
            case '\u00AC':
                return LayoutWordType.LineBreak;
            case '\f':
                return LayoutWordType.PageBreak;
        }
        if (char.IsLetterOrDigit(chr) || chr == '\'')
        {
            return LayoutWordType.Word;
        }
        return _allowSpecialCharacters ? LayoutWordType.Word : LayoutWordType.Other;
    }

    /// <summary>The type all characters share; None for an empty string, Other when they differ.</summary>
    public LayoutWordType GetLayoutWordType(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return LayoutWordType.None;
        }
        var type = GetLayoutWordType(str[0]);
        return str.All(c => GetLayoutWordType(c) == type) ? type : LayoutWordType.Other;
    }
}
