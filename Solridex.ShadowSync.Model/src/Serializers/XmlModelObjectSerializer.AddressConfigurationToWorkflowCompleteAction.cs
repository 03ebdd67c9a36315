/*
 * Converts several model types to and from XML through explicit IXmlSerializer<T> implementations
 * on the partial XmlModelObjectSerializer class. Each serializer assumes the caller has already
 * written the element's start tag. It adds attributes or child elements only for non-null
 * properties, then closes that element itself. Each deserializer starts on the element, fills a
 * new instance from the children or attributes it recognises, skips everything else, and leaves
 * the reader just past the element. Nested values are handled by casting this to another
 * IXmlSerializer<T> or by calling a serializer field, so the same open-then-close contract carries
 * through each level. The async reader calls need a reader created with XmlReaderSettings.Async
 * enabled.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Solridex.Core;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <remarks/>
    public partial class XmlModelObjectSerializer
    {
        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="AddressConfiguration"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<AddressConfiguration> IXmlSerializer<AddressConfiguration>.DeserializeAsync(XmlReader xmlReader)
        {
            // Starts from a new instance. A label with no matching child element keeps its
            // constructor value, and this same instance is what the early exits below return.
            var data = new AddressConfiguration();

            // IsStartElement first calls MoveToContent, which skips whitespace, comments and
            // processing instructions. The check therefore fails only when the next content node
            // is not an element, such as a closing tag or the end of input, and the method throws
            // instead of returning an empty object.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // Captured before Read, because afterwards the reader sits on the following node and
            // can no longer report whether the element was written as a self-closing tag.
            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                // A self-closing element has no EndElement node. Looping here would treat the
                // siblings after it as children, so the default instance is returned at once. The
                // same happens when Read finds no more input.
                return data;
            }

            // Each pass handles one node directly under the element. Every branch either consumes
            // a whole node or returns, so the reader advances without an explicit Read call. The
            // only return inside the loop is at the element's closing tag.
            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Children match on namespace and local name together. An Address1Label
                        // element in any other namespace is skipped rather than read.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                // The order of children does not matter, and a repeated name
                                // overwrites the earlier value. For example, for a CityLabel child
                                // containing Town, ReadElementContentAsStringAsync returns "Town"
                                // and leaves the reader on the node after that child's closing
                                // tag.
                                case "Address1Label":
                                    data.Address1Label = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "Address2Label":
                                    data.Address2Label = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "Address3Label":
                                    data.Address3Label = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "CityLabel":
                                    data.CityLabel = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "StateLabel":
                                    data.StateLabel = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "ZipLabel":
                                    data.ZipLabel = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "CompanyLabel":
                                    data.CompanyLabel = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                case "CountryLabel":
                                    data.CountryLabel = await xmlReader.ReadElementContentAsStringAsync();
                                    break;

                                // An unrecognised child is skipped together with its whole
                                // subtree, so XML carrying extra elements still loads.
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

                    case XmlNodeType.EndElement:
                        // Consumes this element's own closing tag. This leaves the caller's reader
                        // on the next sibling, which is what nested deserializers such as the
                        // NameConstruct call rely on.
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    // Text, whitespace, comments and other non-element nodes directly inside the
                    // element are discarded.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="ClientUserContactInfo"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<ClientUserContactInfo>.SerializeAsync(ClientUserContactInfo element, XmlWriter xmlWriter)
        {
            // Declares the ShadowSync prefix on the element the caller already opened, and only
            // when no enclosing element has bound it, so nested elements do not repeat the
            // declaration. It must come before any child, because attributes can only be added
            // while the start tag is still open.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // A null Email writes nothing, so the output is an empty element. Reading it back
            // gives an instance whose Email keeps its constructor value.
            if (element.Email != null)
            {
                xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
            }

            // Closes the element the caller opened. Callers write only the start tag, as the
            // InTouchUser serializer does for Name.
            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="ClientUserContactInfo"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<ClientUserContactInfo> IXmlSerializer<ClientUserContactInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new ClientUserContactInfo();

            // Throws when the next content node is not an element. This is the same entry check
            // used by every deserializer in this class.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // Must be read before the Read call below moves the reader off the start tag.
            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only an Email child in the ShadowSync namespace is taken. For example,
                        // with an Email child holding a@b followed by an unknown child, the first
                        // branch stores "a@b", the unknown child is skipped, and the closing tag
                        // ends the loop.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            if (xmlReader.LocalName == "Email")
                            {
                                data.Email = await xmlReader.ReadElementContentAsStringAsync();
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }

                        break;

                    case XmlNodeType.EndElement:
                        // Leaves the reader after this element's closing tag, ready for whatever
                        // follows it in the parent.
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="InTouchUser"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<InTouchUser>.SerializeAsync(InTouchUser element, XmlWriter xmlWriter)
        {
            // InTouchUser children are written with a null namespace argument and no prefix
            // declaration. This matches the deserializer, which dispatches on local name alone.
            if (element.Id != null)
            {
                // Id is written through ToString and read back with ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", null, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Name != null)
            {
                // Only the start tag is written here. The NameConstruct serializer fills the Name
                // element and is expected to close it, following the convention of every
                // serializer in this file.
                xmlWriter.WriteStartElement("Name");
                await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
            }

            if (element.ClientCode != null)
            {
                xmlWriter.WriteElementString("ClientCode", null, element.ClientCode.RemoveInvalidXmlCharacters());
            }

            if (element.DictationId != null)
            {
                xmlWriter.WriteElementString("DictationId", null, element.DictationId.RemoveInvalidXmlCharacters());
            }

            if (element.UserName != null)
            {
                xmlWriter.WriteElementString("UserName", null, element.UserName.RemoveInvalidXmlCharacters());
            }

            if (element.DictationEmulationId != null)
            {
                // The nullable integers are written as .Value.ToString() digits and read back
                // through ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("DictationEmulationId", null, element.DictationEmulationId.Value.ToString());
            }

            if (element.InTouchDID != null)
            {
                xmlWriter.WriteElementString("InTouchDID", null, element.InTouchDID.RemoveInvalidXmlCharacters());
            }

            if (element.InTouchReviewPIN != null)
            {
                xmlWriter.WriteElementString("InTouchReviewPIN", null, element.InTouchReviewPIN.Value.ToString());
            }

            if (element.InTouchId != null)
            {
                xmlWriter.WriteElementString("InTouchId", null, element.InTouchId.RemoveInvalidXmlCharacters());
            }

            // UserId is the one property written without a null test, so every serialized
            // InTouchUser carries a UserId element.
            xmlWriter.WriteElementString("UserId", null, element.UserId.ToString());

            if (element.LocationId != null)
            {
                xmlWriter.WriteElementString("LocationId", null, element.LocationId.Value.ToString());
            }

            if (element.InTouchGreeting != null)
            {
                xmlWriter.WriteElementString("InTouchGreeting", null, element.InTouchGreeting.RemoveInvalidXmlCharacters());
            }

            // Close the opening tag of the element being written.
            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="InTouchUser"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<InTouchUser> IXmlSerializer<InTouchUser>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new InTouchUser();

            // Same entry check as the other deserializers: the reader must be on a start element
            // after MoveToContent.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            // There is no namespace test here, unlike the ShadowSync-bound types,
                            // so a child matches on its local name in any namespace.
                            var localName = xmlReader.LocalName;

                            switch (localName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Name":
                                    // The nested deserializer receives the reader on the Name
                                    // start tag and is expected to consume through its closing
                                    // tag, so the loop resumes on the next sibling.
                                    data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                    break;
                                case "ClientCode":
                                    data.ClientCode = await xmlReader.ReadElementContentAsStringAsync();
                                    break;
                                case "DictationId":
                                    data.DictationId = await xmlReader.ReadElementContentAsStringAsync();
                                    break;
                                case "UserName":
                                    data.UserName = await xmlReader.ReadElementContentAsStringAsync();
                                    break;
                                case "DictationEmulationId":
                                    data.DictationEmulationId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "InTouchDID":
                                    data.InTouchDID = await xmlReader.ReadElementContentAsStringAsync();
                                    break;
                                case "InTouchReviewPIN":
                                    data.InTouchReviewPIN = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "InTouchId":
                                    data.InTouchId = await xmlReader.ReadElementContentAsStringAsync();
                                    break;
                                case "UserId":
                                    // Unlike the nullable fields, UserId goes through
                                    // ReadElementContentAsInt, which throws when the content is
                                    // not an integer. If the element is absent, UserId keeps its
                                    // constructor value.
                                    data.UserId = xmlReader.ReadElementContentAsInt();
                                    break;
                                case "LocationId":
                                    data.LocationId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "InTouchGreeting":
                                    data.InTouchGreeting = await xmlReader.ReadElementContentAsStringAsync();
                                    break;
                                default:
                                    // Unknown children are skipped with their subtrees, so their
                                    // order and presence do not affect the known fields.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        break;

                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="LatentInformation"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<LatentInformation>.SerializeAsync(LatentInformation element, XmlWriter xmlWriter)
        {
            // LatentInformation children also use a null namespace argument, and its deserializer
            // likewise matches on local name only.
            if (element.LatentID != null)
            {
                xmlWriter.WriteElementString("LatentID", null, element.LatentID.Value.ToString());
            }

            if (element.Start != null)
            {
                xmlWriter.WriteStartElement("Start");
                // Start and End share externalSerializer1 for both writing and reading. Here only
                // the start tag is written, and that serializer is expected to close it.
                await externalSerializer1.SerializeAsync(element.Start, xmlWriter);
            }

            if (element.End != null)
            {
                xmlWriter.WriteStartElement("End");
                await externalSerializer1.SerializeAsync(element.End, xmlWriter);
            }

            if (element.SpeedupFactor != null)
            {
                // SpeedupFactor is written as integer text and read back with
                // ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("SpeedupFactor", null, element.SpeedupFactor.Value.ToString());
            }

            // Close the opening tag of the element being written.
            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="LatentInformation"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<LatentInformation> IXmlSerializer<LatentInformation>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new LatentInformation();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            var localName = xmlReader.LocalName;

                            // Dispatch is by local name alone, so a Start or End child in any
                            // namespace is handed to externalSerializer1.
                            switch (localName)
                            {
                                case "LatentID":
                                    data.LatentID = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "Start":
                                    // externalSerializer1 is called with the reader on the Start
                                    // start tag and must leave it past Start's closing tag, or the
                                    // loop would misread the following nodes.
                                    data.Start = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "End":
                                    data.End = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "SpeedupFactor":
                                    data.SpeedupFactor = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        break;

                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="DictationLatents"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<DictationLatents>.SerializeAsync(DictationLatents element, XmlWriter xmlWriter)
        {
            // Declares the prefix only if it is not already in scope, before any child is written.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            if (element.Latents != null)
            {
                // Latents is opened in the ShadowSync namespace to match the namespace test in the
                // deserializer. internalSerializer17 then writes its content and closes it.
                xmlWriter.WriteStartElement("Latents", NAMESPACE_ShadowSync);
                await internalSerializer17.SerializeAsync(element.Latents, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="DictationLatents"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<DictationLatents> IXmlSerializer<DictationLatents>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new DictationLatents();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // A Latents element outside the ShadowSync namespace is skipped, leaving
                        // Latents at its constructor value.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            if (xmlReader.LocalName == "Latents")
                            {
                                // internalSerializer17 reads the whole Latents element, including
                                // its closing tag.
                                data.Latents = await internalSerializer17.DeserializeAsync(xmlReader);
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }

                        break;

                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="Record"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<Record>.SerializeAsync(Record element, XmlWriter xmlWriter)
        {
            // Record carries its data only as attributes on the element the caller opened. Because
            // no child content follows, WriteEndElement closes it as a self-closing tag. Booleans
            // are written as "True" or "False", which bool.TryParse accepts without regard to
            // case, so they round-trip.
            if (element.StartOnDialAnswer != null)
            {
                xmlWriter.WriteAttributeString("startOnDialAnswer", null, element.StartOnDialAnswer.Value.ToString());
            }

            if (element.RecordSession != null)
            {
                xmlWriter.WriteAttributeString("recordSession", null, element.RecordSession.Value.ToString());
            }

            if (element.Redirect != null)
            {
                xmlWriter.WriteAttributeString("redirect", null, element.Redirect.Value.ToString());
            }

            if (element.MaxLength != null)
            {
                xmlWriter.WriteAttributeString("maxLength", null, element.MaxLength.Value.ToString());
            }

            if (element.Action != null)
            {
                // The string attributes are written exactly as given. A null property produces no
                // attribute, and reading it back leaves that property at its constructor value.
                xmlWriter.WriteAttributeString("action", null, element.Action);
            }

            if (element.CallbackUrl != null)
            {
                xmlWriter.WriteAttributeString("callbackUrl", null, element.CallbackUrl);
            }

            if (element.CallbackMethod != null)
            {
                xmlWriter.WriteAttributeString("callbackMethod", null, element.CallbackMethod);
            }

            if (element.Method != null)
            {
                xmlWriter.WriteAttributeString("method", null, element.Method);
            }

            // Close the opening tag of the element being written.
            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="Record"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<Record> IXmlSerializer<Record>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Record();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // Reading Attributes.
            if (xmlReader.AttributeCount != 0 && xmlReader.MoveToFirstAttribute())
            {
                do
                {
                    // Only attributes without a namespace are read. Namespace declarations belong
                    // to the xmlns namespace, so they are passed over here.
                    if (xmlReader.NamespaceURI == string.Empty)
                    {
                        var localName = xmlReader.LocalName;

                        // Attribute names not listed fall through the switch and are ignored. A
                        // repeated attribute is not possible in well-formed XML.
                        switch (localName)
                        {
                            case "startOnDialAnswer":
                                // An unparseable value clears the property instead of throwing.
                                // For example, startOnDialAnswer="true" gives true, while
                                // startOnDialAnswer="yes" fails TryParse and gives null.
                                if (bool.TryParse(await xmlReader.ReadContentAsStringAsync(), out bool startOnDialAnswerValue))
                                {
                                    data.StartOnDialAnswer = startOnDialAnswerValue;
                                }
                                else
                                {
                                    data.StartOnDialAnswer = null;
                                }

                                break;
                            case "recordSession":
                                if (bool.TryParse(await xmlReader.ReadContentAsStringAsync(), out bool recordSessionValue))
                                {
                                    data.RecordSession = recordSessionValue;
                                }
                                else
                                {
                                    data.RecordSession = null;
                                }

                                break;
                            case "redirect":
                                if (bool.TryParse(await xmlReader.ReadContentAsStringAsync(), out bool redirectValue))
                                {
                                    data.Redirect = redirectValue;
                                }
                                else
                                {
                                    data.Redirect = null;
                                }

                                break;
                            case "maxLength":
                                // maxLength="30" gives 30, while "30.5" or an empty value fails
                                // int.TryParse and leaves MaxLength null.
                                if (int.TryParse(await xmlReader.ReadContentAsStringAsync(), out int maxLengthValue))
                                {
                                    data.MaxLength = maxLengthValue;
                                }
                                else
                                {
                                    data.MaxLength = null;
                                }

                                break;
                            case "action":
                                data.Action = await xmlReader.ReadContentAsStringAsync();
                                break;
                            case "callbackUrl":
                                data.CallbackUrl = await xmlReader.ReadContentAsStringAsync();
                                break;
                            case "callbackMethod":
                                data.CallbackMethod = await xmlReader.ReadContentAsStringAsync();
                                break;
                            case "method":
                                data.Method = await xmlReader.ReadContentAsStringAsync();
                                break;
                        }
                    }
                }
                while (xmlReader.MoveToNextAttribute());

                // Returns from the last attribute to the element node. Without this step,
                // IsEmptyElement and Skip below would act on an attribute position instead of the
                // element.
                xmlReader.MoveToElement();
            }

            // A self-closing Record only needs one Read to move past it.
            if (xmlReader.IsEmptyElement)
            {
                // Return the "typed" function object.
                xmlReader.Read();
                return data;
            }

            // Record has no child data, so any content and the closing tag are skipped as one
            // unit, leaving the reader after the element.
            await xmlReader.SkipAsync();

            // Return the "typed" function object.
            return data;
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="WorkflowRequest"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<WorkflowRequest>.SerializeAsync(WorkflowRequest element, XmlWriter xmlWriter)
        {
            // Declares the prefix on the caller's open element if it is not already in scope. This
            // happens before Jobs is written.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            if (element.Jobs != null)
            {
                xmlWriter.WriteStartElement("Jobs", NAMESPACE_ShadowSync);
                // Only the Jobs start tag is written here. internalSerializer22 writes its content
                // and closes it.
                await internalSerializer22.SerializeAsync(element.Jobs, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="WorkflowRequest"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<WorkflowRequest> IXmlSerializer<WorkflowRequest>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new WorkflowRequest();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Jobs is taken only from the ShadowSync namespace, and any other child is
                        // skipped.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            if (xmlReader.LocalName == "Jobs")
                            {
                                // internalSerializer22 consumes the whole Jobs element, leaving
                                // the loop on the next sibling.
                                data.Jobs = await internalSerializer22.DeserializeAsync(xmlReader);
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }

                        break;

                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="WorkflowRequestJob"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<WorkflowRequestJob>.SerializeAsync(WorkflowRequestJob element, XmlWriter xmlWriter)
        {
            // Written first, while the start tag is still open. Nested under an element that
            // already declared the prefix, LookupPrefix finds it and nothing is added.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            if (element.TranscriptionId != null)
            {
                // TranscriptionId is a nullable integer written as digits. The deserializer reads
                // it back through ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("TranscriptionId", NAMESPACE_ShadowSync, element.TranscriptionId.Value.ToString());
            }

            if (element.Complete != null)
            {
                xmlWriter.WriteStartElement("Complete", NAMESPACE_ShadowSync);
                // Complete is filled and closed by this class's WorkflowCompleteAction serializer,
                // which declares the prefix only if the enclosing elements have not.
                await ((IXmlSerializer<WorkflowCompleteAction>)this).SerializeAsync(element.Complete, xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        /// <remarks/>
        /// <summary>
        /// Deserialize <see cref="WorkflowRequestJob"/> with a <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task<WorkflowRequestJob> IXmlSerializer<WorkflowRequestJob>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new WorkflowRequestJob();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmptyElement = xmlReader.IsEmptyElement;

            // Read past the start of the opening element.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            while (true) // Read elements.
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Both known children must be in the ShadowSync namespace, as they are
                        // written by the serializer above.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            var localName = xmlReader.LocalName;

                            switch (localName)
                            {
                                case "TranscriptionId":
                                    data.TranscriptionId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "Complete":
                                    // The WorkflowCompleteAction deserializer is expected to
                                    // consume the whole Complete element, including its closing
                                    // tag.
                                    data.Complete = await ((IXmlSerializer<WorkflowCompleteAction>)this).DeserializeAsync(xmlReader);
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

                    case XmlNodeType.EndElement:
                        // Consumes the job element's closing tag, handing the reader back to
                        // whichever serializer called this one.
                        xmlReader.ReadEndElement();

                        // Return the "typed" function object.
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        
        /// <remarks/>
        /// <summary>
        /// Serialize <see cref="WorkflowCompleteAction"/> with a <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xmlWriter"></param>
        /// <returns>A <see cref="Task"/></returns>
        async Task IXmlSerializer<WorkflowCompleteAction>.SerializeAsync(WorkflowCompleteAction element, XmlWriter xmlWriter)
        {
            // Because WorkflowRequestJob writes Complete in the ShadowSync namespace after
            // declaring the prefix, this check normally finds the prefix already bound.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            if (element.Folder != null)
            {
                // Folder is written through ToString, with the result passed through
                // RemoveInvalidXmlCharacters like the other text fields in this class.
                xmlWriter.WriteElementString("Folder", NAMESPACE_ShadowSync, element.Folder.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Authentication != null)
            {
                xmlWriter.WriteStartElement("Authentication", NAMESPACE_ShadowSync);
                // Authentication is written by this class's own IXmlSerializer<Authentication>
                // implementation, which is expected to close the element opened here.
                await ((IXmlSerializer<Authentication>)this).SerializeAsync(element.Authentication, xmlWriter);
            }

            if (element.OverrideWarnings != null)
            {
                // The override flags are nullable booleans written as "True" or "False", and a
                // null flag is left out entirely.
                xmlWriter.WriteElementString("OverrideWarnings", NAMESPACE_ShadowSync, element.OverrideWarnings.Value.ToString());
            }

            if (element.OverridePreventions != null)
            {
                xmlWriter.WriteElementString("OverridePreventions", NAMESPACE_ShadowSync, element.OverridePreventions.Value.ToString());
            }

            if (element.EnableBracketedFieldsValidation != null)
            {
                xmlWriter.WriteElementString("EnableBracketedFieldsValidation", NAMESPACE_ShadowSync, element.EnableBracketedFieldsValidation.Value.ToString());
            }

            // Closes the element the caller opened, such as Complete when called from the
            // WorkflowRequestJob serializer.
            xmlWriter.WriteEndElement();
        }
    }
}
