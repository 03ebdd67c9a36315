/*
 * Reads and writes settings entities as XML in the NAMESPACE_Settings namespace: window layout,
 * grid and column settings, header configuration, and dictionaries of foot-pedal settings and
 * shortcuts. Each writer expects its caller to have already written the start tag. It declares the
 * namespace prefix if none is bound, writes the child elements, and then closes that tag. Each
 * reader starts on the wrapper element, dispatches children by local name, skips anything unknown,
 * and consumes the wrapper's end tag before returning. Nested values go to injected serializer
 * fields, to this class's own implementations through an interface cast, or to nested dictionary
 * helpers that keep a reference back to this class.
 */
using Solridex.Core;

namespace Solridex.InScribe.Subsystems.Settings
{
    public partial class SettingsXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AutoTextSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.Settings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PriorTranscriptionsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PreviewTranscriptionSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DictationTemplateSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ArtifactSearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateDetailsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionPoolSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ToolBarConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.User>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>
    {
        // Builds a WindowConfiguration from the element the reader is on. Child elements may come
        // in any order. A missing child leaves the constructor's value, and a repeated child
        // overwrites the earlier one. Every size and position value goes through
        // externalSerializer2. The three flags IsMaximized, MaximizeEditor and ShowDiscreteData
        // are read with ReadElementContentAsNullableBoolean instead.
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // The object is created first, so every early return and every absent child yields
            // whatever the constructor assigned.
            Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration data = new Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration();
            // IsStartElement first moves past whitespace and comments to content. If the reader is
            // not then on a start tag, it is not positioned on a WindowConfiguration, and reading
            // stops with InvalidOperationException.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            // IsEmptyElement must be captured before Read, because after Read the reader sits on
            // the next node and the flag no longer describes the wrapper. For a self-closing
            // wrapper the flag is true, so the default object is returned with the reader already
            // past the tag. A false result from Read means the input ended.
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }
            // Each pass inspects the current node. Every branch either consumes that node (through
            // a field read or SkipAsync) or returns, so the continue statements go back to the top
            // without an extra Read.
            while (true)
            {
                System.Xml.XmlNodeType nodeType = xmlReader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    // Children are matched by name only in the settings namespace. An element with
                    // the same local name in another namespace falls through to the SkipAsync
                    // below and is ignored along with its whole subtree.
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "AdditionalPanelsHeight": {
                                // externalSerializer2 receives the reader on the child's start
                                // tag. The loop relies on it consuming the child through its end
                                // tag, so that continue resumes on the next sibling.
                                data.AdditionalPanelsHeight = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "AssociatesPanelWidth": {
                                data.AssociatesPanelWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "AuthorColumnWidth": {
                                data.AuthorColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "AuthorizersPanelWidth": {
                                data.AuthorizersPanelWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "AvailableJobsHeight": {
                                data.AvailableJobsHeight = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "OrdersPanelHeight": {
                                data.OrdersPanelHeight = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "WaveformPanelHeight": {
                                data.WaveformPanelHeight = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "ClientColumnWidth": {
                                data.ClientColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "CommentsPanelWidth": {
                                data.CommentsPanelWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "CommentTagsPanelWidth": {
                                data.CommentTagsPanelWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DateDictatedColumnWidth": {
                                data.DateDictatedColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DemographicsColumnWidth": {
                                data.DemographicsColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DemographicsLabelsColumnWidth": {
                                data.DemographicsLabelsColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DictationLengthColumnWidth": {
                                data.DictationLengthColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DocumentTypeColumnWidth": {
                                data.DocumentTypeColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DueDateColumnWidth": {
                                data.DueDateColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "DateQueuedColumnWidth": {
                                data.DateQueuedColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "LessonNameColumnWidth": {
                                data.LessonNameColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "LessonTopicColumnWidth": {
                                data.LessonTopicColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "Height": {
                                data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "IsMaximized": {
                                // The flag fields use ReadElementContentAsNullableBoolean rather
                                // than externalSerializer2. The loop again relies on this read
                                // leaving the reader just after the element.
                                data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            }
                            case "Left": {
                                data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "LocationColumnWidth": {
                                data.LocationColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "MaximizeEditor": {
                                data.MaximizeEditor = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            }
                            case "PriorityColumnWidth": {
                                data.PriorityColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "ShowDiscreteData": {
                                data.ShowDiscreteData = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            }
                            case "StatusColumnWidth": {
                                data.StatusColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "TIDColumnWidth": {
                                data.TIDColumnWidth = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "Top": {
                                data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "Width": {
                                data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            }
                            // Unknown names in the settings namespace are skipped whole. Input
                            // with extra child elements therefore still loads, keeping only the
                            // known fields.
                            default: {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                }
                // An end tag at this level means the wrapper's children are exhausted.
                // ReadEndElement consumes the wrapper's closing tag, so the caller's own loop
                // continues on the wrapper's next sibling.
                if (nodeType == System.Xml.XmlNodeType.EndElement)
                {
                    xmlReader.ReadEndElement();
                    return data;
                }
                // Text, whitespace, comments and other non-element nodes between children are
                // discarded.
                await xmlReader.SkipAsync();
            }
        }

        // Writes a column's Id and Length inside the element the caller has just opened, then
        // closes that element. The caller must not have written any content yet, because the xmlns
        // attribute below is only legal directly after a start tag.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings element, System.Xml.XmlWriter xmlWriter)
        {
            // xmlns:Settings is declared only when no prefix is bound to the namespace in scope. A
            // call nested under an outer settings element therefore adds no duplicate declaration.
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            // A null Id writes no Id element, so reading the output back leaves Id at the
            // constructor's value. The text passes through RemoveInvalidXmlCharacters first, so
            // what reads back is that result rather than the original string.
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.RemoveInvalidXmlCharacters());
            }
            // Length is written unconditionally. Following the convention used throughout this
            // class, externalSerializer15 closes the Length element opened here. The
            // WriteEndElement after it then closes the column element the caller opened.
            xmlWriter.WriteStartElement("Length", NAMESPACE_Settings);
            await externalSerializer15.SerializeAsync(element.Length, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        // Reads a column back. Id is read as plain string content, and Length goes through the
        // same externalSerializer15 used for writing.
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmpty = xmlReader.IsEmptyElement;
            // For a self-closing column element this returns at once, with Id and Length left at
            // the constructor's values.
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }
            while (true)
            {
                System.Xml.XmlNodeType nodeType = xmlReader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "Id": {
                                // ReadElementContentAsString reads the text and moves past the end
                                // tag, which lets continue go straight to the next node. An empty
                                // Id element yields an empty string, not null.
                                data.Id = xmlReader.ReadElementContentAsString();
                                continue;
                            }
                            case "Length": {
                                data.Length = await externalSerializer15.DeserializeAsync(xmlReader);
                                continue;
                            }
                            default: {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                }
                if (nodeType == System.Xml.XmlNodeType.EndElement)
                {
                    xmlReader.ReadEndElement();
                    return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Writes sort state and then the column list, in the order SortColumnId, IsSortDescending,
        // Columns. The reader accepts these children in any order.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings element, System.Xml.XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            // A null SortColumnId is omitted, so on read that property stays at the constructor's
            // value.
            if (null != element.SortColumnId)
            {
                xmlWriter.WriteElementString("SortColumnId", NAMESPACE_Settings, element.SortColumnId.RemoveInvalidXmlCharacters());
            }
            // IsSortDescending is always written. externalSerializer0 writes its value and closes
            // the element opened here.
            xmlWriter.WriteStartElement("IsSortDescending", NAMESPACE_Settings);
            await externalSerializer0.SerializeAsync(element.IsSortDescending, xmlWriter);
            // Columns is written only when non-null. internalSerializer19 writes the items and
            // closes the Columns element. The final WriteEndElement then closes the grid element
            // the caller opened, so these two closings must stay in this order.
            if (null != element.Columns)
            {
                xmlWriter.WriteStartElement("Columns", NAMESPACE_Settings);
                await internalSerializer19.SerializeAsync(element.Columns, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        // Reads a grid's settings. When Columns is absent, the property keeps whatever the
        // constructor assigned.
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }
            while (true)
            {
                System.Xml.XmlNodeType nodeType = xmlReader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "SortColumnId": {
                                data.SortColumnId = xmlReader.ReadElementContentAsString();
                                continue;
                            }
                            case "IsSortDescending": {
                                data.IsSortDescending = await externalSerializer0.DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "Columns": {
                                // internalSerializer19 receives the reader on the Columns start
                                // tag. It must leave the reader after the Columns end tag for the
                                // loop to stay aligned.
                                data.Columns = await internalSerializer19.DeserializeAsync(xmlReader);
                                continue;
                            }
                            default: {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                }
                if (nodeType == System.Xml.XmlNodeType.EndElement)
                {
                    xmlReader.ReadEndElement();
                    return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Writes the header settings: the HeaderConfiguration Uri as text, then up to three grid
        // settings, each through this class's own DataGridSettings writer.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings element, System.Xml.XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            if (null != element.HeaderConfiguration)
            {
                // The Uri is stored as its ToString text, and the reader parses it back with
                // ReadElementContentAsUri. A null value leaves the element out entirely.
                xmlWriter.WriteElementString("HeaderConfiguration", NAMESPACE_Settings, element.HeaderConfiguration.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.PatientDataGridSettings != null)
            {
                xmlWriter.WriteStartElement("PatientDataGridSettings", NAMESPACE_Settings);
                // The cast is needed because the DataGridSettings serializer is an explicit
                // interface implementation and cannot be called through this directly. Only the
                // element name written here tells the three grids apart on read.
                await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>)this).SerializeAsync(element.PatientDataGridSettings, xmlWriter);
            }
            if (element.ArtifactDataGridSettings != null)
            {
                xmlWriter.WriteStartElement("ArtifactDataGridSettings", NAMESPACE_Settings);
                await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>)this).SerializeAsync(element.ArtifactDataGridSettings, xmlWriter);
            }
            if (element.OrderDataGridSettings != null)
            {
                xmlWriter.WriteStartElement("OrderDataGridSettings", NAMESPACE_Settings);
                await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>)this).SerializeAsync(element.OrderDataGridSettings, xmlWriter);
            }
            // Closes the header element opened by the caller. Each grid element was already closed
            // inside the DataGridSettings writer.
            xmlWriter.WriteEndElement();
        }

        // Reads header settings. The three grid children share one DataGridSettings reader and are
        // routed to their properties only by element name, so a missing grid stays at the
        // constructor's value.
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings();
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }
            while (true)
            {
                System.Xml.XmlNodeType nodeType = xmlReader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "HeaderConfiguration": {
                                data.HeaderConfiguration = xmlReader.ReadElementContentAsUri();
                                continue;
                            }
                            case "PatientDataGridSettings": {
                                // The same interface cast as in the writer reaches this class's
                                // explicit DataGridSettings reader. That reader consumes the grid
                                // element through its end tag.
                                data.PatientDataGridSettings = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>)this).DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "ArtifactDataGridSettings": {
                                data.ArtifactDataGridSettings = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>)this).DeserializeAsync(xmlReader);
                                continue;
                            }
                            case "OrderDataGridSettings": {
                                data.OrderDataGridSettings = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>)this).DeserializeAsync(xmlReader);
                                continue;
                            }
                            default: {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                    }
                    await xmlReader.SkipAsync();
                    continue;
                }
                if (nodeType == System.Xml.XmlNodeType.EndElement)
                {
                    xmlReader.ReadEndElement();
                    return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Maps a string-keyed dictionary of FootPedalSettings to a flat sequence of
        // FootPedalSettings elements and back. Keys are not written. On read, each item is stored
        // under its own Id, so a round trip keeps an entry only under the key that equals its
        // value's Id.
        private class __InternalSerializer16 : Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>>
        {
            /// <summary>
            /// The outer serializer that implements per-item FootPedalSettings reading and writing.
            /// The dictionary logic here delegates each item to it.
            /// </summary>
            private SettingsXmlObjectSerializer parent;

            public __InternalSerializer16(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>>.SerializeAsync(System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings> element, System.Xml.XmlWriter xmlWriter)
            {
                // Declaring the prefix here as well lets this helper be the first writer under an
                // element that has no settings prefix in scope.
                if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                {
                    xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
                }
                // Enumeration follows the dictionary's own order. Each pair's key is dropped, and
                // an entry whose value is null writes nothing, so that entry is absent after a
                // round trip.
                foreach (System.Collections.Generic.KeyValuePair<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings> item in element)
                {
                    var e = item.Value;
                    if (e != null)
                    {
                        // Each item gets its start tag here, and the parent's FootPedalSettings
                        // writer closes it.
                        xmlWriter.WriteStartElement("FootPedalSettings", NAMESPACE_Settings);
                        await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>)parent).SerializeAsync(e, xmlWriter);
                    }
                }
                // Closes the container element the caller opened. An empty dictionary therefore
                // produces an empty container.
                xmlWriter.WriteEndElement();
            }

            async System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>> Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                // An empty or self-closing container yields this empty dictionary rather than
                // null.
                System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings> data = new System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>();
                if (!xmlReader.IsStartElement())
                {
                    throw new System.InvalidOperationException();
                }
                bool isEmpty = xmlReader.IsEmptyElement;
                if (!xmlReader.Read() || isEmpty)
                {
                    return data;
                }
                while (true)
                {
                    System.Xml.XmlNodeType nodeType = xmlReader.NodeType;
                    if (nodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            // Only FootPedalSettings children become entries. Other elements in
                            // the namespace are skipped with their subtrees.
                            if (xmlReader.LocalName == "FootPedalSettings")
                            {
                                Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings item = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>)parent).DeserializeAsync(xmlReader);
                                // The indexer overwrites instead of throwing, so items sharing an
                                // Id keep only the last one. For example, item A with Id "x"
                                // followed by item B with Id "x" gives one entry, "x" mapped to B.
                                // An item whose Id is null makes the indexer throw
                                // ArgumentNullException.
                                data[item.Id] = item;
                                continue;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    }
                    if (nodeType == System.Xml.XmlNodeType.EndElement)
                    {
                        xmlReader.ReadEndElement();
                        return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }

        // Uses the same scheme as the foot-pedal helper, for Shortcut values keyed by string. Each
        // non-null value is written as a Shortcut element and read back under its own Id.
        private class __InternalSerializer17 : Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>>
        {
            /// <summary>
            /// The outer serializer that supplies the per-item Shortcut reader and writer.
            /// </summary>
            private SettingsXmlObjectSerializer parent;

            public __InternalSerializer17(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>>.SerializeAsync(System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> element, System.Xml.XmlWriter xmlWriter)
            {
                if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                {
                    xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
                }
                foreach (System.Collections.Generic.KeyValuePair<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> item in element)
                {
                    var e = item.Value;
                    if (e != null)
                    {
                        // The parent's Shortcut writer is relied on to close this start tag.
                        xmlWriter.WriteStartElement("Shortcut", NAMESPACE_Settings);
                        await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>)parent).SerializeAsync(e, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }

            async System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>> Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> data = new System.Collections.Generic.Dictionary<string, Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>();
                if (!xmlReader.IsStartElement())
                {
                    throw new System.InvalidOperationException();
                }
                bool isEmpty = xmlReader.IsEmptyElement;
                if (!xmlReader.Read() || isEmpty)
                {
                    return data;
                }
                while (true)
                {
                    System.Xml.XmlNodeType nodeType = xmlReader.NodeType;
                    if (nodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            if (xmlReader.LocalName == "Shortcut")
                            {
                                Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut item = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>)parent).DeserializeAsync(xmlReader);
                                // As with foot-pedal settings, a later Shortcut with the same Id
                                // replaces the earlier one, and a null Id throws
                                // ArgumentNullException.
                                data[item.Id] = item;
                                continue;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    }
                    if (nodeType == System.Xml.XmlNodeType.EndElement)
                    {
                        xmlReader.ReadEndElement();
                        return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }

        private partial class __InternalSerializer18 : Solridex.Core.IXmlSerializer<System.Collections.Generic.Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>>
        {
            /// <summary>
            /// The outer serializer that this helper for Uri-keyed TranscriptionistFeedbackView
            /// dictionaries delegates per-item work to.
            /// </summary>
            private SettingsXmlObjectSerializer parent;

            public __InternalSerializer18(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
        }
    }
}
