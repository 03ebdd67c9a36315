/*
 * Converts backup content to and from XML in a single namespace. The content is two lists of
 * items, and each item has a Uri and a name. The outer class serializes both the whole content and
 * single items. Two nested list serializers sit between those levels and call back into the outer
 * class for each item, while the Uri goes to a separate relative-URI serializer. Every
 * SerializeAsync fills and then closes an element the caller has already opened. Every
 * DeserializeAsync starts on that element's start tag and returns after consuming its end tag, so
 * the parent's loop resumes at the next sibling.
 */
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Backup.Entities;

namespace Solridex.InScribe.Subsystems.Backup
{
    /// <summary>
    /// Used to serialize of the backup configuration
    /// </summary>
    public class BackupXmlObjectSerializer
        : IXmlSerializer<BackupContent>
        , IXmlSerializer<BackupContentItem>
    {
        /// <summary>
        /// Every element is written in this namespace, and it is the only namespace whose children
        /// are read; elements in any other namespace are skipped whole.
        /// </summary>
        public const string NAMESPACE_Backup = "http://backup-schema.example/InScribe/6/Backup";
        /// <summary>
        /// Handles the content of the Id element of each item.
        /// </summary>
        private IXmlSerializer<Uri> externalSerializer0;
        private IXmlSerializer<List<BackupContentItem>> internalSerializer1;
        private IXmlSerializer<List<BackupContentItem>> internalSerializer2;

        public BackupXmlObjectSerializer()
        {
            this.externalSerializer0 = new InScribe.XmlSerializers.RelativeUriXmlObjectSerializer();
            // Passing this lets each list serializer reach the outer class's explicit item
            // implementation.
            this.internalSerializer1 = new __InternalSerializer1(this);
            this.internalSerializer2 = new __InternalSerializer2(this);
        }

        /// <summary>
        /// Reads and writes a list as BackupContentItem children inside an element the caller
        /// opened; the outer class uses this one for AutoTextFiles.
        /// </summary>
        private class __InternalSerializer1 : IXmlSerializer<List<BackupContentItem>>
        {
            private BackupXmlObjectSerializer parent;
            public __InternalSerializer1(BackupXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            public async Task SerializeAsync(List<BackupContentItem> element, XmlWriter xmlWriter)
            {
                // The xmlns attribute can only go on a start tag that is still open, so this check
                // has to run before any child element is written.
                if (xmlWriter.LookupPrefix(NAMESPACE_Backup) == null)
                {
                    xmlWriter.WriteAttributeString("xmlns", "Backup", null, NAMESPACE_Backup);
                }

                foreach (var item in element)
                {
                    // Null entries are dropped, so a list [a, null, b] writes two children and
                    // reads back as a two-item list.
                    if (item != null)
                    {
                        xmlWriter.WriteStartElement("BackupContentItem", NAMESPACE_Backup);
                        // The cast is required because explicit interface implementations are
                        // reachable only through the interface type.
                        await ((IXmlSerializer<BackupContentItem>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }

                // Closes the element the caller opened; an empty list yields that element with no
                // children.
                xmlWriter.WriteEndElement();
            }

            public async Task<List<BackupContentItem>> DeserializeAsync(XmlReader xmlReader)
            {
                var data = new List<BackupContentItem>();

                // IsStartElement moves past whitespace and comments to the next content node, and
                // it throws when that node is not an element.
                if (xmlReader.IsStartElement() == false)
                    throw new InvalidOperationException();

                // This must be captured before Read moves the reader away. A self-closing tag has
                // no EndElement node, so waiting for one would consume the parent's end tag
                // instead.
                var isEmptyElement = xmlReader.IsEmptyElement;

                // An empty element gives an empty list, not null, so an empty list and an omitted
                // one stay distinct after a round trip.
                if (!xmlReader.Read() || isEmptyElement)
                    return data;

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == NAMESPACE_Backup)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "BackupContentItem":
                                        // The item deserializer consumes through the item's end
                                        // tag, so the loop continues at the next sibling.
                                        var temp = await ((IXmlSerializer<BackupContentItem>)this.parent).DeserializeAsync(xmlReader);
                                        data.Add(temp);
                                        break;
                                    default:
                                        // Unknown children in the namespace are skipped together
                                        // with their whole subtree.
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }

                            break;
                        case XmlNodeType.EndElement:
                            // Consumes this element's own end tag and leaves the reader on the
                            // node after it for the caller.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // Text, whitespace and comments between children are passed over.
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same logic as the first list serializer; the outer class uses this one for
        /// DictionaryFiles.
        /// </summary>
        private class __InternalSerializer2 : IXmlSerializer<List<BackupContentItem>>
        {
            private BackupXmlObjectSerializer parent;
            public __InternalSerializer2(BackupXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            public async Task SerializeAsync(List<BackupContentItem> element, XmlWriter xmlWriter)
            {
                if (xmlWriter.LookupPrefix(NAMESPACE_Backup) == null)
                {
                    xmlWriter.WriteAttributeString("xmlns", "Backup", null, NAMESPACE_Backup);
                }

                foreach (var item in element)
                {
                    if (item != null)
                    {
                        xmlWriter.WriteStartElement("BackupContentItem", NAMESPACE_Backup);
                        await ((IXmlSerializer<BackupContentItem>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }

                xmlWriter.WriteEndElement();
            }

            public async Task<List<BackupContentItem>> DeserializeAsync(XmlReader xmlReader)
            {
                var data = new List<BackupContentItem>();

                if (xmlReader.IsStartElement() == false)
                    throw new InvalidOperationException();

                var isEmptyElement = xmlReader.IsEmptyElement;

                if (!xmlReader.Read() || isEmptyElement)
                    return data;

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == NAMESPACE_Backup)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "BackupContentItem":
                                        var temp = await ((IXmlSerializer<BackupContentItem>)this.parent).DeserializeAsync(xmlReader);
                                        data.Add(temp);
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }

                            break;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The caller must already have written the start element. This method writes the optional
        /// AutoTextFiles and DictionaryFiles children into it and then closes it.
        /// </summary>
        async Task IXmlSerializer<BackupContent>.SerializeAsync(BackupContent element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Backup) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Backup", null, NAMESPACE_Backup);
            }

            // A null list is not written at all, and on reading it is left null.
            if (element.AutoTextFiles != null)
            {
                xmlWriter.WriteStartElement("AutoTextFiles", NAMESPACE_Backup);
                await this.internalSerializer1.SerializeAsync(element.AutoTextFiles, xmlWriter);
            }

            if (element.DictionaryFiles != null)
            {
                xmlWriter.WriteStartElement("DictionaryFiles", NAMESPACE_Backup);
                await this.internalSerializer2.SerializeAsync(element.DictionaryFiles, xmlWriter);
            }

            // Closes the element the caller opened before calling this method.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The order of the children does not matter. A repeated list element replaces the list
        /// read earlier, and a missing one leaves its property null.
        /// </summary>
        async Task<BackupContent> IXmlSerializer<BackupContent>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new BackupContent();

            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
                return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Backup)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "AutoTextFiles":
                                    data.AutoTextFiles = await this.internalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "DictionaryFiles":
                                    data.DictionaryFiles = await this.internalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }

                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the optional Id and Name children into the item element the caller opened, then
        /// closes that element.
        /// </summary>
        async Task IXmlSerializer<BackupContentItem>.SerializeAsync(BackupContentItem element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Backup) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Backup", null, NAMESPACE_Backup);
            }

            if (null != element.Id)
            {
                xmlWriter.WriteStartElement("Id", NAMESPACE_Backup);
                // The rest of the Id element is written by the relative-URI serializer.
                await this.externalSerializer0.SerializeAsync(element.Id, xmlWriter);
            }

            if (element.Name != null)
            {
                // WriteElementString writes the start tag, the text and the end tag in one call.
                // An empty Name is still written, and it reads back as an empty string rather than
                // null.
                xmlWriter.WriteElementString("Name", NAMESPACE_Backup, element.Name.RemoveInvalidXmlCharacters());
            }

            xmlWriter.WriteEndElement();
        }

        async Task<BackupContentItem> IXmlSerializer<BackupContentItem>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new BackupContentItem();

            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement)
                return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Backup)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    // The relative-URI serializer reads the Id element from its
                                    // start tag.
                                    data.Id = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "Name":
                                    // Reads the text and moves past the end tag. It throws if Name
                                    // contains child elements.
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }

                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }
}
