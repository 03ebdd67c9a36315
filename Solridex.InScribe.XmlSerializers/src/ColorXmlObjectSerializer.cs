/*
 * Reads and writes a nullable Color as an element holding A, R, G and B child elements of one byte
 * each. Reading walks the children in any order and skips anything else. It builds a color only
 * when all four channels were found, and otherwise returns null. Writing emits the four children
 * only when a value is present, and it always ends the element the caller opened, so a null color
 * is stored as an empty element that reads back as null.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize a color - Implementing for compiled XML serialization
/// </summary>
public class ColorXmlObjectSerializer : IXmlSerializer<Color?>
{
    /// <inheritdoc />
    public Task<Color?> DeserializeAsync(XmlReader xmlReader)
    {
        const string ColorSettings_A = "A";
        const string ColorSettings_R = "R";
        const string ColorSettings_G = "G";
        const string ColorSettings_B = "B";
        // Null means that channel has not been seen yet. A repeated child overwrites the earlier
        // value.
        byte? valA = null;
        byte? valR = null;
        byte? valG = null;
        byte? valB = null;

        // Move to the start element node
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }
        // Captured before Read, because Read moves past the start tag and the flag would then
        // describe a different node.
        var isEmpty = xmlReader.IsEmptyElement;
        // A self-closing element has no children and no end tag to consume, so returning right
        // after Read leaves the reader just past it.
        if (!xmlReader.Read() ||
            isEmpty)
        {
            // Empty color?
            return Task.FromResult(default(Color?));
        }

        // Read loop through all elements and attributes until the end element is found.
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    switch (xmlReader.LocalName)
                    {
                        case ColorSettings_A:
                            valA = xmlReader.ReadElementContentAsNullableByte();
                            break;
                        case ColorSettings_R:
                            valR = xmlReader.ReadElementContentAsNullableByte();
                            break;
                        case ColorSettings_G:
                            valG = xmlReader.ReadElementContentAsNullableByte();
                            break;
                        case ColorSettings_B:
                            valB = xmlReader.ReadElementContentAsNullableByte();
                            break;
                        default:
                            xmlReader.Skip();
                            break;
                    }
                    break;
                case XmlNodeType.EndElement:
                    {
                        // Consumes the parent's end tag so that the caller resumes after the whole
                        // color element.
                        xmlReader.ReadEndElement();
                        // If any channel is missing, for example when only A, R and G are present,
                        // the partial values are dropped and null is returned.
                        if (valA.HasValue && valR.HasValue && valG.HasValue && valB.HasValue)
                        {
                            var color = Color.FromArgb(valA.Value, valR.Value, valG.Value, valB.Value);
                            return Task.FromResult<Color?>(color);
                        }
                        return Task.FromResult<Color?>(default);
                    }
                default:
                    // Text, whitespace and comment nodes between the children are stepped over.
                    xmlReader.Skip();
                    break;
            }
        }
    }

    /// <inheritdoc />
    public async Task SerializeAsync(Color? element, XmlWriter xmlWriter)
    {
        if (element.HasValue)
        {
            // The children are written in A, B, R, G order. The reader matches them by name, so
            // the order does not matter.
            xmlWriter.WriteElementString("A", element.Value.A.ToString());
            xmlWriter.WriteElementString("B", element.Value.B.ToString());
            xmlWriter.WriteElementString("R", element.Value.R.ToString());
            xmlWriter.WriteElementString("G", element.Value.G.ToString());
        }

        await xmlWriter.WriteEndElementAsync();
    }
}
