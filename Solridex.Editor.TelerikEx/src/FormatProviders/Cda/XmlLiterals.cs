/*
 * Holds the element and attribute names that the CDA model uses when it writes XML. Each element
 * name is built once from the HL7 v3 namespace, and each attribute name is plain text without a
 * namespace.
 */
using System.Xml.Linq;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.XmlLiterals
{
    /// <summary>
    /// The CDA (HL7 v3) names the converters read and write. Elements are in the CDA namespace;
    /// attributes are unqualified.
    /// </summary>
    public static class XNames
    {
        public const string CdaNamespaceUri = "urn:hl7-org:v3";

        /// <summary>
        /// The string converts to an XNamespace implicitly.
        /// </summary>
        public static readonly XNamespace Cda = CdaNamespaceUri;

        /// <summary>
        /// Adding a local name to the namespace gives the qualified XName. XName instances are
        /// atomized, so the same name built elsewhere compares equal.
        /// </summary>
        public static readonly XName StructuredBody = Cda + "structuredBody";
        public static readonly XName Component = Cda + "component";
        public static readonly XName Section = Cda + "section";
        public static readonly XName Code = Cda + "code";
        public static readonly XName Title = Cda + "title";
        public static readonly XName Text = Cda + "text";
        public static readonly XName Paragraph = Cda + "paragraph";
        public static readonly XName List = Cda + "list";
        public static readonly XName Item = Cda + "item";
        public static readonly XName Table = Cda + "table";
        public static readonly XName TBody = Cda + "tbody";
        public static readonly XName Tr = Cda + "tr";
        public static readonly XName Td = Cda + "td";
        public static readonly XName Content = Cda + "content";
        public static readonly XName Br = Cda + "br";
        /// <summary>
        /// Content builds its name from Cda plus ElementName, which gives names equal to these two.
        /// </summary>
        public static readonly XName Sub = Cda + "sub";
        public static readonly XName Sup = Cda + "sup";

        /// <summary>
        /// Converting a plain string gives a name in no namespace, which matches the unqualified
        /// CDA attributes.
        /// </summary>
        public static readonly XName CodeAttr = "code";
        public static readonly XName CodeSystemAttr = "codeSystem";
        public static readonly XName CodeSystemNameAttr = "codeSystemName";
        public static readonly XName SectionIdAttr = "sectionId";
        public static readonly XName SectionUniqueIdAttr = "sectionUniqueId";
        public static readonly XName ColSpanAttr = "colspan";
        public static readonly XName RowSpanAttr = "rowspan";
        public static readonly XName AlignAttr = "align";
        public static readonly XName VAlignAttr = "valign";
        public static readonly XName StyleCodeAttr = "styleCode";
        public static readonly XName StartTimeAttr = "startTime";
        public static readonly XName EndTimeAttr = "endTime";
        public static readonly XName SourceAttr = "source";
        public static readonly XName BookmarkIdAttr = "bookmarkId";
    }
}
