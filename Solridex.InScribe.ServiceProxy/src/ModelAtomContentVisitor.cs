/*
 * Turns the content of an Atom entry into a model object of type T. Inline XML text is
 * deserialized and an already-parsed XML object is cast, while binary, external and plain text
 * content throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using Solridex.Atom;
using Solridex.Core;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.InScribe.ServiceProxy
{
    public class ModelAtomContentVisitor<T>
        : IContentVisitor<Task<T>>
        where T : class
    {
        public ModelAtomContentVisitor()
        {
            ser = new XmlModelObjectSerializer();
        }

        XmlModelObjectSerializer ser;

        public Task<T> Visit(BinaryContent inlineBinaryContent)
        {
            throw new NotSupportedException("Binary content is not supported");
        }

        public Task<T> Visit(ExternalContent externalContent)
        {
            throw new NotSupportedException("External content is not supported");
        }

        public async Task<T> Visit(XmlStringContent inlineXmlContent)
        {
            // The cast through object defers the type check to run time, so this throws
            // InvalidCastException if the serializer does not implement IXmlSerializer<T>.
            var result = await ((IXmlSerializer<T>)(object)ser).DeserializeDocumentAsync(inlineXmlContent.XmlString);
            return result;
        }

        public Task<T> Visit(TextContent inlineTextContent)
        {
            throw new NotSupportedException("Text content is not supported");
        }

        public Task<T> Visit<TObject>(XmlObjectContent<TObject> xmlObjectContent)
        {
            // Yields a completed task holding null when the wrapped object is not a T.
            return Task.FromResult(xmlObjectContent.XmlObject as T);
        }
    }
}
