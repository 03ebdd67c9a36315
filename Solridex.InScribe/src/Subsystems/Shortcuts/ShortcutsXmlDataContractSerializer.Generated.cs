/*
 * Writes and reads one Shortcut as XML in the Settings namespace, and hands its KeyGesture to a
 * separate key-gesture serializer. The caller must already have opened the Shortcut element.
 * SerializeAsync fills that element and closes it. DeserializeAsync starts on the Shortcut start
 * tag, reads known children by local name, skips everything else and leaves the reader after the
 * end tag.
 */
namespace Solridex.InScribe.Subsystems.Shortcuts;

public partial class ShortcutsXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> {
    public const string NAMESPACE_Settings = "http://solridex.com/InScribe/6/Shortcuts";

    private Solridex.Core.IXmlSerializer<System.Windows.Input.KeyGesture> externalSerializer0;

    public ShortcutsXmlObjectSerializer() {
        externalSerializer0 = new Solridex.InScribe.XmlSerializers.KeyGestureXmlSerializer();
        // Declared in the other part of this partial class. It receives this instance so that list
        // items go back through the Shortcut methods here.
        internalSerializer1 = new __InternalSerializer1(this);
    }

    async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>.SerializeAsync(Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut element, System.Xml.XmlWriter xmlWriter) {
        // Declares the Settings prefix on the first element written while it is unbound, so nested
        // calls find it bound and write no attribute. It must come before any child, because it is
        // an attribute of the element the caller opened.
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null) {
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }
        // Null members are left out, so they read back as null.
        if (element.Id != null) {
            xmlWriter.WriteElementString("Id", NAMESPACE_Settings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id));
        }
        if (element.KeyGesture != null) {
            xmlWriter.WriteStartElement("KeyGesture", NAMESPACE_Settings);
            await externalSerializer0.SerializeAsync(element.KeyGesture, xmlWriter);
        }
        // Closes the element the caller opened.
        xmlWriter.WriteEndElement();
    }

    async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
        Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut data = new Solridex.InScribe.Subsystems.Shortcuts.Entities.Shortcut();

        // IsStartElement first moves past whitespace and comments, and anything other than a start
        // tag is rejected.
        if (xmlReader.IsStartElement() == false) {
            throw new System.InvalidOperationException();
        }

        var isEmptyElement = xmlReader.IsEmptyElement;

        // For an empty tag, Read steps past it, so a Shortcut with null Id and KeyGesture is
        // returned with the reader already beyond the tag.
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
                                case "Id": {
                                        // Consumes the whole Id element, so the loop resumes on
                                        // the next node; a repeated Id overwrites the earlier one.
                                        data.Id = xmlReader.ReadElementContentAsString();
                                        break;
                                    }
                                case "KeyGesture": {
                                        data.KeyGesture = await externalSerializer0.DeserializeAsync(xmlReader);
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
                default: {
                        await xmlReader.SkipAsync();
                        break;
                    }
            }
        }
    }
}
