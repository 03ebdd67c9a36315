/*
 * Converts client pool settings, client settings and client user entities to and from XML elements
 * in the Database namespace, and writes client user dictation templates to XML. Each
 * SerializeAsync is handed a writer on which the caller has already opened the entity's start tag.
 * It declares the Database prefix if none is in scope, writes one child element per property that
 * has a value, and then closes that start tag. Each DeserializeAsync is handed a reader on the
 * entity's start tag. It fills a new entity from the recognised children in whatever order they
 * come, skips every other node, and returns once it meets the closing tag. The dictation template
 * writer passes its LastMTNotesUpdate child to externalSerializer1, the only nested serializer
 * call in this file.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.Database.Entities;
using System;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Database
{
    public partial class DatabaseXmlObjectSerializer : IXmlSerializer<Client>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<ClientDocumentType>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientDocumentTypeLocation>, IXmlSerializer<ClientDocumentTypeProgram>, IXmlSerializer<ClientDocumentTypeSettings>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientLocation>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientLetter>, IXmlSerializer<ClientPoolSettings>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUser>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientProblemListCategory>, IXmlSerializer<CompanyQACategory>, IXmlSerializer<CompanyQAProgram>, IXmlSerializer<CompanyQARating>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientAddressConfiguration> 
    {
        /// <summary>
        /// Writes the children of a ClientPoolSettings into a start tag the caller has already
        /// opened, then closes that tag. The caller chooses the element name with WriteStartElement
        /// and must not write the matching end tag itself. Nothing in this method is awaited, so
        /// the returned task is finished once all writes are done.
        /// </summary>
        async Task IXmlSerializer<ClientPoolSettings>.SerializeAsync(ClientPoolSettings element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when no prefix is bound to the Database namespace in the
            // current scope. When an enclosing element, such as one written by a parent
            // serializer, already declared it, the declaration is not repeated here.
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Database") == null)
            {
                // Declares the prefix Database as an xmlns attribute on the open start tag. It
                // must come before the first child element, because XmlWriter accepts attributes
                // only while the start tag is still open, and writing it after a child would
                // throw.
                xmlWriter.WriteAttributeString("xmlns", "Database", null, "http://solridex.com/InScribe/6/Database");
            }
            // Each property is written only when it holds a value, so an unset property produces
            // no element rather than an empty one. Example: with Id set, QAPercent = 25 and
            // everything else null, the output holds exactly two children, Database:Id and
            // Database:QAPercent with the text 25.
            if (null != element.Id)
            {
                // The Id goes out as its ToString text, passed through RemoveInvalidXmlCharacters
                // so that characters XML cannot carry do not reach the writer.
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Database", element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.QAIsOptional.HasValue)
            {
                // Boolean and integer values are written as their plain ToString text without
                // RemoveInvalidXmlCharacters, because that text contains no characters that XML
                // forbids.
                xmlWriter.WriteElementString("QAIsOptional", "http://solridex.com/InScribe/6/Database", element.QAIsOptional.Value.ToString());
            }
            if (element.QAPercent.HasValue)
            {
                xmlWriter.WriteElementString("QAPercent", "http://solridex.com/InScribe/6/Database", element.QAPercent.Value.ToString());
            }
            if (element.CanCorrect.HasValue)
            {
                xmlWriter.WriteElementString("CanCorrect", "http://solridex.com/InScribe/6/Database", element.CanCorrect.Value.ToString());
            }
            if (element.CanChooseQALevel.HasValue)
            {
                xmlWriter.WriteElementString("CanChooseQALevel", "http://solridex.com/InScribe/6/Database", element.CanChooseQALevel.Value.ToString());
            }
            if (element.CanDeliverToClient.HasValue)
            {
                xmlWriter.WriteElementString("CanDeliverToClient", "http://solridex.com/InScribe/6/Database", element.CanDeliverToClient.Value.ToString());
            }
            if (element.CanViewPrior.HasValue)
            {
                xmlWriter.WriteElementString("CanViewPrior", "http://solridex.com/InScribe/6/Database", element.CanViewPrior.Value.ToString());
            }
            if (element.CanPrint.HasValue)
            {
                xmlWriter.WriteElementString("CanPrint", "http://solridex.com/InScribe/6/Database", element.CanPrint.Value.ToString());
            }
            if (element.MarkPriorAsQT.HasValue)
            {
                xmlWriter.WriteElementString("MarkPriorAsQT", "http://solridex.com/InScribe/6/Database", element.MarkPriorAsQT.Value.ToString());
            }
            if (element.CanInvalidate.HasValue)
            {
                xmlWriter.WriteElementString("CanInvalidate", "http://solridex.com/InScribe/6/Database", element.CanInvalidate.Value.ToString());
            }
            // DefaultWorkflowOverride is tested against null and written through ToString, the
            // same way as Id. DeserializeAsync reads it back with ReadElementContentAsUri, so its
            // text has to form a URI for the round trip to work.
            if (null != element.DefaultWorkflowOverride)
            {
                xmlWriter.WriteElementString("DefaultWorkflowOverride", "http://solridex.com/InScribe/6/Database", element.DefaultWorkflowOverride.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.AlwaysSearchForPatientRelatedArtifactsOnLoad.HasValue)
            {
                xmlWriter.WriteElementString("AlwaysSearchForPatientRelatedArtifactsOnLoad", "http://solridex.com/InScribe/6/Database", element.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value.ToString());
            }
            if (element.AlwaysShowSinglePatientArtifact.HasValue)
            {
                xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifact", "http://solridex.com/InScribe/6/Database", element.AlwaysShowSinglePatientArtifact.Value.ToString());
            }
            if (element.AlwaysShowSinglePatientRelatedArtifact.HasValue)
            {
                xmlWriter.WriteElementString("AlwaysShowSinglePatientRelatedArtifact", "http://solridex.com/InScribe/6/Database", element.AlwaysShowSinglePatientRelatedArtifact.Value.ToString());
            }
            if (element.AlwaysLoadFirstPatientVisitArtifact.HasValue)
            {
                xmlWriter.WriteElementString("AlwaysLoadFirstPatientVisitArtifact", "http://solridex.com/InScribe/6/Database", element.AlwaysLoadFirstPatientVisitArtifact.Value.ToString());
            }
            if (element.AlwaysShowSinglePatientArtifactFromAuthorListing.HasValue)
            {
                xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifactFromAuthorListing", "http://solridex.com/InScribe/6/Database", element.AlwaysShowSinglePatientArtifactFromAuthorListing.Value.ToString());
            }
            // Closes the start tag the caller opened. If no property is set, the element comes out
            // empty, carrying at most the namespace declaration.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads one ClientPoolSettings element. The reader must be on its start tag, or before it
        /// with only whitespace, comments or processing instructions in between.
        /// </summary>
        async Task<Solridex.InScribe.Subsystems.Database.Entities.ClientPoolSettings> IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPoolSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // A property whose element is absent keeps whatever the parameterless constructor
            // gives it, and this is how a property left out by SerializeAsync comes back.
            var value = new Solridex.InScribe.Subsystems.Database.Entities.ClientPoolSettings();
            // IsStartElement first moves over whitespace, comments and processing instructions and
            // then checks for an element. Any other node, such as an end tag or text, ends the
            // read with InvalidOperationException.
            if (xmlReader.IsStartElement() == false) throw new InvalidOperationException();
            // The empty flag must be read before calling Read, because afterwards the reader is on
            // the next node and IsEmptyElement would describe that node instead.
            var isEmpty = xmlReader.IsEmptyElement;
            // For a self-closing element, Read moves past the whole element and the loop is
            // skipped, so the defaults are returned. The same happens when Read reaches the end of
            // input. Otherwise the reader now sits on the first node inside the element.
            if (xmlReader.Read() && isEmpty == false)
            {
                // Get properties from serialzed XML class
                while (true)
                {
                    // Each pass looks at the node the reader is currently on. Example: for a
                    // CanPrint child, then a child in another namespace, then a whitespace node,
                    // the passes set CanPrint, skip the foreign child, step over the whitespace,
                    // and the next pass meets the closing tag and returns.
                    switch (xmlReader.NodeType)
                    {
                        // The first EndElement met at this level is taken as the outer element's
                        // closing tag. ReadEndElement consumes it, which leaves the reader ready
                        // for the caller's next sibling, and the filled object is returned.
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return value;

                        // Children are matched by namespace URI and local name, not by prefix, so
                        // data written with any prefix bound to the Database namespace is read the
                        // same way.
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI)
                            {
                                case "http://solridex.com/InScribe/6/Database":
                                    switch (xmlReader.LocalName)
                                    {
                                        // If a name appears twice, the later element's value
                                        // overwrites the earlier one.
                                        case "Id":
                                            value.Id = xmlReader.ReadElementContentAsUri();
                                            // In C#, continue inside a switch applies to the
                                            // enclosing while loop, so control goes straight back
                                            // to inspecting the reader's current node.
                                            continue;
                                        case "QAIsOptional":
                                            value.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "QAPercent":
                                            // QAPercent is the only integer among these settings,
                                            // so it is read through
                                            // ReadElementContentAsNullableInt32 instead of the
                                            // Boolean reader used for the flags around it.
                                            value.QAPercent = xmlReader.ReadElementContentAsNullableInt32();
                                            continue;
                                        case "CanCorrect":
                                            value.CanCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "CanChooseQALevel":
                                            value.CanChooseQALevel = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "CanDeliverToClient":
                                            value.CanDeliverToClient = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "CanViewPrior":
                                            value.CanViewPrior = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "CanPrint":
                                            value.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "MarkPriorAsQT":
                                            value.MarkPriorAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "CanInvalidate":
                                            value.CanInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "DefaultWorkflowOverride":
                                            value.DefaultWorkflowOverride = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "AlwaysSearchForPatientRelatedArtifactsOnLoad":
                                            value.AlwaysSearchForPatientRelatedArtifactsOnLoad = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "AlwaysShowSinglePatientArtifact":
                                            value.AlwaysShowSinglePatientArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "AlwaysShowSinglePatientRelatedArtifact":
                                            value.AlwaysShowSinglePatientRelatedArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "AlwaysLoadFirstPatientVisitArtifact":
                                            value.AlwaysLoadFirstPatientVisitArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "AlwaysShowSinglePatientArtifactFromAuthorListing":
                                            value.AlwaysShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        // An element in the Database namespace whose name is not
                                        // listed above is skipped together with its whole subtree,
                                        // so extra children do not stop the read.
                                        default:
                                            await xmlReader.SkipAsync();
                                            continue;
                                    }
                                // Elements from any other namespace, or with no namespace at all,
                                // are skipped the same way. An unprefixed Id element with no
                                // default namespace in scope therefore leaves Id unset.
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        // Any other node at this level, such as text, whitespace, comments or
                        // CDATA, is stepped over.
                        default:
                            await xmlReader.SkipAsync();
                            continue;
                    }
                }
            }
            // This line is reached only when the element was empty or Read hit the end of input,
            // because the loop itself exits only through the EndElement return.
            return value;
        }
        
        /// <summary>
        /// Writes ClientSettings under the same contract as the ClientPoolSettings writer. The
        /// caller opens the start tag, and this method adds the namespace declaration if needed,
        /// one child per set property, and the end tag.
        /// </summary>
        async Task IXmlSerializer<ClientSettings>.SerializeAsync(ClientSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Database") == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, "http://solridex.com/InScribe/6/Database");
            }
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Database", element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.CanSaveMobilePassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveMobilePassword", "http://solridex.com/InScribe/6/Database", element.CanSaveMobilePassword.Value.ToString());
            }
            if (element.CanSaveInSyncPassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveInSyncPassword", "http://solridex.com/InScribe/6/Database", element.CanSaveInSyncPassword.Value.ToString());
            }
            // PreferredTranscriptionFormat is written through ToString like Id and is read back
            // with ReadElementContentAsUri.
            if (null != element.PreferredTranscriptionFormat)
            {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", "http://solridex.com/InScribe/6/Database", element.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.UseProblemList.HasValue)
            {
                xmlWriter.WriteElementString("UseProblemList", "http://solridex.com/InScribe/6/Database", element.UseProblemList.Value.ToString());
            }
            if (element.IsBenchmarkKBEnabled.HasValue)
            {
                xmlWriter.WriteElementString("IsBenchmarkKBEnabled", "http://solridex.com/InScribe/6/Database", element.IsBenchmarkKBEnabled.Value.ToString());
            }
            if (element.ShowCommentOnCopy.HasValue)
            {
                xmlWriter.WriteElementString("ShowCommentOnCopy", "http://solridex.com/InScribe/6/Database", element.ShowCommentOnCopy.Value.ToString());
            }
            // The flags are written in the same order in which the DeserializeAsync cases list
            // them, although the reader does not depend on that order.
            if (element.IsGenAIEnabled.HasValue)
            {
                xmlWriter.WriteElementString("IsGenAIEnabled", "http://solridex.com/InScribe/6/Database", element.IsGenAIEnabled.Value.ToString());
            }
            // Closes the caller's start tag, so the caller must not close it a second time.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads ClientSettings under the same positioning rules as the ClientPoolSettings reader:
        /// it starts on the element's start tag and returns after consuming the closing tag.
        /// </summary>
        async Task<Solridex.InScribe.Subsystems.Database.Entities.ClientSettings> IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var value = new Solridex.InScribe.Subsystems.Database.Entities.ClientSettings();
            // If, after moving over whitespace and comments, the reader is on anything other than
            // a start element, InvalidOperationException is thrown.
            if (xmlReader.IsStartElement() == false) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            // An empty element, or reaching the end of input, skips the loop and returns a fresh
            // ClientSettings holding the constructor's defaults.
            if (xmlReader.Read() && isEmpty == false)
            {
                // Get properties from serialzed XML class
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return value;

                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI)
                            {
                                case "http://solridex.com/InScribe/6/Database":
                                    switch (xmlReader.LocalName)
                                    {
                                        case "Id":
                                            value.Id = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "CanSaveMobilePassword":
                                            value.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "CanSaveInSyncPassword":
                                            value.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "PreferredTranscriptionFormat":
                                            value.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "UseProblemList":
                                            value.UseProblemList = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "IsBenchmarkKBEnabled":
                                            value.IsBenchmarkKBEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "ShowCommentOnCopy":
                                            value.ShowCommentOnCopy = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "IsGenAIEnabled":
                                            value.IsGenAIEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        // Unrecognised children are dropped along with their
                                        // subtree and are not kept on the returned object, so
                                        // writing the object back out does not reproduce them.
                                        default:
                                            await xmlReader.SkipAsync();
                                            continue;
                                    }
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        default:
                            await xmlReader.SkipAsync();
                            continue;
                    }
                }
            }
            // Reached only for an empty element or when Read returned false.
            return value;
        }
        
        /// <summary>
        /// Writes ClientUser under the same contract: the caller opens the start tag and this
        /// method closes it. Unlike the settings writers, most properties here are strings, which
        /// are cleaned with RemoveInvalidXmlCharacters and written directly, without a ToString
        /// call.
        /// </summary>
        async Task IXmlSerializer<ClientUser>.SerializeAsync(ClientUser element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Database") == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, "http://solridex.com/InScribe/6/Database");
            }
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Database", element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // A null name writes no element, but an empty string passes this test and writes an
            // empty element. ReadElementContentAsString returns an empty string for that element,
            // so null and empty stay distinct through a round trip.
            if (element.FullName != null)
            {
                // The cleaned text is what gets written, so a name that contains characters XML
                // forbids is read back without them and no longer equals the value held in memory.
                xmlWriter.WriteElementString("FullName", "http://solridex.com/InScribe/6/Database", element.FullName.RemoveInvalidXmlCharacters());
            }
            if (element.FirstName != null)
            {
                xmlWriter.WriteElementString("FirstName", "http://solridex.com/InScribe/6/Database", element.FirstName.RemoveInvalidXmlCharacters());
            }
            if (element.MiddleName != null)
            {
                xmlWriter.WriteElementString("MiddleName", "http://solridex.com/InScribe/6/Database", element.MiddleName.RemoveInvalidXmlCharacters());
            }
            if (element.LastName != null)
            {
                xmlWriter.WriteElementString("LastName", "http://solridex.com/InScribe/6/Database", element.LastName.RemoveInvalidXmlCharacters());
            }
            if (element.Prefix != null)
            {
                xmlWriter.WriteElementString("Prefix", "http://solridex.com/InScribe/6/Database", element.Prefix.RemoveInvalidXmlCharacters());
            }
            if (element.Suffix != null)
            {
                xmlWriter.WriteElementString("Suffix", "http://solridex.com/InScribe/6/Database", element.Suffix.RemoveInvalidXmlCharacters());
            }
            // The only flag on ClientUser, written as its ToString text in the same way as the
            // settings flags.
            if (element.UseCommaBeforeSuffix.HasValue)
            {
                xmlWriter.WriteElementString("UseCommaBeforeSuffix", "http://solridex.com/InScribe/6/Database", element.UseCommaBeforeSuffix.Value.ToString());
            }
            // The URL properties are turned into text with ToString and cleaned, and
            // DeserializeAsync reads them back with ReadElementContentAsUri.
            if (null != element.DictationTemplatesURL)
            {
                xmlWriter.WriteElementString("DictationTemplatesURL", "http://solridex.com/InScribe/6/Database", element.DictationTemplatesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.ClientUserSettingsURL)
            {
                xmlWriter.WriteElementString("ClientUserSettingsURL", "http://solridex.com/InScribe/6/Database", element.ClientUserSettingsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.AuthenticatorsURL)
            {
                xmlWriter.WriteElementString("AuthenticatorsURL", "http://solridex.com/InScribe/6/Database", element.AuthenticatorsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.AssociatesURL)
            {
                xmlWriter.WriteElementString("AssociatesURL", "http://solridex.com/InScribe/6/Database", element.AssociatesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.UserURL)
            {
                xmlWriter.WriteElementString("UserURL", "http://solridex.com/InScribe/6/Database", element.UserURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Ends the caller's element after the last URL child.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads ClientUser from its start tag through its closing tag, under the same rules as the
        /// settings readers.
        /// </summary>
        async Task<Solridex.InScribe.Subsystems.Database.Entities.ClientUser> IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientUser>.DeserializeAsync(XmlReader xmlReader)
        {
            var value = new Solridex.InScribe.Subsystems.Database.Entities.ClientUser();
            if (xmlReader.IsStartElement() == false) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.Read() && isEmpty == false)
            {
                // Get properties from serialzed XML class
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return value;

                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI)
                            {
                                case "http://solridex.com/InScribe/6/Database":
                                    switch (xmlReader.LocalName)
                                    {
                                        case "Id":
                                            value.Id = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "FullName":
                                            // ReadElementContentAsString joins the element's text
                                            // and CDATA content and moves past its end tag. It
                                            // throws XmlException if the child contains nested
                                            // elements.
                                            value.FullName = xmlReader.ReadElementContentAsString();
                                            continue;
                                        case "FirstName":
                                            value.FirstName = xmlReader.ReadElementContentAsString();
                                            continue;
                                        case "MiddleName":
                                            value.MiddleName = xmlReader.ReadElementContentAsString();
                                            continue;
                                        case "LastName":
                                            value.LastName = xmlReader.ReadElementContentAsString();
                                            continue;
                                        case "Prefix":
                                            value.Prefix = xmlReader.ReadElementContentAsString();
                                            continue;
                                        case "Suffix":
                                            value.Suffix = xmlReader.ReadElementContentAsString();
                                            continue;
                                        case "UseCommaBeforeSuffix":
                                            value.UseCommaBeforeSuffix = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        case "DictationTemplatesURL":
                                            value.DictationTemplatesURL = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "ClientUserSettingsURL":
                                            value.ClientUserSettingsURL = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "AuthenticatorsURL":
                                            value.AuthenticatorsURL = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "AssociatesURL":
                                            value.AssociatesURL = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        case "UserURL":
                                            value.UserURL = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        // Skipped children are dropped, as in the other readers.
                                        default:
                                            await xmlReader.SkipAsync();
                                            continue;
                                    }
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        default:
                            await xmlReader.SkipAsync();
                            continue;
                    }
                }
            }
            // Reached only for an empty element or at the end of input.
            return value;
        }
        
        /// <summary>
        /// Writes ClientUserDictationTemplate under the same contract: the caller opens the start
        /// tag and this method closes it. It is the only writer here that awaits, because the
        /// LastMTNotesUpdate child is produced by externalSerializer1.
        /// </summary>
        async Task IXmlSerializer<ClientUserDictationTemplate>.SerializeAsync(ClientUserDictationTemplate element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Database") == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, "http://solridex.com/InScribe/6/Database");
            }
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Database", element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // Code and MTNotes are strings. A null value writes nothing, while an empty one writes
            // an empty element.
            if (element.Code != null)
            {
                xmlWriter.WriteElementString("Code", "http://solridex.com/InScribe/6/Database", element.Code.RemoveInvalidXmlCharacters());
            }
            if (element.CanDismiss.HasValue)
            {
                xmlWriter.WriteElementString("CanDismiss", "http://solridex.com/InScribe/6/Database", element.CanDismiss.Value.ToString());
            }
            if (element.MTNotes != null)
            {
                xmlWriter.WriteElementString("MTNotes", "http://solridex.com/InScribe/6/Database", element.MTNotes.RemoveInvalidXmlCharacters());
            }
            if (element.LastMTNotesUpdate.HasValue)
            {
                // The nested element is opened here in the Database namespace, and
                // externalSerializer1 is left to fill it.
                xmlWriter.WriteStartElement("LastMTNotesUpdate", "http://solridex.com/InScribe/6/Database");
                // No end tag is written after this call, so the structure depends on
                // externalSerializer1 closing LastMTNotesUpdate. If it did not, the final
                // WriteEndElement would close this child instead and leave the outer element open.
                await externalSerializer1.SerializeAsync(element.LastMTNotesUpdate, xmlWriter);
            }
            // The four character counts are tested with HasValue and written as plain ToString
            // text.
            if (element.VisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("VisibleCharacters", "http://solridex.com/InScribe/6/Database", element.VisibleCharacters.Value.ToString());
            }
            if (element.NonVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("NonVisibleCharacters", "http://solridex.com/InScribe/6/Database", element.NonVisibleCharacters.Value.ToString());
            }
            if (element.TemplateVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("TemplateVisibleCharacters", "http://solridex.com/InScribe/6/Database", element.TemplateVisibleCharacters.Value.ToString());
            }
            if (element.TemplateNonVisibleCharacters.HasValue)
            {
                xmlWriter.WriteElementString("TemplateNonVisibleCharacters", "http://solridex.com/InScribe/6/Database", element.TemplateNonVisibleCharacters.Value.ToString());
            }
            // User, DocumentType and Location are written through ToString and cleaned, the same
            // way as Id.
            if (null != element.User)
            {
                xmlWriter.WriteElementString("User", "http://solridex.com/InScribe/6/Database", element.User.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.DocumentType)
            {
                xmlWriter.WriteElementString("DocumentType", "http://solridex.com/InScribe/6/Database", element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.Location)
            {
                xmlWriter.WriteElementString("Location", "http://solridex.com/InScribe/6/Database", element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            // The URL properties follow the same null test and cleaning, so any URL that is null
            // is left out of the output.
            if (null != element.DictationTemplateURL)
            {
                xmlWriter.WriteElementString("DictationTemplateURL", "http://solridex.com/InScribe/6/Database", element.DictationTemplateURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.EditMediaURL)
            {
                xmlWriter.WriteElementString("EditMediaURL", "http://solridex.com/InScribe/6/Database", element.EditMediaURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.UserURL)
            {
                xmlWriter.WriteElementString("UserURL", "http://solridex.com/InScribe/6/Database", element.UserURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.DocumentTypeURL)
            {
                xmlWriter.WriteElementString("DocumentTypeURL", "http://solridex.com/InScribe/6/Database", element.DocumentTypeURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (null != element.LocationURL)
            {
                xmlWriter.WriteElementString("LocationURL", "http://solridex.com/InScribe/6/Database", element.LocationURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the caller's start tag, which must still be the innermost open element at
            // this point.
            xmlWriter.WriteEndElement();
        }
    }
}
