using System.Xml;

namespace Solridex.Core;

/// <summary>
/// Lenient element readers for the generated XML serializers: text that does not parse reads as
/// null instead of throwing. Each call consumes the whole element.
/// </summary>
public static class XmlReaderExtensions
{
    /// <summary>
    /// Any text that is not an absolute URI, including an empty element, yields null.
    /// </summary>
    public static Uri ReadElementContentAsUri(this XmlReader xmlReader)
    {
        return Uri.TryCreate(xmlReader.ReadElementContentAsString(), UriKind.Absolute, out var uri) ? uri : null;
    }

    /// <summary>
    /// bool.TryParse accepts "True"/"false" in any case but not "1" or "0", so those read as null.
    /// </summary>
    public static bool? ReadElementContentAsNullableBoolean(this XmlReader xmlReader)
    {
        return bool.TryParse(xmlReader.ReadElementContentAsString(), out var result) ? result : null;
    }

    /// <summary>
    /// Parses with the current culture; out-of-range values such as "3000000000" give null.
    /// </summary>
    public static int? ReadElementContentAsNullableInt32(this XmlReader xmlReader)
    {
        return int.TryParse(xmlReader.ReadElementContentAsString(), out var result) ? result : null;
    }

    public static byte? ReadElementContentAsNullableByte(this XmlReader xmlReader)
    {
        return byte.TryParse(xmlReader.ReadElementContentAsString(), out var result) ? result : null;
    }
}
