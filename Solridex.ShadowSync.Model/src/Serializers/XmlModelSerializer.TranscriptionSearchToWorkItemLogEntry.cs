/*
 * Maps several model types to and from XML. Each Read method consumes one whole container element
 * and fills a fresh object from its children. Each Write method emits only the children of an
 * object whose container element the caller has already opened. Readers dispatch on namespace and
 * then local name, so children may arrive in any order, unknown or foreign ones are skipped, and a
 * repeated child overwrites the earlier value. Nested date ranges, patients, names and legacy user
 * fields go to sibling Read and Write methods of the same partial class, which follow the same
 * contract. Writers emit non-null members in a fixed order and leave out null ones.
 */
using System.Xml;
using Solridex.Core;
namespace Solridex.ShadowSync.Model.Serializers {
    /// <summary>Reads and writes model data as XML.</summary>
    public partial class XmlModelSerializer {
        /// <summary>Asynchronously reads a TranscriptionSearch.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A TranscriptionSearch object.</returns>
        public async System.Threading.Tasks.Task<TranscriptionSearch>
        ReadTranscriptionSearchAsync(XmlReader xmlReader) {
            // The object is created before any checks, so every return path yields an instance
            // rather than null, even for an empty container. Members that never appear in the XML
            // keep whatever the new object starts with.
            TranscriptionSearch data = new TranscriptionSearch();
            // IsStartElement first moves past whitespace, comments and processing instructions to
            // the next content node, so the reader may sit slightly before the container. If that
            // content node is not a start element, InvalidOperationException is thrown.
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            // IsEmptyElement must be captured before Read, because Read moves the reader off the
            // start tag and the property would then describe a different node.
            bool wasEmpty = xmlReader.IsEmptyElement;
            // A self-closing container such as <TranscriptionSearch/> has no end tag to consume,
            // so once Read has stepped past it the object is returned with every member untouched.
            // Read returning false means the input ended right after the start tag.
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            // Each pass handles the node the reader is on and leaves the reader on the next
            // sibling. The only way out of the loop is the container's own end tag.
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        // The namespace is tested before the local name, so a child with a
                        // matching name in any other namespace goes to the outer default and is
                        // skipped rather than taken as a member.
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "AdditionalAuthenticator":
                                        // Children such as this URI are read straight from the
                                        // element. The loop continues without another Read because
                                        // the reading call leaves the reader past this child.
                                        data.AdditionalAuthenticator = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "AppointmentDate":
                                        // The whole AppointmentDate element, start tag, children
                                        // and end tag, is handed to the sibling reader. That
                                        // reader treats it as its own container and returns with
                                        // the reader on the next sibling.
                                        data.AppointmentDate = await ReadDateRangeConstructAsync(xmlReader);
                                        continue;
                                    case "Client":
                                        data.Client = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Clinician":
                                        data.Clinician = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DateDictated":
                                        // DateDictated uses the same date-range reader as
                                        // AppointmentDate, so both members share one XML shape.
                                        data.DateDictated = await ReadDateRangeConstructAsync(xmlReader);
                                        continue;
                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "WorkType":
                                        data.WorkType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Patient":
                                        // Patient is a nested construct, consumed whole by
                                        // ReadPatientAsync in the same way as the date ranges.
                                        data.Patient = await ReadPatientAsync(xmlReader);
                                        continue;
                                    case "ReceiptCode":
                                        // ReadElementContentAsString returns the element's text
                                        // and moves past its end tag, and it throws if the element
                                        // contains child elements. For example,
                                        // <ReceiptCode>A1</ReceiptCode> sets ReceiptCode to "A1".
                                        data.ReceiptCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "TID":
                                        // A repeated TID element is not rejected. The later
                                        // element simply overwrites the earlier value.
                                        data.TID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    default:
                                        // Unknown children in the main model namespace are skipped
                                        // together with all their descendants, so extra members in
                                        // the input do not stop the read.
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            // Only the Data member lives in the legacy user-fields namespace. Its
                            // own children are also expected in that namespace by
                            // ReadUserFieldsConstructAsync.
                            case "http://solridex.com/Transcription/LegacyUserFields":
                                switch (xmlReader.LocalName) {
                                    case "Data":
                                        data.Data = await ReadUserFieldsConstructAsync(xmlReader);
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                // Elements in any namespace not listed above are skipped whole,
                                // descendants included.
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // An end tag reached here is the container's own, because every child
                        // element was consumed whole by one of the cases above. ReadEndElement
                        // moves past it, so the caller continues from the container's next
                        // sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are stepped over. For such nodes SkipAsync advances by a single node.
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a TranscriptionSearch.</summary>
        /// <param name="data">The TranscriptionSearch object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteTranscriptionSearchAsync(TranscriptionSearch data, XmlWriter xmlWriter) {
            // Only the children are written here: the caller opens the TranscriptionSearch
            // container first and closes it afterwards, just as this method does for its own
            // nested members. The output order differs from the reader's case order, but the
            // reader matches children by name, so the order does not matter when reading back.
            if (data.AppointmentDate != null) {
                // The start and end tags of each nested construct are written here, and the
                // sibling writer fills in only the inside. This mirrors the reader, which hands
                // the whole element to the sibling reader.
                xmlWriter.WriteStartElement("AppointmentDate", "http://solridex.com/ShadowSync");
                await WriteDateRangeConstructAsync(data.AppointmentDate, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.DateDictated != null) {
                xmlWriter.WriteStartElement("DateDictated", "http://solridex.com/ShadowSync");
                await WriteDateRangeConstructAsync(data.DateDictated, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            // URI members are written as their ToString text, passed through
            // RemoveInvalidXmlCharacters. A null member produces no element at all rather than an
            // empty one.
            if (null != data.Client)
                xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Client) ? "" : data.Client.ToString())));
            if (null != data.Clinician)
                xmlWriter.WriteElementString("Clinician", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Clinician) ? "" : data.Clinician.ToString())));
            // Patient is bracketed by its own start and end tags, matching the element name the
            // reader dispatches on.
            if (data.Patient != null) {
                xmlWriter.WriteStartElement("Patient", "http://solridex.com/ShadowSync");
                await WritePatientAsync(data.Patient, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (null != data.Location)
                xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Location) ? "" : data.Location.ToString())));
            if (null != data.WorkType)
                xmlWriter.WriteElementString("WorkType", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.WorkType) ? "" : data.WorkType.ToString())));
            // The Data element is opened in the legacy user-fields namespace, the same namespace
            // the reader checks before matching Data.
            if (data.Data != null) {
                xmlWriter.WriteStartElement("Data", "http://solridex.com/Transcription/LegacyUserFields");
                await WriteUserFieldsConstructAsync(data.Data, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            // Integer values bypass the character filter. For example, a TID of 42 is written as a
            // TID element with text 42, while a null TID writes nothing.
            if (data.TID.HasValue)
                xmlWriter.WriteElementString("TID", "http://solridex.com/ShadowSync", ((data.TID == null) ? null : ((int)(data.TID)).ToString()));
            // Only null is tested, so an empty ReceiptCode is still written, as an empty element.
            if (data.ReceiptCode != null)
                xmlWriter.WriteElementString("ReceiptCode", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.ReceiptCode));
            if (null != data.AdditionalAuthenticator)
                xmlWriter.WriteElementString("AdditionalAuthenticator", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.AdditionalAuthenticator) ? "" : data.AdditionalAuthenticator.ToString())));
        }
        /// <summary>Asynchronously reads a TranscriptionTag.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A TranscriptionTag object.</returns>
        public async System.Threading.Tasks.Task<TranscriptionTag>
        ReadTranscriptionTagAsync(XmlReader xmlReader) {
            // Same contract as the other readers: the whole container is consumed, Color, Id and
            // Name are accepted in the main model namespace in any order, and everything else is
            // skipped.
            TranscriptionTag data = new TranscriptionTag();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            // For a self-closing tag, or input that ends right after the start tag, the tag comes
            // back with all three members at their initial values.
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "Color":
                                        data.Color = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Id":
                                        // Id is read as a URI, while Color and Name are kept as
                                        // plain strings.
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // This consumes the TranscriptionTag end tag itself, so a caller reading a
                        // list of tags finds the reader on the next sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a TranscriptionTag.</summary>
        /// <param name="data">The TranscriptionTag object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteTranscriptionTagAsync(TranscriptionTag data, XmlWriter xmlWriter) {
            // Id, Name and Color are written in that order, each only when non-null. Id is a URI
            // and goes through ToString before the character filter.
            if (null != data.Id)
                xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Id) ? "" : data.Id.ToString())));
            if (data.Name != null)
                xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.Name));
            if (data.Color != null)
                xmlWriter.WriteElementString("Color", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.Color));
            // The awaited task is already complete, so the method finishes without yielding. All
            // the writing above is synchronous.
            await System.Threading.Tasks.Task.FromResult(0);
        }
        /// <summary>Asynchronously reads a UriKeyValueConstruct.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A UriKeyValueConstruct object.</returns>
        public async System.Threading.Tasks.Task<UriKeyValueConstruct>
        ReadUriKeyValueConstructAsync(XmlReader xmlReader) {
            // Both Key and Value are read as URIs from the main model namespace. A container with
            // neither child leaves both at their initial values.
            UriKeyValueConstruct data = new UriKeyValueConstruct();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "Key":
                                        // If Key appears twice, the second occurrence wins. The
                                        // same holds for Value.
                                        data.Key = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Value":
                                        data.Value = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // The container's end tag is consumed here, leaving the reader after the
                        // whole UriKeyValueConstruct element.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a UriKeyValueConstruct.</summary>
        /// <param name="data">The UriKeyValueConstruct object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteUriKeyValueConstructAsync(UriKeyValueConstruct data, XmlWriter xmlWriter) {
            // Key is written before Value. If both are null, the caller's container ends up with
            // no children.
            if (null != data.Key)
                xmlWriter.WriteElementString("Key", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Key) ? "" : data.Key.ToString())));
            if (null != data.Value)
                xmlWriter.WriteElementString("Value", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Value) ? "" : data.Value.ToString())));
            // The method completes synchronously, because the awaited task has already finished.
            await System.Threading.Tasks.Task.FromResult(0);
        }
        /// <summary>Asynchronously reads a UserAppointmentSearch.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A UserAppointmentSearch object.</returns>
        public async System.Threading.Tasks.Task<UserAppointmentSearch>
        ReadUserAppointmentSearchAsync(XmlReader xmlReader) {
            // Only AppointmentDate is recognized. Every other child, in any namespace, is skipped.
            UserAppointmentSearch data = new UserAppointmentSearch();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "AppointmentDate":
                                        // The date range is read by the shared date-range reader,
                                        // so its XML shape matches the AppointmentDate of the
                                        // search types above.
                                        data.AppointmentDate = await ReadDateRangeConstructAsync(xmlReader);
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // Reaching the container's end tag finishes the object, whether or not an
                        // AppointmentDate was found.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a UserAppointmentSearch.</summary>
        /// <param name="data">The UserAppointmentSearch object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteUserAppointmentSearchAsync(UserAppointmentSearch data, XmlWriter xmlWriter) {
            // Nothing at all is written when AppointmentDate is null, which leaves the caller's
            // container empty. The reader then steps straight to the end tag and returns a default
            // object.
            if (data.AppointmentDate != null) {
                xmlWriter.WriteStartElement("AppointmentDate", "http://solridex.com/ShadowSync");
                await WriteDateRangeConstructAsync(data.AppointmentDate, xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }
        /// <summary>Asynchronously reads a UserFieldsConstruct.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A UserFieldsConstruct object.</returns>
        public async System.Threading.Tasks.Task<UserFieldsConstruct>
        ReadUserFieldsConstructAsync(XmlReader xmlReader) {
            // Unlike the other readers, members are matched only in the legacy user-fields
            // namespace. For example, a UserField1 in the main model namespace falls to the outer
            // default and is skipped.
            UserFieldsConstruct data = new UserFieldsConstruct();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/Transcription/LegacyUserFields":
                                switch (xmlReader.LocalName) {
                                    // OrderNumber and the five numbered user fields are all plain
                                    // strings, read with ReadElementContentAsString. A child
                                    // element inside any of them makes that call throw.
                                    case "OrderNumber":
                                        data.OrderNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField1":
                                        data.UserField1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField2":
                                        data.UserField2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField3":
                                        data.UserField3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField4":
                                        data.UserField4 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField5":
                                        data.UserField5 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // Consuming the end tag here returns control to the caller's loop, such as
                        // the Data case of the search readers, positioned after the Data element.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a UserFieldsConstruct.</summary>
        /// <param name="data">The UserFieldsConstruct object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteUserFieldsConstructAsync(UserFieldsConstruct data, XmlWriter xmlWriter) {
            // All six members are written in the legacy user-fields namespace, the five user
            // fields first and OrderNumber last. Each null field is left out, and each string goes
            // through RemoveInvalidXmlCharacters.
            if (data.UserField1 != null)
                xmlWriter.WriteElementString("UserField1", "http://solridex.com/Transcription/LegacyUserFields", StringExtensions.RemoveInvalidXmlCharacters(data.UserField1));
            if (data.UserField2 != null)
                xmlWriter.WriteElementString("UserField2", "http://solridex.com/Transcription/LegacyUserFields", StringExtensions.RemoveInvalidXmlCharacters(data.UserField2));
            if (data.UserField3 != null)
                xmlWriter.WriteElementString("UserField3", "http://solridex.com/Transcription/LegacyUserFields", StringExtensions.RemoveInvalidXmlCharacters(data.UserField3));
            if (data.UserField4 != null)
                xmlWriter.WriteElementString("UserField4", "http://solridex.com/Transcription/LegacyUserFields", StringExtensions.RemoveInvalidXmlCharacters(data.UserField4));
            if (data.UserField5 != null)
                xmlWriter.WriteElementString("UserField5", "http://solridex.com/Transcription/LegacyUserFields", StringExtensions.RemoveInvalidXmlCharacters(data.UserField5));
            // OrderNumber is written last even though the reader lists it first. Reading matches
            // by name, so the value still reads back.
            if (data.OrderNumber != null)
                xmlWriter.WriteElementString("OrderNumber", "http://solridex.com/Transcription/LegacyUserFields", StringExtensions.RemoveInvalidXmlCharacters(data.OrderNumber));
            // The method completes without yielding, because the awaited task is already finished.
            await System.Threading.Tasks.Task.FromResult(0);
        }
        /// <summary>Asynchronously reads a WorkflowFolder.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A WorkflowFolder object.</returns>
        public async System.Threading.Tasks.Task<WorkflowFolder>
        ReadWorkflowFolderAsync(XmlReader xmlReader) {
            // Three members are nullable booleans, one is a nullable integer, two are URIs and two
            // are strings. Each is matched by local name in the main model namespace.
            WorkflowFolder data = new WorkflowFolder();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "BracketedFieldBehavior":
                                        data.BracketedFieldBehavior = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CanCompleteAll":
                                        // CanCompleteAll, IsEnabled and IsLocationBased all go
                                        // through the same nullable-boolean reader, so they share
                                        // its handling of the element text.
                                        data.CanCompleteAll = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CompleteLabel":
                                        data.CompleteLabel = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "IsEnabled":
                                        data.IsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "IsLocationBased":
                                        data.IsLocationBased = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Status":
                                        data.Status = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionCount":
                                        // TranscriptionCount is read as a nullable 32-bit integer,
                                        // the same way as TID in the search readers.
                                        data.TranscriptionCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a WorkflowFolder.</summary>
        /// <param name="data">The WorkflowFolder object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteWorkflowFolderAsync(WorkflowFolder data, XmlWriter xmlWriter) {
            // Name is written first, then the booleans, the count and the two URIs. This is a
            // different order from the reader's cases, which match by name.
            if (data.Name != null)
                xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.Name));
            // Booleans are written with bool.ToString, so true becomes True and false becomes
            // False, without the character filter. A null value writes no element.
            if (data.CanCompleteAll.HasValue)
                xmlWriter.WriteElementString("CanCompleteAll", "http://solridex.com/ShadowSync", ((data.CanCompleteAll == null) ? null : ((bool)(data.CanCompleteAll)).ToString()));
            if (data.CompleteLabel != null)
                xmlWriter.WriteElementString("CompleteLabel", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.CompleteLabel));
            if (data.IsEnabled.HasValue)
                xmlWriter.WriteElementString("IsEnabled", "http://solridex.com/ShadowSync", ((data.IsEnabled == null) ? null : ((bool)(data.IsEnabled)).ToString()));
            if (data.IsLocationBased.HasValue)
                xmlWriter.WriteElementString("IsLocationBased", "http://solridex.com/ShadowSync", ((data.IsLocationBased == null) ? null : ((bool)(data.IsLocationBased)).ToString()));
            // The test is HasValue, not the value, so a count of 0 is still written as 0, and only
            // null is omitted.
            if (data.TranscriptionCount.HasValue)
                xmlWriter.WriteElementString("TranscriptionCount", "http://solridex.com/ShadowSync", ((data.TranscriptionCount == null) ? null : ((int)(data.TranscriptionCount)).ToString()));
            // BracketedFieldBehavior and Status are URIs. They are converted with ToString and
            // filtered like the other URI members.
            if (null != data.BracketedFieldBehavior)
                xmlWriter.WriteElementString("BracketedFieldBehavior", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.BracketedFieldBehavior) ? "" : data.BracketedFieldBehavior.ToString())));
            if (null != data.Status)
                xmlWriter.WriteElementString("Status", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Status) ? "" : data.Status.ToString())));
            await System.Threading.Tasks.Task.FromResult(0);
        }
        /// <summary>Asynchronously reads a WorkflowSearch.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A WorkflowSearch object.</returns>
        public async System.Threading.Tasks.Task<WorkflowSearch>
        ReadWorkflowSearchAsync(XmlReader xmlReader) {
            // The members recognized here are the same as in the TranscriptionSearch reader except
            // Client. A Client child is skipped like any unknown element.
            WorkflowSearch data = new WorkflowSearch();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "AdditionalAuthenticator":
                                        data.AdditionalAuthenticator = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "AppointmentDate":
                                        // Both date ranges and the Patient are nested constructs,
                                        // read whole by the sibling readers.
                                        data.AppointmentDate = await ReadDateRangeConstructAsync(xmlReader);
                                        continue;
                                    case "Clinician":
                                        data.Clinician = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DateDictated":
                                        data.DateDictated = await ReadDateRangeConstructAsync(xmlReader);
                                        continue;
                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "WorkType":
                                        data.WorkType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Patient":
                                        data.Patient = await ReadPatientAsync(xmlReader);
                                        continue;
                                    case "ReceiptCode":
                                        data.ReceiptCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "TID":
                                        data.TID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            case "http://solridex.com/Transcription/LegacyUserFields":
                                switch (xmlReader.LocalName) {
                                    case "Data":
                                        // Data is matched only in the legacy user-fields
                                        // namespace. A Data element in the main model namespace
                                        // falls to that namespace's default case and is skipped.
                                        data.Data = await ReadUserFieldsConstructAsync(xmlReader);
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // The WorkflowSearch end tag is consumed here, so the caller resumes after
                        // the whole element.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a WorkflowSearch.</summary>
        /// <param name="data">The WorkflowSearch object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteWorkflowSearchAsync(WorkflowSearch data, XmlWriter xmlWriter) {
            // The same members as the TranscriptionSearch writer are written here, except Client,
            // and Data comes before WorkType. Readers match by name, so either order reads back
            // the same.
            if (data.AppointmentDate != null) {
                xmlWriter.WriteStartElement("AppointmentDate", "http://solridex.com/ShadowSync");
                await WriteDateRangeConstructAsync(data.AppointmentDate, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.DateDictated != null) {
                xmlWriter.WriteStartElement("DateDictated", "http://solridex.com/ShadowSync");
                await WriteDateRangeConstructAsync(data.DateDictated, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            // Clinician is a URI, written through ToString and the character filter only when it
            // is non-null.
            if (null != data.Clinician)
                xmlWriter.WriteElementString("Clinician", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Clinician) ? "" : data.Clinician.ToString())));
            if (data.Patient != null) {
                xmlWriter.WriteStartElement("Patient", "http://solridex.com/ShadowSync");
                await WritePatientAsync(data.Patient, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (null != data.Location)
                xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.Location) ? "" : data.Location.ToString())));
            // The Data element is opened in the legacy user-fields namespace.
            // WriteUserFieldsConstructAsync then writes its children in that same namespace.
            if (data.Data != null) {
                xmlWriter.WriteStartElement("Data", "http://solridex.com/Transcription/LegacyUserFields");
                await WriteUserFieldsConstructAsync(data.Data, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (null != data.WorkType)
                xmlWriter.WriteElementString("WorkType", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.WorkType) ? "" : data.WorkType.ToString())));
            // TID is written as plain integer text without filtering. For example, 7 becomes 7.
            if (data.TID.HasValue)
                xmlWriter.WriteElementString("TID", "http://solridex.com/ShadowSync", ((data.TID == null) ? null : ((int)(data.TID)).ToString()));
            if (data.ReceiptCode != null)
                xmlWriter.WriteElementString("ReceiptCode", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.ReceiptCode));
            if (null != data.AdditionalAuthenticator)
                xmlWriter.WriteElementString("AdditionalAuthenticator", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(((null == data.AdditionalAuthenticator) ? "" : data.AdditionalAuthenticator.ToString())));
        }
        /// <summary>Asynchronously reads a WorkItemLogEntry.</summary>
        /// <param name="xmlReader">The XmlReader to use for I/O.</param>
        /// <returns>A WorkItemLogEntry object.</returns>
        public async System.Threading.Tasks.Task<WorkItemLogEntry>
        ReadWorkItemLogEntryAsync(XmlReader xmlReader) {
            // Name is a nested construct read by ReadNameConstructAsync. UserName and Initials are
            // plain strings, and UserId is a nullable integer.
            WorkItemLogEntry data = new WorkItemLogEntry();
            if (!xmlReader.IsStartElement())
                throw new System.InvalidOperationException();
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty) {
                return data;
            }
            while (true)
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case "http://solridex.com/ShadowSync":
                                switch (xmlReader.LocalName) {
                                    case "Initials":
                                        data.Initials = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Name":
                                        // The Name element and all its children are consumed by
                                        // the sibling reader, leaving this loop on the next
                                        // sibling.
                                        data.Name = await ReadNameConstructAsync(xmlReader);
                                        continue;
                                    case "UserId":
                                        // A repeated UserId overwrites the earlier value, as with
                                        // every member of these readers.
                                        data.UserId = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "UserName":
                                        data.UserName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Returning here leaves the reader after the WorkItemLogEntry end tag,
                        // ready for the caller's next sibling.
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
        }
        /// <summary>Asynchronously writes a WorkItemLogEntry.</summary>
        /// <param name="data">The WorkItemLogEntry object to the output.</param>
        /// <param name="xmlWriter">The XmlWriter to use for I/O.</param>
        public async System.Threading.Tasks.Task WriteWorkItemLogEntryAsync(WorkItemLogEntry data, XmlWriter xmlWriter)
        {
            // UserId, UserName, Initials and then the nested Name element are written, each only
            // when present. For example, UserId 7 with only UserName set gives a UserId element
            // with text 7 followed by a UserName element.
            if (data.UserId.HasValue)
                xmlWriter.WriteElementString("UserId", "http://solridex.com/ShadowSync", ((data.UserId == null) ? null : ((int)(data.UserId)).ToString()));
            if (data.UserName != null)
                xmlWriter.WriteElementString("UserName", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.UserName));
            if (data.Initials != null)
                xmlWriter.WriteElementString("Initials", "http://solridex.com/ShadowSync", StringExtensions.RemoveInvalidXmlCharacters(data.Initials));
            // Name is wrapped in its own start and end tags here, and WriteNameConstructAsync
            // fills in only its children, matching how the reader hands the whole element to
            // ReadNameConstructAsync.
            if (data.Name != null) {
                xmlWriter.WriteStartElement("Name", "http://solridex.com/ShadowSync");
                await WriteNameConstructAsync(data.Name, xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }
    }
}
