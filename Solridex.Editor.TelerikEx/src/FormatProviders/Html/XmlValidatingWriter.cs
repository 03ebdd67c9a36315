using System.Xml;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Wraps an XmlWriter and keeps the open elements on a stack: closing an element names it (or
    /// accepted alternatives), and a close that does not match the innermost open element throws
    /// instead of writing mis-nested HTML.
    /// </summary>
    public class XmlValidatingWriter
    {
        private readonly XmlWriter _writer;
        private readonly Stack<string> _open = new Stack<string>();

        public XmlValidatingWriter(XmlWriter writer)
        {
            _writer = writer;
        }

        public void WriteStartElement(string name)
        {
            _writer.WriteStartElement(name);
            _open.Push(name);
        }

        public void WriteEndElement(string name, params string[] alternatives)
        {
            Pop(name, alternatives);
            _writer.WriteEndElement();
        }

        public void WriteFullEndElement(string name, params string[] alternatives)
        {
            Pop(name, alternatives);
            _writer.WriteFullEndElement();
        }

        private void Pop(string name, string[] alternatives)
        {
            if (_open.Count == 0)
            {
                throw new InvalidOperationException($"</{name}> closes no open element.");
            }
            var top = _open.Peek();
            if (!string.Equals(top, name, StringComparison.OrdinalIgnoreCase)
                && (alternatives == null || !alternatives.Contains(top, StringComparer.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException($"</{name}> does not close the open <{top}>.");
            }
            _open.Pop();
        }

        public void WriteAttributeString(string name, string value) => _writer.WriteAttributeString(name, value);

        public void WriteString(string text) => _writer.WriteString(text);

        public void WriteRaw(string data) => _writer.WriteRaw(data);

        /// <summary>Raw text already escaped for HTML (entities and br elements).</summary>
        public void WriteRawForHtml(string data) => _writer.WriteRaw(data);

        public void WriteComment(string text) => _writer.WriteComment(text);
    }
}
