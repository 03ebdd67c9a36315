/*
 * Converts settings collections to and from XML for the outer SettingsXmlObjectSerializer, and
 * declares several plain settings entities. Each nested serializer handles one collection type.
 * When writing, it assumes its caller has already opened the collection's element, declares the
 * Settings namespace prefix on it if needed, and emits one child element per non-null item. Item
 * bodies go to the outer serializer through its IXmlSerializer interface for that item type, or
 * strings are written directly; the serializer then closes the collection element. When reading,
 * it expects the reader on the collection's start element, collects matching children in document
 * order, skips everything else, and consumes the closing tag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
    public partial class SettingsXmlObjectSerializer
    {
        private partial class __InternalSerializer18
        {
            /// <summary>
            /// Writes only the dictionary's values, never its keys, because reading rebuilds each
            /// key from the value's Transcriptionist property. Entries with a null value are
            /// dropped, and elements appear in the dictionary's enumeration order.
            /// </summary>
            async Task IXmlSerializer<Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>>.SerializeAsync(Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView> element, XmlWriter xmlWriter)
            {
            // LookupPrefix returns null when the namespace is not yet in scope, so the prefix is
            // declared once on the collection element and child elements reuse it. This must run
            // before any child is written, because attributes can only be added while the start
            // tag is still open.
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (KeyValuePair<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView> item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView __item = item.Value;
                    // A null value produces no element at all, so that entry is lost on a round
                    // trip instead of being read back as null.
                    if (__item != null)
                    {
                        // No end tag is written here; closing the FeedbackView element is left to
                        // the item serializer, just as this method closes the collection element
                        // its own caller opened.
                        xmlWriter.WriteStartElement("FeedbackView", NAMESPACE_Settings);
                        // The explicit cast requires the outer serializer to implement
                        // IXmlSerializer for the item type; if it does not, the cast throws
                        // InvalidCastException at run time.
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                // Closes the collection element that the caller opened. The caller must therefore
                // not write its own end tag, or it would close the enclosing element instead.
                xmlWriter.WriteEndElement();
            }
            /// <summary>
            /// Returns an empty dictionary for an empty or childless collection element. It throws
            /// InvalidOperationException when, after skipping leading whitespace and comments, the
            /// reader is not on a start element.
            /// </summary>
            async Task<Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>> IXmlSerializer<Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>>.DeserializeAsync(XmlReader xmlReader)
            {
                Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView> data = new Dictionary<System.Uri, Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                // The flag must be captured before Read, because after Read the reader sits on the
                // next node and IsEmptyElement describes that node instead.
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // For a self-closing tag such as an empty FeedbackView collection written as one
                // tag, isEmptyElement is true. Read moves past it and the empty dictionary is
                // returned without looking for an end tag. A false result from Read, at end of
                // input, also returns early.
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                // The loop has no counter; the only exit is the return after the collection's
                // closing tag in the EndElement case.
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Both the namespace and the local name must match exactly and
                            // case-sensitively. An element called FeedbackView in another
                            // namespace goes to the skip branch.
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "FeedbackView")
                            {
                                // The loop relies on this call consuming the whole FeedbackView
                                // element, end tag included. Otherwise the next iteration would
                                // see that element's leftover nodes.
                                Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>)parent).DeserializeAsync(xmlReader);
                                // Uses the indexer rather than Add, so two elements with the same
                                // Transcriptionist keep only the later one instead of throwing. A
                                // null Transcriptionist makes the Dictionary indexer throw
                                // ArgumentNullException.
                                data[__value.Transcriptionist] = __value;
                                break;
                            }
                            else
                            {
                                // SkipAsync on an element moves past it and its entire subtree.
                                // Any FeedbackView nested inside an unrecognised element is
                                // therefore ignored too.
                                await xmlReader.SkipAsync();
                                break;
                            }
                        case XmlNodeType.EndElement:
                            // This EndElement is the collection's own closing tag, since every
                            // child element is consumed whole. Reading it leaves the reader on the
                            // node after the collection for the caller.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // Text, whitespace, comments and processing instructions between items
                            // land here. SkipAsync on a non-element node advances one node.
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the DataGridColumnSettings list, writing each item as an element named Column
        /// rather than after its type. A list keeps order and duplicates, unlike the keyed
        /// dictionary above.
        /// </summary>
        private class __InternalSerializer19 : IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>>
        {
            /// <summary>
            /// Outer serializer that provides the per-item conversion through its IXmlSerializer
            /// implementations.
            /// </summary>
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer19(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// Writes items in list order and drops nulls. For example, the list [a, null, b]
            /// produces two Column elements and reads back as [a, b].
            /// </summary>
            async Task IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>>.SerializeAsync(List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings __item = item;
                    if (__item != null)
                    {
                        // The literal Column here must stay identical to the one tested when
                        // reading, or written columns would be skipped on load.
                        xmlWriter.WriteStartElement("Column", NAMESPACE_Settings);
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            async Task<List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>> IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings> data = new List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // Same empty-element shortcut as the dictionary reader: an empty collection tag
                // yields an empty list rather than null.
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only Column elements in the Settings namespace are treated as items;
                            // anything else in the collection is discarded.
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "Column")
                            {
                                Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>)parent).DeserializeAsync(xmlReader);
                                // Add appends in document order, so the list comes back in the
                                // order the columns were written, duplicates included.
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
                        case XmlNodeType.EndElement:
                            // Consumes the collection's own end tag, which ends the read.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the HeaderConfigurationSettings list; here the item element carries the same
        /// name as the entity type.
        /// </summary>
        private class __InternalSerializer20 : IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>>
        {
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer20(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// Item order is preserved and null entries are omitted, so the count read back can be
            /// lower than the count written.
            /// </summary>
            async Task IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>>.SerializeAsync(List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings __item = item;
                    if (__item != null)
                    {
                        // The element name must match the one checked while reading; changing only
                        // one side makes saved headers unreadable.
                        xmlWriter.WriteStartElement("HeaderConfigurationSettings", NAMESPACE_Settings);
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                // Ends the collection element the caller began; the caller should not close it
                // again.
                xmlWriter.WriteEndElement();
            }
            async Task<List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>> IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings> data = new List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // Returns early with an empty list for a self-closing collection element or when
                // Read reaches end of input.
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "HeaderConfigurationSettings")
                            {
                                // The item serializer must leave the reader just past the item's
                                // end tag so that the switch sees the next sibling.
                                Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>)parent).DeserializeAsync(xmlReader);
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // Non-element nodes between items are stepped over without affecting
                            // the result.
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Handles a list of strings stored as Action elements, written and read inline instead of
        /// through the outer serializer.
        /// </summary>
        private class __InternalSerializer21 : IXmlSerializer<List<System.String>>
        {
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer21(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// No await occurs in this method, so it completes synchronously and returns a
            /// completed task.
            /// </summary>
            async Task IXmlSerializer<List<System.String>>.SerializeAsync(List<System.String> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (System.String item in element)
                {
                    System.String __item = item;
                    // Null strings are skipped. Each other string passes through
                    // RemoveInvalidXmlCharacters before being written, so what is read back is
                    // that transformed text, not necessarily the original. An empty string yields
                    // an Action element with no content.
                    if (__item != null)
                        xmlWriter.WriteElementString("Action", NAMESPACE_Settings, __item.RemoveInvalidXmlCharacters());
                }
                // Closes the collection element opened by the caller, after all Action children.
                xmlWriter.WriteEndElement();
            }
            async Task<List<System.String>> IXmlSerializer<List<System.String>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<System.String> data = new List<System.String>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "Action")
                            {
                                // ReadElementContentAsString returns the text and moves past the
                                // Action end tag, so no further skip is needed. An empty Action
                                // element yields an empty string, and one holding child elements
                                // makes it throw XmlException.
                                System.String __value = xmlReader.ReadElementContentAsString();
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Reaching the collection's closing tag ends the read with the strings
                            // in document order.
                            return data;
                        default:
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the AuthorPlaybackSettings list. Because this is a list rather than a dictionary
        /// keyed by Author, several entries with the same Author survive a round trip.
        /// </summary>
        private class __InternalSerializer22 : IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>>
        {
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer22(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// Nulls are skipped and order is kept, with each item's body written by the outer
            /// serializer.
            /// </summary>
            async Task IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>>.SerializeAsync(List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings __item = item;
                    if (__item != null)
                    {
                        // Opens the item element; the delegated call below is responsible for its
                        // end tag.
                        xmlWriter.WriteStartElement("AuthorPlaybackSettings", NAMESPACE_Settings);
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            async Task<List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>> IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings> data = new List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Element name and namespace must both match the ones written above
                            // for an entry to be loaded.
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "AuthorPlaybackSettings")
                            {
                                Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>)parent).DeserializeAsync(xmlReader);
                                // Entries are appended as read, with no check for repeated
                                // authors.
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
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
        /// <summary>
        /// Handles the DictionaryFileSettings list, one DictionaryFileSettings element per non-null
        /// entry.
        /// </summary>
        private class __InternalSerializer23 : IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>>
        {
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer23(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// Relies on the caller having opened the collection element and on the outer
            /// serializer closing each item element.
            /// </summary>
            async Task IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>>.SerializeAsync(List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings __item = item;
                    if (__item != null)
                    {
                        // The name written here is the only one the reader accepts as an item.
                        xmlWriter.WriteStartElement("DictionaryFileSettings", NAMESPACE_Settings);
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            async Task<List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>> IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings> data = new List<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // An empty collection tag returns an empty list, never null.
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "DictionaryFileSettings")
                            {
                                Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>)parent).DeserializeAsync(xmlReader);
                                // Each parsed entry is appended, so file settings come back in the
                                // order they were saved.
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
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
        /// <summary>
        /// Handles the FootPedalDeviceButtonMapping list; the order of mappings in the list is
        /// preserved through writing and reading.
        /// </summary>
        private class __InternalSerializer24 : IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>>
        {
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer24(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>>.SerializeAsync(List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                // Entries that are null are omitted rather than written as empty elements.
                foreach (Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping __item = item;
                    if (__item != null)
                    {
                        xmlWriter.WriteStartElement("FootPedalDeviceButtonMapping", NAMESPACE_Settings);
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            async Task<List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>> IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping> data = new List<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Any other element inside the collection is skipped together with its
                            // children.
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "FootPedalDeviceButtonMapping")
                            {
                                Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>)parent).DeserializeAsync(xmlReader);
                                // Duplicate mappings are kept; no de-duplication happens while
                                // reading.
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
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
        /// <summary>
        /// Handles the MTNoteSettings list with the same write and read contract as the other list
        /// serializers here.
        /// </summary>
        private class __InternalSerializer25 : IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>>
        {
            private SettingsXmlObjectSerializer parent;
            public __InternalSerializer25(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            async Task IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>>.SerializeAsync(List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings> element, XmlWriter xmlWriter)
            {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);}
                foreach (Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings item in element)
                {
                    Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings __item = item;
                    if (__item != null)
                    {
                        // The element name MTNoteSettings must match the name tested while
                        // reading.
                        xmlWriter.WriteStartElement("MTNoteSettings", NAMESPACE_Settings);
                        await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>)parent).SerializeAsync(__item, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            async Task<List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>> IXmlSerializer<List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>>.DeserializeAsync(XmlReader xmlReader)
            {
                List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings> data = new List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>();
                if (!xmlReader.IsStartElement())
                    throw new InvalidOperationException();
                bool isEmptyElement = xmlReader.IsEmptyElement;
                if (!(xmlReader.Read() && !isEmptyElement))
                    return data;
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings && xmlReader.LocalName == "MTNoteSettings")
                            {
                                // The cast to the item interface fails with InvalidCastException
                                // if the outer serializer lacks an MTNoteSettings implementation.
                                Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings __value = await ((IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>)parent).DeserializeAsync(xmlReader);
                                data.Add(__value);
                                break;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                break;
                            }
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consuming the end tag here hands the reader back positioned after
                            // the collection.
                            return data;
                        default:
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
    }
}
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    /// <summary>
    /// Window placement values for this window; every member is nullable, so each coordinate, size
    /// or the maximised flag can be absent independently.
    /// </summary>
    public class ArtifactSearchSettings : IWindowState
    {

        /// <summary>
        /// Position and size are doubles, so fractional values are kept as is.
        /// </summary>
        public System.Nullable<double> Left { get; set; }
        public System.Nullable<double> Top { get; set; }
        public System.Nullable<double> Height { get; set; }

        public System.Nullable<double> Width { get; set; }

        public System.Nullable<System.Boolean> IsMaximized { get; set; }
    }
    /// <summary>
    /// Same window-state shape as the other IWindowState types here, with nothing initialised by a
    /// constructor, so all members start as null.
    /// </summary>
    public class AssociateDetailsSettings : IWindowState
    {

        public System.Nullable<double> Left { get; set; }
        public System.Nullable<double> Top { get; set; }
        public System.Nullable<double> Height { get; set; }

        public System.Nullable<double> Width { get; set; }

        public System.Nullable<System.Boolean> IsMaximized { get; set; }
    }
    /// <summary>
    /// Another IWindowState holder whose five values all start as null until assigned.
    /// </summary>
    public class AssociateSearchSettings : IWindowState
    {

        public System.Nullable<double> Left { get; set; }
        public System.Nullable<double> Top { get; set; }
        public System.Nullable<double> Height { get; set; }

        public System.Nullable<double> Width { get; set; }

        public System.Nullable<System.Boolean> IsMaximized { get; set; }
    }
    /// <summary>
    /// Two optional flags whose defaults are set by the constructor rather than left null.
    /// </summary>
    public class AssociateSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings" /> class.
        /// </summary>
        public AssociateSettings()
        {
            // A newly constructed instance reports false for both flags. Null appears only if
            // something assigns it later.
            AutoSearchOnNewCopy = new System.Nullable<System.Boolean>(false);
            PunctuateGreeting = new System.Nullable<System.Boolean>(false);
        }

        public System.Nullable<System.Boolean> AutoSearchOnNewCopy { get; set; }

        public System.Nullable<System.Boolean> PunctuateGreeting { get; set; }
    }
    /// <summary>
    /// Per-author playback values, with Rate and Volume given defaults in the constructor and
    /// Author left unset.
    /// </summary>
    public class AuthorPlaybackSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings" /> class.
        /// </summary>
        public AuthorPlaybackSettings()
        {
            // Parsing with the invariant culture makes the dot always the decimal separator,
            // whatever the current culture. Decimal keeps the scale of the text, so Rate equals 1
            // but prints as 1.0000, and Volume prints as 1.0.
            Rate = new System.Nullable<decimal>(decimal.Parse("1.0000", System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
            Volume = new System.Nullable<decimal>(decimal.Parse("1.0", System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Author has no default, so it stays null on a new instance until assigned.
        /// </summary>
        public System.Uri Author { get; set; }
        public System.Nullable<decimal> Rate { get; set; }

        public System.Nullable<decimal> Volume { get; set; }
    }
}
