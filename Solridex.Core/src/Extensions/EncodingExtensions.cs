using System.Text;

namespace Solridex.Core.Extensions;

/// <summary>
/// Static class defining extension methods for <see cref="Encoding"/> objects.
/// </summary>
public static class EncodingExtensions
{
    /// <summary>
    /// Takes the given <paramref name="data"/> and tries to detect whether it's UTF8 or not. If not, defaults to
    /// Windows-1252.
    /// </summary>
    /// <param name="data">The <see cref="byte"/> array we want to inspect.</param>
    /// <returns>
    /// An <see cref="Encoding"/> object representing the detected encoding (or Windows-1252 if we can't detect).
    /// </returns>
    public static Encoding DetectEncoding(this byte[] data)
    {
        return DetectEncoding(data, TextEncodings.Windows1252);
    }

    /// <summary>
    /// Takes the given <paramref name="data"/> and tries to detect whether it's UTF8 or not. If not, defaults to
    /// the specified <paramref name="defaultEncoding"/>.
    /// </summary>
    /// <param name="data">The <see cref="byte"/> array we want to inspect.</param>
    /// <param name="defaultEncoding">The <see cref="Encoding"/> we want to use if we can't detect.</param>
    /// <returns>
    /// An <see cref="Encoding"/> object representing the detected encoding (or <paramref name="defaultEncoding"/> if
    /// we can't detect).
    /// </returns>
    public static Encoding DetectEncoding(this byte[] data, Encoding defaultEncoding)
    {
        // These are the UTF-8 byte order mark bytes.
        var _byteOrderMarkUtf8 = new byte[] { 0xEF, 0xBB, 0xBF };

        // Inputs shorter than three bytes, including empty ones, go straight to the default
        // encoding, even if they are valid UTF-8.
        if (data.Length < _byteOrderMarkUtf8.Length) return defaultEncoding;

        // A leading byte order mark is enough to choose UTF-8.
        if (data[0] == _byteOrderMarkUtf8[0]
            && data[1] == _byteOrderMarkUtf8[1]
            && data[2] == _byteOrderMarkUtf8[2])
        {
            return Encoding.UTF8;
        }

        // The first well-formed multi-byte sequence found decides UTF-8. Text made only of ASCII
        // bytes falls through to the default encoding.
        int i = 0;
        while (i < data.Length)
        {
            var current = data[i++];
            if (current < 0x80)
            {
                // These are ASCII, thus no need to check
                continue;
            }

            // See RFC 3629, section 3 for validation
            if ((current & 0xE0) == 0xC0)
            {
                // If the lead byte is last in the data, scanning stops and the default encoding is
                // returned.
                if (i >= data.Length) break;
                current = data[i++];
                // If the continuation test fails, the byte just read is skipped rather than
                // checked again as a lead byte.
                if ((current & 0xC0) == 0x80)
                {
                    return Encoding.UTF8;
                }
            }
            else if ((current & 0xF0) == 0xE0)
            {
                // Checks that both following bytes exist before reading them.
                if (i + 1 >= data.Length) break;
                current = data[i++];
                if ((current & 0xC0) == 0x80)
                {
                    current = data[i++];
                    if ((current & 0xC0) == 0x80)
                    {
                        return Encoding.UTF8;
                    }
                }
            }
            else if ((current & 0xF8) == 0xF0)
            {
                // Checks that all three following bytes exist, which keeps the reads inside the
                // array.
                if (i + 2 >= data.Length) break;
                current = data[i++];
                if ((current & 0xC0) == 0x80)
                {
                    current = data[i++];
                    if ((current & 0xC0) == 0x80)
                    {
                        current = data[i++];
                        if ((current & 0xC0) == 0x80)
                        {
                            return Encoding.UTF8;
                        }
                    }
                }
            }
        }

        // The default is returned when no valid sequence was found, or when a sequence was cut off
        // at the end of the data.
        return defaultEncoding;
    }
}
