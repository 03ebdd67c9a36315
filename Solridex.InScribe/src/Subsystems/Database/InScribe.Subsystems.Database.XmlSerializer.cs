/*
 * Converts six client document-type and label entities to and from elements in the shared
 * NAMESPACE_Database namespace. Each entity has an explicit SerializeAsync, and all but
 * ClientLabels have a DeserializeAsync. Serialization writes child elements into an element the
 * caller has already opened, then closes it, so the caller's WriteStartElement must come first.
 * Deserialization starts on the entity's start tag and consumes everything through its end tag, so
 * several entities can be read one after another from the same reader. Child names are the same in
 * both directions, so a written entity reads back with the same property values.
 */
#pragma warning disable

namespace Solridex.InScribe.Subsystems.Database {
    public partial class DatabaseXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientLabels> {
        /// <summary>
        /// Writes each non-null property of a ClientDocumentType as a child element, then closes
        /// the element the caller opened; null properties produce no element at all.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType element, System.Xml.XmlWriter xmlWriter) {
            // The prefix lookup avoids declaring the namespace twice: when an enclosing element
            // already binds NAMESPACE_Database, under any prefix, nothing is written; otherwise an
            // xmlns:Database attribute goes on the open element, which only works while the writer
            // still accepts attributes, before any child content.
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            // Text is passed through RemoveInvalidXmlCharacters so characters that XML cannot
            // carry do not make the writer throw; a string that is empty but not null is still
            // written as an empty element.
            if (element.Code != null) {
                xmlWriter.WriteElementString("Code", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Code));
            }
            // URL and Id values are written through ToString, so the text in the document is
            // whatever that conversion yields, filtered the same way as plain strings.
            if (null != element.DocumentTypeURL) {
                xmlWriter.WriteElementString("DocumentTypeURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentTypeURL.ToString()));
            }
            if (null != element.DocumentTypeSettingsURL) {
                xmlWriter.WriteElementString("DocumentTypeSettingsURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentTypeSettingsURL.ToString()));
            }
            if (element.Name != null) {
                xmlWriter.WriteElementString("Name", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Name));
            }
            // Id is written after Code, URLs and Name; order does not matter on reading, because
            // the reader matches children by name rather than position.
            if (null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // Closes the element the caller started; calling this without a matching open element
            // leaves the writer with no element to end.
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Builds a ClientDocumentType from the element under the reader and leaves the reader just
        /// past that element's end tag. Properties whose child element is absent keep the defaults
        /// of a new instance, and a child that appears twice keeps the last value read.
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            var obj = new Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType();
            // IsStartElement first skips whitespace, comments and processing instructions, then
            // requires an element; being on anything else, such as text or an end tag, raises
            // InvalidOperationException.
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            // The empty-element flag must be saved before Read, because after Read it describes
            // the next node rather than this one.
            var isEmptyElement = xmlReader.IsEmptyElement;
            // For a self-closing element like <x/>, Read has already moved past it, so the new
            // object is returned with every property unset; the same happens if the reader reaches
            // the end of input.
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }

            // The loop visits each child node; every branch either consumes the current node or
            // returns, so the reader advances on each pass.
            while (true) {
                switch (xmlReader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        // Children are matched only by namespace and local name, so the prefix
                        // used in the document does not matter; a child named Name in another
                        // namespace is skipped whole.
                        if (xmlReader.NamespaceURI == NAMESPACE_Database) {
                            switch (xmlReader.LocalName) {
                                case "Code":
                                    // ReadElementContentAsString reads the text and moves past the
                                    // child's end tag, which is why the loop continues without a
                                    // further Read.
                                    obj.Code = xmlReader.ReadElementContentAsString();
                                    break;
                                case "DocumentTypeURL":
                                    // URL-valued children go through ReadElementContentAsUri,
                                    // which moves past the child like the string reader does.
                                    obj.DocumentTypeURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "DocumentTypeSettingsURL":
                                    obj.DocumentTypeSettingsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "Name":
                                    obj.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Id":
                                    obj.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                // Unknown children in the right namespace are skipped with all
                                // their descendants, so newer documents with extra fields can
                                // still be read.
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else { await xmlReader.SkipAsync(); }
                        continue;
                    // Reaching an end tag at this level means the entity's own closing tag, since
                    // nested children are always consumed whole by the branches above.
                    case System.Xml.XmlNodeType.EndElement:
                        // ReadEndElement consumes the closing tag, so the caller's reader sits on
                        // the node after this entity, ready for a sibling.
                        xmlReader.ReadEndElement();
                        return obj;
                    // Text, whitespace, comments and similar non-element nodes between children
                    // are passed over one node at a time.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        /// <summary>
        /// Writes a ClientDocumentTypeGroup's Id and Name as children of the open element, omitting
        /// whichever is null, using the same namespace handling as the other serializers.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup element, System.Xml.XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if (null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            if (element.Name != null) {
                xmlWriter.WriteElementString("Name", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Name));
            }
            // Ends the caller's element; with both properties null this yields an element that
            // holds only the possible namespace declaration.
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads a ClientDocumentTypeGroup: Id as a Uri and Name as a string, skipping any other
        /// child; same entry requirement and end position as the other readers.
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            var obj = new Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }

            // Same child loop as the others: known names assign a property, unknown or foreign
            // elements are skipped whole, and the enclosing end tag ends the read.
            while (true) {
                switch (xmlReader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Database) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    obj.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "Name":
                                    obj.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else { await xmlReader.SkipAsync(); }
                        continue;
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        /// <summary>
        /// Writes a ClientDocumentTypeLocation, whose six properties are all written as text
        /// through ToString, each omitted when null.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation element, System.Xml.XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if (null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // DocumentType and Location are written as references next to their URL forms; each is
            // independent, so any mix of them may appear.
            if (null != element.DocumentType) {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentType.ToString()));
            }
            if (null != element.Location) {
                xmlWriter.WriteElementString("Location", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Location.ToString()));
            }
            if (null != element.DocumentTypeLocationURL) {
                xmlWriter.WriteElementString("DocumentTypeLocationURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentTypeLocationURL.ToString()));
            }
            if (null != element.DocumentTypeURL) {
                xmlWriter.WriteElementString("DocumentTypeURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentTypeURL.ToString()));
            }
            if (null != element.LocationURL) {
                xmlWriter.WriteElementString("LocationURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.LocationURL.ToString()));
            }
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads a ClientDocumentTypeLocation; all six children are parsed with
        /// ReadElementContentAsUri, so every property gets the Uri that method returns.
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            var obj = new Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }

            // Children may arrive in any order, and a child that appears twice keeps only the
            // value read last.
            while (true) {
                switch (xmlReader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Database) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    obj.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "DocumentType":
                                    obj.DocumentType = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "Location":
                                    obj.Location = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "DocumentTypeLocationURL":
                                    obj.DocumentTypeLocationURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "DocumentTypeURL":
                                    obj.DocumentTypeURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "LocationURL":
                                    obj.LocationURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else { await xmlReader.SkipAsync(); }
                        continue;
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        /// <summary>
        /// Writes a ClientDocumentTypeProgram: Id, DocumentType, QAProgram and the two URL forms,
        /// each as text and each left out when null.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram element, System.Xml.XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if (null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            if (null != element.DocumentType) {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentType.ToString()));
            }
            // QAProgram is written only when set, so a record without a program reference carries
            // neither QAProgram nor, unless set, QAProgramURL.
            if (null != element.QAProgram) {
                xmlWriter.WriteElementString("QAProgram", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.QAProgram.ToString()));
            }
            if (null != element.DocumentTypeURL) {
                xmlWriter.WriteElementString("DocumentTypeURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentTypeURL.ToString()));
            }
            if (null != element.QAProgramURL) {
                xmlWriter.WriteElementString("QAProgramURL", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.QAProgramURL.ToString()));
            }
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads a ClientDocumentTypeProgram, mapping its five child names to Uri properties and
        /// leaving absent ones at their defaults.
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            var obj = new Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }

