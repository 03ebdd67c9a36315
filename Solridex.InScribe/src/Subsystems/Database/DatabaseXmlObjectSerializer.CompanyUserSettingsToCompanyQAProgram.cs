/*
 * Converts four database entity types (company user settings, client problem-list categories,
 * company QA categories and company QA programs) to and from XML elements in the Database
 * namespace. Each SerializeAsync writes into an element the caller has already opened: it adds a
 * namespace declaration when none is in scope, writes child elements in a fixed order, and closes
 * the element itself. Each DeserializeAsync starts on the element's start tag and fills a new
 * instance from children matched by local name in any order. It skips anything it does not
 * recognise and consumes the end tag before returning. Values that need their own format go to the
 * shared externalSerializer fields, which are left to close the wrapper elements opened for them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Subsystems.Database
{
    public partial class DatabaseXmlObjectSerializer : IXmlSerializer<Client>,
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
        // Expects the caller to have opened the settings element with WriteStartElement and closes
        // it with the final WriteEndElement, so the caller must not close it again. Settings with
        // no null or HasValue check are always written. Id, QALevel, the URLs, the strings and
        // BenchmarkKBSiteKey are written only when present, so on reading they keep whatever the
        // CompanyUserSettings constructor gives them.
        async Task IXmlSerializer<CompanyUserSettings>.SerializeAsync(CompanyUserSettings element, XmlWriter xmlWriter)
        {
            // The declaration must be written while the caller's start tag is still open, before
            // any child. LookupPrefix returns null only when no prefix for the namespace is in
            // scope. In the outermost call this adds xmlns:Database to the opened element, and a
            // nested call inside that element finds the prefix and writes nothing here.
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }

            // Id is a Uri. It is turned into text with ToString and passed through
            // RemoveInvalidXmlCharacters before writing. A null Id produces no element at all
            // rather than an empty one.
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // Each delegated value is framed the same way: this code opens the wrapper element,
            // and the external serializer writes the content and must close it, because no
            // matching WriteEndElement follows here.
            var MaximumLocalWorkItemCount = element.MaximumLocalWorkItemCount;
            xmlWriter.WriteStartElement("MaximumLocalWorkItemCount", NAMESPACE_Database);
            await externalSerializer2.SerializeAsync(MaximumLocalWorkItemCount, xmlWriter);

            var MaximumIncompleteLocalWorkItemCount = element.MaximumIncompleteLocalWorkItemCount;
            xmlWriter.WriteStartElement("MaximumIncompleteLocalWorkItemCount", NAMESPACE_Database);
            await externalSerializer2.SerializeAsync(MaximumIncompleteLocalWorkItemCount, xmlWriter);

            // CanEditPatient and the later flags go through externalSerializer0, and the reader
            // uses the same serializer for the same names. Writer and reader must keep the same
            // serializer per field, or a round trip will not parse.
            var CanEditPatient = element.CanEditPatient;
            xmlWriter.WriteStartElement("CanEditPatient", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanEditPatient, xmlWriter);

            var CanUploadContent = element.CanUploadContent;
            xmlWriter.WriteStartElement("CanUploadContent", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanUploadContent, xmlWriter);

            var CanCreateNewTranscriptions = element.CanCreateNewTranscriptions;
            xmlWriter.WriteStartElement("CanCreateNewTranscriptions", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanCreateNewTranscriptions, xmlWriter);

            var CanAddAssociates = element.CanAddAssociates;
            xmlWriter.WriteStartElement("CanAddAssociates", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanAddAssociates, xmlWriter);

            var CanViewPool = element.CanViewPool;
            xmlWriter.WriteStartElement("CanViewPool", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanViewPool, xmlWriter);

            var CanViewPriorTranscriptions = element.CanViewPriorTranscriptions;
            xmlWriter.WriteStartElement("CanViewPriorTranscriptions", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanViewPriorTranscriptions, xmlWriter);

            // QALevel is nullable. With no value the element is omitted, and DeserializeAsync then
            // leaves the property at its default. A value of 3 is written as a QALevel child with
            // the text 3.
            if (element.QALevel.HasValue)
            {
                xmlWriter.WriteElementString("QALevel", NAMESPACE_Database, element.QALevel.Value.ToString());
            }

            var ShowFinalCounts = element.ShowFinalCounts;
            xmlWriter.WriteStartElement("ShowFinalCounts", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(ShowFinalCounts, xmlWriter);

            var CanCheckForNewDictations = element.CanCheckForNewDictations;
            xmlWriter.WriteStartElement("CanCheckForNewDictations", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanCheckForNewDictations, xmlWriter);

            // The URL-valued settings follow the same rule as Id: each is written as text only
            // when it is not null. After a round trip, null and absent cannot be told apart.
            if (null != element.EditorURL)
            {
                xmlWriter.WriteElementString("EditorURL", NAMESPACE_Database, element.EditorURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.BenchmarkKBInformationURL)
            {
                xmlWriter.WriteElementString("BenchmarkKBInformationURL", NAMESPACE_Database, element.BenchmarkKBInformationURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.FeedbackURL)
            {
                xmlWriter.WriteElementString("FeedbackURL", NAMESPACE_Database, element.FeedbackURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.KnowledgeBaseURL)
            {
                xmlWriter.WriteElementString("KnowledgeBaseURL", NAMESPACE_Database, element.KnowledgeBaseURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.SoftwareURL)
            {
                xmlWriter.WriteElementString("SoftwareURL", NAMESPACE_Database, element.SoftwareURL.ToString().RemoveInvalidXmlCharacters());
            }

            // EmailExpirationMinutes uses externalSerializer2, the same serializer as the two
            // work-item counts, both when writing and when reading.
            var EmailExpirationMinutes = element.EmailExpirationMinutes;
            xmlWriter.WriteStartElement("EmailExpirationMinutes", NAMESPACE_Database);
            await externalSerializer2.SerializeAsync(EmailExpirationMinutes, xmlWriter);

            // Strings are written without ToString. A null string omits the element, while an
            // empty string still yields an empty element, which ReadElementContentAsString turns
            // back into an empty string.
            if (element.EmailVerificationPolicy != null)
            {
                xmlWriter.WriteElementString("EmailVerificationPolicy", NAMESPACE_Database, element.EmailVerificationPolicy.RemoveInvalidXmlCharacters());
            }

            if (element.BenchmarkKBSiteID != null)
            {
                xmlWriter.WriteElementString("BenchmarkKBSiteID", NAMESPACE_Database, element.BenchmarkKBSiteID.RemoveInvalidXmlCharacters());
            }

            // BenchmarkKBSiteKey is handed to externalSerializer5 only when it is not null. The
            // wrapper is opened here and must be closed by that serializer.
            if (element.BenchmarkKBSiteKey != null)
            {
                xmlWriter.WriteStartElement("BenchmarkKBSiteKey", NAMESPACE_Database);
                await externalSerializer5.SerializeAsync(element.BenchmarkKBSiteKey, xmlWriter);
            }

            if (null != element.BenchmarkKBApiURL)
            {
                xmlWriter.WriteElementString("BenchmarkKBApiURL", NAMESPACE_Database, element.BenchmarkKBApiURL.ToString().RemoveInvalidXmlCharacters());
            }

            var QualifiedTextPaymentEnabled = element.QualifiedTextPaymentEnabled;
            xmlWriter.WriteStartElement("QualifiedTextPaymentEnabled", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(QualifiedTextPaymentEnabled, xmlWriter);

            var CanViewSTTDraft = element.CanViewSTTDraft;
            xmlWriter.WriteStartElement("CanViewSTTDraft", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanViewSTTDraft, xmlWriter);

            var DisableCopyPasteInInScribe = element.DisableCopyPasteInInScribe;
            xmlWriter.WriteStartElement("DisableCopyPasteInInScribe", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(DisableCopyPasteInInScribe, xmlWriter);

            var CanReProcessInstaNote = element.CanReProcessInstaNote;
            xmlWriter.WriteStartElement("CanReProcessInstaNote", NAMESPACE_Database);
            await externalSerializer0.SerializeAsync(CanReProcessInstaNote, xmlWriter);

            // Closes the element the caller opened. Each child written above was already closed,
            // either by WriteElementString or by its external serializer, so this end tag belongs
            // to the settings element itself.
            xmlWriter.WriteEndElement();
        }

        // Builds a CompanyUserSettings from the element the reader is positioned on. It leaves the
        // reader just past that element's end tag, so a caller can continue with the next sibling.
        async Task<CompanyUserSettings> IXmlSerializer<CompanyUserSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var instance = new CompanyUserSettings();
            // IsStartElement first moves past whitespace, comments and processing instructions,
            // then checks for a start tag. A reader positioned on text or on an end tag therefore
            // throws instead of returning an empty object.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            // IsEmptyElement must be captured before Read, because after Read the reader is on the
            // next node. For a self-closing settings element, isEmpty is true, Read steps past it,
            // and the instance is returned with constructor defaults only. Returning when Read
            // fails covers the end of input.
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty) return instance;
            // Each branch below advances the reader itself, through ReadElementContentAs*, an
            // external DeserializeAsync, SkipAsync or ReadEndElement, so the loop has no Read of
            // its own. A new branch that did not advance would loop on the same node.
            do
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // A child in any other namespace is skipped whole, together with its
                        // subtree, so such elements never reach the property assignments.
                        if (xmlReader.NamespaceURI != NAMESPACE_Database)
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                        // Children are matched by local name, so their order in the document does
                        // not matter. If a name appears twice, the later value overwrites the
                        // earlier one.
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                // The loop relies on each ReadElementContentAs* call consuming the
                                // whole child, end tag included, so that the next iteration starts
                                // on the following sibling.
                                instance.Id = xmlReader.ReadElementContentAsUri();
                                break;

                            case "MaximumLocalWorkItemCount":
                                // The external serializer receives the reader on the child's start
                                // tag and must consume the child through its end tag. This mirrors
                                // the writer, which leaves that serializer to close the wrapper
                                // element.
                                instance.MaximumLocalWorkItemCount = await externalSerializer2.DeserializeAsync(xmlReader);
                                break;

                            case "MaximumIncompleteLocalWorkItemCount":
                                instance.MaximumIncompleteLocalWorkItemCount = await externalSerializer2.DeserializeAsync(xmlReader);
                                break;

                            case "CanEditPatient":
                                instance.CanEditPatient = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanUploadContent":
                                instance.CanUploadContent = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanCreateNewTranscriptions":
                                instance.CanCreateNewTranscriptions = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanAddAssociates":
                                instance.CanAddAssociates = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanViewPool":
                                instance.CanViewPool = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanViewPriorTranscriptions":
                                instance.CanViewPriorTranscriptions = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "QALevel":
                                // A nullable reader is used because the writer omits QALevel when
                                // it has no value. Any exception raised while parsing the text is
                                // not caught here, so it ends the whole read.
                                instance.QALevel = xmlReader.ReadElementContentAsNullableInt32();
                                break;

                            case "ShowFinalCounts":
                                instance.ShowFinalCounts = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanCheckForNewDictations":
                                instance.CanCheckForNewDictations = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "EditorURL":
                                instance.EditorURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "BenchmarkKBInformationURL":
                                instance.BenchmarkKBInformationURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "FeedbackURL":
                                instance.FeedbackURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "KnowledgeBaseURL":
                                instance.KnowledgeBaseURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "SoftwareURL":
                                instance.SoftwareURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "EmailExpirationMinutes":
                                instance.EmailExpirationMinutes = await externalSerializer2.DeserializeAsync(xmlReader);
                                break;

                            case "EmailVerificationPolicy":
                                // EmailVerificationPolicy is stored exactly as read. An empty
                                // element gives an empty string, which differs from the null that
                                // an omitted element leaves.
                                instance.EmailVerificationPolicy = xmlReader.ReadElementContentAsString();
                                break;

                            case "BenchmarkKBSiteID":
                                instance.BenchmarkKBSiteID = xmlReader.ReadElementContentAsString();
                                break;

                            case "BenchmarkKBSiteKey":
                                instance.BenchmarkKBSiteKey = await externalSerializer5.DeserializeAsync(xmlReader);
                                break;

                            case "BenchmarkKBApiURL":
                                instance.BenchmarkKBApiURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "QualifiedTextPaymentEnabled":
                                instance.QualifiedTextPaymentEnabled = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanViewSTTDraft":
                                instance.CanViewSTTDraft = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "DisableCopyPasteInInScribe":
                                instance.DisableCopyPasteInInScribe = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "CanReProcessInstaNote":
                                instance.CanReProcessInstaNote = await externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            // A Database-namespace child with a name not listed here is skipped
                            // along with its subtree, so extra elements are ignored rather than
                            // failing the read.
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                    // The first end tag met at this level is the settings element's own, since
                    // every child was consumed whole. ReadEndElement moves past it, leaving the
                    // reader on the next sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return instance;
                    // Text, whitespace, comments and other non-element nodes between children are
                    // skipped.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            } while (true);
        }

        // Uses the same framing as the settings writer: the caller opens the element, and this
        // method writes the fields that are present in the order Id, Name, Order,
        // ProblemListCategoryURL and then closes it. Nothing is delegated, so the returned task is
        // already complete. A category with every field null yields an element holding at most the
        // namespace declaration.
        async Task IXmlSerializer<ClientProblemListCategory>.SerializeAsync(ClientProblemListCategory element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }

            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());
            }

            // Order is written with Int32.ToString. For Order = 2 the child holds the text 2,
            // which ReadElementContentAsNullableInt32 parses back on reading.
            if (element.Order.HasValue)
            {
                xmlWriter.WriteElementString("Order", NAMESPACE_Database, element.Order.Value.ToString());
            }

            if (null != element.ProblemListCategoryURL)
            {
                xmlWriter.WriteElementString("ProblemListCategoryURL", NAMESPACE_Database, element.ProblemListCategoryURL.ToString().RemoveInvalidXmlCharacters());
            }

            xmlWriter.WriteEndElement();
        }

        // Reads back the writer's four fields. Anything else inside the element is skipped, and
        // the reader ends just after the category's end tag.
        async Task<ClientProblemListCategory> IXmlSerializer<ClientProblemListCategory>.DeserializeAsync(XmlReader xmlReader)
        {
            var instance = new ClientProblemListCategory();
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            // An empty category element returns a default ClientProblemListCategory without
            // entering the loop, so Name, Order and the URLs keep their constructor values.
            if (!xmlReader.Read() || isEmpty) return instance;
            do
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI != NAMESPACE_Database)
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                instance.Id = xmlReader.ReadElementContentAsUri();
                                break;

                            case "Name":
                                instance.Name = xmlReader.ReadElementContentAsString();
                                break;

                            case "Order":
                                instance.Order = xmlReader.ReadElementContentAsNullableInt32();
                                break;

                            case "ProblemListCategoryURL":
                                instance.ProblemListCategoryURL = xmlReader.ReadElementContentAsUri();
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return instance;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            } while (true);
        }

        // Writes the fields of the QA category that are present. MaxErrorDeduction is the only one
        // delegated, to externalSerializer4, which must close the wrapper element opened for it.
        async Task IXmlSerializer<CompanyQACategory>.SerializeAsync(CompanyQACategory element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }

            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());
            }

            if (element.MaxErrorCount.HasValue)
            {
                xmlWriter.WriteElementString("MaxErrorCount", NAMESPACE_Database, element.MaxErrorCount.Value.ToString());
            }

            // externalSerializer4 is called only when MaxErrorDeduction has a value. It is passed
            // the nullable property itself, not its Value.
            if (element.MaxErrorDeduction.HasValue)
            {
                xmlWriter.WriteStartElement("MaxErrorDeduction", NAMESPACE_Database);
                await externalSerializer4.SerializeAsync(element.MaxErrorDeduction, xmlWriter);
            }

            if (element.SortOrder.HasValue)
            {
                xmlWriter.WriteElementString("SortOrder", NAMESPACE_Database, element.SortOrder.Value.ToString());
            }

            if (element.IsActive.HasValue)
            {
                xmlWriter.WriteElementString("IsActive", NAMESPACE_Database, element.IsActive.Value.ToString());
            }

            xmlWriter.WriteEndElement();
        }

        // Reads a CompanyQACategory. The integer and boolean fields use nullable readers because
        // the writer omits them when they have no value. MaxErrorDeduction is handed back to
        // externalSerializer4 to match the writer.
        async Task<CompanyQACategory> IXmlSerializer<CompanyQACategory>.DeserializeAsync(XmlReader xmlReader)
        {
            var instance = new CompanyQACategory();
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            // An empty category element returns at once with constructor defaults. A non-empty one
            // is read child by child until its own end tag.
            if (!xmlReader.Read() || isEmpty) return instance;
            do
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI != NAMESPACE_Database)
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                instance.Id = xmlReader.ReadElementContentAsUri();
                                break;

                            case "Name":
                                instance.Name = xmlReader.ReadElementContentAsString();
                                break;

                            case "MaxErrorCount":
                                instance.MaxErrorCount = xmlReader.ReadElementContentAsNullableInt32();
                                break;

                            case "MaxErrorDeduction":
                                instance.MaxErrorDeduction = await externalSerializer4.DeserializeAsync(xmlReader);
                                break;

                            case "SortOrder":
                                instance.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                break;

                            case "IsActive":
                                instance.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return instance;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            } while (true);
        }

        // Writes the QA program's fields that are present in a fixed order: Id, Name, Description,
        // IsActive and the three related URLs. Nothing here is delegated, so no await occurs and
        // the returned task is already complete when the method returns.
        async Task IXmlSerializer<CompanyQAProgram>.SerializeAsync(CompanyQAProgram element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }

            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());
            }

            if (element.Description != null)
            {
                xmlWriter.WriteElementString("Description", NAMESPACE_Database, element.Description.RemoveInvalidXmlCharacters());
            }

            if (element.IsActive.HasValue)
            {
                xmlWriter.WriteElementString("IsActive", NAMESPACE_Database, element.IsActive.Value.ToString());
            }

            // QAProgramURL, QARatingsURL and QACategoriesURL are Uri properties written as their
            // ToString text. Each is read back with ReadElementContentAsUri under the same name.
            if (null != element.QAProgramURL)
            {
                xmlWriter.WriteElementString("QAProgramURL", NAMESPACE_Database, element.QAProgramURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.QARatingsURL)
            {
                xmlWriter.WriteElementString("QARatingsURL", NAMESPACE_Database, element.QARatingsURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.QACategoriesURL)
            {
                xmlWriter.WriteElementString("QACategoriesURL", NAMESPACE_Database, element.QACategoriesURL.ToString().RemoveInvalidXmlCharacters());
            }

            xmlWriter.WriteEndElement();
        }

        // Reads a CompanyQAProgram. Like the other readers, it accepts children in any order,
        // skips unknown or foreign-namespace elements, and returns a constructor-default instance
        // for an empty element.
        async Task<CompanyQAProgram> IXmlSerializer<CompanyQAProgram>.DeserializeAsync(XmlReader xmlReader)
        {
            var instance = new CompanyQAProgram();
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty) return instance;
            do
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Namespace is checked before the local name, so a child named, say, Name
                        // in another namespace never overwrites the program's Name.
                        if (xmlReader.NamespaceURI != NAMESPACE_Database)
                        {
                            await xmlReader.SkipAsync();
                            break;
                        }
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                instance.Id = xmlReader.ReadElementContentAsUri();
                                break;

                            case "Name":
                                instance.Name = xmlReader.ReadElementContentAsString();
                                break;

                            case "Description":
                                instance.Description = xmlReader.ReadElementContentAsString();
                                break;

                            case "IsActive":
                                instance.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                break;

                            case "QAProgramURL":
                                instance.QAProgramURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "QARatingsURL":
                                instance.QARatingsURL = xmlReader.ReadElementContentAsUri();
                                break;

                            case "QACategoriesURL":
                                instance.QACategoriesURL = xmlReader.ReadElementContentAsUri();
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;
                    // Apart from an exception, returning here is the only way out of the loop, so
                    // reading ends only when the reader reaches this element's end tag.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return instance;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            } while (true);
        }
    }
}
