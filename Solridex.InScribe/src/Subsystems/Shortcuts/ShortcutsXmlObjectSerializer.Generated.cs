/*
 * Serializes the Shortcuts root and its CustomShortcuts list, and completes the partial serializer
 * whose other half handles single Shortcut entries. Root, list and item follow one contract: the
 * caller opens an element, and the serializer writes its children and closes it. A nested list
 * serializer holds the outer instance and calls back into its Shortcut methods through the
 * interface, so each list item is read and written like a lone Shortcut. Reading descends from
 * Shortcuts to CustomShortcuts to Shortcut, and each level skips nodes it does not know.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Shortcuts;

public partial class ShortcutsXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts> {
    /// <summary>
    /// Built in the constructor of the other part, this handles the CustomShortcuts element.
    /// </summary>
    private Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>> internalSerializer1;

    async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts>.SerializeAsync(Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts element, System.Xml.XmlWriter xmlWriter) {
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null) {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        // A null list writes nothing, but an empty list still writes an empty CustomShortcuts
        // element.
        if (element.CustomShortcuts != null) {
            xmlWriter.WriteStartElement("CustomShortcuts", NAMESPACE_Settings);
            // The list serializer closes CustomShortcuts, and the WriteEndElement below then
            // closes the element the caller opened.
            await internalSerializer1.SerializeAsync(element.CustomShortcuts, xmlWriter);
        }
        xmlWriter.WriteEndElement();
    }

    async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
        // The constructor already supplies an empty list, so input without CustomShortcuts yields
        // an empty list, not null.
        Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts data = new Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcuts();

        if (xmlReader.IsStartElement() == false) {
            throw new System.InvalidOperationException();
        }

        var isEmptyElement = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || isEmptyElement) {
            return data;
        }

        for (; ; ) {
            switch (xmlReader.NodeType) {
                case System.Xml.XmlNodeType.EndElement:
                    // Consumes the end tag of the Shortcuts element itself; nested end tags are
                    // consumed by the nested calls.
                    xmlReader.ReadEndElement();
                    return data;
                case System.Xml.XmlNodeType.Element: {
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "CustomShortcuts": {
                                        // A second CustomShortcuts element replaces the list read
                                        // from the first.
                                        data.CustomShortcuts = await internalSerializer1.DeserializeAsync(xmlReader);
                                        break;
                                    }
                                default: {
                                        await xmlReader.SkipAsync();
                                        break;
                                    }
                            }
                        }
                        else {
                            // Elements from other namespaces are skipped whole, including their
                            // content.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    }
                default: {
                        await xmlReader.SkipAsync();
                        break;
                    }
            }
        }
    }

    private class __InternalSerializer1 : Solridex.Core.IXmlSerializer<List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>> {
        /// <summary>
        /// Needed because the Shortcut methods are explicit interface implementations on the outer
        /// class, reachable only through a cast.
        /// </summary>
        private ShortcutsXmlObjectSerializer parent;

        public __InternalSerializer1(ShortcutsXmlObjectSerializer parent) {
            this.parent = parent;
        }

        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>>.SerializeAsync(System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> element, System.Xml.XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null) {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            foreach (var item in element) {
                // Null entries are dropped, so a list like [a, null, b] writes two Shortcut
                // elements and reads back with two items.
                if (item != null) {
                    xmlWriter.WriteStartElement("Shortcut", NAMESPACE_Settings);
                    // The Shortcut serializer closes the Shortcut element opened just above.
                    await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>)parent).SerializeAsync(item, xmlWriter);
                }
            }
            // Closes the CustomShortcuts element opened by the root serializer.
            xmlWriter.WriteEndElement();
        }

        async System.Threading.Tasks.Task<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>> Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> data = new System.Collections.Generic.List<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>();

            if (xmlReader.IsStartElement() == false) {
                throw new System.InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) {
                return data;
            }

            for (; ; ) {
                switch (xmlReader.NodeType) {
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    case System.Xml.XmlNodeType.Element: {
                            if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                                switch (xmlReader.LocalName) {
                                    case "Shortcut": {
                                            // Each Shortcut element becomes one item, in document
                                            // order. Duplicates are all kept, and an empty
                                            // Shortcut tag adds an item with null Id and
                                            // KeyGesture.
                                            var child = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>)parent).DeserializeAsync(xmlReader);
                                            data.Add(child);
                                            break;
                                        }
                                    default: {
                                            await xmlReader.SkipAsync();
                                            break;
                                        }
                                }
                            }
                            else {
                                await xmlReader.SkipAsync();
                            }
                            break;
                        }
                    // Text, whitespace and comments between items are skipped.
                    default: {
                            await xmlReader.SkipAsync();
                            break;
                        }
                }
            }
        }
    }
}
