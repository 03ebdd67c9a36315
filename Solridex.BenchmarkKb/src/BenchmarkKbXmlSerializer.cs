/*
 * Converts the BenchmarkKb login, search, physician entry and entry-list objects to and from XML,
 * with one class implementing IXmlSerializer for each type. Each SerializeAsync expects the caller
 * to have opened the element already, writes only its children, and then calls WriteEndElement to
 * close that element. Nested values follow the same rule: a parent opens a child element and hands
 * it to a sub-serializer, which closes it. Each DeserializeAsync starts on the element's start
 * tag, reads children until the matching end tag, skips anything it does not recognise, and leaves
 * the reader just after that end tag. Password fields go through the SecureString serializer,
 * search text fields through a BenchmarkKbString serializer, and the entry list through a nested
 * helper that calls back into this class for each entry.
 */
using Solridex.Core;
using System.Collections.Generic;
using System.Security;
using System.Xml;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// Provides serialization/deserialization of all the XML structures.
    /// </summary>
    public class BenchmarkKbXmlSerializer : IXmlSerializer<LoginParameters>, IXmlSerializer<AssociateSearchParameters>, IXmlSerializer<PhysicianEntry>, IXmlSerializer<PhysicianEntries>
    {
        /// <summary>
        /// Incldues the namespace that is prefixed at the start of XML node names.
        /// </summary>
        public const string NAMESPACE_KB = "urn:benchmarkkb";

        /// <summary>
        /// Converts the password fields (SecureString) to and from element text; both password
        /// elements of LoginParameters share this one instance.
        /// </summary>
        private IXmlSerializer<SecureString> externalSerializer0;
        /// <summary>
        /// Handles the BenchmarkKbString search fields of AssociateSearchParameters; each call
        /// receives an element the caller has already opened.
        /// </summary>
        private IXmlSerializer<BenchmarkKbString> externalSerializer1;
        /// <summary>
        /// Handles the List of PhysicianEntry inside the entries element, so PhysicianEntries can
        /// delegate the whole list through the interface.
        /// </summary>
        private IXmlSerializer<List<PhysicianEntry>> internalSerializer2;

        /// <summary>
        /// Builds the sub-serializers once; the list helper receives this instance so it can reuse
        /// the PhysicianEntry implementation for each item.
        /// </summary>
        public BenchmarkKbXmlSerializer()
        {
            this.externalSerializer0 = new SecureStringXmlSerializer();
            this.externalSerializer1 = new BenchmarkKbStringXmlSerializer();
            this.internalSerializer2 = new __InternalSerializer2(this);
        }

        /// <summary>
        /// Reads and writes the children of an entries element, one PhysicianEntry element per list
        /// item, and hands each item to the parent's PhysicianEntry serializer.
        /// </summary>
        private class __InternalSerializer2 : IXmlSerializer<List<PhysicianEntry>>
        {
            private BenchmarkKbXmlSerializer parent;

            public __InternalSerializer2(BenchmarkKbXmlSerializer parent) { this.parent = parent; }

            /// <summary>
            /// Writes one PhysicianEntry element per non-null item and then closes the element the
            /// caller opened. For example, a list of entry, null, entry produces two PhysicianEntry
            /// children, and an empty list yields an entries element with no children.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<List<PhysicianEntry>>.SerializeAsync(List<PhysicianEntry> element, XmlWriter xmlWriter)
            {
                foreach (var value0 in element)
                {
                    if ((value0 != null))
                    {
                        // The parent's PhysicianEntry serializer writes the fields and this
                        // element's end tag, so no WriteEndElement follows here; the cast is
                        // needed because the parent implements the interface explicitly.
                        xmlWriter.WriteStartElement("PhysicianEntry", null);
                        await ((IXmlSerializer<PhysicianEntry>)this.parent).SerializeAsync(value0, xmlWriter);
                    }
                }

                // Closes the entries element opened by the PhysicianEntries serializer, not an
                // item element.
                xmlWriter.WriteEndElement();
            }

            /// <summary>
            /// Collects every PhysicianEntry child of the current element in document order,
            /// skipping elements with other names and non-element nodes. An empty or self-closing
            /// entries element returns an empty list rather than null.
            /// </summary>
            async System.Threading.Tasks.Task<List<PhysicianEntry>> IXmlSerializer<List<PhysicianEntry>>.DeserializeAsync(XmlReader xmlReader)
            {
                var data = new List<PhysicianEntry>();
                // IsStartElement moves past whitespace and comments to content; if the reader is
                // not then on a start tag, the input is rejected.
                if (!xmlReader.IsStartElement())
                {
                    throw new System.InvalidOperationException();
                }

                // Captured before Read, because after Read the reader sits on the next node and
                // IsEmptyElement no longer describes this element. For a self-closing element,
                // Read has already moved past it, so returning at once avoids consuming the
                // parent's nodes.
                var empty0 = xmlReader.IsEmptyElement;
                var readResult0 = xmlReader.Read();
                if ((!readResult0 || empty0))
                {
                    return data;
                }

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            var namespaceURI0 = xmlReader.NamespaceURI;
                            switch (xmlReader.LocalName)
                            {
                                // The namespace is not checked here, so a PhysicianEntry element
                                // in any namespace is accepted.
                                case "PhysicianEntry":
                                    // The item serializer consumes everything through its own end
                                    // tag, which leaves the reader on the next sibling for the
                                    // next pass of the loop.
                                    var collectionItem1 = await ((IXmlSerializer<PhysicianEntry>)this.parent).DeserializeAsync(xmlReader);
                                    data.Add(collectionItem1);
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }

                            break;
                        case XmlNodeType.EndElement:
                            // Consumes this element's end tag so the caller continues from the
                            // following sibling.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // Text, whitespace and other non-element nodes are stepped over.
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the login fields as children of an element the caller opened, in the order
        /// userID, password, integratorID, integratorPasskey, leaving out any null field, and then
        /// closes that element.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<LoginParameters>.SerializeAsync(LoginParameters element, XmlWriter xmlWriter)
        {
            // Declares the KB prefix on the caller's element only when the namespace is not
            // already in scope. This has to happen before any child is written, because attributes
            // can only follow a start tag.
            if ((xmlWriter.LookupPrefix("urn:benchmarkkb") == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "KB", null, "urn:benchmarkkb");
            }

            if ((element.Username != null))
            {
                var value0 = element.Username.RemoveInvalidXmlCharacters();
                // Username goes out under the element name userID, and DeserializeAsync maps
                // userID back to Username.
                xmlWriter.WriteElementString("userID", "urn:benchmarkkb", value0);
            }

            if ((element.Password != null))
            {
                // Opened here and closed by the SecureString serializer, which writes the text and
                // the end tag; a zero-length password produces an empty password element.
                xmlWriter.WriteStartElement("password", "urn:benchmarkkb");
                await this.externalSerializer0.SerializeAsync(element.Password, xmlWriter);
            }

            if ((element.IntegratorID != null))
            {
                var value1 = element.IntegratorID.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("integratorID", "urn:benchmarkkb", value1);
            }

            if ((element.IntegratorPassword != null))
            {
                // IntegratorPassword travels as integratorPasskey, and DeserializeAsync reads it
                // back under the same name.
                xmlWriter.WriteStartElement("integratorPasskey", "urn:benchmarkkb");
                await this.externalSerializer0.SerializeAsync(element.IntegratorPassword, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Rebuilds LoginParameters from the children of the current element, which may come in any
        /// order; if a child is repeated, the later value overwrites the earlier one.
        /// </summary>
        async System.Threading.Tasks.Task<LoginParameters> IXmlSerializer<LoginParameters>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new LoginParameters();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var empty0 = xmlReader.IsEmptyElement;
            var readResult0 = xmlReader.Read();
            if ((!readResult0 || empty0))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        var namespaceURI0 = xmlReader.NamespaceURI;
                        // Only children in the urn:benchmarkkb namespace are read; elements with
                        // the same names in no namespace or another namespace are skipped, which
                        // is stricter than the PhysicianEntry readers.
                        if ((xmlReader.NamespaceURI == NAMESPACE_KB))
                        {
                            var local0 = xmlReader.LocalName;
                            switch (local0)
                            {
                                case "userID":
                                    data.Username = xmlReader.ReadElementContentAsString();
                                    break;
                                case "password":
                                    // An empty password element yields null rather than an empty
                                    // SecureString.
                                    data.Password = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "integratorID":
                                    data.IntegratorID = xmlReader.ReadElementContentAsString();
                                    break;
                                case "integratorPasskey":
                                    data.IntegratorPassword = await this.externalSerializer0.DeserializeAsync(xmlReader);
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
        /// Writes limit and start every time, because they are value types, while the string and
        /// BenchmarkKbString fields are written only when non-null. For example, NumberOfRecords 25
        /// and FirstRecord 0 yield a limit element containing 25 and a start element containing 0.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<AssociateSearchParameters>.SerializeAsync(AssociateSearchParameters element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix("urn:benchmarkkb") == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "KB", null, "urn:benchmarkkb");
            }

            var value0 = element.NumberOfRecords;
            // NumberOfRecords is sent as limit and FirstRecord as start, and DeserializeAsync maps
            // these names back.
            xmlWriter.WriteElementString("limit", "urn:benchmarkkb", value0.ToString());
            var value1 = element.FirstRecord;
            xmlWriter.WriteElementString("start", "urn:benchmarkkb", value1.ToString());
            if ((element.SortBy != null))
            {
                var value2 = element.SortBy.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("sort", "urn:benchmarkkb", value2);
            }

            if ((element.Direction != null))
            {
                var value3 = element.Direction.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("dir", "urn:benchmarkkb", value3);
            }

            if ((element.FirstName != null))
            {
                // Each BenchmarkKbString element is opened here and closed by externalSerializer1
                // after it writes the content.
                xmlWriter.WriteStartElement("firstName", "urn:benchmarkkb");
                await this.externalSerializer1.SerializeAsync(element.FirstName, xmlWriter);
            }

            if ((element.LastName != null))
            {
                xmlWriter.WriteStartElement("lastName", "urn:benchmarkkb");
                await this.externalSerializer1.SerializeAsync(element.LastName, xmlWriter);
            }

            if ((element.Specialty != null))
            {
                xmlWriter.WriteStartElement("specialty", "urn:benchmarkkb");
                await this.externalSerializer1.SerializeAsync(element.Specialty, xmlWriter);
            }

            if ((element.City != null))
            {
                xmlWriter.WriteStartElement("city", "urn:benchmarkkb");
                await this.externalSerializer1.SerializeAsync(element.City, xmlWriter);
            }

            if ((element.State != null))
            {
                // State goes out under the name states, and DeserializeAsync reads states back
                // into State; renaming only one side would silently drop the value.
                xmlWriter.WriteStartElement("states", "urn:benchmarkkb");
                await this.externalSerializer1.SerializeAsync(element.State, xmlWriter);
            }

            if ((element.Zip != null))
            {
                xmlWriter.WriteStartElement("zip", "urn:benchmarkkb");
                await this.externalSerializer1.SerializeAsync(element.Zip, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the search parameters from urn:benchmarkkb children in any order; limit and start
        /// must hold integer text, or ReadElementContentAsInt throws and the whole read fails.
        /// </summary>
        async System.Threading.Tasks.Task<AssociateSearchParameters> IXmlSerializer<AssociateSearchParameters>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new AssociateSearchParameters();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var empty0 = xmlReader.IsEmptyElement;
            var readResult0 = xmlReader.Read();
            if ((!readResult0 || empty0))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        var namespaceURI0 = xmlReader.NamespaceURI;
                        if ((xmlReader.NamespaceURI == NAMESPACE_KB))
                        {
                            var local0 = xmlReader.LocalName;
                            switch (local0)
                            {
                                case "limit":
                                    // ReadElementContentAsInt reads the text and moves past the
                                    // end tag, so no extra Read is needed before the next pass of
                                    // the loop.
                                    data.NumberOfRecords = xmlReader.ReadElementContentAsInt();
                                    break;
                                case "start":
                                    data.FirstRecord = xmlReader.ReadElementContentAsInt();
                                    break;
                                case "sort":
                                    data.SortBy = xmlReader.ReadElementContentAsString();
                                    break;
                                case "dir":
                                    data.Direction = xmlReader.ReadElementContentAsString();
                                    break;
                                case "firstName":
                                    data.FirstName = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "lastName":
                                    data.LastName = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "specialty":
                                    data.Specialty = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "city":
                                    data.City = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "states":
                                    data.State = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "zip":
                                    data.Zip = await this.externalSerializer1.DeserializeAsync(xmlReader);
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
        /// Writes the physician fields as unqualified child elements (null namespace), unlike the
        /// KB-qualified parameter types. Id is always written, and the other fields only when
        /// non-null.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<PhysicianEntry>.SerializeAsync(PhysicianEntry element, XmlWriter xmlWriter)
        {
            var value0 = element.Id;
            // Id is written with ToString; for example, Id 42 yields an id element containing 42.
            xmlWriter.WriteElementString("id", null, value0.ToString());
            if ((element.FirstName != null))
            {
                var value1 = element.FirstName.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("firstName", null, value1);
            }

            if ((element.LastName != null))
            {
                var value2 = element.LastName.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("lastName", null, value2);
            }

            if ((element.Company != null))
            {
                var value3 = element.Company.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("company", null, value3);
            }

            if ((element.Address != null))
            {
                var value4 = element.Address.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("address", null, value4);
            }

            if ((element.City != null))
            {
                var value5 = element.City.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("city", null, value5);
            }

            if ((element.State != null))
            {
                var value6 = element.State.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("state", null, value6);
            }

            if ((element.ZipCode != null))
            {
                var value7 = element.ZipCode.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("zipCode", null, value7);
            }

            if ((element.PhoneNumber != null))
            {
                var value8 = element.PhoneNumber.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("phoneNumber", null, value8);
            }

            if ((element.FaxNumber != null))
            {
                var value9 = element.FaxNumber.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("faxNumber", null, value9);
            }

            if ((element.SpecialtyCode != null))
            {
                var value10 = element.SpecialtyCode.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("specialtyCode", null, value10);
            }

            if ((element.Specialty != null))
            {
                var value11 = element.Specialty.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("specialty", null, value11);
            }

            if ((element.Credentials != null))
            {
                var value12 = element.Credentials.RemoveInvalidXmlCharacters();
                xmlWriter.WriteElementString("credentials", null, value12);
            }

            // Closes the PhysicianEntry element opened by the list serializer.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads physician fields by local name alone, whatever their namespace, and skips unknown
        /// names. A self-closing entry yields a PhysicianEntry holding only the values its
        /// constructor sets.
        /// </summary>
        async System.Threading.Tasks.Task<PhysicianEntry> IXmlSerializer<PhysicianEntry>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new PhysicianEntry();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var empty0 = xmlReader.IsEmptyElement;
            var readResult0 = xmlReader.Read();
            if ((!readResult0 || empty0))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        var namespaceURI0 = xmlReader.NamespaceURI;
                        switch (xmlReader.LocalName)
                        {
                            case "id":
                                // Non-integer id text makes ReadElementContentAsInt throw, which
                                // aborts the read of the whole list as well.
                                data.Id = xmlReader.ReadElementContentAsInt();
                                break;
                            case "firstName":
                                data.FirstName = xmlReader.ReadElementContentAsString();
                                break;
                            case "lastName":
                                data.LastName = xmlReader.ReadElementContentAsString();
                                break;
                            case "company":
                                data.Company = xmlReader.ReadElementContentAsString();
                                break;
                            case "address":
                                data.Address = xmlReader.ReadElementContentAsString();
                                break;
                            case "city":
                                data.City = xmlReader.ReadElementContentAsString();
                                break;
                            case "state":
                                data.State = xmlReader.ReadElementContentAsString();
                                break;
                            case "zipCode":
                                data.ZipCode = xmlReader.ReadElementContentAsString();
                                break;
                            case "phoneNumber":
                                data.PhoneNumber = xmlReader.ReadElementContentAsString();
                                break;
                            case "faxNumber":
                                data.FaxNumber = xmlReader.ReadElementContentAsString();
                                break;
                            case "specialtyCode":
                                data.SpecialtyCode = xmlReader.ReadElementContentAsString();
                                break;
                            case "specialty":
                                data.Specialty = xmlReader.ReadElementContentAsString();
                                break;
                            case "credentials":
                                data.Credentials = xmlReader.ReadElementContentAsString();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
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
        /// Always writes totalEntries, and writes an entries element only when Entries is non-null;
        /// TotalEntries is written as given and is not compared with the list count.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<PhysicianEntries>.SerializeAsync(PhysicianEntries element, XmlWriter xmlWriter)
        {
            var value0 = element.TotalEntries;
            xmlWriter.WriteElementString("totalEntries", null, value0.ToString());
            if ((element.Entries != null))
            {
                // The list helper writes the items and closes this entries element.
                xmlWriter.WriteStartElement("entries", null);
                await this.internalSerializer2.SerializeAsync(element.Entries, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads totalEntries and entries in any namespace. A missing entries child leaves Entries
        /// as the PhysicianEntries constructor set it, while an empty entries element gives an
        /// empty list.
        /// </summary>
        async System.Threading.Tasks.Task<PhysicianEntries> IXmlSerializer<PhysicianEntries>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new PhysicianEntries();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var empty0 = xmlReader.IsEmptyElement;
            var readResult0 = xmlReader.Read();
            if ((!readResult0 || empty0))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        var namespaceURI0 = xmlReader.NamespaceURI;
                        var local0 = xmlReader.LocalName;
                        switch (local0)
                        {
                            case "totalEntries":
                                data.TotalEntries = xmlReader.ReadElementContentAsInt();
                                break;
                            case "entries":
                                // Reading the list consumes the entries end tag, so this loop
                                // resumes at the next sibling.
                                data.Entries = await this.internalSerializer2.DeserializeAsync(xmlReader);
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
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
