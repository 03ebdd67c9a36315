// Stand-in for Telerik's format providers (Telerik.Windows.Documents.FormatProviders and its
// Txt, Rtf, Xaml, Html and OpenXml.Docx namespaces). Plain text is read and written for real; RTF
// keeps paragraphs and text with bold/italic/underline runs; XAML round-trips the element tree in
// an XML form of its own. DOCX and Telerik's own HTML have no stand-in codec and say so.
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    public interface IDocumentFormatProvider
    {
        string Name { get; }
        IEnumerable<string> SupportedExtensions { get; }
        bool CanImport { get; }
        bool CanExport { get; }
        RadDocument Import(Stream input);
        void Export(RadDocument document, Stream output);
        RadDocument Import(byte[] input) => Import(new MemoryStream(input));
    }

    public abstract class DocumentFormatProviderBase : IDocumentFormatProvider
    {
        public abstract string Name { get; }
        public abstract IEnumerable<string> SupportedExtensions { get; }
        public abstract bool CanImport { get; }
        public abstract bool CanExport { get; }
        public virtual string FilesDescription => Name;

        public virtual RadDocument Import(Stream input) => throw new NotSupportedException();

        public virtual void Export(RadDocument document, Stream output) => throw new NotSupportedException();

        public RadDocument Import(byte[] input)
        {
            using var ms = new MemoryStream(input);
            return Import(ms);
        }

        public byte[] Export(RadDocument document)
        {
            using var ms = new MemoryStream();
            Export(document, ms);
            return ms.ToArray();
        }
    }

    /// <summary>The providers known by file extension.</summary>
    public static class DocumentFormatProvidersManager
    {
        private static readonly List<IDocumentFormatProvider> Providers = new()
        {
            new Txt.TxtFormatProvider(),
            new Rtf.RtfFormatProvider(),
            new Xaml.XamlFormatProvider(),
            new Html.HtmlFormatProvider(),
            new OpenXml.Docx.DocxFormatProvider()
        };

        public static IEnumerable<IDocumentFormatProvider> FormatProviders => Providers;

        public static IDocumentFormatProvider GetProviderByExtension(string extension)
        {
            var ext = "." + extension.TrimStart('.');
            return Providers.FirstOrDefault(p => p.SupportedExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase));
        }
    }

    public abstract class TextBasedFormatProvider : DocumentFormatProviderBase
    {
        public abstract RadDocument Import(string input);
        public abstract string Export(RadDocument document);

        public override RadDocument Import(Stream input)
        {
            using var reader = new StreamReader(input, Encoding.UTF8, true, 1024, leaveOpen: true);
            return Import(reader.ReadToEnd());
        }

        public override void Export(RadDocument document, Stream output)
        {
            var bytes = new UTF8Encoding(false).GetBytes(Export(document));
            output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>A document of one section with a paragraph per line.</summary>
        internal static RadDocument FromLines(IEnumerable<IEnumerable<Inline>> paragraphs)
        {
            var doc = new RadDocument();
            var section = new Section();
            doc.Sections.Add(section);
            foreach (var inlines in paragraphs)
            {
                var p = new Paragraph();
                p.Inlines.AddRange(inlines);
                section.Blocks.Add(p);
            }
            if (section.Blocks.Count == 0) section.Blocks.Add(new Paragraph());
            return doc;
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Txt
{
    public class TxtFormatProvider : TextBasedFormatProvider
    {
        public override string Name => "TxtFormatProvider";
        public override IEnumerable<string> SupportedExtensions => new[] { ".txt" };
        public override bool CanImport => true;
        public override bool CanExport => true;

        public override RadDocument Import(string input)
        {
            var lines = (input ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            return FromLines(lines.Select(l => l.Length == 0 ? Array.Empty<Inline>() : new Inline[] { new Span(l) }));
        }

        /// <summary>Paragraphs become lines; a line break inside a paragraph becomes a newline too.</summary>
        public override string Export(RadDocument document)
        {
            var paragraphs = document.EnumerateChildrenOfType<Paragraph>().Select(p =>
                string.Concat(p.Inlines.Select(i => i is Span s ? s.Text : i is Break ? Environment.NewLine : string.Empty)));
            return string.Join(Environment.NewLine, paragraphs);
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Rtf
{
    using System.Windows;

    /// <summary>RTF with paragraphs, line breaks and bold, italic and underline runs.</summary>
    public class RtfFormatProvider : TextBasedFormatProvider
    {
        public override string Name => "RtfFormatProvider";
        public override IEnumerable<string> SupportedExtensions => new[] { ".rtf" };
        public override bool CanImport => true;
        public override bool CanExport => true;

        /// <summary>
        /// Telerik's RtfFormatProvider also writes fonts, colours, sizes, tables and images. This
        /// export keeps only paragraph breaks, line breaks and bold, italic and underline runs, so
        /// all other formatting is lost.
        /// </summary>
        public override string Export(RadDocument document)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0");
            foreach (var p in document.EnumerateChildrenOfType<Paragraph>())
            {
                sb.Append(@"\pard ");
                foreach (var inline in p.Inlines)
                {
                    if (inline is Break) sb.Append(@"\line ");
                    if (inline is not Span s || s.Text.Length == 0) continue;
                    bool b = s.FontWeight == FontWeights.Bold, i = s.FontStyle == FontStyles.Italic, u = s.Underline;
                    sb.Append('{');
                    if (b) sb.Append(@"\b");
                    if (i) sb.Append(@"\i");
                    if (u) sb.Append(@"\ul");
                    sb.Append(' ');
                    foreach (var c in s.Text)
                    {
                        if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                        else if (c > 127) sb.Append(@"\u").Append((int)(short)c).Append('?');
                        else sb.Append(c);
                    }
                    sb.Append('}');
                }
                sb.Append(@"\par").AppendLine();
            }
            sb.Append('}');
            return sb.ToString();
        }

        /// <summary>Reads text, \par, \line, \b, \i, \ul and \uN; other groups with a destination are skipped.</summary>
        public override RadDocument Import(string input)
        {
            var paragraphs = new List<List<Inline>>();
            var current = new List<Inline>();
            var state = new Stack<(bool b, bool i, bool u, bool skip)>();
            (bool b, bool i, bool u, bool skip) st = (false, false, false, false);
            var text = new StringBuilder();
            void Flush()
            {
                if (text.Length == 0) return;
                var span = new Span(text.ToString());
                if (st.b) span.FontWeight = FontWeights.Bold;
                if (st.i) span.FontStyle = FontStyles.Italic;
                if (st.u) span.UnderlineDecoration = UI.TextDecorations.DecorationProviders.UnderlineTypes.Line;
                current.Add(span);
                text.Clear();
            }
            for (int k = 0; k < input.Length; k++)
            {
                char c = input[k];
                if (c == '{') { Flush(); state.Push(st); continue; }
                if (c == '}') { Flush(); if (state.Count > 0) st = state.Pop(); continue; }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\') { if (!st.skip) text.Append(c); continue; }
                if (k + 1 < input.Length && "\\{}".Contains(input[k + 1])) { if (!st.skip) text.Append(input[++k]); continue; }
                if (k + 1 < input.Length && input[k + 1] == '*') { st.skip = true; k++; continue; }
                int j = k + 1;
                while (j < input.Length && char.IsLetter(input[j])) j++;
                string word = input.Substring(k + 1, j - k - 1);
                int n = j;
                if (n < input.Length && (input[n] == '-' || char.IsDigit(input[n]))) { n++; while (n < input.Length && char.IsDigit(input[n])) n++; }
                string arg = input.Substring(j, n - j);
                if (n < input.Length && input[n] == ' ') n++;
                k = n - 1;
                switch (word)
                {
                    case "par": Flush(); paragraphs.Add(current); current = new List<Inline>(); break;
                    case "line": Flush(); current.Add(new Break(BreakType.LineBreak)); break;
                    case "b": Flush(); st.b = arg != "0"; break;
                    case "i": Flush(); st.i = arg != "0"; break;
                    case "ul": Flush(); st.u = true; break;
                    case "ulnone": Flush(); st.u = false; break;
                    case "plain": Flush(); st.b = st.i = st.u = false; break;
                    case "u": if (!st.skip && int.TryParse(arg, out var code)) { text.Append((char)(short)code); if (k + 1 < input.Length && input[k + 1] == '?') k++; } break;
                    case "fonttbl": case "colortbl": case "stylesheet": case "info": case "pict": st.skip = true; break;
                }
            }
            Flush();
            if (current.Count > 0) paragraphs.Add(current);
            return FromLines(paragraphs);
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Xaml
{
    using Telerik.Windows.Documents.Model.Styles;

    /// <summary>Round-trips the element tree with its local values, in an XML form of its own.</summary>
    public class XamlFormatProvider : TextBasedFormatProvider
    {
        public override string Name => "XamlFormatProvider";
        public override IEnumerable<string> SupportedExtensions => new[] { ".xaml" };
        public override bool CanImport => true;
        public override bool CanExport => true;

        /// <summary>
        /// Telerik's XamlFormatProvider writes XAML markup. This stub writes nested E and P
        /// elements that carry assembly-qualified type names, so its output can only be read back
        /// by this stub's Import.
        /// </summary>
        public override string Export(RadDocument document)
        {
            var ids = new Dictionary<AnnotationRangeStart, int>();
            XElement Write(DocumentElement e)
            {
                var x = new XElement("E", new XAttribute("type", e.GetType().AssemblyQualifiedName));
                if (e.Tag != null) x.SetAttributeValue("tag", e.Tag);
                if (e is Span s) x.SetAttributeValue("text", s.Text);
                if (e is Break br) x.SetAttributeValue("break", br.BreakType);
                if (e is AnnotationRangeStart st) x.SetAttributeValue("start", ids.TryAdd(st, ids.Count) ? ids[st] : ids[st]);
                if (e is AnnotationRangeEnd en && en.Start != null) x.SetAttributeValue("end", ids.TryAdd(en.Start, ids.Count) ? ids[en.Start] : ids[en.Start]);
                foreach (var kv in e.Properties.Values)
                {
                    if (kv.Value == null || kv.Value is StyleDefinition) continue;
                    var conv = TypeDescriptor.GetConverter(kv.Value.GetType());
                    x.Add(new XElement("P", new XAttribute("name", kv.Key), new XAttribute("type", kv.Value.GetType().AssemblyQualifiedName), new XAttribute("value", conv.ConvertToInvariantString(kv.Value))));
                }
                foreach (var c in e.ChildList) x.Add(Write(c));
                return x;
            }
            return Write(document).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// This method expects the stub's own E/P form. Telerik XAML has no type attribute on its
        /// elements, so Type.GetType gets null here and throws instead of loading the document.
        /// </summary>
        public override RadDocument Import(string input)
        {
            var starts = new Dictionary<int, AnnotationRangeStart>();
            var ends = new Dictionary<int, AnnotationRangeEnd>();
            RadDocument doc = null;
            DocumentElement Read(XElement x)
            {
                var e = (DocumentElement)Activator.CreateInstance(Type.GetType((string)x.Attribute("type"), true), true);
                doc ??= e as RadDocument;
                e.Tag = (string)x.Attribute("tag");
                if (e is Span s) s.Text = (string)x.Attribute("text");
                if (e is Break br) br.BreakType = Enum.Parse<BreakType>((string)x.Attribute("break"));
                if (e is AnnotationRangeStart st) starts[(int)x.Attribute("start")] = st;
                if (e is AnnotationRangeEnd en && x.Attribute("end") != null) ends[(int)x.Attribute("end")] = en;
                foreach (var p in x.Elements("P"))
                {
                    var type = Type.GetType((string)p.Attribute("type"), true);
                    e.Properties.SetLocal((string)p.Attribute("name"), TypeDescriptor.GetConverter(type).ConvertFromInvariantString((string)p.Attribute("value")));
                }
                foreach (var c in x.Elements("E")) e.Children.Add(Read(c));
                return e;
            }
            var root = (RadDocument)Read(XElement.Parse(input));
            foreach (var kv in ends)
            {
                if (starts.TryGetValue(kv.Key, out var start)) kv.Value.PairWithStart(start);
            }
            return root;
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>Telerik's own HTML codec has no stand-in; the project's HTML provider is used instead.</summary>
    public class HtmlFormatProvider : DocumentFormatProviderBase
    {
        public override string Name => "HtmlFormatProvider";
        public override IEnumerable<string> SupportedExtensions => new[] { ".html", ".htm" };
        /// <summary>
        /// Telerik's HtmlFormatProvider reads and writes HTML. In this stub both flags are false,
        /// and Import and Export fall through to the base class, which throws NotSupportedException
        /// for any input.
        /// </summary>
        public override bool CanImport => false;
        public override bool CanExport => false;
    }
}

namespace Telerik.Windows.Documents.FormatProviders.OpenXml.Docx
{
    /// <summary>DOCX has no stand-in codec.</summary>
    public class DocxFormatProvider : DocumentFormatProviderBase
    {
        public override string Name => "DocxFormatProvider";
        public override IEnumerable<string> SupportedExtensions => new[] { ".docx" };
        /// <summary>
        /// Telerik's DocxFormatProvider imports and exports Word documents. In this stub both flags
        /// are false, and any Import or Export call throws NotSupportedException from the base
        /// class.
        /// </summary>
        public override bool CanImport => false;
        public override bool CanExport => false;
    }
}
