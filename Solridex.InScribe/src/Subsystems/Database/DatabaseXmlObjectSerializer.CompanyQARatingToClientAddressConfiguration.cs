/*
 * Reads and writes CompanyQARating, TranscriptionTag, HeaderConfigurationContainer,
 * ClientAddressConfiguration and lists of URIs as XML whose child elements sit in the Database
 * namespace. Each SerializeAsync writes into an element its caller has already opened: it declares
 * the Database prefix if needed, writes a child element only for each non-null property, and then
 * closes that caller's element. Each DeserializeAsync must start on the object's start tag. It
 * fills a new object from the child elements it recognizes, skips everything else, and returns
 * after consuming the matching end tag. Points and Model are handed to the shared fields
 * externalSerializer4 and externalSerializer6, which read and write those nested elements under
 * the same contract.
 */
namespace Solridex.InScribe.Subsystems.Database
{
    using Solridex.Core;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using Solridex.Model.HeaderConfiguration;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Xml;

    /// <summary>
    /// Contains methods to serialize and deserialize types in the Database namespace.
    /// </summary>
    public partial class DatabaseXmlObjectSerializer : 
        IXmlSerializer<Client>, 
        IXmlSerializer<ClientPatientVisit>, 
        IXmlSerializer<ClientPatientOrder>, 
        IXmlSerializer<ClientAssociate>, 
        IXmlSerializer<ClientAssociateType>, 
        IXmlSerializer<ClientDocumentType>, 
        IXmlSerializer<ClientDocumentTypeGroup>, 
        IXmlSerializer<ClientDocumentTypeLocation>, 
        IXmlSerializer<ClientDocumentTypeProgram>, 
        IXmlSerializer<ClientDocumentTypeSettings>, 
        IXmlSerializer<ClientLabels>, 
        IXmlSerializer<ClientLocation>, 
        IXmlSerializer<ClientPatient>, 
        IXmlSerializer<ClientPatientLetter>, 
        IXmlSerializer<ClientPoolSettings>, 
        IXmlSerializer<ClientSettings>, 
        IXmlSerializer<ClientUser>, 
        IXmlSerializer<ClientUserDictationTemplate>, 
        IXmlSerializer<ClientUserDocumentTemplate>, 
        IXmlSerializer<ClientUserSettings>, 
        IXmlSerializer<Company>, 
        IXmlSerializer<CompanyClientRelationship>, 
        IXmlSerializer<CompanyPasswordComplexitySettings>, 
        IXmlSerializer<CompanySupportInformation>, 
        IXmlSerializer<CompanyUser>, 
        IXmlSerializer<CompanyUserSettings>, 
        IXmlSerializer<ClientProblemListCategory>, 
        IXmlSerializer<CompanyQACategory>, 
        IXmlSerializer<CompanyQAProgram>, 
        IXmlSerializer<CompanyQARating>, 
        IXmlSerializer<TranscriptionTag>,
        IXmlSerializer<HeaderConfigurationContainer>,
        IXmlSerializer<ClientAddressConfiguration>
    {
        // Writes a rating's non-null fields as children of the element the caller opened; a null
        // property writes nothing, so reading the XML back leaves that property null.
        async Task IXmlSerializer<CompanyQARating>.SerializeAsync(CompanyQARating element, XmlWriter xmlWriter)
        {


            // LookupPrefix returns null when the Database namespace has no prefix in scope yet, so
            // the xmlns:Database declaration is written once on the outer element. Every child
            // below can then reuse the prefix. This must come before the first child element,
            // because attributes can only be added while the caller's start tag is still open.
            if (xmlWriter.LookupPrefix(DatabaseXmlObjectSerializer.NAMESPACE_Database) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database);
            }

            if ((null != element.Id))
            {
                // The Uri is turned into its string form and passed through
                // RemoveInvalidXmlCharacters before writing; DeserializeAsync reads it back with
                // ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if ((null != element.Category))
            {
                xmlWriter.WriteElementString("Category", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Category.ToString().RemoveInvalidXmlCharacters());
            }

            if ((element.Description != null))
            {
                xmlWriter.WriteElementString("Description", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Description.RemoveInvalidXmlCharacters());
            }

            if ((element.Points != null))
            {
                // Only the start tag is written here; no WriteEndElement follows in this method.
                // Closing Points is left to externalSerializer4, the same way every SerializeAsync
                // here closes the element its caller opened.
                xmlWriter.WriteStartElement("Points", DatabaseXmlObjectSerializer.NAMESPACE_Database);
                await this.externalSerializer4.SerializeAsync(element.Points, xmlWriter);
            }

            if ((element.SortOrder != null))
            {
                // SortOrder and IsActive are value types, so they are written from .Value with
                // plain ToString and are not passed through RemoveInvalidXmlCharacters. For
                // IsActive, Boolean.ToString gives True or False.
                xmlWriter.WriteElementString("SortOrder", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.SortOrder.Value.ToString());
            }

            if ((element.IsActive != null))
            {
                xmlWriter.WriteElementString("IsActive", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.IsActive.Value.ToString());
            }

            if ((element.Shortcut != null))
            {
                xmlWriter.WriteElementString("Shortcut", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Shortcut.RemoveInvalidXmlCharacters());
            }

            if ((null != element.QACategoryURL))
            {
                xmlWriter.WriteElementString("QACategoryURL", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.QACategoryURL.ToString().RemoveInvalidXmlCharacters());
            }

            if ((null != element.QAProgramURL))
            {
                xmlWriter.WriteElementString("QAProgramURL", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.QAProgramURL.ToString().RemoveInvalidXmlCharacters());
            }

            // Closes the element the caller opened for this rating; the method itself never writes
            // a start tag for the rating.
            xmlWriter.WriteEndElement();
        }

        // Builds a CompanyQARating from the element under the reader. The child elements may come
        // in any order, and when a name repeats, the later value overwrites the earlier one.
        async Task<CompanyQARating> IXmlSerializer<CompanyQARating>.DeserializeAsync(XmlReader xmlReader)
        {


            // Created before any checks so that an empty element still returns an object, with
            // every property left null.
            CompanyQARating data = new CompanyQARating();

            // IsStartElement moves past whitespace, comments and processing instructions to the
            // next content node. If that node is not a start tag, the call throws
            // InvalidOperationException, which carries no message.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            // Captured before Read because, once Read moves on, IsEmptyElement describes the next
            // node instead of this one.
            var isEmptyElement = xmlReader.IsEmptyElement;

            // A self-closing element like <Rating/> has no end tag to consume, so it returns here.
            // Going into the loop instead would treat the next sibling or the parent's end tag as
            // this element's content. Read returning false (end of input) also ends here with the
            // empty object.
            if (!(xmlReader.Read()) || isEmptyElement)
            {
                return data;
            }

            // The loop ends only through the return in the EndElement case or through an exception
            // thrown by a reader call.
            while (true)
            {

                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only children in the Database namespace are matched by name. An element
                        // from another namespace is skipped together with its whole subtree, even
                        // if its local name matches a field.
                        if (xmlReader.NamespaceURI == DatabaseXmlObjectSerializer.NAMESPACE_Database)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    // ReadElementContentAsUri reads the element's text and leaves
                                    // the reader after its end tag, so the next pass of the loop
                                    // starts on the following sibling.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Category":
                                    data.Category = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Points":
                                    // The reader is still on the Points start tag;
                                    // externalSerializer4 consumes that element through its end
                                    // tag and returns the value.
                                    data.Points = await this.externalSerializer4.DeserializeAsync(xmlReader);
                                    break;
                                case "SortOrder":
                                    // ReadElementContentAsNullableInt32 and
                                    // ReadElementContentAsNullableBoolean are the helpers used to
                                    // read the value types written from .Value in SerializeAsync.
                                    data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "IsActive":
                                    data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Shortcut":
                                    data.Shortcut = xmlReader.ReadElementContentAsString();
                                    break;
                                case "QACategoryURL":
                                    data.QACategoryURL = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "QAProgramURL":
                                    data.QAProgramURL = xmlReader.ReadElementContentAsUri();
                                    break;
                                default:
                                    // Unknown names in the Database namespace are skipped with
                                    // their content, so extra elements do not stop the read.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                    // Child end tags are consumed by the ReadElementContent calls, SkipAsync and
                    // the nested serializer, so the first EndElement seen here is the rating's
                    // own. ReadEndElement moves past it, leaving the reader on whatever follows
                    // the rating.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace and comments between child elements are passed over.
                        await xmlReader.SkipAsync();
                        break;
                }

            }

        }

