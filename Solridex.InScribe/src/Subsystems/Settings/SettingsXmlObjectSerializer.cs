/*
 * Writes and reads InScribe settings entities as XML in the NAMESPACE_Settings namespace, with one
 * explicit IXmlSerializer<T> implementation per entity type. Each serialize method here expects
 * the caller to have already opened the entity's element. It declares the namespace if needed,
 * writes attributes, then child elements, and finally closes that element. Each deserialize method
 * starts on the entity's start tag and fills a fresh instance from the attributes and child
 * elements it recognizes, skipping anything else. It leaves the reader just past the matching end
 * tag. Scalar values go through shared value serializers and collections through internal
 * serializers, all created once in the constructor and reused by every call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Core;

namespace Solridex.InScribe.Subsystems.Settings;
public partial class SettingsXmlObjectSerializer : IXmlSerializer<Entities.AuthorPlaybackSettings>, IXmlSerializer<Entities.AutoTextSettings>, IXmlSerializer<Entities.FootPedalDeviceButtonMapping>, IXmlSerializer<Entities.FootPedalSettings>, IXmlSerializer<Entities.FunctionKeyAssignments>, IXmlSerializer<Entities.MTNoteSettings>, IXmlSerializer<Entities.PlaybackSettings>, IXmlSerializer<Entities.ProblemListSettings>, IXmlSerializer<Entities.PromptSettings>, IXmlSerializer<Entities.QAFeedbackSettings>, IXmlSerializer<Entities.SearchSettings>, IXmlSerializer<Entities.Settings>, IXmlSerializer<Entities.PriorTranscriptionsSettings>, IXmlSerializer<Entities.PreviewTranscriptionSettings>, IXmlSerializer<Entities.DictationTemplateSettings>, IXmlSerializer<Entities.ArtifactSearchSettings>, IXmlSerializer<Entities.AssociateDetailsSettings>, IXmlSerializer<Entities.AssociateSearchSettings>, IXmlSerializer<Entities.PatientDetailsSettings>, IXmlSerializer<Entities.TranscriptionPoolSettings>, IXmlSerializer<Shortcuts.Entities.Shortcut>, IXmlSerializer<Entities.ShortcutSettings>, IXmlSerializer<Entities.DictionaryFileSettings>, IXmlSerializer<Entities.SpellcheckSettings>, IXmlSerializer<Entities.ToolBarConfiguration>, IXmlSerializer<Entities.TranscriptionistFeedbackView>, IXmlSerializer<Entities.AssociateSettings>, IXmlSerializer<Entities.User>, IXmlSerializer<Entities.WindowConfiguration>, IXmlSerializer<Entities.DataGridColumnSettings>, IXmlSerializer<Entities.DataGridSettings>, IXmlSerializer<Entities.HeaderConfigurationSettings>
{
    // Every child element is written and matched in this namespace, while attributes such as
    // Author stay in no namespace and are found by checking for an empty NamespaceURI. Changing
    // this value would make elements in existing files unrecognized, so they would be skipped on
    // read and come back as defaults.
    public const string NAMESPACE_Settings = "http://solridex.com/InScribe/6/Settings";

    // These value serializers handle scalar properties; each is created once in the constructor
    // and shared across all calls, and externalSerializer1 serves both Rate and Volume below.
    private IXmlSerializer<bool> externalSerializer0;
    private IXmlSerializer<decimal?> externalSerializer1;
    private IXmlSerializer<double?> externalSerializer2;
    private IXmlSerializer<System.Security.SecureString> externalSerializer3;
    private IXmlSerializer<System.Windows.Input.KeyGesture> externalSerializer4;
    // Each enum-valued property gets its own ValidatingNullableEnumSerializer instance, typed to
    // that enum.
    private IXmlSerializer<FootPedalAction?> externalSerializer5;
    private IXmlSerializer<DateTimeOffset?> externalSerializer6;
    private IXmlSerializer<AudioPlayerTypes?> externalSerializer7;
    private IXmlSerializer<System.Windows.Media.Color?> externalSerializer8;
    private IXmlSerializer<WavePlayerTypes?> externalSerializer9;
    private IXmlSerializer<QAPromptBehavior?> externalSerializer10;
    private IXmlSerializer<ShortcutTypes?> externalSerializer11;
    // This has the same DateTimeOffset? type as externalSerializer6 but a different serializer, so
    // the text form of a timestamp depends on which field a property is wired to;
    // MTNoteSettings.LastUpdate uses externalSerializer6.
    private IXmlSerializer<DateTimeOffset?> externalSerializer12;
    private IXmlSerializer<TimeSpan?> externalSerializer13;
    private IXmlSerializer<FieldReplacementBehavior?> externalSerializer14;
    private IXmlSerializer<System.Windows.Controls.DataGridLength> externalSerializer15;
    // These collection serializers are the nested __InternalSerializer classes, each handed this
    // instance in the constructor; FootPedalSettings.DeviceButtonMappings goes through
    // internalSerializer24.
    private IXmlSerializer<Dictionary<string, Entities.FootPedalSettings>> internalSerializer16;
    private IXmlSerializer<Dictionary<string, Shortcuts.Entities.Shortcut>> internalSerializer17;
    private IXmlSerializer<Dictionary<Uri, Entities.TranscriptionistFeedbackView>> internalSerializer18;
    private IXmlSerializer<List<Entities.DataGridColumnSettings>> internalSerializer19;
    private IXmlSerializer<List<Entities.HeaderConfigurationSettings>> internalSerializer20;
    private IXmlSerializer<List<string>> internalSerializer21;
    private IXmlSerializer<List<Entities.AuthorPlaybackSettings>> internalSerializer22;
    private IXmlSerializer<List<Entities.DictionaryFileSettings>> internalSerializer23;
    private IXmlSerializer<List<Entities.FootPedalDeviceButtonMapping>> internalSerializer24;
    private IXmlSerializer<List<Entities.MTNoteSettings>> internalSerializer25;

    // Assigns every serializer field once; nothing in this file reassigns them afterwards.
    public SettingsXmlObjectSerializer()
    {
        externalSerializer0 = new Solridex.Core.XmlSerializers.ValidatingBooleanSerializer();
        externalSerializer1 = new Solridex.InScribe.XmlSerializers.DecimalCurrentCultureXmlSerializer();
        externalSerializer2 = new Solridex.InScribe.XmlSerializers.DoubleCurrentCultureXmlSerializer();
        externalSerializer3 = new Solridex.InScribe.XmlSerializers.SecureStringXmlSerializer();
        externalSerializer4 = new Solridex.InScribe.XmlSerializers.KeyGestureXmlSerializer();
        externalSerializer5 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<FootPedalAction>();
        externalSerializer6 = new Solridex.InScribe.XmlSerializers.DateTimeOffsetParseXmlObjectSerializer();
        externalSerializer7 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<AudioPlayerTypes>();
        externalSerializer8 = new Solridex.InScribe.XmlSerializers.ColorXmlObjectSerializer();
        externalSerializer9 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<WavePlayerTypes>();
        externalSerializer10 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<QAPromptBehavior>();
        externalSerializer11 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<ShortcutTypes>();
        externalSerializer12 = new Solridex.Core.XmlSerializers.RFC3339Serializer();
        externalSerializer13 = new Solridex.InScribe.XmlSerializers.TimeSpanInSecondsXmlSerializer();
        externalSerializer14 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<FieldReplacementBehavior>();
        externalSerializer15 = new Solridex.InScribe.XmlSerializers.DataGridLengthXmlSerializer();
        // The internal serializers receive this while construction is still running; they are
        // created after all value serializers, so those fields are already set if they are read
        // during construction.
        internalSerializer16 = new __InternalSerializer16(this);
        internalSerializer17 = new __InternalSerializer17(this);
        internalSerializer18 = new __InternalSerializer18(this);
        internalSerializer19 = new __InternalSerializer19(this);
        internalSerializer20 = new __InternalSerializer20(this);
        internalSerializer21 = new __InternalSerializer21(this);
        internalSerializer22 = new __InternalSerializer22(this);
        internalSerializer23 = new __InternalSerializer23(this);
        internalSerializer24 = new __InternalSerializer24(this);
        internalSerializer25 = new __InternalSerializer25(this);
    }

    // The caller must already have written the start tag; this writes the attributes and children,
    // then the end tag.
    async Task IXmlSerializer<Entities.AuthorPlaybackSettings>.SerializeAsync(Entities.AuthorPlaybackSettings element, System.Xml.XmlWriter xmlWriter)
    {
        // The Settings prefix is declared only when the namespace is not already in scope, so
        // entities nested inside a parent that declared it do not repeat the declaration. This and
        // the Author attribute must come before any child element, because XmlWriter rejects
        // attributes once content has started.
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        // A null Author writes no attribute, and reading then leaves Author at its default.
        if (element.Author is not null)
        {
            xmlWriter.WriteAttributeString("Author", null, element.Author.ToString());
        }
        // Rate and Volume are opened here but not closed; the nested serializer writes the value
        // and ends the element, the same contract this class keeps for its own types. A null value
        // writes nothing at all, so on read an absent element and a null value look the same.
        if (element.Rate.HasValue)
        {
            xmlWriter.WriteStartElement("Rate", NAMESPACE_Settings);
            await externalSerializer1.SerializeAsync(element.Rate, xmlWriter);
        }
        if (element.Volume.HasValue)
        {
            xmlWriter.WriteStartElement("Volume", NAMESPACE_Settings);
            await externalSerializer1.SerializeAsync(element.Volume, xmlWriter);
        }
        // This closes the element the caller opened, not Rate or Volume.
        xmlWriter.WriteEndElement();
    }
    // Returns the entity whose start tag the reader is on and leaves the reader after its end tag.
    // Absent attributes or children leave properties at whatever the parameterless constructor
    // sets.
    async Task<Entities.AuthorPlaybackSettings> IXmlSerializer<Entities.AuthorPlaybackSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.AuthorPlaybackSettings();
        // IsStartElement first moves past whitespace, comments and processing instructions; if the
        // reader then is not on a start tag, the method throws InvalidOperationException rather
        // than returning an empty object.
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }
        // Attributes are read before moving into content, because the reader can only visit them
        // while it is positioned on the element itself.
        if (xmlReader.AttributeCount > 0 && xmlReader.MoveToFirstAttribute())
        {
            do
            {
                // Only unqualified attributes count, so a namespaced attribute, including the
                // xmlns declaration written on serialize, is ignored, as is any unknown name.
                if (xmlReader.NamespaceURI == "")
                {
                    switch (xmlReader.LocalName)
                    {
                        case "Author":
                            // Only absolute URIs are kept; a relative value such as a/b, or an
                            // empty one, sets Author to null instead of throwing.
                            if (Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out Uri uriValue))
                            {
                                data.Author = uriValue;
                            }
                            else
                            {
                                data.Author = default;
                            }
                            break;
                    }
                }
            }
            while (xmlReader.MoveToNextAttribute());
            // This moves back from the last attribute to the element node, so that IsEmptyElement
            // and Read below act on the element.
            xmlReader.MoveToElement();
        }
        // The flag is captured before Read, because afterwards the reader is on the next node. A
        // self-closing tag has no end tag to consume, so the method returns right after Read; a
        // false Read means the input has ended.
        var isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || isEmptyElement)
            return data;
        // Each case leaves the reader on the next node it has not yet handled and ends with
        // continue, which in C# restarts this while loop. A break in the inner switch would
        // instead drop through to the skip below and lose the next sibling.
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    // Recognized children must be in NAMESPACE_Settings, so a Rate element in no
                    // namespace is treated as unknown.
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Rate":
                                // The nested serializer consumes the whole Rate element, including
                                // its end tag. A repeated Rate overwrites the earlier value, so
                                // the last occurrence wins; Volume below behaves the same way.
                                data.Rate = await externalSerializer1.DeserializeAsync(xmlReader);
                                continue;
                            case "Volume":
                                data.Volume = await externalSerializer1.DeserializeAsync(xmlReader);
                                continue;
                            // Unknown names in the namespace are skipped along with their whole
                            // subtree, so files carrying extra settings still load.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    // Elements in any other namespace are skipped along with their subtree.
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.Whitespace:
                case System.Xml.XmlNodeType.Comment:
                    await xmlReader.SkipAsync();
                    continue;
                // This is the parent's own end tag. ReadEndElement consumes it so the caller's
                // loop resumes at the following sibling, the same position the nested serializers
                // leave.
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                // Text, CDATA and other node types sitting directly under the element are
                // discarded.
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes six optional flags as child elements. The type has no attributes, so only the
    // namespace declaration comes before them.
    async Task IXmlSerializer<Entities.AutoTextSettings>.SerializeAsync(Entities.AutoTextSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        if (element.AutomaticallyExpand.HasValue)
        {
            // WriteElementString writes a complete element, so no nested serializer or separate
            // end tag is needed. bool.ToString gives True or False, and reading back goes through
            // ReadElementContentAsNullableBoolean, so both sides must agree on that text form.
            xmlWriter.WriteElementString("AutomaticallyExpand", NAMESPACE_Settings, element.AutomaticallyExpand.Value.ToString());
        }
        if (element.JumpToNextBracket.HasValue)
        {
            xmlWriter.WriteElementString("JumpToNextBracket", NAMESPACE_Settings, element.JumpToNextBracket.Value.ToString());
        }
        if (element.SetCursorToStart.HasValue)
        {
            xmlWriter.WriteElementString("SetCursorToStart", NAMESPACE_Settings, element.SetCursorToStart.Value.ToString());
        }
        if (element.ShowAutoTextInComments.HasValue)
        {
            xmlWriter.WriteElementString("ShowAutoTextInComments", NAMESPACE_Settings, element.ShowAutoTextInComments.Value.ToString());
        }
        if (element.UseAllAutoTextAsCannedComments.HasValue)
        {
            xmlWriter.WriteElementString("UseAllAutoTextAsCannedComments", NAMESPACE_Settings, element.UseAllAutoTextAsCannedComments.Value.ToString());
        }
        if (element.UseDoubleSpaceAfterSentence.HasValue)
        {
            xmlWriter.WriteElementString("UseDoubleSpaceAfterSentence", NAMESPACE_Settings, element.UseDoubleSpaceAfterSentence.Value.ToString());
        }
        xmlWriter.WriteEndElement();
    }
    // Uses the same reading loop as AuthorPlaybackSettings but without the attribute pass, so any
    // attributes on this element are ignored.
    async Task<Entities.AutoTextSettings> IXmlSerializer<Entities.AutoTextSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.AutoTextSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }
        var isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || isEmptyElement)
            return data;
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "AutomaticallyExpand":
                                // Each flag read must consume its element through the end tag for
                                // the loop to resume on the next node. A repeated element
                                // overwrites the earlier value.
                                data.AutomaticallyExpand = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToNextBracket":
                                data.JumpToNextBracket = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetCursorToStart":
                                data.SetCursorToStart = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowAutoTextInComments":
                                data.ShowAutoTextInComments = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "UseAllAutoTextAsCannedComments":
                                data.UseAllAutoTextAsCannedComments = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "UseDoubleSpaceAfterSentence":
                                data.UseDoubleSpaceAfterSentence = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.Whitespace:
                case System.Xml.XmlNodeType.Comment:
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes ButtonId and then Action, and omits either one when it is null.
    async Task IXmlSerializer<Entities.FootPedalDeviceButtonMapping>.SerializeAsync(Entities.FootPedalDeviceButtonMapping element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        if (element.ButtonId is not null)
        {
            // Strings pass through RemoveInvalidXmlCharacters before writing, and reading returns
            // the element text as is, so a value that filter altered does not round-trip
            // unchanged. An empty string still writes an empty element and reads back as an empty
            // string, not null.
            xmlWriter.WriteElementString("ButtonId", NAMESPACE_Settings, element.ButtonId.RemoveInvalidXmlCharacters());
        }
        if (element.Action.HasValue)
        {
            xmlWriter.WriteStartElement("Action", NAMESPACE_Settings);
            // Action is opened here and closed by externalSerializer5, which writes the enum
            // value.
            await externalSerializer5.SerializeAsync(element.Action, xmlWriter);
        }
        xmlWriter.WriteEndElement();
    }
    async Task<Entities.FootPedalDeviceButtonMapping> IXmlSerializer<Entities.FootPedalDeviceButtonMapping>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.FootPedalDeviceButtonMapping();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }
        var isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || isEmptyElement)
            return data;
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "ButtonId":
                                // ReadElementContentAsString consumes the element through its end
                                // tag, so the loop continues on the next node; it throws if
                                // ButtonId holds child elements.
                                data.ButtonId = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Action":
                                data.Action = await externalSerializer5.DeserializeAsync(xmlReader);
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.Whitespace:
                case System.Xml.XmlNodeType.Comment:
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes Id and then the DeviceButtonMappings list. The list element is opened here, and
    // internalSerializer24 writes the items and closes it. A null list writes nothing, while an
    // empty list still opens the element.
    async Task IXmlSerializer<Entities.FootPedalSettings>.SerializeAsync(Entities.FootPedalSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        if (element.Id is not null)
        {
            xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.RemoveInvalidXmlCharacters());
        }
        if (element.DeviceButtonMappings is not null)
        {
            xmlWriter.WriteStartElement("DeviceButtonMappings", NAMESPACE_Settings);
            await internalSerializer24.SerializeAsync(element.DeviceButtonMappings, xmlWriter);
        }
        xmlWriter.WriteEndElement();
    }
    async Task<Entities.FootPedalSettings> IXmlSerializer<Entities.FootPedalSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.FootPedalSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }
        var isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || isEmptyElement)
            return data;
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsString();
                                continue;
                            case "DeviceButtonMappings":
                                // Whatever internalSerializer24 returns replaces the constructor's
                                // value; an absent element leaves that default in place.
                                data.DeviceButtonMappings = await internalSerializer24.DeserializeAsync(xmlReader);
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.Whitespace:
                case System.Xml.XmlNodeType.Comment:
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Each of F1 to F12 that is not null becomes its own element, written in key order. Order is
    // not required on read, because the reader matches elements by name.
    async Task IXmlSerializer<Entities.FunctionKeyAssignments>.SerializeAsync(Entities.FunctionKeyAssignments element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        if (element.F1 is not null)
        {
            xmlWriter.WriteElementString("F1", NAMESPACE_Settings, element.F1.RemoveInvalidXmlCharacters());
        }
        if (element.F2 is not null)
        {
            xmlWriter.WriteElementString("F2", NAMESPACE_Settings, element.F2.RemoveInvalidXmlCharacters());
        }
        if (element.F3 is not null)
        {
            xmlWriter.WriteElementString("F3", NAMESPACE_Settings, element.F3.RemoveInvalidXmlCharacters());
        }
        if (element.F4 is not null)
        {
            xmlWriter.WriteElementString("F4", NAMESPACE_Settings, element.F4.RemoveInvalidXmlCharacters());
        }
        if (element.F5 is not null)
        {
            xmlWriter.WriteElementString("F5", NAMESPACE_Settings, element.F5.RemoveInvalidXmlCharacters());
        }
        if (element.F6 is not null)
        {
            xmlWriter.WriteElementString("F6", NAMESPACE_Settings, element.F6.RemoveInvalidXmlCharacters());
        }
        if (element.F7 is not null)
        {
            xmlWriter.WriteElementString("F7", NAMESPACE_Settings, element.F7.RemoveInvalidXmlCharacters());
        }
        if (element.F8 is not null)
        {
            xmlWriter.WriteElementString("F8", NAMESPACE_Settings, element.F8.RemoveInvalidXmlCharacters());
        }
        if (element.F9 is not null)
        {
            xmlWriter.WriteElementString("F9", NAMESPACE_Settings, element.F9.RemoveInvalidXmlCharacters());
        }
        if (element.F10 is not null)
        {
            xmlWriter.WriteElementString("F10", NAMESPACE_Settings, element.F10.RemoveInvalidXmlCharacters());
        }
        if (element.F11 is not null)
        {
            xmlWriter.WriteElementString("F11", NAMESPACE_Settings, element.F11.RemoveInvalidXmlCharacters());
        }
        if (element.F12 is not null)
        {
            xmlWriter.WriteElementString("F12", NAMESPACE_Settings, element.F12.RemoveInvalidXmlCharacters());
        }
        xmlWriter.WriteEndElement();
    }
    // F1 to F12 are read by element name in any order. Keys absent from the XML keep their
    // default, and names outside that set, such as F13, are skipped.
    async Task<Entities.FunctionKeyAssignments> IXmlSerializer<Entities.FunctionKeyAssignments>.DeserializeAsync(System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.FunctionKeyAssignments();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }
        var isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || isEmptyElement)
            return data;
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "F1":
                                data.F1 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F2":
                                data.F2 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F3":
                                data.F3 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F4":
                                data.F4 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F5":
                                data.F5 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F6":
                                data.F6 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F7":
                                data.F7 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F8":
                                data.F8 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F9":
                                data.F9 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F10":
                                data.F10 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F11":
                                data.F11 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "F12":
                                data.F12 = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.Whitespace:
                case System.Xml.XmlNodeType.Comment:
                    await xmlReader.SkipAsync();
                    continue;
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Id is written as text, LastUpdate goes through externalSerializer6, and IsHidden is written
    // as bool text; each one is omitted when it is null.
    async Task IXmlSerializer<Entities.MTNoteSettings>.SerializeAsync(Entities.MTNoteSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        if (element.Id is not null)
        {
            // Id is converted with ToString before filtering, so its XML form is whatever that
            // type's ToString yields, and reading it back depends on that form.
            xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.ToString().RemoveInvalidXmlCharacters());
        }
        if (element.LastUpdate.HasValue)
        {
            // LastUpdate uses externalSerializer6 rather than externalSerializer12, so whatever
            // reads this element must parse it with the same serializer.
            xmlWriter.WriteStartElement("LastUpdate", NAMESPACE_Settings);
            await externalSerializer6.SerializeAsync(element.LastUpdate, xmlWriter);
        }
        if (element.IsHidden.HasValue)
        {
            xmlWriter.WriteElementString("IsHidden", NAMESPACE_Settings, element.IsHidden.Value.ToString());
        }
        // This ends the element the caller opened for MTNoteSettings.
        xmlWriter.WriteEndElement();
    }
}
