/*
 * Reads a CDA-based template XML stream into a CdaTemplate holding a tree of sections. Parse
 * buffers the whole input in memory, loads it as an XmlDocument with no external resolution, and
 * finds the top-level section nodes under either a DocumentTypeModel root or a Template root.
 * ParseSectionFromNode then maps each section's title, code attributes and text markup, and
 * recurses into nested sections. Empty input gives a template with no sections.
 */
using System;
using System.IO;
using System.Xml;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda
{
    public class CdaTemplateParser
    {
        private const string CDA_NAMESPACE = "urn:hl7-org:v3";
        private const string SOLRIDEX_CDA_EXTENSIONS_NAMESPACE = "http://solridex.com/ShadowScribe/CDA";
        private const string SOLRIDEX_TEMPLATE_NAMESPACE = "http://solridex.com/ShadowScribe/DocumentTypeModel";

        public CdaTemplate Parse(Stream input)
        {
            CdaTemplate documentTemplate = new CdaTemplate();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                input.CopyTo(memoryStream);

                // An empty stream skips all parsing, so the returned template has no sections and
                // IsDocumentTemplate is never set.
                if (memoryStream.Length > 0)
                {
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    // A null resolver stops external DTDs and entities from being fetched, and
                    // whitespace-only nodes are dropped.
                    using (XmlReader xmlReader = new XmlTextReader(memoryStream) { WhitespaceHandling = WhitespaceHandling.None, EntityHandling = EntityHandling.ExpandEntities, XmlResolver = null })
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.Load(xmlReader);

                        XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                        // XPath queries must use these prefixes; the prefixes written in the input
                        // file itself do not matter.
                        xmlNamespaceManager.AddNamespace("cda", CDA_NAMESPACE);
                        xmlNamespaceManager.AddNamespace("solridex", SOLRIDEX_CDA_EXTENSIONS_NAMESPACE);
                        xmlNamespaceManager.AddNamespace("emdattemplate", SOLRIDEX_TEMPLATE_NAMESPACE);

                        XmlNodeList sectionNodes = null;

                        // The query is relative to the document node, so it matches only when the
                        // root element is DocumentTypeModel.
                        XmlNode documentTypeModelNode = xmlDocument.SelectSingleNode("emdattemplate:DocumentTypeModel", xmlNamespaceManager);
                        if (documentTypeModelNode != null)
                        {
                            documentTemplate.IsDocumentTemplate = true;

                            sectionNodes = documentTypeModelNode.SelectNodes("emdattemplate:Template/cda:structuredBody/cda:component/cda:section", xmlNamespaceManager);
                        }

                        // A document has one root, so at most one of these branches runs. If
                        // neither root matches, sectionNodes stays null and Sections stays empty.
                        XmlNode templateNode = xmlDocument.SelectSingleNode("emdattemplate:Template", xmlNamespaceManager);
                        if (templateNode != null)
                        {
                            sectionNodes = templateNode.SelectNodes("cda:component/cda:section", xmlNamespaceManager);
                        }

                        if (sectionNodes != null)
                        {
                            foreach (XmlNode sectionNode in sectionNodes)
                            {
                                documentTemplate.Sections.Add(ParseSectionFromNode(sectionNode, xmlNamespaceManager));
                            }
                        }
                    }
                }
            }

            return documentTemplate;
        }

        private CdaTemplateSection ParseSectionFromNode(XmlNode sectionNode, XmlNamespaceManager xmlNamespaceManager)
        {
            CdaTemplateSection section = new CdaTemplateSection();

            section.Title = sectionNode.SelectSingleNode("cda:title", xmlNamespaceManager)?.InnerText;

            XmlNode codeNode = sectionNode.SelectSingleNode("cda:code", xmlNamespaceManager);
            if (codeNode != null)
            {
                // The Attributes indexer returns null for a missing attribute, so each absent
                // attribute leaves its property null.
                section.Code = codeNode.Attributes["code"]?.Value;
                section.CodeSystem = codeNode.Attributes["codeSystem"]?.Value;
                section.CodeSystemName = codeNode.Attributes["codeSystemName"]?.Value;
            }

            // OuterXml keeps the text element itself along with its inner markup, not only its
            // plain text.
            section.Content = sectionNode.SelectSingleNode("cda:text", xmlNamespaceManager)?.OuterXml;

            // Only direct component/section children are taken here, and the recursion goes one
            // level deeper for each level of nesting.
            XmlNodeList subSectionNodes = sectionNode.SelectNodes("cda:component/cda:section", xmlNamespaceManager);
            if (subSectionNodes != null)
            {
                foreach (XmlNode sectionNode2 in subSectionNodes)
                {
                    section.ChildSections.Add(ParseSectionFromNode(sectionNode2, xmlNamespaceManager));
                }
            }

            return section;
        }
    }
}
