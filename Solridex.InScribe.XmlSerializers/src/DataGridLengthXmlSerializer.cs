/*
 * Converts a DataGridLength to and from element text: "Auto", a plain number for pixels, or a
 * number followed by "*" for star sizing. Text that is empty or cannot be parsed reads back as
 * Auto with value 1. Writing uses the invariant culture, and reading accepts both that and
 * current-culture numbers.
 */
using Solridex.Core;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// XML Serializer for the data grid lengths.
/// </summary>
public class DataGridLengthXmlSerializer : IXmlSerializer<DataGridLength>
{
    /// <summary>
    /// Tries the current culture with Float style first, then the invariant culture with Number
    /// style. For example, under a culture whose decimal separator is a comma, "1.5" fails the
    /// first attempt and parses as 1.5 in the second.
    /// </summary>
    private bool TryParseDouble(string stringValue, out double value)
    {
        if (double.TryParse(stringValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
        {
            return true;
        }
        else if (double.TryParse(stringValue, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
        {
            return true;
        }

        // Callers ignore the value whenever false is returned.
        value = double.MinValue;
        return false;
    }

    /// <inheritdoc />
    public Task<DataGridLength> DeserializeAsync(XmlReader xmlReader)
    {
        var value = xmlReader.ReadElementContentAsString();
        // Missing or empty content gives Auto, the same result as the literal "Auto".
        if (string.IsNullOrEmpty(value))
        {
            return Task.FromResult(new DataGridLength(1, DataGridLengthUnitType.Auto));
        }

        if (string.Equals(value, "Auto", System.StringComparison.InvariantCultureIgnoreCase))
        {
            return Task.FromResult(new DataGridLength(1, DataGridLengthUnitType.Auto));
        }

        if (value.EndsWith("*"))
        {
            // Strips the trailing star: "2.5*" parses "2.5" into a star length of 2.5, while a
            // bare "*" leaves an empty string that fails to parse and falls back to Auto.
            string valueReal = value.Substring(0, value.Length - 1);
            if (!TryParseDouble(valueReal, out var parsed))
            {
                return Task.FromResult(new DataGridLength(1, DataGridLengthUnitType.Auto));
            }
            return Task.FromResult(new DataGridLength(parsed, DataGridLengthUnitType.Star));
        }
        else if (TryParseDouble(value, out var parsedStar))
        {
            // Plain numbers such as "120" become pixel widths.
            return Task.FromResult(new DataGridLength(parsedStar, DataGridLengthUnitType.Pixel));
        }
        else
        {
            return Task.FromResult(new DataGridLength(1, DataGridLengthUnitType.Auto));
        } 
    }

    /// <inheritdoc />
    public Task SerializeAsync(DataGridLength element, XmlWriter xmlWriter)
    {
        switch (element.UnitType)
        {
            case DataGridLengthUnitType.Auto:
            {
                xmlWriter.WriteString("Auto");
                break;
            }
            case DataGridLengthUnitType.Pixel:
            {
                // Invariant formatting keeps a dot as the decimal separator, so 1.5 pixels is
                // written as "1.5" and 1.5 star as "1.5*".
                xmlWriter.WriteString(element.Value.ToString(CultureInfo.InvariantCulture));
                break;
            }
            case DataGridLengthUnitType.Star:
            {
                xmlWriter.WriteString(element.Value.ToString(CultureInfo.InvariantCulture) + "*");
                break;
            }
            // Unit types other than Auto, Pixel and Star, such as SizeToCells and SizeToHeader,
            // have no text form here and throw.
            default: throw new System.NotImplementedException();
        }

        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
