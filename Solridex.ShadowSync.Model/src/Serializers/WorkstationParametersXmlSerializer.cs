/*
 * Writes and reads a WorkstationParameters record as XML: string fields for network,
 * operating-system and hardware identifiers, plus a list of SecurityData entries. Each serializer
 * here writes only the children of an element whose start tag its caller has already written, then
 * closes that element itself. Each deserializer expects the reader on the element's start tag and
 * consumes it through its end tag. The top-level methods hand the SecurityData list to a nested
 * list serializer, which calls back into this class's SecurityData implementation for every item,
 * while the Type enum goes through a validating enum serializer.
 */
namespace Solridex.ShadowSync.Model.Serializers
{
    using Solridex.Core;
    using Solridex.Core.XmlSerializers;
    using ShadowSync.Model;
    using System.Xml;

    /// <summary>
    /// Both interfaces are implemented explicitly, so each Serialize/Deserialize pair is reachable
    /// only through a reference of the matching interface type.
    /// </summary>
    public class WorkstationParametersXmlSerializer : Solridex.Core.IXmlSerializer<WorkstationParameters>, Solridex.Core.IXmlSerializer<SecurityData>
    {
        private Solridex.Core.IXmlSerializer<SecurityDataType> externalSerializer0;
        /// <summary>
        /// Handles the list stored in WorkstationParameters.SecurityData; the constructor sets it
        /// to the nested class below.
        /// </summary>
        private Solridex.Core.IXmlSerializer<System.Collections.Generic.List<SecurityData>> internalSerializer1;

        public WorkstationParametersXmlSerializer()
        {
            this.externalSerializer0 = new Solridex.Core.XmlSerializers.ValidatingEnumSerializer<SecurityDataType>();
            // Passing this lets the list serializer reuse this instance's SecurityData methods for
            // every item, and it is built once per instance.
            this.internalSerializer1 = new __InternalSerializer1(this);
        }

        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<WorkstationParameters>.SerializeAsync(WorkstationParameters element, System.Xml.XmlWriter xmlWriter)
        {
            // Each string property is written only when non-null, after
            // RemoveInvalidXmlCharacters; a missing element on read leaves the property as a new
            // WorkstationParameters has it.
            if (element.InstallationTrackingIdentifier != null)
            {
                xmlWriter.WriteElementString("InstallationTrackingIdentifier", element.InstallationTrackingIdentifier.RemoveInvalidXmlCharacters());
            }

            if (element.MacAddress != null)
            {
                xmlWriter.WriteElementString("MacAddress", element.MacAddress.RemoveInvalidXmlCharacters());
            }

            if (element.IPv4Address != null)
            {
                xmlWriter.WriteElementString("IPv4Address", element.IPv4Address.RemoveInvalidXmlCharacters());
            }

            if (element.DomainName != null)
            {
                xmlWriter.WriteElementString("DomainName", element.DomainName.RemoveInvalidXmlCharacters());
            }

            if (element.FullyQualifiedDomainName != null)
            {
                xmlWriter.WriteElementString("FullyQualifiedDomainName", element.FullyQualifiedDomainName.RemoveInvalidXmlCharacters());
            }

            if (element.WindowsMachineGuid != null)
            {
                xmlWriter.WriteElementString("WindowsMachineGuid", element.WindowsMachineGuid.RemoveInvalidXmlCharacters());
            }

            if (element.WindowsSerialNumber != null)
            {
                xmlWriter.WriteElementString("WindowsSerialNumber", element.WindowsSerialNumber.RemoveInvalidXmlCharacters());
            }

            if (element.WindowsVersion != null)
            {
                xmlWriter.WriteElementString("WindowsVersion", element.WindowsVersion.RemoveInvalidXmlCharacters());
            }

            if (element.CpuID != null)
            {
                xmlWriter.WriteElementString("CpuID", element.CpuID.RemoveInvalidXmlCharacters());
            }

            if (element.BiosSerialNumber != null)
            {
                xmlWriter.WriteElementString("BiosSerialNumber", element.BiosSerialNumber.RemoveInvalidXmlCharacters());
            }

            if (element.MotherboardSerialNumber != null)
            {
                xmlWriter.WriteElementString("MotherboardSerialNumber", element.MotherboardSerialNumber.RemoveInvalidXmlCharacters());
            }

            if (element.SecurityData != null)
            {
                // The wrapper is opened here and closed by the list serializer after its items, so
                // the output nests one SecurityData child per item inside an outer SecurityData
                // element.
                xmlWriter.WriteStartElement("SecurityData");
                await this.internalSerializer1.SerializeAsync(element.SecurityData, xmlWriter);
            }

            // Closes the element the caller opened before this call, so the caller must not close
            // it again or the writer ends one level too high.
            xmlWriter.WriteEndElement();
        }

