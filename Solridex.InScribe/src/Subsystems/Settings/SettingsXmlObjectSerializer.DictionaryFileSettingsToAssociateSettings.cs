/*
 * Writes and reads five settings types as child elements in the settings XML namespace: dictionary
 * file entries, spellcheck options, toolbar visibility flags, transcriptionist feedback views and
 * associate options. Each SerializeAsync expects the caller to have already opened the outer start
 * tag. It declares the namespace only when no prefix for it is in scope, writes one child per
 * property that holds a value, and then closes that outer element itself. Each DeserializeAsync
 * starts on the outer start tag, fills a new instance from matching children in any order, skips
 * everything else, and consumes the closing tag. Nested values are handed to other serializer
 * fields that must keep the same open-then-close contract.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

namespace Solridex.InScribe.Subsystems.Settings;

public partial class SettingsXmlObjectSerializer : IXmlSerializer<AuthorPlaybackSettings>, IXmlSerializer<AutoTextSettings>, IXmlSerializer<FootPedalDeviceButtonMapping>, IXmlSerializer<FootPedalSettings>, IXmlSerializer<FunctionKeyAssignments>, IXmlSerializer<MTNoteSettings>, IXmlSerializer<PlaybackSettings>, IXmlSerializer<ProblemListSettings>, IXmlSerializer<PromptSettings>, IXmlSerializer<QAFeedbackSettings>, IXmlSerializer<SearchSettings>, IXmlSerializer<Entities.Settings>, IXmlSerializer<PriorTranscriptionsSettings>, IXmlSerializer<PreviewTranscriptionSettings>, IXmlSerializer<DictationTemplateSettings>, IXmlSerializer<ArtifactSearchSettings>, IXmlSerializer<AssociateDetailsSettings>, IXmlSerializer<AssociateSearchSettings>, IXmlSerializer<PatientDetailsSettings>, IXmlSerializer<TranscriptionPoolSettings>, IXmlSerializer<Shortcut>, IXmlSerializer<ShortcutSettings>, IXmlSerializer<DictionaryFileSettings>, IXmlSerializer<SpellcheckSettings>, IXmlSerializer<ToolBarConfiguration>, IXmlSerializer<TranscriptionistFeedbackView>, IXmlSerializer<AssociateSettings>, IXmlSerializer<User>, IXmlSerializer<WindowConfiguration>, IXmlSerializer<DataGridColumnSettings>, IXmlSerializer<DataGridSettings>, IXmlSerializer<HeaderConfigurationSettings>
{
    /// <summary>
    /// Worked example: FilePath "a.dic", IsActive true and both other flags null produce only a
    /// FilePath child and an IsActive child holding "True" (bool.ToString gives "True" or "False").
    /// Then the caller's element is closed.
    /// </summary>
    async Task IXmlSerializer<DictionaryFileSettings>.SerializeAsync(DictionaryFileSettings element, System.Xml.XmlWriter xmlWriter)
    {
        // The attribute write is legal only while the caller's start tag is still open with no
        // content after it, so WriteStartElement must come right before this call. When an
        // enclosing element already bound the prefix, the lookup finds it and no second
        // declaration is written.
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // A null FilePath writes no element at all, so a later read leaves FilePath at whatever a
        // new DictionaryFileSettings holds.
        if (element.FilePath != null)
        {
            // The path text passes through RemoveInvalidXmlCharacters before it is written; the
            // read side takes the element text as it stands.
            xmlWriter.WriteElementString("FilePath", NAMESPACE_Settings, element.FilePath.RemoveInvalidXmlCharacters());
        }
        // An unset flag is omitted, which is distinct from an element holding False.
        if (element.IsActive.HasValue)
        {
            xmlWriter.WriteElementString("IsActive", NAMESPACE_Settings, element.IsActive.Value.ToString());
        }
        if (element.IsUserDictionary.HasValue)
        {
            xmlWriter.WriteElementString("IsUserDictionary", NAMESPACE_Settings, element.IsUserDictionary.Value.ToString());
        }
        if (element.IsUserDefaultDictionary.HasValue)
        {
            xmlWriter.WriteElementString("IsUserDefaultDictionary", NAMESPACE_Settings, element.IsUserDefaultDictionary.Value.ToString());
        }

        // This closes the start tag the caller opened, not one opened here. XmlWriter throws
        // InvalidOperationException if no element is open.
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// The reader must sit on, or just before, the outer start tag. On return it has moved past the
    /// matching end tag, so a parent loop can continue with the next sibling.
    /// </summary>
    async Task<DictionaryFileSettings> IXmlSerializer<DictionaryFileSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new DictionaryFileSettings();
        // IsStartElement first moves to content, passing whitespace, comments and processing
        // instructions, and then checks for a start tag. Any other node ends the read with an
        // exception.
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        // The empty flag must be captured before Read, because afterwards the reader has left the
        // start tag. A self-closing element has no EndElement node of its own. Without this check,
        // the loop would run on into the following siblings and stop at the parent's end tag.
        var wasEmptyElement = xmlReader.IsEmptyElement;
        // Read returning false means the input ended. In both cases the new instance comes back
        // with no properties set from XML.
        if (!xmlReader.Read() || wasEmptyElement)
        {
            return data;
        }

        // The loop only leaves through the return on EndElement or through an exception thrown by
        // the reader or a nested call.
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    // Children in any other namespace are skipped together with their whole
                    // subtree, even if their local name matches a known property.
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch(xmlReader.LocalName)
                        {
                            case "FilePath" :
                                // ReadElementContentAsString consumes the start tag, text and end
                                // tag, leaving the reader on the next node, so the loop needs no
                                // extra Read. If an element appears twice, the later value
                                // overwrites the earlier one.
                                data.FilePath = xmlReader.ReadElementContentAsString();
                                break;
                            case "IsActive" :
                                // Boolean text is parsed by the
                                // ReadElementContentAsNullableBoolean helper, which consumes the
                                // whole element like the string read above.
                                data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IsUserDictionary" :
                                data.IsUserDictionary = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IsUserDefaultDictionary" :
                                data.IsUserDefaultDictionary = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            default : 
                                // Unrecognised names in the settings namespace are passed over
                                // with any nested content, so unknown children do not stop the
                                // load.
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else 
                    {
                        await xmlReader.SkipAsync();
                    }
                    break;
                // Every child element is consumed whole before the loop comes back here. The first
                // EndElement reached is therefore the outer element's own closing tag, and
                // ReadEndElement moves past it.
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    // Text, whitespace and comments between children are stepped over one node at
                    // a time.
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }

    /// <summary>
    /// Each nullable spellcheck flag is written as its own child only when set, in a fixed order.
    /// The reader does not depend on that order, because it dispatches by name.
    /// </summary>
    async Task IXmlSerializer<SpellcheckSettings>.SerializeAsync(SpellcheckSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // For example, CapitalizeFirstLetterOfSentence false writes a child with "False", while
        // null writes nothing for it.
        if (element.CapitalizeFirstLetterOfSentence.HasValue)
        {
            xmlWriter.WriteElementString("CapitalizeFirstLetterOfSentence", NAMESPACE_Settings, element.CapitalizeFirstLetterOfSentence.Value.ToString());
        }
        if (element.SpellcheckAsYouType.HasValue)
        {
            xmlWriter.WriteElementString("SpellcheckAsYouType", NAMESPACE_Settings, element.SpellcheckAsYouType.Value.ToString());
        }
        if (element.IgnoreWordsInAllCaps.HasValue)
        {
            xmlWriter.WriteElementString("IgnoreWordsInAllCaps", NAMESPACE_Settings, element.IgnoreWordsInAllCaps.Value.ToString());
        }
        if (element.IgnoreDomainNames.HasValue)
        {
            xmlWriter.WriteElementString("IgnoreDomainNames", NAMESPACE_Settings, element.IgnoreDomainNames.Value.ToString());
        }
        if (element.IgnoreMixedCaseWords.HasValue)
        {
            xmlWriter.WriteElementString("IgnoreMixedCaseWords", NAMESPACE_Settings, element.IgnoreMixedCaseWords.Value.ToString());
        }
        if (element.IgnoreWordsWithDigits.HasValue)
        {
            xmlWriter.WriteElementString("IgnoreWordsWithDigits", NAMESPACE_Settings, element.IgnoreWordsWithDigits.Value.ToString());
        }
        if (element.IgnoreNumbers.HasValue)
        {
            xmlWriter.WriteElementString("IgnoreNumbers", NAMESPACE_Settings, element.IgnoreNumbers.Value.ToString());
        }
        if (element.IgnoreCapitalizedWords.HasValue)
        {
            xmlWriter.WriteElementString("IgnoreCapitalizedWords", NAMESPACE_Settings, element.IgnoreCapitalizedWords.Value.ToString());
        }
        if (element.SplitHyphenatedWords.HasValue)
        {
            xmlWriter.WriteElementString("SplitHyphenatedWords", NAMESPACE_Settings, element.SplitHyphenatedWords.Value.ToString());
        }
        if (element.SplitContractedWords.HasValue)
        {
            xmlWriter.WriteElementString("SplitContractedWords", NAMESPACE_Settings, element.SplitContractedWords.Value.ToString());
        }
        if (element.AllowPossessives.HasValue)
        {
            xmlWriter.WriteElementString("AllowPossessives", NAMESPACE_Settings, element.AllowPossessives.Value.ToString());
        }
        if (element.ReportUncapitalizedWords.HasValue)
        {
            xmlWriter.WriteElementString("ReportUncapitalizedWords", NAMESPACE_Settings, element.ReportUncapitalizedWords.Value.ToString());
        }
        if (element.ReportDoubledWords.HasValue)
        {
            xmlWriter.WriteElementString("ReportDoubledWords", NAMESPACE_Settings, element.ReportDoubledWords.Value.ToString());
        }
        if (element.ReportMixedCaseWords.HasValue)
        {
            xmlWriter.WriteElementString("ReportMixedCaseWords", NAMESPACE_Settings, element.ReportMixedCaseWords.Value.ToString());
        }
        if (element.ReportWordsWithDigits.HasValue)
        {
            xmlWriter.WriteElementString("ReportWordsWithDigits", NAMESPACE_Settings, element.ReportWordsWithDigits.Value.ToString());
        }
        if (element.SuggestSplitWords.HasValue)
        {
            xmlWriter.WriteElementString("SuggestSplitWords", NAMESPACE_Settings, element.SuggestSplitWords.Value.ToString());
        }
        if (element.SuggestPhoneticWords.HasValue)
        {
            xmlWriter.WriteElementString("SuggestPhoneticWords", NAMESPACE_Settings, element.SuggestPhoneticWords.Value.ToString());
        }
        if (element.SuggestTypographicalWords.HasValue)
        {
            xmlWriter.WriteElementString("SuggestTypographicalWords", NAMESPACE_Settings, element.SuggestTypographicalWords.Value.ToString());
        }
        if (element.CaseSensitive.HasValue)
        {
            xmlWriter.WriteElementString("CaseSensitive", NAMESPACE_Settings, element.CaseSensitive.Value.ToString());
        }
        if (element.CheckWordParts.HasValue)
        {
            xmlWriter.WriteElementString("CheckWordParts", NAMESPACE_Settings, element.CheckWordParts.Value.ToString());
        }
        if (element.DisableSpellCheck.HasValue)
        {
            xmlWriter.WriteElementString("DisableSpellCheck", NAMESPACE_Settings, element.DisableSpellCheck.Value.ToString());
        }

        // A null Dictionaries writes no element, so on read it keeps the new instance's value.
        if (element.Dictionaries != null)
        {
            // Only the start tag is opened here. internalSerializer23 must write the content and
            // the matching end tag. It finds the prefix already bound, so it adds no second
            // declaration.
            xmlWriter.WriteStartElement("Dictionaries", NAMESPACE_Settings);
            await internalSerializer23.SerializeAsync(element.Dictionaries, xmlWriter);
        }
        // This closes the SpellcheckSettings element only if the nested call above closed
        // Dictionaries. Otherwise this call would close Dictionaries instead, and the outer tag
        // would stay open.
        xmlWriter.WriteEndElement();
    }

    async Task<SpellcheckSettings> IXmlSerializer<SpellcheckSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new SpellcheckSettings();
        // The shape check and the handling of empty or truncated input follow the same steps as
        // the DictionaryFileSettings reader.
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var wasEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || wasEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch(xmlReader.LocalName)
                        {
                            case "CapitalizeFirstLetterOfSentence" :
                                // Each flag is read independently. A flag that is missing from the
                                // XML stays at the new instance's value.
                                data.CapitalizeFirstLetterOfSentence = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "SpellcheckAsYouType" :
                                data.SpellcheckAsYouType = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IgnoreWordsInAllCaps" :
                                data.IgnoreWordsInAllCaps = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IgnoreDomainNames" :
                                data.IgnoreDomainNames = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IgnoreMixedCaseWords" :
                                data.IgnoreMixedCaseWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IgnoreWordsWithDigits" :
                                data.IgnoreWordsWithDigits = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IgnoreNumbers" :
                                data.IgnoreNumbers = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IgnoreCapitalizedWords" :
                                data.IgnoreCapitalizedWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "SplitHyphenatedWords" :
                                data.SplitHyphenatedWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "SplitContractedWords" :
                                data.SplitContractedWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "AllowPossessives" :
                                data.AllowPossessives = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ReportUncapitalizedWords" :
                                data.ReportUncapitalizedWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ReportDoubledWords" :
                                data.ReportDoubledWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ReportMixedCaseWords" :
                                data.ReportMixedCaseWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ReportWordsWithDigits" :
                                data.ReportWordsWithDigits = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "SuggestSplitWords" :
                                data.SuggestSplitWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "SuggestPhoneticWords" :
                                data.SuggestPhoneticWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "SuggestTypographicalWords" :
                                data.SuggestTypographicalWords = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "CaseSensitive" :
                                data.CaseSensitive = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "CheckWordParts" :
                                data.CheckWordParts = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "DisableSpellCheck" :
                                data.DisableSpellCheck = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "Dictionaries" :
                                // The nested serializer receives the reader on the Dictionaries
                                // start tag and must leave it past the Dictionaries end tag. If it
                                // stops earlier, this loop would take that closing tag for the
                                // SpellcheckSettings end and return too soon.
                                data.Dictionaries = await internalSerializer23.DeserializeAsync(xmlReader);
                                break;
                            default : 
                                // Unknown settings-namespace children inside the spellcheck
                                // element are skipped whole.
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else 
                    {
                        await xmlReader.SkipAsync();
                    }
                    break;
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }

    /// <summary>
    /// Worked example: ShowEditor true, ShowStatusBar false and the other three null write exactly
    /// two children, ShowEditor "True" then ShowStatusBar "False".
    /// </summary>
    async Task IXmlSerializer<ToolBarConfiguration>.SerializeAsync(ToolBarConfiguration element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        if (element.ShowDemographics.HasValue)
        {
            xmlWriter.WriteElementString("ShowDemographics", NAMESPACE_Settings, element.ShowDemographics.Value.ToString());
        }
        if (element.ShowEditor.HasValue)
        {
            xmlWriter.WriteElementString("ShowEditor", NAMESPACE_Settings, element.ShowEditor.Value.ToString());
        }
        if (element.ShowLists.HasValue)
        {
            xmlWriter.WriteElementString("ShowLists", NAMESPACE_Settings, element.ShowLists.Value.ToString());
        }
        if (element.ShowRatings.HasValue)
        {
            xmlWriter.WriteElementString("ShowRatings", NAMESPACE_Settings, element.ShowRatings.Value.ToString());
        }
        if (element.ShowStatusBar.HasValue)
        {
            xmlWriter.WriteElementString("ShowStatusBar", NAMESPACE_Settings, element.ShowStatusBar.Value.ToString());
        }

        // This closes the toolbar element the caller opened.
        xmlWriter.WriteEndElement();
    }

    async Task<ToolBarConfiguration> IXmlSerializer<ToolBarConfiguration>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new ToolBarConfiguration();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var wasEmptyElement = xmlReader.IsEmptyElement;
        // A self-closing toolbar element returns here with no flags read.
        if (!xmlReader.Read() || wasEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch(xmlReader.LocalName)
                        {
                            case "ShowDemographics" :
                                // Like the other flag readers, a repeated element lets the last
                                // value win.
                                data.ShowDemographics = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ShowEditor" :
                                data.ShowEditor = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ShowLists" :
                                data.ShowLists = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ShowRatings" :
                                data.ShowRatings = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ShowStatusBar" :
                                data.ShowStatusBar = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            default : 
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else 
                    {
                        await xmlReader.SkipAsync();
                    }
                    break;
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    // Returning only after ReadEndElement keeps the reader positioned for the
                    // caller's own loop.
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }

    async Task IXmlSerializer<TranscriptionistFeedbackView>.SerializeAsync(TranscriptionistFeedbackView element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // FeedbackLastViewed is nullable. When it has a value, its start tag is opened here, and
        // externalSerializer12 must write the content and close it.
        if (element.FeedbackLastViewed.HasValue)
        {
            xmlWriter.WriteStartElement("FeedbackLastViewed", NAMESPACE_Settings);
            // The nullable property itself is passed, not .Value, so the nested serializer
            // receives the same nullable type it returns on read.
            await externalSerializer12.SerializeAsync(element.FeedbackLastViewed, xmlWriter);
        }

        // Transcriptionist is written as the text of its ToString, cleaned by
        // RemoveInvalidXmlCharacters. On read it is parsed back through ReadElementContentAsUri.
        if (null != element.Transcriptionist)
        {
            xmlWriter.WriteElementString("Transcriptionist", NAMESPACE_Settings, element.Transcriptionist.ToString().RemoveInvalidXmlCharacters());
        }

        // This closes the feedback view element opened by the caller, after any nested
        // FeedbackLastViewed element has been closed by its serializer.
        xmlWriter.WriteEndElement();
    }

    async Task<TranscriptionistFeedbackView> IXmlSerializer<TranscriptionistFeedbackView>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new TranscriptionistFeedbackView();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var wasEmptyElement = xmlReader.IsEmptyElement;
        // An empty feedback view element returns with neither property read.
        if (!xmlReader.Read() || wasEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch(xmlReader.LocalName)
                        {
                            case "FeedbackLastViewed":
                                // As with Dictionaries, the nested reader must consume through the
                                // FeedbackLastViewed end tag, or this loop would return on that
                                // tag.
                                data.FeedbackLastViewed = await externalSerializer12.DeserializeAsync(xmlReader);
                                break;
                            case "Transcriptionist":
                                // ReadElementContentAsUri consumes the whole Transcriptionist
                                // element and advances to the next node.
                                data.Transcriptionist = xmlReader.ReadElementContentAsUri();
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
                case System.Xml.XmlNodeType.EndElement:
                    // This is reached only at the feedback view's own closing tag, since both
                    // known children and skipped ones are consumed whole.
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }

    /// <summary>
    /// Only two nullable flags are written, each omitted when unset. For example,
    /// AutoSearchOnNewCopy true with PunctuateGreeting null yields a single child holding "True".
    /// </summary>
    async Task IXmlSerializer<AssociateSettings>.SerializeAsync(AssociateSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        if (element.AutoSearchOnNewCopy.HasValue)
        {
            xmlWriter.WriteElementString("AutoSearchOnNewCopy", NAMESPACE_Settings, element.AutoSearchOnNewCopy.Value.ToString());
        }
        if (element.PunctuateGreeting.HasValue)
        {
            xmlWriter.WriteElementString("PunctuateGreeting", NAMESPACE_Settings, element.PunctuateGreeting.Value.ToString());
        }

        // This closes the associate settings element that the caller opened.
        xmlWriter.WriteEndElement();
    }

    async Task<AssociateSettings> IXmlSerializer<AssociateSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new AssociateSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var wasEmptyElement = xmlReader.IsEmptyElement;
        // An empty associate settings element comes back with both flags unread.
        if (!xmlReader.Read() || wasEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch(xmlReader.LocalName)
                        {
                            case "AutoSearchOnNewCopy" :
                                // The two flags may appear in either order. A repeated flag keeps
                                // the last value read.
                                data.AutoSearchOnNewCopy = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "PunctuateGreeting" :
                                data.PunctuateGreeting = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            default : 
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else 
                    {
                        await xmlReader.SkipAsync();
                    }
                    break;
                case System.Xml.XmlNodeType.EndElement:
                    // Consuming the end tag here leaves the reader on the node after the associate
                    // settings element, ready for the caller.
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }
}
