using System.Text;
using System.Xml;

namespace Solridex.Core;

public static class StringExtensions
{
    /// <summary>
    /// Drops the characters XML 1.0 cannot hold (e.g. control characters below 0x20 other than tab,
    /// line feed and carriage return, and lone surrogates), so the text can be written as element
    /// content. Null stays null.
    /// </summary>
    public static string RemoveInvalidXmlCharacters(this string text)
    {
        if (text == null)
        {
            return null;
        }

        var builder = new StringBuilder(text.Length);
        for (var i = 0; i < text.Length; i++)
        {
            if (XmlConvert.IsXmlChar(text[i]))
            {
                builder.Append(text[i]);
            }
            else if (i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], text[i]))
            {
                builder.Append(text, i, 2);
                i++;
            }
        }

        return builder.ToString();
    }
}