        async System.Threading.Tasks.Task<WorkstationParameters> Solridex.Core.IXmlSerializer<WorkstationParameters>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            var data = new WorkstationParameters();

            // IsStartElement first moves past whitespace, comments and processing instructions, so
            // the reader must be on or just before this record's start tag; text or an end tag
            // there throws.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            // Read before calling Read, because afterwards IsEmptyElement describes the next node;
            // for <WorkstationParameters/>, Read steps past the whole element and a record with no
            // fields set is returned.
            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!(xmlReader.Read()) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {
                // Every arm either consumes a node or returns, so the loop always moves forward;
                // ReadElementContentAsString takes the child's text and leaves the reader after
                // the child's end tag.
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        switch (xmlReader.LocalName)
                        {
                            case "InstallationTrackingIdentifier":
                                data.InstallationTrackingIdentifier = xmlReader.ReadElementContentAsString();
                                break;

                            case "MacAddress":
                                data.MacAddress = xmlReader.ReadElementContentAsString();
                                break;

                            case "IPv4Address":
                                data.IPv4Address = xmlReader.ReadElementContentAsString();
                                break;

                            case "DomainName":
                                data.DomainName = xmlReader.ReadElementContentAsString();
                                break;

                            case "FullyQualifiedDomainName":
                                data.FullyQualifiedDomainName = xmlReader.ReadElementContentAsString();
                                break;

                            case "WindowsMachineGuid":
                                data.WindowsMachineGuid = xmlReader.ReadElementContentAsString();
                                break;

                            case "WindowsSerialNumber":
                                data.WindowsSerialNumber = xmlReader.ReadElementContentAsString();
                                break;

                            case "WindowsVersion":
                                data.WindowsVersion = xmlReader.ReadElementContentAsString();
                                break;

                            case "CpuID":
                                data.CpuID = xmlReader.ReadElementContentAsString();
                                break;

                            case "BiosSerialNumber":
                                data.BiosSerialNumber = xmlReader.ReadElementContentAsString();
                                break;

                            case "MotherboardSerialNumber":
                                data.MotherboardSerialNumber = xmlReader.ReadElementContentAsString();
                                break;

                            case "SecurityData":
                                // The reader sits on the outer SecurityData wrapper, which the
                                // list deserializer consumes through its end tag.
                                data.SecurityData = await this.internalSerializer1.DeserializeAsync(xmlReader);
                                break;

                            // Unrecognised child elements are skipped with all their content;
                            // continue restarts the while loop, so the break after the inner
                            // switch is not reached.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                        break;
                    // Since each child is consumed whole, the first end tag reached at this level
                    // is this record's own, and ReadEndElement steps past it so the caller resumes
                    // on the next sibling.
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    // Text, whitespace and comments between children are skipped.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        /// <summary>
        /// Writes Name, Type, UpToDate and Enabled as children of the element the caller opened,
        /// then closes it; the list serializer calls this once per non-null item.
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<SecurityData>.SerializeAsync(SecurityData element, System.Xml.XmlWriter xmlWriter)
        {
            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", element.Name.RemoveInvalidXmlCharacters());
            }

            switch (element.Type)
            {
                default: // always serialize value types; this prevents problems with deserialization default values for value types
                    // Type is written even at its default value, unlike the nullable fields; its
                    // start tag is opened here and is not closed in this method, as the enum
                    // serializer writes the content.
                    xmlWriter.WriteStartElement("Type");
                    await this.externalSerializer0.SerializeAsync(element.Type, xmlWriter);
                    break;
            }

            if (element.UpToDate != null)
            {
                // bool.ToString yields True or False; a null value omits the element, so it reads
                // back as null.
                xmlWriter.WriteElementString("UpToDate", element.UpToDate.Value.ToString());
            }

            if (element.Enabled != null)
            {
                xmlWriter.WriteElementString("Enabled", element.Enabled.Value.ToString());
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Uses the same read loop as the WorkstationParameters deserializer; an entry without a
        /// Type child keeps the Type of a new SecurityData.
        /// </summary>
        async System.Threading.Tasks.Task<SecurityData> Solridex.Core.IXmlSerializer<SecurityData>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            var data = new SecurityData();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            if (!(xmlReader.Read()) || isEmptyElement)
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        switch (xmlReader.LocalName)
                        {
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                break;

                            case "Type":
                                // The enum serializer receives the reader on the Type start tag
                                // and is left to consume that element.
                                data.Type = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                break;

                            case "UpToDate":
                                data.UpToDate = xmlReader.ReadElementContentAsNullableBoolean();
                                break;

                            case "Enabled":
                                data.Enabled = xmlReader.ReadElementContentAsNullableBoolean();
                                break;

                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        
        /// <summary>
        /// Serializes the SecurityData list; it holds the parent because the parent's SecurityData
        /// methods are explicit interface members and must be reached by casting to that interface.
        /// </summary>
        private class __InternalSerializer1 : Solridex.Core.IXmlSerializer<System.Collections.Generic.List<SecurityData>>
        {
            private WorkstationParametersXmlSerializer parent;

            public __InternalSerializer1(WorkstationParametersXmlSerializer parent)
            {
                this.parent = parent;
            }

            async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.List<SecurityData>>.SerializeAsync(System.Collections.Generic.List<SecurityData> element, System.Xml.XmlWriter xmlWriter)
            {
                // Null entries are dropped without a placeholder, so a list [a, null, b] writes
                // two children and reads back as [a, b]; an empty list closes the wrapper with no
                // children and reads back as an empty list.
                foreach (var item in (System.Collections.Generic.List<SecurityData>)element)
                {
                    if (item != null)
                    {
                        xmlWriter.WriteStartElement("SecurityData");
                        // Each item's start tag is opened here and closed by the parent's
                        // SecurityData serializer.
                        await ((Solridex.Core.IXmlSerializer<SecurityData>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }

                // Closes the outer wrapper opened by the WorkstationParameters serializer.
                xmlWriter.WriteEndElement();
            }

            async System.Threading.Tasks.Task<System.Collections.Generic.List<SecurityData>> Solridex.Core.IXmlSerializer<System.Collections.Generic.List<SecurityData>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                var data = new System.Collections.Generic.List<SecurityData>();

                if (!xmlReader.IsStartElement())
                {
                    throw new System.InvalidOperationException();
                }

                var isEmptyElement = xmlReader.IsEmptyElement;

                if (!(xmlReader.Read()) || isEmptyElement)
                {
                    return data;
                }

                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            switch (xmlReader.LocalName)
                            {
                                // Items are appended in document order; children with any other
                                // name are skipped and not added.
                                case "SecurityData":
                                    var item = await ((Solridex.Core.IXmlSerializer<SecurityData>)this.parent).DeserializeAsync(xmlReader);
                                    data.Add(item);
                                    break;

                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            await xmlReader.SkipAsync();
                            continue;
                    }
                }
            }
        }

    }
}