        // Writes a tag's Id, Name and Color under the same contract as the rating. For example, a
        // tag with Name "Urgent" and a null Color writes only Id and Name, and reading that XML
        // back leaves Color null.
        async Task IXmlSerializer<TranscriptionTag>.SerializeAsync(TranscriptionTag element, XmlWriter xmlWriter)
        {


            if (xmlWriter.LookupPrefix(DatabaseXmlObjectSerializer.NAMESPACE_Database) == null)
            {
                // Declares the prefix only when it is not already in scope, for example when this
                // tag is written inside an outer element that already carries the declaration.
                xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database);
            }

            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());
            }

            if ((element.Color != null))
            {
                xmlWriter.WriteElementString("Color", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Color.RemoveInvalidXmlCharacters());
            }

            // Closes the caller's element; Name and Color strings go through
            // RemoveInvalidXmlCharacters, while the Id goes through its string form first.
            xmlWriter.WriteEndElement();
        }

        // Mirrors the tag writer: it reads Id, Name and Color in any order, and an empty element
        // yields a tag with all three left null.
        async Task<TranscriptionTag> IXmlSerializer<TranscriptionTag>.DeserializeAsync(XmlReader xmlReader)
        {


            TranscriptionTag data = new TranscriptionTag();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // Same empty-element and end-of-input exit as the rating reader, so <Tag/> does not
            // consume the end tag that follows it.
            if (!(xmlReader.Read()) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {

                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == DatabaseXmlObjectSerializer.NAMESPACE_Database)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Color":
                                    data.Color = xmlReader.ReadElementContentAsString();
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
                        // This is the tag's own end tag, because each recognized child is read
                        // through its own end tag before the loop comes back here.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }

            }
        }

        // Writes the container's Id and hands the header configuration model to
        // externalSerializer6 inside a Model element.
        async Task IXmlSerializer<HeaderConfigurationContainer>.SerializeAsync(HeaderConfigurationContainer element, XmlWriter xmlWriter)
        {


            if (xmlWriter.LookupPrefix(DatabaseXmlObjectSerializer.NAMESPACE_Database) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database);
            }

            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if ((element.Model != null))
            {
                // The Model start tag is opened here and, as with Points, closed by the nested
                // serializer, which receives the same writer.
                xmlWriter.WriteStartElement("Model", DatabaseXmlObjectSerializer.NAMESPACE_Database);
                await this.externalSerializer6.SerializeAsync(element.Model, xmlWriter);
            }

            // Closes the container element the caller opened; when Model is null, only Id, if any,
            // appears inside it.
            xmlWriter.WriteEndElement();
        }

        // Reads the container's Id and Model. With no Model child, Model stays null rather than
        // holding an empty configuration.
        async Task<HeaderConfigurationContainer> IXmlSerializer<HeaderConfigurationContainer>.DeserializeAsync(XmlReader xmlReader)
        {


            HeaderConfigurationContainer data = new HeaderConfigurationContainer();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!(xmlReader.Read()) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {

                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == DatabaseXmlObjectSerializer.NAMESPACE_Database)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Model":
                                    // Delegates while the reader is on the Model start tag;
                                    // externalSerializer6 is expected to leave the reader after
                                    // Model's end tag, so the loop continues with the next
                                    // sibling.
                                    data.Model = await this.externalSerializer6.DeserializeAsync(xmlReader);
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

        // Writes each of the eight label strings and the Id, skipping null ones. An empty string
        // is still written as an empty element and reads back as an empty string, not null.
        async Task IXmlSerializer<ClientAddressConfiguration>.SerializeAsync(ClientAddressConfiguration element, XmlWriter xmlWriter)
        {


            if (xmlWriter.LookupPrefix(DatabaseXmlObjectSerializer.NAMESPACE_Database) == null)
            {
                // Written on the caller's element before any label, so all nine possible children
                // share one prefix declaration.
                xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database);
            }

            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if ((element.Address1Label != null))
            {
                xmlWriter.WriteElementString("Address1Label", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Address1Label.RemoveInvalidXmlCharacters());
            }

            if ((element.Address2Label != null))
            {
                xmlWriter.WriteElementString("Address2Label", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Address2Label.RemoveInvalidXmlCharacters());
            }

            if ((element.Address3Label != null))
            {
                xmlWriter.WriteElementString("Address3Label", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.Address3Label.RemoveInvalidXmlCharacters());
            }

            if ((element.CityLabel != null))
            {
                xmlWriter.WriteElementString("CityLabel", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.CityLabel.RemoveInvalidXmlCharacters());
            }

            if ((element.StateLabel != null))
            {
                xmlWriter.WriteElementString("StateLabel", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.StateLabel.RemoveInvalidXmlCharacters());
            }

            if ((element.ZipLabel != null))
            {
                xmlWriter.WriteElementString("ZipLabel", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.ZipLabel.RemoveInvalidXmlCharacters());
            }

            if ((element.CompanyLabel != null))
            {
                xmlWriter.WriteElementString("CompanyLabel", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.CompanyLabel.RemoveInvalidXmlCharacters());
            }

            if ((element.CountryLabel != null))
            {
                xmlWriter.WriteElementString("CountryLabel", DatabaseXmlObjectSerializer.NAMESPACE_Database, element.CountryLabel.RemoveInvalidXmlCharacters());
            }

            // Closes the caller's element after the last label; the labels are always written in
            // this fixed order, though the reader does not rely on it.
            xmlWriter.WriteEndElement();
        }

        // Fills the address labels from child elements by local name; any label whose element is
        // absent stays null.
        async Task<ClientAddressConfiguration> IXmlSerializer<ClientAddressConfiguration>.DeserializeAsync(XmlReader xmlReader)
        {


            ClientAddressConfiguration data = new ClientAddressConfiguration();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // A self-closing address configuration returns an object with every label null,
            // without reading past the element.
            if (!(xmlReader.Read()) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {

                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == DatabaseXmlObjectSerializer.NAMESPACE_Database)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Address1Label":
                                    data.Address1Label = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Address2Label":
                                    data.Address2Label = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Address3Label":
                                    data.Address3Label = xmlReader.ReadElementContentAsString();
                                    break;
                                case "CityLabel":
                                    data.CityLabel = xmlReader.ReadElementContentAsString();
                                    break;
                                case "StateLabel":
                                    data.StateLabel = xmlReader.ReadElementContentAsString();
                                    break;
                                case "ZipLabel":
                                    data.ZipLabel = xmlReader.ReadElementContentAsString();
                                    break;
                                case "CompanyLabel":
                                    data.CompanyLabel = xmlReader.ReadElementContentAsString();
                                    break;
                                case "CountryLabel":
                                    data.CountryLabel = xmlReader.ReadElementContentAsString();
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
                    // The end tag reached here belongs to the address configuration itself;
                    // ReadEndElement steps past it before the object is returned.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }

            }
        }

        // Nested serializer for a List<Uri>, written as repeated AssociateType children inside an
        // element the caller opened.
        private class __InternalSerializer7 : IXmlSerializer<List<Uri>>
        {

            /// <summary>
            /// Holds the owning serializer handed in by the constructor.
            /// </summary>
            private DatabaseXmlObjectSerializer parent;

            public __InternalSerializer7(DatabaseXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async Task IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter)
            {
                if (xmlWriter.LookupPrefix(DatabaseXmlObjectSerializer.NAMESPACE_Database) == null)
                {
                    xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database);
                }

                // Items are written in list order, and null items are skipped. For example, a list
                // [a, null, b] writes two AssociateType elements and reads back as [a, b].
                foreach (Uri item in element)
                {
                    if ((item != null))
                    {
                        xmlWriter.WriteElementString("AssociateType", DatabaseXmlObjectSerializer.NAMESPACE_Database, item.ToString().RemoveInvalidXmlCharacters());
                    }
                }

                // Closes the caller's element; an empty list produces that element with no
                // children.
                xmlWriter.WriteEndElement();
            }

            /// <summary>
            /// Rebuilds the list in document order, appending one Uri for each AssociateType child
            /// in the Database namespace.
            /// </summary>
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader)
            {
                // An empty or self-closing element returns this empty list rather than null.
                List<Uri> data = new List<Uri>();

                if (!xmlReader.IsStartElement())
                {
                    throw new System.InvalidOperationException();
                }

                var isEmptyElement = xmlReader.IsEmptyElement;

                if (!(xmlReader.Read()) || isEmptyElement)
                {
                    return data;
                }

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == DatabaseXmlObjectSerializer.NAMESPACE_Database)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    // Each occurrence is appended, so duplicate URIs are kept as
                                    // separate entries, unlike the single-value fields above,
                                    // where a repeat overwrites.
                                    case "AssociateType":
                                        Uri item = xmlReader.ReadElementContentAsUri();
                                        data.Add(item);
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
                            // The list element's own end tag, since each AssociateType child is
                            // read through its end tag; the list is returned with the reader past
                            // it.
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
}
