/*
 * Maps company password settings, support information and users, plus the reading side of a
 * company–client relationship, to and from elements in the NAMESPACE_Database namespace, as
 * explicit IXmlSerializer<T> members of one partial serializer class. Each SerializeAsync runs
 * inside an element the caller has already started: it declares the namespace prefix if none is in
 * scope, writes one child element per set property, and closes the caller's element. Each
 * DeserializeAsync starts on an entity's start element, fills a new instance from recognized
 * children in any order, skips everything else, and leaves the reader just past the matching end
 * tag. Nested values go through the externalSerializer2 and externalSerializer3 fields, which are
 * handed the writer or reader positioned at the child's element.
 */
#nullable disable
namespace Solridex.InScribe.Subsystems.Database {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Solridex.Core;
    
    
    /// <summary>
    ///Serializer
    ///</summary>
    public partial class DatabaseXmlObjectSerializer : Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.Client>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientPatientVisit>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientPatientOrder>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientAssociate>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientAssociateType>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientLabels>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientLocation>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientPatient>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientPatientLetter>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientPoolSettings>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientSettings>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientUser>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientUserDictationTemplate>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientUserDocumentTemplate>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientUserSettings>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.Company>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientProblemListCategory>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyQACategory>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyQAProgram>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyQARating>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.TranscriptionTag>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer>, Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.ClientAddressConfiguration>
    {
        