            while (true) {
                switch (xmlReader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Database) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    obj.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "DocumentType":
                                    obj.DocumentType = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "QAProgram":
                                    obj.QAProgram = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "DocumentTypeURL":
                                    obj.DocumentTypeURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "QAProgramURL":
                                    obj.QAProgramURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else { await xmlReader.SkipAsync(); }
                        continue;
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        /// <summary>
        /// Writes ClientDocumentTypeSettings: Id and PreferredTranscriptionFormat as text, then
        /// four nullable flags, each written only when it has a value.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings element, System.Xml.XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if (null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // PreferredTranscriptionFormat is stored as a reference, so it is written through
            // ToString like the Id, not as a format name.
            if (null != element.PreferredTranscriptionFormat) {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PreferredTranscriptionFormat.ToString()));
            }
            // A nullable flag with no value writes nothing, so unset and absent stay the same on
            // the way back; a set flag is written with bool's ToString, giving True or False, with
            // no filtering since those texts are always valid XML.
            if (element.RequiresAdditionalSignature != null) {
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_Database, element.RequiresAdditionalSignature.Value.ToString());
            }
            if (element.UpdateAllArtifactFieldsOnApply != null) {
                xmlWriter.WriteElementString("UpdateAllArtifactFieldsOnApply", NAMESPACE_Database, element.UpdateAllArtifactFieldsOnApply.Value.ToString());
            }
            if (element.IsGenAIEnabled != null) {
                xmlWriter.WriteElementString("IsGenAIEnabled", NAMESPACE_Database, element.IsGenAIEnabled.Value.ToString());
            }
            if (element.IsScribingEnabled != null) {
                xmlWriter.WriteElementString("IsScribingEnabled", NAMESPACE_Database, element.IsScribingEnabled.Value.ToString());
            }
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads ClientDocumentTypeSettings: two Uri children and four flags; a flag child that
        /// never appears leaves its property without a value.
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            var obj = new Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }

            while (true) {
                switch (xmlReader.NodeType) {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Database) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    obj.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                case "PreferredTranscriptionFormat":
                                    obj.PreferredTranscriptionFormat = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                    break;
                                // The four flags are read through
                                // ReadElementContentAsNullableBoolean, matching the nullable
                                // properties they fill.
                                case "RequiresAdditionalSignature":
                                    obj.RequiresAdditionalSignature = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
                                    break;
                                case "UpdateAllArtifactFieldsOnApply":
                                    obj.UpdateAllArtifactFieldsOnApply = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
                                    break;
                                case "IsGenAIEnabled":
                                    obj.IsGenAIEnabled = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
                                    break;
                                case "IsScribingEnabled":
                                    obj.IsScribingEnabled = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else { await xmlReader.SkipAsync(); }
                        continue;
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        /// <summary>
        /// Writes a ClientLabels record: Id through ToString, then a fixed run of string properties
        /// in a set order, each as its own child and each left out when null.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientLabels>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientLabels element, System.Xml.XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if (null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // Each label text is filtered with RemoveInvalidXmlCharacters before writing; an empty
            // but non-null label still produces an empty element.
            if (element.Encounter != null) {
                xmlWriter.WriteElementString("Encounter", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Encounter));
            }
            if (element.AppointmentDate != null) {
                xmlWriter.WriteElementString("AppointmentDate", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AppointmentDate));
            }
            if (element.Birthdate != null) {
                xmlWriter.WriteElementString("Birthdate", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Birthdate));
            }
            if (element.Dictator != null) {
                xmlWriter.WriteElementString("Dictator", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Dictator));
            }
            if (element.Gender != null) {
                xmlWriter.WriteElementString("Gender", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Gender));
            }
            if (element.OrderNumber != null) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrderNumber));
            }
            if (element.PatientId != null) {
                xmlWriter.WriteElementString("PatientId", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientId));
            }
            if (element.PatientName != null) {
                xmlWriter.WriteElementString("PatientName", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientName));
            }
            // UserField1 through UserField5 are separate properties, each written under its own
            // numbered element name.
            if (element.UserField1 != null) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField1));
            }
            if (element.UserField2 != null) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField2));
            }
            if (element.UserField3 != null) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField3));
            }
            if (element.UserField4 != null) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField4));
            }
            if (element.UserField5 != null) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField5));
            }
            if (element.PatientLetter != null) {
                xmlWriter.WriteElementString("PatientLetter", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientLetter));
            }
            if (element.Patient != null) {
                xmlWriter.WriteElementString("Patient", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Patient));
            }
            if (element.Patients != null) {
                xmlWriter.WriteElementString("Patients", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Patients));
            }
            if (element.AccountNumber != null) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AccountNumber));
            }
            if (element.AdmitDate != null) {
                xmlWriter.WriteElementString("AdmitDate", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AdmitDate));
            }
            if (element.DischargeDate != null) {
                xmlWriter.WriteElementString("DischargeDate", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DischargeDate));
            }
            if (element.PatientClass != null) {
                xmlWriter.WriteElementString("PatientClass", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientClass));
            }
            if (element.PatientType != null) {
                xmlWriter.WriteElementString("PatientType", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientType));
            }
            if (element.Floor != null) {
                xmlWriter.WriteElementString("Floor", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Floor));
            }
            if (element.Bed != null) {
                xmlWriter.WriteElementString("Bed", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Bed));
            }
            if (element.Orders != null) {
                xmlWriter.WriteElementString("Orders", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Orders));
            }
            if (element.OrdersOrderNumber != null) {
                xmlWriter.WriteElementString("OrdersOrderNumber", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrdersOrderNumber));
            }
            if (element.OrderDescription != null) {
                xmlWriter.WriteElementString("OrderDescription", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrderDescription));
            }
            if (element.Appointments != null) {
                xmlWriter.WriteElementString("Appointments", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Appointments));
            }
            if (element.Appointment != null) {
                xmlWriter.WriteElementString("Appointment", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Appointment));
            }
            if (element.Order != null) {
                xmlWriter.WriteElementString("Order", NAMESPACE_Database, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Order));
            }
            // Closes the element the caller opened, ending the ClientLabels record after the last
            // label.
            xmlWriter.WriteEndElement();
        }
    }
}
#pragma warning restore
