using System.Text;

namespace Solridex.Core;

/// <summary>
/// The text encodings that the parts read and write with.
/// </summary>
public static class TextEncodings
{
    /// <summary>
    /// UTF-8 without a byte order mark, as HTTP bodies and documents are written.
    /// </summary>
    public static readonly Encoding UTF8 = new UTF8Encoding(false);

    /// <summary>
    /// Windows-1252 (Western European), the fallback for text that is not UTF-8.
    /// </summary>
    public static readonly Encoding Windows1252 = CodePagesEncodingProvider.Instance.GetEncoding(1252);
}