        // Reads one CompanyClientRelationship element. On return the reader sits on the node after
        // the entity's end tag, so a caller looping over siblings can carry on. Children may
        // arrive in any order, a repeated child overwrites the earlier value, and a child that
        // never appears leaves the property as the new instance has it.
        async System.Threading.Tasks.Task<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship> Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            // Built up front so that every early exit, including the one for an empty element,
            // still returns an instance rather than null.
            global::Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship data = new global::Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship();
            // IsStartElement first calls MoveToContent, so leading whitespace, comments and
            // processing instructions are passed over; anything else, such as text or an end tag,
            // is rejected here before any property is touched.
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool readResult = true;
            // IsEmptyElement must be captured before the Read below, because after Read the reader
            // is on the next node and the flag would describe that node instead. For a
            // self-closing element it is true, and there is no end tag for the loop to wait for.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // move to next node
            readResult = xmlReader.Read();
            // The Read above steps off the entity's start tag. If the element was self-closing,
            // that Read already moved past the whole entity, so the new instance is returned at
            // once; if Read reaches the end of input there is nothing left to parse either.
            if (!readResult || isEmptyElement) {
                return data;
            }
            // The loop has no condition of its own: it advances because each recognized child is
            // read through its end tag and everything else is skipped, and it returns only from
            // the EndElement case.
            while (true) {
                switch (xmlReader.NodeType) {
                    // Element nodes seen here are direct children of the entity, since each one is
                    // consumed whole before the next pass. A child is handled only when its
                    // namespace is NAMESPACE_Database and its local name is listed; an Id in
                    // another namespace, or with a misspelled name, falls through to the skip
                    // below.
                    case XmlNodeType.Element: {
                            // Process recognized element nodes
                            if ((xmlReader.NamespaceURI == NAMESPACE_Database)) {
                                // Inside this switch, continue applies to the enclosing while
                                // loop, so a matched case jumps straight to the next node; an
                                // unmatched name breaks out of the switch and reaches SkipAsync.
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        // The ReadElementContentAs... calls must take the whole
                                        // child, start tag through end tag, and leave the reader
                                        // on the following node; the loop depends on that, since
                                        // the next pass inspects NodeType without another Read.
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "StatusLevels":
                                        data.StatusLevels = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "AutomaticDictationCheckIn":
                                        // The nested reader is handed the reader on the
                                        // AutomaticDictationCheckIn start tag and must leave it
                                        // past that child's end tag; if it stopped inside, the
                                        // loop here would meet the child's own end tag in the
                                        // EndElement case and return early with a half-read
                                        // entity.
                                        data.AutomaticDictationCheckIn = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                        continue;
                                    case "MarkTextFromPriorTranscriptionAsQT":
                                        data.MarkTextFromPriorTranscriptionAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "EnableRetrieveAndCorrect":
                                        data.EnableRetrieveAndCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "EnableClientFeedback":
                                        data.EnableClientFeedback = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanKeepWorkLocal":
                                        data.CanKeepWorkLocal = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "QABeforeRelease":
                                        data.QABeforeRelease = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanAddAssociates":
                                        data.CanAddAssociates = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "QAIsOptional":
                                        data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "IsClientPrimaryCompany":
                                        data.IsClientPrimaryCompany = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                }
                            }
                            // Skip unrecognized element nodes
                            await xmlReader.SkipAsync();
                            // The SkipAsync above moves past the current element together with all
                            // its descendants, so an unknown child holding nested elements is
                            // dropped in one step and its inner nodes never reach the switch. For
                            // readers made by XmlReader.Create, async calls like it need
                            // XmlReaderSettings.Async set to true.
                            continue;
                        }
                    // Because children are consumed whole, the first end tag seen here is the
                    // entity's own. ReadEndElement checks that and moves past it, leaving the
                    // reader on the entity's next sibling or on its parent's end tag for the
                    // caller.
                    case XmlNodeType.EndElement: {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    // Text, CDATA, whitespace, comments and processing instructions between
                    // children land here; for these non-element nodes SkipAsync advances one node,
                    // so stray text inside the entity is dropped rather than rejected.
                    default: {
                            // Skip Attributes, Whitespaces, Comments, etc.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
        
        // Writes the children of a CompanyPasswordComplexitySettings element whose start tag the
        // caller has already written; the WriteEndElement at the end closes that caller-opened
        // element, so the caller must have an element open before calling. Nothing here is
        // awaited, so the returned task is already complete when the method returns.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings>.SerializeAsync(global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings element, System.Xml.XmlWriter xmlWriter) {
            // LookupPrefix returns null when the namespace has no prefix in scope, as for the
            // outermost entity; the xmlns:Database attribute then goes on the caller's open
            // element, which is why it must come before any child is written. When a parent
            // already declared the namespace, nothing is added and the children reuse that prefix.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Database) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            // default(Uri) is null, so this is a null check: a null Id writes no element, and
            // reading the result back leaves Id as the new instance holds it.
            if ((element.Id != default(global::System.Uri))) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // Nullable numbers and flags are written only when they have a value, using plain
            // ToString; for example MinimumLength = 8 gives a MinimumLength element with the text
            // 8, while null writes nothing. Unlike strings and URIs, these values are not passed
            // through RemoveInvalidXmlCharacters.
            if (element.MinimumLength.HasValue) {
                xmlWriter.WriteElementString("MinimumLength", NAMESPACE_Database, element.MinimumLength.Value.ToString());
            }
            if (element.HistoryCount.HasValue) {
                xmlWriter.WriteElementString("HistoryCount", NAMESPACE_Database, element.HistoryCount.Value.ToString());
            }
            if (element.PatternLength.HasValue) {
                xmlWriter.WriteElementString("PatternLength", NAMESPACE_Database, element.PatternLength.Value.ToString());
            }
            if (element.IsCaseSensitive.HasValue) {
                xmlWriter.WriteElementString("IsCaseSensitive", NAMESPACE_Database, element.IsCaseSensitive.Value.ToString());
            }
            if (element.RequireUpperCase.HasValue) {
                xmlWriter.WriteElementString("RequireUpperCase", NAMESPACE_Database, element.RequireUpperCase.Value.ToString());
            }
            if (element.RequireLowerCase.HasValue) {
                xmlWriter.WriteElementString("RequireLowerCase", NAMESPACE_Database, element.RequireLowerCase.Value.ToString());
            }
            if (element.RequireNumerical.HasValue) {
                xmlWriter.WriteElementString("RequireNumerical", NAMESPACE_Database, element.RequireNumerical.Value.ToString());
            }
            if (element.RequireSpecial.HasValue) {
                xmlWriter.WriteElementString("RequireSpecial", NAMESPACE_Database, element.RequireSpecial.Value.ToString());
            }
            if (element.UsernamePatternLength.HasValue) {
                xmlWriter.WriteElementString("UsernamePatternLength", NAMESPACE_Database, element.UsernamePatternLength.Value.ToString());
            }
            // Closes the element the caller opened, not one started in this method; afterwards the
            // writer is back at the caller's level.
            xmlWriter.WriteEndElement();
        }
        
        // Reads password complexity settings with the same loop as the other readers. The four
        // integer children come through ReadElementContentAsNullableInt32 and the five flags
        // through ReadElementContentAsNullableBoolean; an absent child leaves that property as the
        // constructor set it.
        async System.Threading.Tasks.Task<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings> Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings data = new global::Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings();
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool readResult = true;
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // move to next node
            readResult = xmlReader.Read();
            // Example: for a self-closing settings element, isEmptyElement is true, the Read has
            // already moved past it, and an instance with nothing taken from XML is returned here.
            if (!readResult || isEmptyElement) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element: {
                            // Process recognized element nodes
                            if ((xmlReader.NamespaceURI == NAMESPACE_Database)) {
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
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
                                }
                            }
                            // Skip unrecognized element nodes
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    case XmlNodeType.EndElement: {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default: {
                            // Skip Attributes, Whitespaces, Comments, etc.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
        
        // Writes CompanySupportInformation children under the caller's open element. String
        // properties are guarded by a null check only, so an empty string still writes an empty
        // element, which ReadElementContentAsString reads back as an empty string; null writes
        // nothing.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation>.SerializeAsync(global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation element, System.Xml.XmlWriter xmlWriter) {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Database) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if ((element.Id != default(global::System.Uri))) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // Text goes through RemoveInvalidXmlCharacters on its way out, so the written value is
            // that method's result, not necessarily the property as held.
            if ((element.LicenseDescription != null)) {
                xmlWriter.WriteElementString("LicenseDescription", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.LicenseDescription));
            }
            if ((element.SystemName != null)) {
                xmlWriter.WriteElementString("SystemName", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.SystemName));
            }
            // Uri values are written with ToString, which gives the canonical, unescaped form
            // rather than OriginalString, so the text read back into InScribeSupportNotesURL may
            // differ from the text the Uri was first built from.
            if ((element.InScribeSupportNotesURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("InScribeSupportNotesURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.InScribeSupportNotesURL.ToString()));
            }
            if ((element.HelpDeskPhone != null)) {
                xmlWriter.WriteElementString("HelpDeskPhone", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.HelpDeskPhone));
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads support information. The three string children use ReadElementContentAsString,
        // which reads the element's text, throws if the element contains child elements, and moves
        // past its end tag; the two URI children go through ReadElementContentAsUri.
        async System.Threading.Tasks.Task<global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation> Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation data = new global::Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation();
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool readResult = true;
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // move to next node
            readResult = xmlReader.Read();
            if (!readResult || isEmptyElement) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element: {
                            // Process recognized element nodes
                            if ((xmlReader.NamespaceURI == NAMESPACE_Database)) {
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "LicenseDescription":
                                        data.LicenseDescription = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "SystemName":
                                        data.SystemName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "InScribeSupportNotesURL":
                                        data.InScribeSupportNotesURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "HelpDeskPhone":
                                        data.HelpDeskPhone = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                            }
                            // Skip unrecognized element nodes
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    case XmlNodeType.EndElement: {
                            // Returning here with only some children seen is normal: any property
                            // whose element was absent stays as constructed.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default: {
                            // Skip Attributes, Whitespaces, Comments, etc.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
        
        // Writes the CompanyUser children in a fixed order: the link properties, then Id and the
        // identity and contact fields, then SettingsURL. DeserializeAsync below accepts them in
        // any order, so this order is not needed for reading them back.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser>.SerializeAsync(global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser element, System.Xml.XmlWriter xmlWriter) {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Database) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            // Each of the twelve link properties from ClientsURL to TicketsURL is a Uri, so each
            // is written only when not null and as its ToString text.
            if ((element.ClientsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("ClientsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ClientsURL.ToString()));
            }
            if ((element.CompanyURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("CompanyURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CompanyURL.ToString()));
            }
            if ((element.TranscriptionPoolURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("TranscriptionPoolURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionPoolURL.ToString()));
            }
            if ((element.TranscriptionPoolCountsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("TranscriptionPoolCountsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionPoolCountsURL.ToString()));
            }
            if ((element.WorkItemsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("WorkItemsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.WorkItemsURL.ToString()));
            }
            if ((element.IncomingPackagesURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("IncomingPackagesURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.IncomingPackagesURL.ToString()));
            }
            if ((element.CheckoutWorkItemsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("CheckoutWorkItemsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CheckoutWorkItemsURL.ToString()));
            }
            if ((element.TranscriptionsSearchURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("TranscriptionsSearchURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionsSearchURL.ToString()));
            }
            if ((element.TranscriptionLogSearchURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("TranscriptionLogSearchURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionLogSearchURL.ToString()));
            }
            if ((element.TranscriptionPreviewsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("TranscriptionPreviewsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionPreviewsURL.ToString()));
            }
            if ((element.QAFeedbackCountsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("QAFeedbackCountsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.QAFeedbackCountsURL.ToString()));
            }
            if ((element.TicketsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("TicketsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TicketsURL.ToString()));
            }
            // Here Id follows the link properties, while the settings and support serializers
            // above write Id first.
            if ((element.Id != default(global::System.Uri))) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            if ((element.UserName != null)) {
                xmlWriter.WriteElementString("UserName", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserName));
            }
            // UserId is the one child written without a guard, so it appears even when every other
            // field is absent. This method opens it but never closes it; the following FirstName
            // element would be nested inside UserId unless externalSerializer2's SerializeAsync
            // ends that element, as each SerializeAsync in this class does with its final
            // WriteEndElement.
            xmlWriter.WriteStartElement("UserId", NAMESPACE_Database);
            // The open element handed to the nested serializer is UserId, the same arrangement the
            // SerializeAsync methods in this class have with their own callers.
            await this.externalSerializer2.SerializeAsync(element.UserId, xmlWriter);
            if ((element.FirstName != null)) {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.FirstName));
            }
            if ((element.MiddleName != null)) {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.MiddleName));
            }
            if ((element.LastName != null)) {
                xmlWriter.WriteElementString("LastName", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.LastName));
            }
            if ((element.Email != null)) {
                xmlWriter.WriteElementString("Email", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Email));
            }
            if ((element.Phone1 != null)) {
                xmlWriter.WriteElementString("Phone1", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Phone1));
            }
            if ((element.Phone2 != null)) {
                xmlWriter.WriteElementString("Phone2", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Phone2));
            }
            if ((element.SettingsURL != default(global::System.Uri))) {
                xmlWriter.WriteElementString("SettingsURL", NAMESPACE_Database, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.SettingsURL.ToString()));
            }
            // Closes the CompanyUser element the caller opened; UserId must already have been
            // closed by the nested call for this to close the right element.
            xmlWriter.WriteEndElement();
        }
        
        // Reads a CompanyUser. Every one of the twenty-two child names SerializeAsync writes has a
        // matching case here, so a written user reads back with the same properties set, apart
        // from any change made by the write-side text filtering.
        async System.Threading.Tasks.Task<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser> Solridex.Core.IXmlSerializer<global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser data = new global::Solridex.InScribe.Subsystems.Database.Entities.CompanyUser();
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool readResult = true;
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // move to next node
            readResult = xmlReader.Read();
            // For a self-closing CompanyUser element even UserId is left as constructed, although
            // SerializeAsync always writes a UserId child.
            if (!readResult || isEmptyElement) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element: {
                            // Process recognized element nodes
                            if ((xmlReader.NamespaceURI == NAMESPACE_Database)) {
                                switch (xmlReader.LocalName) {
                                    case "ClientsURL":
                                        data.ClientsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CompanyURL":
                                        data.CompanyURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionPoolURL":
                                        data.TranscriptionPoolURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionPoolCountsURL":
                                        data.TranscriptionPoolCountsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "WorkItemsURL":
                                        data.WorkItemsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "IncomingPackagesURL":
                                        data.IncomingPackagesURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CheckoutWorkItemsURL":
                                        data.CheckoutWorkItemsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionsSearchURL":
                                        data.TranscriptionsSearchURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionLogSearchURL":
                                        data.TranscriptionLogSearchURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionPreviewsURL":
                                        data.TranscriptionPreviewsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "QAFeedbackCountsURL":
                                        data.QAFeedbackCountsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TicketsURL":
                                        data.TicketsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "UserName":
                                        data.UserName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserId":
                                        // UserId is the only child read by another object. The
                                        // reader arrives on the UserId start tag; if
                                        // externalSerializer2 did not move past the matching end
                                        // tag, the EndElement case below would take UserId's end
                                        // tag as the user's own and return early.
                                        data.UserId = await this.externalSerializer2.DeserializeAsync(xmlReader);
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
                                    case "Email":
                                        data.Email = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Phone1":
                                        data.Phone1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Phone2":
                                        data.Phone2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "SettingsURL":
                                        data.SettingsURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                }
                            }
                            // Skip unrecognized element nodes
                            await xmlReader.SkipAsync();
                            // An element outside NAMESPACE_Database is skipped even if its local
                            // name matches; for example an Email child with no namespace leaves
                            // Email as constructed.
                            continue;
                        }
                    case XmlNodeType.EndElement: {
                            xmlReader.ReadEndElement();
                            // ReadEndElement consumes the CompanyUser end tag so the caller
                            // resumes on the next node; a caller running this same loop would
                            // otherwise see this end tag as its own and stop early.
                            return data;
                        }
                    default: {
                            // Skip Attributes, Whitespaces, Comments, etc.
                            await xmlReader.SkipAsync();
                            // Non-element nodes, such as whitespace between the child elements of
                            // indented XML, are passed over here one at a time.
                            continue;
                        }
                }
            }
        }
    }
}
