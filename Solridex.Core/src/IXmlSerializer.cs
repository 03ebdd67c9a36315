using System.Xml;

namespace Solridex.Core;

/// <summary>
/// Base interface for custom XML serialization and deserialization between <typeparamref name="TObject"/> and XML.
/// </summary>
/// <typeparam name="TObject">The class which we want to serialize and/or deserialize.</typeparam>
public interface IXmlSerializer<TObject>
{
    /// <summary>
    /// Deserializes an object of type <typeparamref name="TObject" /> from the input XML <paramref name="xmlReader" />.
    /// </summary>
    /// <param name="xmlReader">The <see cref="XmlReader" /> to use for deserialization.</param>
    /// <returns>The deserialized <typeparamref name="TObject"/>.</returns>
    Task<TObject> DeserializeAsync(XmlReader xmlReader);

    /// <summary>
    /// Serializes the given <typeparamref name="TObject" /> <paramref name="element" /> into the output XML
    /// <paramref name="xmlWriter" />.
    /// </summary>
    /// <param name="element">The <typeparamref name="TObject" /> to serialize.</param>
    /// <param name="xmlWriter">The <see cref="XmlWriter" /> to use for serialization.</param>
    /// <returns>An awaitable task.</returns>
    Task SerializeAsync(TObject element, XmlWriter xmlWriter);
}
