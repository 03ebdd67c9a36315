/*
 * Reads and writes settings entities as XML in the settings namespace, with one SerializeAsync or
 * DeserializeAsync per entity type. Each is an explicit interface implementation, so it is reached
 * only through its IXmlSerializer<T> interface. Each SerializeAsync writes into an element its
 * caller has already started: it declares the namespace if none is in scope, writes one child
 * element per property that has a value, then closes that element. Each DeserializeAsync starts on
 * the entity's start tag, fills a new entity from the child elements it recognizes, skips
 * everything else, and returns after consuming the entity's end tag. Nested values such as rates,
 * colors, sizes and player types go through the externalSerializer fields, and both directions use
 * the same field for each property.
 */
namespace Solridex.InScribe.Subsystems.Settings;

using System;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

using Shortcut = Shortcuts.Entities.Shortcut;

/// <summary>
/// Serializes settings to/from Xml.
/// </summary>
public partial class SettingsXmlObjectSerializer
    : IXmlSerializer<Entities.AuthorPlaybackSettings>
    , IXmlSerializer<Entities.AutoTextSettings>
    , IXmlSerializer<Entities.FootPedalDeviceButtonMapping>
    , IXmlSerializer<Entities.FootPedalSettings>
    , IXmlSerializer<Entities.ArtifactSearchSettings>
    , IXmlSerializer<Entities.FunctionKeyAssignments>
    , IXmlSerializer<Entities.MTNoteSettings>
    , IXmlSerializer<Entities.PlaybackSettings>
    , IXmlSerializer<Entities.ProblemListSettings>
    , IXmlSerializer<Entities.PromptSettings>
    , IXmlSerializer<Entities.QAFeedbackSettings>
    , IXmlSerializer<Entities.SearchSettings>
    , IXmlSerializer<Entities.Settings>
    , IXmlSerializer<Entities.PriorTranscriptionsSettings>
    , IXmlSerializer<Entities.PreviewTranscriptionSettings>
    , IXmlSerializer<Entities.DictationTemplateSettings>
    , IXmlSerializer<Entities.ShortcutSettings>
    , IXmlSerializer<Shortcut>
    , IXmlSerializer<Entities.ToolBarConfiguration>
    , IXmlSerializer<Entities.TranscriptionistFeedbackView>
    , IXmlSerializer<Entities.AssociateSettings>
    , IXmlSerializer<Entities.User>
    , IXmlSerializer<Entities.WindowConfiguration>
    , IXmlSerializer<Entities.DataGridColumnSettings>
    , IXmlSerializer<Entities.DataGridSettings>
    , IXmlSerializer<Entities.SpellcheckSettings>
    , IXmlSerializer<Entities.DictionaryFileSettings>
    , IXmlSerializer<Entities.HeaderConfigurationSettings>
    , IXmlSerializer<Entities.AssociateDetailsSettings>
    , IXmlSerializer<Entities.AssociateSearchSettings>
    , IXmlSerializer<Entities.PatientDetailsSettings>
    , IXmlSerializer<Entities.TranscriptionPoolSettings>
{
    // Builds an MTNoteSettings from its Id, LastUpdate and IsHidden child elements. Every
    // DeserializeAsync in this file uses the same reading loop, so the notes on this method apply
    // to the others as well.
    async Task<Entities.MTNoteSettings> IXmlSerializer<Entities.MTNoteSettings>.DeserializeAsync(
        System.Xml.XmlReader xmlReader)
    {
        // The entity is created before anything is read, so every early return, and every property
        // whose element is absent, yields the entity's own default values rather than null.
        var data = new Entities.MTNoteSettings();
        // IsStartElement moves past whitespace, comments and processing instructions to the next
        // content node. If that node is not a start tag, the reader is not on an entity element,
        // and this is reported as InvalidOperationException before anything is consumed.
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        // IsEmptyElement must be captured before Read, because Read moves the reader to the next
        // node and the flag would then describe that node instead. For a self-closing element such
        // as <MTNoteSettings/> there is no end tag to wait for. Without this check the loop would
        // read the following siblings into this entity and then consume the parent's end tag.
        var isEmptyElement = xmlReader.IsEmptyElement;

        // Read steps inside the element. A false result means the input has ended. In both cases
        // the default entity is returned, and for an empty element the reader is already past it.
        if (!xmlReader.Read() || isEmptyElement)
        {
            return data;
        }

        // Each pass handles the node the reader is currently on. Every branch must advance the
        // reader before continuing, because nothing else moves it. The only normal exit is the end
        // tag that closes this entity.
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case System.Xml.XmlNodeType.Element:
                    // Matching uses the namespace URI, not the prefix, so any prefix bound to the
                    // settings namespace is accepted. An element with a known local name in a
                    // different namespace is skipped.
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        switch (xmlReader.LocalName)
                        {
                            // Each recognized case relies on its read call consuming the whole
                            // element, from start tag to end tag, because continue goes straight
                            // back to the switch. If the same element appears twice, the later
                            // value overwrites the earlier one.
                            case @"Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            case @"LastUpdate":
                                // LastUpdate is parsed by externalSerializer6, which receives the
                                // reader positioned on the LastUpdate start tag.
                                data.LastUpdate = await this.externalSerializer6.DeserializeAsync(xmlReader);
                                continue;
                            case @"IsHidden":
                                data.IsHidden = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            default:
                                // Unknown children in the settings namespace are skipped together
                                // with their whole subtree. Input with extra elements therefore
                                // still loads, but the extra data is dropped.
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                    {
                        // Children from any other namespace are skipped whole, including their
                        // subtree, whatever their local name.
                        await xmlReader.SkipAsync();
                        continue;
                    }

                // An end tag reached here can only be the entity's own, because every child
                // element is consumed whole by the branches above. ReadEndElement moves past it,
                // so the caller continues at the node after this entity.
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;

                // Text, whitespace and comments between child elements are stepped over one node
                // at a time.
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes a PlaybackSettings into the element the caller has already opened. The order of steps
    // here is shared by every SerializeAsync in this file: namespace declaration, then child
    // elements, then the closing tag.
    async Task IXmlSerializer<Entities.PlaybackSettings>.SerializeAsync(Entities.PlaybackSettings element, System.Xml.XmlWriter xmlWriter)
    {
        // LookupPrefix returns null when no prefix is bound to the settings namespace in scope.
        // The xmlns:Settings declaration is therefore added only to the outermost settings
        // element, and nested entities reuse it. It must be written first, because XmlWriter
        // accepts attributes only while the start tag is still open, before any child content.
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // A property without a value writes no element at all, and the reader then leaves it at
        // the entity's default. A boolean that has a value is written as its ToString text, True
        // or False.
        if (element.AttachVoiceCursorOnJumpToIndex.HasValue)
        {
            xmlWriter.WriteElementString("AttachVoiceCursorOnJumpToIndex", NAMESPACE_Settings, element.AttachVoiceCursorOnJumpToIndex.Value.ToString());
        }

        if (element.AttachVoiceCursorOnPlay.HasValue)
        {
            xmlWriter.WriteElementString("AttachVoiceCursorOnPlay", NAMESPACE_Settings, element.AttachVoiceCursorOnPlay.Value.ToString());
        }

        if (element.AttachVoiceCursorOnRewindAndFastForward.HasValue)
        {
            xmlWriter.WriteElementString(
                "AttachVoiceCursorOnRewindAndFastForward",
                NAMESPACE_Settings,
                element.AttachVoiceCursorOnRewindAndFastForward.Value.ToString());
        }

        // The AudioPlayerType element is opened here with no matching WriteEndElement in this
        // method. This follows the convention of this file's own SerializeAsync methods, which
        // close the element their caller started, so externalSerializer7 closes it.
        if (element.AudioPlayerType.HasValue)
        {
            xmlWriter.WriteStartElement("AudioPlayerType", NAMESPACE_Settings);
            await this.externalSerializer7.SerializeAsync(element.AudioPlayerType, xmlWriter);
        }

        if (element.ContinuePlaybackAfterRewindOrForward.HasValue)
        {
            xmlWriter.WriteElementString(
                "ContinuePlaybackAfterRewindOrForward",
                NAMESPACE_Settings,
                element.ContinuePlaybackAfterRewindOrForward.Value.ToString());
        }

        // The interval properties are written with Int32.ToString, and DeserializeAsync reads them
        // back as nullable Int32 values.
        if (element.FastForwardIntervalInSeconds.HasValue)
        {
            xmlWriter.WriteElementString("FastForwardIntervalInSeconds", NAMESPACE_Settings, element.FastForwardIntervalInSeconds.Value.ToString());
        }

        if (element.PauseIntervalInSeconds.HasValue)
        {
            xmlWriter.WriteElementString("PauseIntervalInSeconds", NAMESPACE_Settings, element.PauseIntervalInSeconds.Value.ToString());
        }

        // Rate and Volume are both written through externalSerializer1, and the reader uses that
        // same field for both elements.
        if (element.Rate.HasValue)
        {
            xmlWriter.WriteStartElement("Rate", NAMESPACE_Settings);
            await this.externalSerializer1.SerializeAsync(element.Rate, xmlWriter);
        }

        if (element.RememberVolumeAndRateByAuthor.HasValue)
        {
            xmlWriter.WriteElementString("RememberVolumeAndRateByAuthor", NAMESPACE_Settings, element.RememberVolumeAndRateByAuthor.Value.ToString());
        }

        if (element.RewindIntervalInSeconds.HasValue)
        {
            xmlWriter.WriteElementString("RewindIntervalInSeconds", NAMESPACE_Settings, element.RewindIntervalInSeconds.Value.ToString());
        }

        if (element.SeparatePlayAndPause.HasValue)
        {
            xmlWriter.WriteElementString("SeparatePlayAndPause", NAMESPACE_Settings, element.SeparatePlayAndPause.Value.ToString());
        }

        // VoiceCursorColor goes through externalSerializer8 and, below, WavePlayerType through
        // externalSerializer9. DeserializeAsync uses the same fields, so the nested text written
        // here is parsed by the same serializer that produced it.
        if (element.VoiceCursorColor.HasValue)
        {
            xmlWriter.WriteStartElement("VoiceCursorColor", NAMESPACE_Settings);
            await this.externalSerializer8.SerializeAsync(element.VoiceCursorColor, xmlWriter);
        }

        if (element.Volume.HasValue)
        {
            xmlWriter.WriteStartElement("Volume", NAMESPACE_Settings);
            await this.externalSerializer1.SerializeAsync(element.Volume, xmlWriter);
        }

        if (element.WavePlayerType.HasValue)
        {
            xmlWriter.WriteStartElement("WavePlayerType", NAMESPACE_Settings);
            await this.externalSerializer9.SerializeAsync(element.WavePlayerType, xmlWriter);
        }

        // Closes the element the caller opened, not one opened in this method. The caller must
        // therefore not end it again after this call returns.
        xmlWriter.WriteEndElement();
    }

    // Reads a PlaybackSettings using the same loop as the MTNoteSettings reader. The writer emits
    // elements in a fixed order, but the reader accepts them in any order, because each element is
    // matched by its local name.
    async Task<PlaybackSettings> IXmlSerializer<PlaybackSettings>.DeserializeAsync(
        System.Xml.XmlReader xmlReader)
    {
        var data = new PlaybackSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var isEmptyElement = xmlReader.IsEmptyElement;

        // As in the other readers, a self-closing PlaybackSettings element returns an entity whose
        // properties are all at their defaults.
        if (!xmlReader.Read() || isEmptyElement)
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
                        switch (xmlReader.LocalName)
                        {
                            case @"AttachVoiceCursorOnJumpToIndex":
                                data.AttachVoiceCursorOnJumpToIndex = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"AttachVoiceCursorOnPlay":
                                data.AttachVoiceCursorOnPlay = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"AttachVoiceCursorOnRewindAndFastForward":
                                data.AttachVoiceCursorOnRewindAndFastForward = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            // AudioPlayerType is read back through externalSerializer7, the same
                            // field the writer uses for this element.
                            case @"AudioPlayerType":
                                data.AudioPlayerType = await this.externalSerializer7.DeserializeAsync(xmlReader);
                                continue;

                            case @"ContinuePlaybackAfterRewindOrForward":
                                data.ContinuePlaybackAfterRewindOrForward = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            // The three interval elements, FastForward, Pause and Rewind, are
                            // parsed as nullable Int32, matching the integers written by
                            // SerializeAsync.
                            case @"FastForwardIntervalInSeconds":
                                data.FastForwardIntervalInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                continue;

                            case @"PauseIntervalInSeconds":
                                data.PauseIntervalInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                continue;

                            // Rate and Volume both go through externalSerializer1, mirroring the
                            // writer.
                            case @"Rate":
                                data.Rate = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                continue;

                            case @"RememberVolumeAndRateByAuthor":
                                data.RememberVolumeAndRateByAuthor = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"RewindIntervalInSeconds":
                                data.RewindIntervalInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                continue;

                            case @"SeparatePlayAndPause":
                                data.SeparatePlayAndPause = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"VoiceCursorColor":
                                // VoiceCursorColor is read by externalSerializer8 and
                                // WavePlayerType by externalSerializer9, the same pairing the
                                // writer uses.
                                data.VoiceCursorColor = await this.externalSerializer8.DeserializeAsync(xmlReader);
                                continue;

                            case @"Volume":
                                data.Volume = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                continue;

                            case @"WavePlayerType":
                                data.WavePlayerType = await this.externalSerializer9.DeserializeAsync(xmlReader);
                                continue;

                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                    {
                        await xmlReader.SkipAsync();
                        continue;
                    }

                // Returning here leaves the reader just after this entity's end tag.
                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;

                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes the two ProblemListSettings flags. If both are null, the output is an element with no
    // children, which the reader turns back into a default entity through its isEmptyElement
    // branch.
    async Task IXmlSerializer<Entities.ProblemListSettings>.SerializeAsync(Entities.ProblemListSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        if (element.AutomaticallyInvalidate.HasValue)
        {
            xmlWriter.WriteElementString("AutomaticallyInvalidate", NAMESPACE_Settings, element.AutomaticallyInvalidate.Value.ToString());
        }

        if (element.AutomaticallySpellCheck.HasValue)
        {
            xmlWriter.WriteElementString("AutomaticallySpellCheck", NAMESPACE_Settings, element.AutomaticallySpellCheck.Value.ToString());
        }

        // Closes the caller's ProblemListSettings element after the flags that have values.
        xmlWriter.WriteEndElement();
    }

    // Reads the two ProblemListSettings flags. Input that contains neither flag yields a new
    // ProblemListSettings unchanged.
    async Task<Entities.ProblemListSettings> IXmlSerializer<Entities.ProblemListSettings>.DeserializeAsync(
        System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.ProblemListSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var isEmptyElement = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || isEmptyElement)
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
                        switch (xmlReader.LocalName)
                        {
                            // Both flags are parsed as nullable booleans, so an element that is
                            // missing leaves its property at the entity default.
                            case @"AutomaticallyInvalidate":
                                data.AutomaticallyInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"AutomaticallySpellCheck":
                                data.AutomaticallySpellCheck = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                    {
                        await xmlReader.SkipAsync();
                        continue;
                    }

                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;

                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes PromptSettings, emitting only the prompts that have a value.
    // DictationNotFinishedPlayingTimeInSeconds is written as an integer, MarkForQA as a nested
    // value through externalSerializer10, and all the rest as booleans.
    async Task IXmlSerializer<Entities.PromptSettings>.SerializeAsync(Entities.PromptSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // Each element name written here must match a case label in the DeserializeAsync below,
        // character for character. Otherwise the reader treats the element as unknown and skips
        // it.
        if (element.AppointmentDateAfterDictationDate.HasValue)
        {
            xmlWriter.WriteElementString("AppointmentDateAfterDictationDate", NAMESPACE_Settings, element.AppointmentDateAfterDictationDate.Value.ToString());
        }

        if (element.AuthorFieldChanged.HasValue)
        {
            xmlWriter.WriteElementString("AuthorFieldChanged", NAMESPACE_Settings, element.AuthorFieldChanged.Value.ToString());
        }

        if (element.DictationNotFinishedPlaying.HasValue)
        {
            xmlWriter.WriteElementString("DictationNotFinishedPlaying", NAMESPACE_Settings, element.DictationNotFinishedPlaying.Value.ToString());
        }

        if (element.DictationNotFinishedPlayingTimeInSeconds.HasValue)
        {
            xmlWriter.WriteElementString(
                "DictationNotFinishedPlayingTimeInSeconds",
                NAMESPACE_Settings,
                element.DictationNotFinishedPlayingTimeInSeconds.Value.ToString());
        }

        if (element.HighPriorityJobRecieved.HasValue)
        {
            xmlWriter.WriteElementString("HighPriorityJobRecieved", NAMESPACE_Settings, element.HighPriorityJobRecieved.Value.ToString());
        }

        // MarkForQA is left open for externalSerializer10 to fill and close. The reader uses the
        // same field for this element.
        if (element.MarkForQA.HasValue)
        {
            xmlWriter.WriteStartElement("MarkForQA", NAMESPACE_Settings);
            await this.externalSerializer10.SerializeAsync(element.MarkForQA, xmlWriter);
        }

        if (element.MarkForQAForCommentsOrCommentTags.HasValue)
        {
            xmlWriter.WriteElementString(
                "MarkForQAForCommentsOrCommentTags",
                NAMESPACE_Settings,
                element.MarkForQAForCommentsOrCommentTags.Value.ToString());
        }

        if (element.QueueIsEmptyAndNewWorkExists.HasValue)
        {
            xmlWriter.WriteElementString("QueueIsEmptyAndNewWorkExists", NAMESPACE_Settings, element.QueueIsEmptyAndNewWorkExists.Value.ToString());
        }

        if (element.ShowShutdownConfirmation.HasValue)
        {
            xmlWriter.WriteElementString("ShowShutdownConfirmation", NAMESPACE_Settings, element.ShowShutdownConfirmation.Value.ToString());
        }

        if (element.UnselectedJobRemovedFromPool.HasValue)
        {
            xmlWriter.WriteElementString("UnselectedJobRemovedFromPool", NAMESPACE_Settings, element.UnselectedJobRemovedFromPool.Value.ToString());
        }

        // Closes the caller's PromptSettings element.
        xmlWriter.WriteEndElement();
    }

    // Reads PromptSettings with the shared loop. MarkForQA is handed to externalSerializer10, and
    // every other child is read as a nullable boolean or, for the time in seconds, a nullable
    // Int32.
    async Task<Entities.PromptSettings> IXmlSerializer<Entities.PromptSettings>.DeserializeAsync(
        System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.PromptSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var isEmptyElement = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || isEmptyElement)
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
                        switch (xmlReader.LocalName)
                        {
                            case @"AppointmentDateAfterDictationDate":
                                data.AppointmentDateAfterDictationDate = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"AuthorFieldChanged":
                                data.AuthorFieldChanged = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"DictationNotFinishedPlaying":
                                data.DictationNotFinishedPlaying = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            // The time in seconds is the only integer in this entity and is read
                            // as nullable Int32.
                            case @"DictationNotFinishedPlayingTimeInSeconds":
                                data.DictationNotFinishedPlayingTimeInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                continue;

                            case @"HighPriorityJobRecieved":
                                data.HighPriorityJobRecieved = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            // externalSerializer10 receives the reader on the MarkForQA start tag
                            // and must leave it past that element before the loop continues.
                            case @"MarkForQA":
                                data.MarkForQA = await this.externalSerializer10.DeserializeAsync(xmlReader);
                                continue;

                            case @"MarkForQAForCommentsOrCommentTags":
                                data.MarkForQAForCommentsOrCommentTags = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"QueueIsEmptyAndNewWorkExists":
                                data.QueueIsEmptyAndNewWorkExists = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"ShowShutdownConfirmation":
                                data.ShowShutdownConfirmation = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"UnselectedJobRemovedFromPool":
                                data.UnselectedJobRemovedFromPool = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                    {
                        await xmlReader.SkipAsync();
                        continue;
                    }

                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;

                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes the QAFeedbackSettings window placement. Height, Left, Top and Width each go through
    // externalSerializer2, and IsMaximized is written as a plain boolean.
    async Task IXmlSerializer<Entities.QAFeedbackSettings>.SerializeAsync(Entities.QAFeedbackSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        if (element.Height.HasValue)
        {
            // Like the other nested values, each size element is opened here and left for
            // externalSerializer2 to complete.
            xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
            await this.externalSerializer2.SerializeAsync(element.Height, xmlWriter);
        }

        if (element.IsMaximized.HasValue)
        {
            xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
        }

        if (element.Left.HasValue)
        {
            xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
            await this.externalSerializer2.SerializeAsync(element.Left, xmlWriter);
        }

        if (element.Top.HasValue)
        {
            xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
            await this.externalSerializer2.SerializeAsync(element.Top, xmlWriter);
        }

        if (element.Width.HasValue)
        {
            xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
            await this.externalSerializer2.SerializeAsync(element.Width, xmlWriter);
        }

        // Closes the caller's QAFeedbackSettings element.
        xmlWriter.WriteEndElement();
    }

    // Reads the QAFeedbackSettings window placement. The four size elements are all handed to
    // externalSerializer2, and IsMaximized is read as a nullable boolean.
    async Task<Entities.QAFeedbackSettings> IXmlSerializer<Entities.QAFeedbackSettings>.DeserializeAsync(
        System.Xml.XmlReader xmlReader)
    {
        var data = new Entities.QAFeedbackSettings();
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var isEmptyElement = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || isEmptyElement)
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
                        switch (xmlReader.LocalName)
                        {
                            // Height, Left, Top and Width each go through externalSerializer2, the
                            // same field the writer uses for them.
                            case @"Height":
                                data.Height = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                continue;

                            case @"IsMaximized":
                                data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;

                            case @"Left":
                                data.Left = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                continue;

                            case @"Top":
                                data.Top = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                continue;

                            case @"Width":
                                data.Width = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                continue;

                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    else
                    {
                        await xmlReader.SkipAsync();
                        continue;
                    }

                case System.Xml.XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;

                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    // Writes SearchSettings. Several element names here differ from their property names, so the
    // element name, not the property name, determines what appears in the output.
    async Task IXmlSerializer<Entities.SearchSettings>.SerializeAsync(Entities.SearchSettings element, System.Xml.XmlWriter xmlWriter)
    {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        if (element.AutoLoadFirstAppointment.HasValue)
        {
            xmlWriter.WriteElementString("AutoLoadFirstAppointment", NAMESPACE_Settings, element.AutoLoadFirstAppointment.Value.ToString());
        }

        if (element.AutoLoadFirstPatientFromDictatorListing.HasValue)
        {
            xmlWriter.WriteElementString(
                "AutoLoadFirstPatientFromDictatorListing",
                NAMESPACE_Settings,
                element.AutoLoadFirstPatientFromDictatorListing.Value.ToString());
        }

        // The property SearchForPatientRelatedArtifactsOnLoadAtQALevel is written under the
        // element name SearchForAppointmentOnLoadAtQALevel. Renaming the property leaves the XML
        // unchanged, while editing this string changes the element that appears in the output.
        if (element.SearchForPatientRelatedArtifactsOnLoadAtQALevel.HasValue)
        {
            xmlWriter.WriteElementString(
                "SearchForAppointmentOnLoadAtQALevel",
                NAMESPACE_Settings,
                element.SearchForPatientRelatedArtifactsOnLoadAtQALevel.Value.ToString());
        }

        // The property SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel is likewise
        // written as SearchForAppointmentOnLoadAtTranscriptionLevel.
        if (element.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel.HasValue)
        {
            xmlWriter.WriteElementString(
                "SearchForAppointmentOnLoadAtTranscriptionLevel",
                NAMESPACE_Settings,
                element.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel.Value.ToString());
        }

        // ShowSinglePatientRelatedArtifacts is written under the element name
        // ShowSingleAppointments.
        if (element.ShowSinglePatientRelatedArtifacts.HasValue)
        {
            xmlWriter.WriteElementString("ShowSingleAppointments", NAMESPACE_Settings, element.ShowSinglePatientRelatedArtifacts.Value.ToString());
        }

        if (element.ShowSinglePatientForPartialMatch.HasValue)
        {
            xmlWriter.WriteElementString(
                "ShowSinglePatientForPartialMatch",
                NAMESPACE_Settings,
                element.ShowSinglePatientForPartialMatch.Value.ToString());
        }

        if (element.ShowSinglePatientArtifactFromAuthorListing.HasValue)
        {
            xmlWriter.WriteElementString(
                "ShowSinglePatientArtifactFromAuthorListing",
                NAMESPACE_Settings,
                element.ShowSinglePatientArtifactFromAuthorListing.Value.ToString());
        }

        // Closes the caller's SearchSettings element after the flags above, written in a fixed
        // order with one element for each flag that has a value.
        xmlWriter.WriteEndElement();
    }
}
