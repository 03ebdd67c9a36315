/*
 * Converts password-complexity settings, CDA options and sections, and client patient records
 * between entity objects and XML elements in the Training namespace, as one part of a serializer
 * class that implements IXmlSerializer for many entity types. Each SerializeAsync writes into an
 * element the caller has already opened, declares the Training prefix when it is not yet in scope,
 * emits one child element per non-null property, and closes the element. Each DeserializeAsync
 * starts on an element, matches its children by local name within NAMESPACE_Training, skips
 * everything else, and consumes the closing tag. Nested values are delegated: sections to
 * internalSerializer9, dates to externalSerializer3, and locations back to this class's own
 * Location serializer through its interface.
 */
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using System.Linq;
using Solridex.InScribe.TrainingProxy;
using Solridex.Core;
using Solridex.Model.HeaderConfiguration;
using System.IO.Compression;
using Solridex.InScribe.TrainingProxy.Entities;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// This class produces and parses objects from/to XML.
    /// </summary>
    public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Entities.Program>,
                                                       IXmlSerializer<Entities.Lesson>,
                                                       IXmlSerializer<Entities.Client>,
                                                       IXmlSerializer<Entities.DocumentType>,
                                                       IXmlSerializer<Entities.Location>,
                                                       IXmlSerializer<Entities.Author>,
                                                       IXmlSerializer<Entities.HeaderConfigurationContainer>,
                                                       IXmlSerializer<Entities.ClientLabels>,
                                                       IXmlSerializer<Entities.ClientSettings>,
                                                       IXmlSerializer<Entities.CompanyClientRelationship>,
                                                       IXmlSerializer<Entities.AuthorSettings>,
                                                       IXmlSerializer<Entities.DocumentTypeSettings>,
                                                       IXmlSerializer<Entities.Company>,
                                                       IXmlSerializer<Entities.CompanySupportInformation>,
                                                       IXmlSerializer<Entities.CompanyUser>,
                                                       IXmlSerializer<Entities.CompanyUserSettings>,
                                                       IXmlSerializer<Entities.ClientDocumentTypeGroup>,
                                                       IXmlSerializer<Entities.ClientUserDictationTemplate>,
                                                       IXmlSerializer<Entities.ClientUserDocumentTemplate>,
                                                       IXmlSerializer<Entities.ClientTemplateContent>,
                                                       IXmlSerializer<Entities.CompanyPasswordComplexitySettings>,
                                                       IXmlSerializer<Entities.CDAOptions>,
                                                       IXmlSerializer<Entities.CDASection>,
                                                       IXmlSerializer<Entities.ClientPatient>,
                                                       IXmlSerializer<Entities.ClientPatientVisit>,
                                                       IXmlSerializer<Entities.ClientPatientOrder>,
                                                       IXmlSerializer<Entities.ClientAssociate>,
                                                       IXmlSerializer<Entities.ClientAssociateType>,
                                                       IXmlSerializer<Entities.TranscriptionTag>,
                                                       IXmlSerializer<Entities.WorkItem>,
                                                       IXmlSerializer<Entities.AddressConfiguration>,
                                                       IXmlSerializer<Entities.CompanyUserContactInfo>
    {
        // Builds the settings from the child elements of the current element in whatever order
        // they appear. A child that occurs twice overwrites the earlier value. A child that is
        // absent leaves its property as the new instance holds it.
        async Task<Entities.CompanyPasswordComplexitySettings> IXmlSerializer<Entities.CompanyPasswordComplexitySettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // The instance is created before any validation because it is also the result for
            // empty input, so its initial property values are what callers see for missing
            // children.
            Entities.CompanyPasswordComplexitySettings data = new Entities.CompanyPasswordComplexitySettings();
            // IsStartElement moves past whitespace, comments and similar nodes to the next content
            // node, and returns false if that node is not a start tag. The reader must therefore
            // be at, or just before, the element to read.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // IsEmptyElement has to be captured before Read, because afterwards it describes the
            // next node. For a self-closing settings element, wasEmpty is true and Read steps past
            // the single tag. The untouched instance is then returned, and since there is no end
            // tag, ReadEndElement must not be reached on this path.
            bool wasEmpty = xmlReader.IsEmptyElement;
            // Read returning false means the input ended right after the start tag, and the empty
            // instance is returned in that case too.
            if (!xmlReader.Read() || wasEmpty)
            {
                return data;
            }
            // The loop stops at the parent's end tag. Every branch below must move the reader
            // forward, otherwise the same node would be examined again forever. Known children are
            // consumed by the ReadElementContentAs calls and all other nodes by SkipAsync.
            while (!(xmlReader.NodeType == XmlNodeType.EndElement))
            {
                // Text, whitespace and comment nodes between children are not elements. They fall
                // to the final else, where SkipAsync on a non-element node advances just one node,
                // like Read.
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // Children are matched only inside NAMESPACE_Training. An element with the
                    // same local name in another namespace goes to the inner else and is skipped
                    // together with its whole subtree.
                    if (xmlReader.NamespaceURI == NAMESPACE_Training)
                    {
                        switch (xmlReader.LocalName)
                        {
                            // Each case assigns one property and then continues the enclosing
                            // while loop directly, so a matched child never reaches the skip
                            // branches below.
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            // For a Training MinimumLength child holding 12, the element is handed
                            // to ReadElementContentAsNullableInt32, and the loop carries on from
                            // whatever node that call leaves the reader on.
                            case "MinimumLength":
                                data.MinimumLength = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "HistoryCount":
                                data.HistoryCount = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "PatternLength":
                                data.PatternLength = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "IsCaseSensitive":
                                data.IsCaseSensitive = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RequireUpperCase":
                                data.RequireUpperCase = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RequireLowerCase":
                                data.RequireLowerCase = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RequireNumerical":
                                data.RequireNumerical = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RequireSpecial":
                                data.RequireSpecial = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "UsernamePatternLength":
                                data.UsernamePatternLength = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "CompanyPasswordComplexitySettingsURL":
                                data.CompanyPasswordComplexitySettingsURL = xmlReader.ReadElementContentAsUri();
                                continue;
                            // Unrecognised children in the Training namespace are skipped along
                            // with any content they hold, so elements this method does not know do
                            // not stop the read.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                }
                else
                    await xmlReader.SkipAsync();
            }
            // Consumes the parent's closing tag, leaving the reader on the node after this
            // element, which is where a calling serializer continues with the next sibling.
            xmlReader.ReadEndElement();
            return data;
        }

        // Writes the CDA options into an element the caller has already started with
        // WriteStartElement, and closes that element with the final WriteEndElement. Callers must
        // open the element first, as the nested writes in this file do.
        async Task IXmlSerializer<Entities.CDAOptions>.SerializeAsync(Entities.CDAOptions element, XmlWriter xmlWriter)
        {
            // The xmlns:Training declaration is written as an attribute, which is only allowed
            // while the start tag is still open, so this check must stay ahead of every child
            // element. When an enclosing element has already bound the namespace, LookupPrefix
            // finds it and no second declaration is added.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // A null property produces no element at all, which matches the reader side, where an
            // absent child leaves the property unassigned. The Uri is turned into text with
            // ToString and then passed through RemoveInvalidXmlCharacters.
            if (element.Id != null)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // Version is a nullable number, so its Value is written with ToString; a version of 3
            // gives element text 3.
            if (element.Version != null)
            {
                xmlWriter.WriteElementString("Version", NAMESPACE_Training, element.Version.Value.ToString());
            }

            if (element.MaximumDepth != null)
            {
                xmlWriter.WriteElementString("MaximumDepth", NAMESPACE_Training, element.MaximumDepth.Value.ToString());
            }
            // Only the start tag is written here, and this method has no matching WriteEndElement
            // for it. internalSerializer9 therefore has to fill AvailableSections and close it
            // before CDAOptionsURL is written as the next sibling.
            if (element.AvailableSections != null)
            {
                xmlWriter.WriteStartElement("AvailableSections", NAMESPACE_Training);
                await internalSerializer9.SerializeAsync(element.AvailableSections, xmlWriter);
            }
            if (element.CDAOptionsURL != null)
            {
                xmlWriter.WriteElementString("CDAOptionsURL", NAMESPACE_Training, element.CDAOptionsURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the element the caller opened. This only closes the right element if every
            // nested write above has closed its own child.
            xmlWriter.WriteEndElement();
        }

        // Reads the children written by the method above, in any order. AvailableSections is
        // handed to internalSerializer9 with the reader positioned on that child's start tag.
        async Task<Entities.CDAOptions> IXmlSerializer<Entities.CDAOptions>.DeserializeAsync(XmlReader xmlReader)
        {
            Entities.CDAOptions data = new Entities.CDAOptions();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            // An empty CDAOptions element, or input that ends right after the start tag, yields a
            // new instance with nothing assigned and no end tag read.
            if (!xmlReader.Read() || wasEmpty)
            {
                return data;
            }
            // Same loop rule as the settings reader: every branch advances past the current node
            // so that the loop reaches the closing tag.
            while (!(xmlReader.NodeType == XmlNodeType.EndElement))
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // Training-namespace children are dispatched by local name below; everything
                    // else is skipped whole.
                    if (xmlReader.NamespaceURI == NAMESPACE_Training)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "Version":
                                data.Version = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "MaximumDepth":
                                data.MaximumDepth = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "AvailableSections":
                                // internalSerializer9 gets the reader on the AvailableSections
                                // start tag. Like the other branches, it has to leave the reader
                                // past that element's end so the loop resumes on the next sibling.
                                data.AvailableSections = await internalSerializer9.DeserializeAsync(xmlReader);
                                continue;
                            case "CDAOptionsURL":
                                data.CDAOptionsURL = xmlReader.ReadElementContentAsUri();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                }
                else
                    await xmlReader.SkipAsync();
            }
            // Consumes the CDAOptions end tag and leaves the reader after it for the caller.
            xmlReader.ReadEndElement();
            return data;
        }

        // Writes one CDA section's Title, Code and CodeSystem and its two numeric ids as children
        // of the element the caller opened, then closes that element. No nested serializer is
        // involved, and nothing in the method is awaited.
        async Task IXmlSerializer<Entities.CDASection>.SerializeAsync(Entities.CDASection element, XmlWriter xmlWriter)
        {
            // The namespace declaration must come before the first child, while attributes can
            // still be added to the open start tag.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Strings are filtered through RemoveInvalidXmlCharacters before writing. An empty but
            // non-null string still produces an element; only null omits it.
            if (element.Title != null)
            {
                xmlWriter.WriteElementString("Title", NAMESPACE_Training, element.Title.RemoveInvalidXmlCharacters());
            }
            if (element.Code != null)
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if (element.CodeSystem != null)
            {
                xmlWriter.WriteElementString("CodeSystem", NAMESPACE_Training, element.CodeSystem.RemoveInvalidXmlCharacters());
            }
            // SectionId and ParentSectionId are nullable numbers written with ToString. A section
            // with SectionId 4 and ParentSectionId 2 gets two children with texts 4 and 2, while a
            // null ParentSectionId writes nothing.
            if (element.SectionId != null)
            {
                xmlWriter.WriteElementString("SectionId", NAMESPACE_Training, element.SectionId.Value.ToString());
            }

            if (element.ParentSectionId != null)
            {
                xmlWriter.WriteElementString("ParentSectionId", NAMESPACE_Training, element.ParentSectionId.Value.ToString());
            }
            // Closes the section element the caller opened.
            xmlWriter.WriteEndElement();
        }

        // Reads a CDA section. Text fields come back through ReadElementContentAsString and the
        // two ids through ReadElementContentAsNullableInt32, with child order not mattering and a
        // repeated child overwriting the earlier value.
        async Task<Entities.CDASection> IXmlSerializer<Entities.CDASection>.DeserializeAsync(XmlReader xmlReader)
        {
            Entities.CDASection data = new Entities.CDASection();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            // An empty section element, or input that ends here, returns the new instance without
            // reading an end tag.
            if (!xmlReader.Read() || wasEmpty)
            {
                return data;
            }
            while (!(xmlReader.NodeType == XmlNodeType.EndElement))
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // Children outside NAMESPACE_Training are skipped even if their local name
                    // matches a case.
                    if (xmlReader.NamespaceURI == NAMESPACE_Training)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Title":
                                data.Title = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Code":
                                data.Code = xmlReader.ReadElementContentAsString();
                                continue;
                            case "CodeSystem":
                                data.CodeSystem = xmlReader.ReadElementContentAsString();
                                continue;
                            case "SectionId":
                                data.SectionId = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "ParentSectionId":
                                data.ParentSectionId = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                }
                else
                    await xmlReader.SkipAsync();
            }
            // Consumes the section's end tag so the caller continues after it.
            xmlReader.ReadEndElement();
            return data;
        }

        // Writes a client patient as a run of optional child elements in a fixed order: identity
        // and names, phones, three dates, address lines, five user fields, order number, a nested
        // location, the AddToDB flag and a set of Uri links. Like the other writers, it expects
        // the caller to have opened the element and closes it at the end.
        async Task IXmlSerializer<Entities.ClientPatient>.SerializeAsync(Entities.ClientPatient element, XmlWriter xmlWriter)
        {
            // The prefix check must precede the first child, because the declaration is an
            // attribute of the open start tag.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Every property is guarded by a null check, so a patient with only Id and LastName
            // set writes just those two children. Strings pass through RemoveInvalidXmlCharacters,
            // and Uri values are converted with ToString first.
            if (element.Id != null)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Code != null)
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if (element.Gender != null)
            {
                xmlWriter.WriteElementString("Gender", NAMESPACE_Training, element.Gender.RemoveInvalidXmlCharacters());
            }
            if (element.FullName != null)
            {
                xmlWriter.WriteElementString("FullName", NAMESPACE_Training, element.FullName.RemoveInvalidXmlCharacters());
            }
            if (element.FirstName != null)
            {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Training, element.FirstName.RemoveInvalidXmlCharacters());
            }
            if (element.MiddleName != null)
            {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Training, element.MiddleName.RemoveInvalidXmlCharacters());
            }
            if (element.LastName != null)
            {
                xmlWriter.WriteElementString("LastName", NAMESPACE_Training, element.LastName.RemoveInvalidXmlCharacters());
            }
            if (element.Prefix != null)
            {
                xmlWriter.WriteElementString("Prefix", NAMESPACE_Training, element.Prefix.RemoveInvalidXmlCharacters());
            }
            if (element.Suffix != null)
            {
                xmlWriter.WriteElementString("Suffix", NAMESPACE_Training, element.Suffix.RemoveInvalidXmlCharacters());
            }
            if (element.HomePhone != null)
            {
                xmlWriter.WriteElementString("HomePhone", NAMESPACE_Training, element.HomePhone.RemoveInvalidXmlCharacters());
            }
            if (element.WorkPhone != null)
            {
                xmlWriter.WriteElementString("WorkPhone", NAMESPACE_Training, element.WorkPhone.RemoveInvalidXmlCharacters());
            }
            // For each date, only the start tag is written here. externalSerializer3 writes the
            // date content and must close the element before the next sibling starts, since this
            // method has no WriteEndElement for it. AppointmentDate and AdmitDate repeat the same
            // pattern with the same serializer.
            if (element.Birthdate != null)
            {
                xmlWriter.WriteStartElement("Birthdate", NAMESPACE_Training);
                await externalSerializer3.SerializeAsync(element.Birthdate, xmlWriter);
            }
            if (element.AppointmentDate != null)
            {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Training);
                await externalSerializer3.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            if (element.AdmitDate != null)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_Training);
                await externalSerializer3.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            if (element.Address1 != null)
            {
                xmlWriter.WriteElementString("Address1", NAMESPACE_Training, element.Address1.RemoveInvalidXmlCharacters());
            }
            if (element.Address2 != null)
            {
                xmlWriter.WriteElementString("Address2", NAMESPACE_Training, element.Address2.RemoveInvalidXmlCharacters());
            }
            if (element.Address3 != null)
            {
                xmlWriter.WriteElementString("Address3", NAMESPACE_Training, element.Address3.RemoveInvalidXmlCharacters());
            }
            if (element.City != null)
            {
                xmlWriter.WriteElementString("City", NAMESPACE_Training, element.City.RemoveInvalidXmlCharacters());
            }
            if (element.State != null)
            {
                xmlWriter.WriteElementString("State", NAMESPACE_Training, element.State.RemoveInvalidXmlCharacters());
            }
            if (element.ZipCode != null)
            {
                xmlWriter.WriteElementString("ZipCode", NAMESPACE_Training, element.ZipCode.RemoveInvalidXmlCharacters());
            }
            if (element.Country != null)
            {
                xmlWriter.WriteElementString("Country", NAMESPACE_Training, element.Country.RemoveInvalidXmlCharacters());
            }
            if (element.UserField1 != null)
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Training, element.UserField1.RemoveInvalidXmlCharacters());
            }
            if (element.UserField2 != null)
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Training, element.UserField2.RemoveInvalidXmlCharacters());
            }
            if (element.UserField3 != null)
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Training, element.UserField3.RemoveInvalidXmlCharacters());
            }
            if (element.UserField4 != null)
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Training, element.UserField4.RemoveInvalidXmlCharacters());
            }
            if (element.UserField5 != null)
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Training, element.UserField5.RemoveInvalidXmlCharacters());
            }
            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Training, element.OrderNumber.RemoveInvalidXmlCharacters());
            }
            // Location goes through this class's own Location serializer. The cast is needed
            // because the SerializeAsync methods here are explicit interface implementations,
            // callable only through the interface type. No WriteEndElement follows for Location,
            // so that call has to close it.
            if (element.Location != null)
            {
                xmlWriter.WriteStartElement("Location", NAMESPACE_Training);
                await ((IXmlSerializer<Entities.Location>)this).SerializeAsync(element.Location, xmlWriter);
            }
            // AddToDB is a nullable bool written with ToString, which gives True or False as the
            // element text.
            if (element.AddToDB != null)
            {
                xmlWriter.WriteElementString("AddToDB", NAMESPACE_Training, element.AddToDB.Value.ToString());
            }
            if (element.ProblemListURL != null)
            {
                xmlWriter.WriteElementString("ProblemListURL", NAMESPACE_Training, element.ProblemListURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.AssociatesURL != null)
            {
                xmlWriter.WriteElementString("AssociatesURL", NAMESPACE_Training, element.AssociatesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.PrimaryAssociateURL != null)
            {
                xmlWriter.WriteElementString("PrimaryAssociateURL", NAMESPACE_Training, element.PrimaryAssociateURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Client is written as plain Uri text through ToString and RemoveInvalidXmlCharacters,
            // and the reader below takes it back with ReadElementContentAsUri rather than as a
            // nested object.
            if (element.Client != null)
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.PatientURL != null)
            {
                xmlWriter.WriteElementString("PatientURL", NAMESPACE_Training, element.PatientURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the patient element the caller opened; all nested date and location elements
            // must already be closed by then.
            xmlWriter.WriteEndElement();
        }

        // Reads a client patient from its child elements in any order. The three dates go to
        // externalSerializer3 and Location to this class's own Location reader, while the rest are
        // assigned directly. Duplicates overwrite earlier values, and missing children leave their
        // properties unset.
        async Task<Entities.ClientPatient> IXmlSerializer<Entities.ClientPatient>.DeserializeAsync(XmlReader xmlReader)
        {
            Entities.ClientPatient data = new Entities.ClientPatient();
            // The reader must be on, or just before, the patient start tag; any other node throws
            // InvalidOperationException.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            // wasEmpty is taken before Read moves on. An empty patient element, or input ending
            // here, returns the bare instance with no end tag read.
            if (!xmlReader.Read() || wasEmpty)
            {
                return data;
            }
            // The loop ends at the patient's end tag. Each branch must advance the reader, or the
            // same child would be matched forever.
            while (!(xmlReader.NodeType == XmlNodeType.EndElement))
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // Only Training-namespace children are matched by local name; others are
                    // skipped with their subtrees.
                    if (xmlReader.NamespaceURI == NAMESPACE_Training)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "Code":
                                data.Code = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Gender":
                                data.Gender = xmlReader.ReadElementContentAsString();
                                continue;
                            case "FullName":
                                data.FullName = xmlReader.ReadElementContentAsString();
                                continue;
                            case "FirstName":
                                data.FirstName = xmlReader.ReadElementContentAsString();
                                continue;
                            case "MiddleName":
                                data.MiddleName = xmlReader.ReadElementContentAsString();
                                continue;
                            case "LastName":
                                data.LastName = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Prefix":
                                data.Prefix = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Suffix":
                                data.Suffix = xmlReader.ReadElementContentAsString();
                                continue;
                            case "HomePhone":
                                data.HomePhone = xmlReader.ReadElementContentAsString();
                                continue;
                            case "WorkPhone":
                                data.WorkPhone = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Birthdate":
                                // externalSerializer3 receives the reader on the Birthdate start
                                // tag and, like every branch, has to leave it past that element.
                                // The same instance also reads AppointmentDate and AdmitDate.
                                data.Birthdate = await externalSerializer3.DeserializeAsync(xmlReader);
                                continue;
                            case "AppointmentDate":
                                data.AppointmentDate = await externalSerializer3.DeserializeAsync(xmlReader);
                                continue;
                            case "AdmitDate":
                                data.AdmitDate = await externalSerializer3.DeserializeAsync(xmlReader);
                                continue;
                            case "Address1":
                                data.Address1 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Address2":
                                data.Address2 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Address3":
                                data.Address3 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "City":
                                data.City = xmlReader.ReadElementContentAsString();
                                continue;
                            case "State":
                                data.State = xmlReader.ReadElementContentAsString();
                                continue;
                            case "ZipCode":
                                data.ZipCode = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Country":
                                data.Country = xmlReader.ReadElementContentAsString();
                                continue;
                            case "UserField1":
                                data.UserField1 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "UserField2":
                                data.UserField2 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "UserField3":
                                data.UserField3 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "UserField4":
                                data.UserField4 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "UserField5":
                                data.UserField5 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "OrderNumber":
                                data.OrderNumber = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Location":
                                // The cast reaches this class's explicit Location reader, which
                                // starts on the Location start tag and must finish past its end
                                // for the loop to continue.
                                data.Location = await ((IXmlSerializer<Entities.Location>)this).DeserializeAsync(xmlReader);
                                continue;
                            case "AddToDB":
                                data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ProblemListURL":
                                data.ProblemListURL = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "AssociatesURL":
                                data.AssociatesURL = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "PrimaryAssociateURL":
                                data.PrimaryAssociateURL = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "Client":
                                data.Client = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "PatientURL":
                                data.PatientURL = xmlReader.ReadElementContentAsUri();
                                continue;
                            // Unknown Training children are skipped whole, so elements this method
                            // does not handle do not interrupt reading.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                }
                else
                    await xmlReader.SkipAsync();
            }
            // Consumes the patient's end tag, leaving the reader on the node after it for the
            // caller.
            xmlReader.ReadEndElement();
            return data;
        }
    }
}
