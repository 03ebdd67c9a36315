/*
 * Converts a set of ShadowSync model objects to and from XML through an `XmlReader` or
 * `XmlWriter`, one read/write method pair per type. Each Read method expects the reader on the
 * object's start element and walks its children in any order. It matches children by namespace and
 * case-sensitive local name, fills the matching property, and skips anything else. It stops after
 * consuming the closing tag. Each Write method writes only the child elements whose values are
 * non-null; the caller writes the wrapping start and end tags. Nested objects go through the same
 * pattern recursively via the other methods of this partial class, for example Appointment holding
 * Patient, Location, Resource and user-field data.
 */
#region

using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

#endregion

namespace Solridex.ShadowSync.Model.Serializers;

[Obsolete("See XmlModelObjectSerializer")]
public partial class XmlModelSerializer
{
    /// <summary>
    /// Namespace of nearly every child element; the ShadowSync branch of the namespace switch in
    /// ReadAppointmentAsync uses it as a case label, which must be a constant.
    /// </summary>
    private const string NAMESPACE_0 = "http://solridex.com/ShadowSync";
    /// <summary>
    /// Namespace used only for the Appointment "Data" element, both when reading it and when
    /// writing it.
    /// </summary>
    private const string NAMESPACE_1 = "http://solridex.com/Transcription/LegacyUserFields";
    /// <summary>
    /// Internal, so this message text is visible to other code in the same assembly; the read
    /// guards in this class throw `InvalidOperationException` without any message.
    /// </summary>
    internal const string Error_Not_Start_Element = "Reader is not positioned on an XML Start Element";
    internal const string XmlReader_Read_Failed = "Unable to read from XML Reader";
    /// <summary>
    /// Holds the same text as NAMESPACE_0; comparisons elsewhere use equal string literals, and C#
    /// string equality compares values, so any of these forms match the reader's NamespaceURI.
    /// </summary>
    private const string ShadowSyncNamespace = "http://solridex.com/ShadowSync";
    private const string LegacyUserFieldsNamespace = "http://solridex.com/Transcription/LegacyUserFields";

    /// <summary>
    /// Reads the Source and Target URIs of a link from the element under the reader, leaving the
    /// reader just past that element's end tag. Example with the ShadowSync namespace declared: on
    /// `&lt;Link&gt;&lt;Source&gt;a&lt;/Source&gt;&lt;Foo/&gt;&lt;Target&gt;b&lt;/Target&gt;&lt;/Link&gt;`,
    /// Read moves to Source, which is parsed and consumed. Foo is unknown and skipped, Target is
    /// parsed, then the end tag of Link is consumed and the object returned.
    /// </summary>
    public async Task<AccountLink> ReadAccountLinkAsync(XmlReader xmlReader)
    {
        AccountLink data = new AccountLink();

        // `IsStartElement` moves past whitespace, comments and processing instructions before
        // testing, so a reader on leading whitespace still passes if an element follows.
        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        // Captured before Read because, once the reader has advanced, IsEmptyElement describes the
        // next node rather than this one.
        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        // A self-closing element such as `<Link/>` has no children and no separate end tag, so the
        // Read already steps past it and a default object with null properties is returned. A
        // false Read means the input ended, which also returns the default object.
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        // Each pass dispatches on the current node, and every branch must advance the reader,
        // because `continue` jumps straight back to this dispatch without moving it.
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    // Only children in the ShadowSync namespace are recognised; an element named
                    // Source in any other namespace falls through to the skip below.
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Source":
                                // The element-content read is relied on to consume the whole
                                // Source element, leaving the reader on the next sibling or on the
                                // parent's end tag.
                                data.Source = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "Target":
                                data.Target = xmlReader.ReadElementContentAsUri();
                                continue;
                            // Unknown names are skipped with their whole subtree, so extra or
                            // newer elements do not break reading. Async reader methods need a
                            // reader created with async support enabled, otherwise they throw
                            // `InvalidOperationException`.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    // Reached for elements in other namespaces; the whole subtree is skipped.
                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    // The first end tag met at this level belongs to the object's own element;
                    // consuming it leaves the caller's reader on the following sibling, which the
                    // calling loop then dispatches.
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    // Text, whitespace, comments and other non-element nodes between children are
                    // stepped over here.
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Source and Target as child elements into whatever element the caller has already
    /// opened; a null property produces no element at all, so reading it back leaves that property
    /// null.
    /// </summary>
    public async Task WriteAccountLinkAsync(AccountLink data, XmlWriter xmlWriter)
    {
        if (null != data.Source)
        {
            // The URI is written through `ToString()` and then `RemoveInvalidXmlCharacters`, so
            // the text written may differ from the original value.
            xmlWriter.WriteElementString("Source", "http://solridex.com/ShadowSync",
                data.Source.ToString().RemoveInvalidXmlCharacters());
        }

        if (null != data.Target)
        {
            xmlWriter.WriteElementString("Target", "http://solridex.com/ShadowSync",
                data.Target.ToString().RemoveInvalidXmlCharacters());
        }

        // Awaits an already-completed task, so the whole method runs synchronously and the
        // returned task is complete on return.
        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads an authenticator's Id as a URI and its Name as a string, using the same start-element
    /// check, empty-element shortcut and skip-unknown loop as ReadAccountLinkAsync.
    /// </summary>
    public async Task<AdditionalAuthenticator> ReadAdditionalAuthenticatorAsync(XmlReader xmlReader)
    {
        AdditionalAuthenticator data = new AdditionalAuthenticator();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                // Id is parsed as a URI while Name is kept as plain text; the
                                // writer mirrors this by writing `Id.ToString()` and the Name
                                // string.
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Id before Name; the order only matters for consumers that rely on it, because the
    /// Read method accepts the children in any order.
    /// </summary>
    public async Task WriteAdditionalAuthenticatorAsync(AdditionalAuthenticator data, XmlWriter xmlWriter)
    {
        if (null != data.Id)
        {
            xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync",
                data.Id.ToString().RemoveInvalidXmlCharacters());
        }

        if (null != data.Name)
        {
            xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync",
                data.Name.RemoveInvalidXmlCharacters());
        }

        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads up to seven address text fields. A repeated child such as two City elements leaves the
    /// value of the last one, because each match simply overwrites the property.
    /// </summary>
    public async Task<AddressConstruct> ReadAddressConstructAsync(XmlReader xmlReader)
    {
        AddressConstruct data = new AddressConstruct();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            // Local names are compared case-sensitively, so `address1` would be
                            // skipped rather than stored in Address1.
                            case "Address1":
                                data.Address1 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Address2":
                                data.Address2 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Address3":
                                data.Address3 = xmlReader.ReadElementContentAsString();
                                continue;
                            case "City":
                                data.City = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Country":
                                data.Country = xmlReader.ReadElementContentAsString();
                                continue;
                            case "State":
                                data.State = xmlReader.ReadElementContentAsString();
                                continue;
                            case "ZipCode":
                                data.ZipCode = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes the address lines, then City, State, ZipCode and Country. This differs from the
    /// alphabetical order in which ReadAddressConstructAsync lists its cases, which is harmless
    /// because reading dispatches by name.
    /// </summary>
    public async Task WriteAddressConstructAsync(AddressConstruct data, XmlWriter xmlWriter)
    {
        if (null != data.Address1)
        {
            xmlWriter.WriteElementString("Address1", "http://solridex.com/ShadowSync",
                data.Address1.RemoveInvalidXmlCharacters());
        }

        if (null != data.Address2)
        {
            xmlWriter.WriteElementString("Address2", "http://solridex.com/ShadowSync",
                data.Address2.RemoveInvalidXmlCharacters());
        }

        if (null != data.Address3)
        {
            xmlWriter.WriteElementString("Address3", "http://solridex.com/ShadowSync",
                data.Address3.RemoveInvalidXmlCharacters());
        }

        if (null != data.City)
        {
            xmlWriter.WriteElementString("City", "http://solridex.com/ShadowSync", data.City.RemoveInvalidXmlCharacters());
        }

        // State is written before ZipCode and Country; an empty string is not null, so it still
        // produces an empty element.
        if (null != data.State)
        {
            xmlWriter.WriteElementString("State", "http://solridex.com/ShadowSync",
                data.State.RemoveInvalidXmlCharacters());
        }

        if (null != data.ZipCode)
        {
            xmlWriter.WriteElementString("ZipCode", "http://solridex.com/ShadowSync",
                data.ZipCode.RemoveInvalidXmlCharacters());
        }

        if (null != data.Country)
        {
            xmlWriter.WriteElementString("Country", "http://solridex.com/ShadowSync",
                data.Country.RemoveInvalidXmlCharacters());
        }

        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads an appointment whose children come from two namespaces. Scalar fields are read in
    /// place, and Location, Resource, Patient and Data are handed to their own Read methods. Each
    /// of those is called with the reader on the child's start element and must return with the
    /// reader past that child's end tag, so this loop continues on the next sibling.
    /// </summary>
    public async Task<Appointment> ReadAppointmentAsync(XmlReader xmlReader)
    {
        Appointment data = new Appointment();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    // Switches on the namespace first and then on the local name, so the same
                    // local name in two namespaces can map to different properties or be ignored.
                    switch (xmlReader.NamespaceURI)
                    {
                        // Constants are required here because C# switch case labels must be
                        // compile-time values.
                        case NAMESPACE_0:
                            switch (xmlReader.LocalName)
                            {
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Date":
                                    // Date is parsed with the Atom date reader, matching
                                    // `ToAtomDateString` used when writing.
                                    data.Date = xmlReader.ReadElementContentAsAtomDateTimeOffset();
                                    continue;
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "HasDictation":
                                    data.HasDictation = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Location":
                                    // The nested reader starts on the Location start element
                                    // itself, which its own IsStartElement check requires.
                                    data.Location = await ReadLocationAsync(xmlReader);
                                    continue;
                                case "Resource":
                                    data.Resource = await ReadResourceAsync(xmlReader);
                                    continue;
                                case "Patient":
                                    data.Patient = await ReadPatientAsync(xmlReader);
                                    continue;
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }

                        // Only the "Data" element is taken from the legacy user-fields namespace;
                        // any other element there is skipped.
                        case NAMESPACE_1:
                            switch (xmlReader.LocalName)
                            {
                                case "Data":
                                    // The user-field block is read by
                                    // ReadUserFieldsConstructAsync, with the reader positioned on
                                    // the Data start element.
                                    data.Data = await ReadUserFieldsConstructAsync(xmlReader);
                                    continue;
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }

                        // Elements from any third namespace are skipped whole, together with their
                        // descendants.
                        default:
                            await xmlReader.SkipAsync();
                            continue;
                    }

                // Like the scalar readers, the nested readers each consume their own end tag. The
                // end tag seen here is therefore the Appointment's own.
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes the non-null appointment fields. Nested objects get their wrapper element opened
    /// here, before the matching Write method fills in their children, and closed afterwards.
    /// Unlike the scalar-only writers it has no completed-task await, since it already awaits the
    /// nested writes.
    /// </summary>
    public async Task WriteAppointmentAsync(Appointment data, XmlWriter xmlWriter)
    {
        if (null != data.Date)
        {
            // A non-null nullable date is unwrapped with `.Value` and formatted by
            // `ToAtomDateString`.
            xmlWriter.WriteElementString("Date", "http://solridex.com/ShadowSync", data.Date.Value.ToAtomDateString());
        }

        if (null != data.Patient)
        {
            // Start and end calls must stay paired around the nested write, or every later element
            // would be nested inside Patient.
            xmlWriter.WriteStartElement("Patient", "http://solridex.com/ShadowSync");
            await WritePatientAsync(data.Patient, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        if (null != data.Description)
        {
            xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync",
                data.Description.RemoveInvalidXmlCharacters());
        }

        if (null != data.Data)
        {
            // Data goes into the legacy user-fields namespace so that ReadAppointmentAsync's
            // NAMESPACE_1 branch recognises it on the way back.
            xmlWriter.WriteStartElement("Data", "http://solridex.com/Transcription/LegacyUserFields");
            await WriteUserFieldsConstructAsync(data.Data, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        if (null != data.Location)
        {
            xmlWriter.WriteStartElement("Location", "http://solridex.com/ShadowSync");
            await WriteLocationAsync(data.Location, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        if (null != data.HasDictation)
        {
            // `bool.ToString()` yields "True" or "False", capitalised.
            xmlWriter.WriteElementString("HasDictation", "http://solridex.com/ShadowSync",
                data.HasDictation.Value.ToString());
        }

        if (null != data.Resource)
        {
            xmlWriter.WriteStartElement("Resource", "http://solridex.com/ShadowSync");
            await WriteResourceAsync(data.Resource, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        if (null != data.AccountNumber)
        {
            xmlWriter.WriteElementString("AccountNumber", "http://solridex.com/ShadowSync",
                data.AccountNumber.RemoveInvalidXmlCharacters());
        }
    }

    /// <summary>
    /// Reads a search request. Its Criteria element has the same children as an Appointment and is
    /// parsed by ReadAppointmentAsync. MatchAnyCriteria is a nullable flag that stays null when
    /// absent.
    /// </summary>
    public async Task<AppointmentSearch> ReadAppointmentSearchAsync(XmlReader xmlReader)
    {
        AppointmentSearch data = new AppointmentSearch();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Criteria":
                                // Reuses the Appointment reader, so Criteria may contain any
                                // appointment field, including nested Patient, Location, Resource
                                // and Data.
                                data.Criteria = await ReadAppointmentAsync(xmlReader);
                                continue;
                            case "MatchAnyCriteria":
                                data.MatchAnyCriteria = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes MatchAnyCriteria before the Criteria element, whose appointment fields are nested
    /// inside a Criteria wrapper opened and closed here.
    /// </summary>
    public async Task WriteAppointmentSearchAsync(AppointmentSearch data, XmlWriter xmlWriter)
    {
        if (null != data.MatchAnyCriteria)
        {
            xmlWriter.WriteElementString("MatchAnyCriteria", "http://solridex.com/ShadowSync",
                data.MatchAnyCriteria.Value.ToString());
        }

        if (null != data.Criteria)
        {
            xmlWriter.WriteStartElement("Criteria", "http://solridex.com/ShadowSync");
            await WriteAppointmentAsync(data.Criteria, xmlWriter);
            xmlWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Reads ClientCode and Name as strings; an element present but empty yields an empty string
    /// rather than null.
    /// </summary>
    public async Task<AssociateType> ReadAssociateTypeAsync(XmlReader xmlReader)
    {
        AssociateType data = new AssociateType();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "ClientCode":
                                data.ClientCode = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Name, then ClientCode, skipping whichever is null.
    /// </summary>
    public async Task WriteAssociateTypeAsync(AssociateType data, XmlWriter xmlWriter)
    {
        if (null != data.Name)
        {
            xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync",
                data.Name.RemoveInvalidXmlCharacters());
        }

        if (null != data.ClientCode)
        {
            xmlWriter.WriteElementString("ClientCode", "http://solridex.com/ShadowSync",
                data.ClientCode.RemoveInvalidXmlCharacters());
        }

        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads an attestation's Content and Type text; both stay null when their elements are absent.
    /// </summary>
    public async Task<Attestation> ReadAttestationAsync(XmlReader xmlReader)
    {
        Attestation data = new Attestation();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Content":
                                data.Content = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Type":
                                data.Type = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Content, then Type, each passed through RemoveInvalidXmlCharacters first.
    /// </summary>
    public async Task WriteAttestationAsync(Attestation data, XmlWriter xmlWriter)
    {
        if (null != data.Content)
        {
            xmlWriter.WriteElementString("Content", "http://solridex.com/ShadowSync",
                data.Content.RemoveInvalidXmlCharacters());
        }

        if (null != data.Type)
        {
            xmlWriter.WriteElementString("Type", "http://solridex.com/ShadowSync",
                data.Type.RemoveInvalidXmlCharacters());
        }

        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads Description and Name as text and Id as a URI, with unknown children skipped.
    /// </summary>
    public async Task<AuthorGroup> ReadAuthorGroupAsync(XmlReader xmlReader)
    {
        AuthorGroup data = new AuthorGroup();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Description":
                                data.Description = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Id (URI text), Name and Description in that order, omitting nulls.
    /// </summary>
    public async Task WriteAuthorGroupAsync(AuthorGroup data, XmlWriter xmlWriter)
    {
        if (null != data.Id)
        {
            xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync",
                data.Id.ToString().RemoveInvalidXmlCharacters());
        }

        if (null != data.Name)
        {
            xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync",
                data.Name.RemoveInvalidXmlCharacters());
        }

        if (null != data.Description)
        {
            xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync",
                data.Description.RemoveInvalidXmlCharacters());
        }

        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads a section's code fields as text and its two identifiers as nullable integers, with the
    /// same loop used throughout this class.
    /// </summary>
    public async Task<CDASection> ReadCDASectionAsync(XmlReader xmlReader)
    {
        CDASection data = new CDASection();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Code":
                                data.Code = xmlReader.ReadElementContentAsString();
                                continue;
                            case "CodeSystem":
                                data.CodeSystem = xmlReader.ReadElementContentAsString();
                                continue;
                            case "CodeSystemName":
                                data.CodeSystemName = xmlReader.ReadElementContentAsString();
                                continue;
                            case "ParentSectionId":
                                // ParentSectionId and SectionId are nullable, so an absent element
                                // leaves null and can be told apart from a stored zero.
                                data.ParentSectionId = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "SectionId":
                                data.SectionId = xmlReader.ReadElementContentAsNullableInt32();
                                continue;
                            case "Title":
                                data.Title = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Title, the three code fields, then SectionId and ParentSectionId. The integers are
    /// written via `.Value.ToString()` only when they have a value.
    /// </summary>
    public async Task WriteCDASectionAsync(CDASection data, XmlWriter xmlWriter)
    {
        if (null != data.Title)
        {
            xmlWriter.WriteElementString("Title", "http://solridex.com/ShadowSync",
                data.Title.RemoveInvalidXmlCharacters());
        }

        if (null != data.Code)
        {
            xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.Code.RemoveInvalidXmlCharacters());
        }

        if (null != data.CodeSystem)
        {
            xmlWriter.WriteElementString("CodeSystem", "http://solridex.com/ShadowSync",
                data.CodeSystem.RemoveInvalidXmlCharacters());
        }

        if (null != data.CodeSystemName)
        {
            xmlWriter.WriteElementString("CodeSystemName", "http://solridex.com/ShadowSync",
                data.CodeSystemName.RemoveInvalidXmlCharacters());
        }

        if (null != data.SectionId)
        {
            // For example, a SectionId of 12 is written as `<SectionId>12</SectionId>` in the
            // ShadowSync namespace.
            xmlWriter.WriteElementString("SectionId", "http://solridex.com/ShadowSync", data.SectionId.Value.ToString());
        }

        if (null != data.ParentSectionId)
        {
            xmlWriter.WriteElementString("ParentSectionId", "http://solridex.com/ShadowSync",
                data.ParentSectionId.Value.ToString());
        }

        await Task.FromResult(0);
    }

    /// <summary>
    /// Reads a client record; its Address child is an AddressConstruct parsed by
    /// ReadAddressConstructAsync, with the rest read in place.
    /// </summary>
    public async Task<Client> ReadClientAsync(XmlReader xmlReader)
    {
        Client data = new Client();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "Address":
                                // The address reader consumes everything up to and including the
                                // Address end tag, so the next pass sees Address's next sibling.
                                data.Address = await ReadAddressConstructAsync(xmlReader);
                                continue;
                            case "Code":
                                data.Code = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                continue;
                            case "IsActive":
                                data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                continue;
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }

    /// <summary>
    /// Writes Id, Code, Name and IsActive, then the Address wrapper with its fields inside, each
    /// only when non-null.
    /// </summary>
    public async Task WriteClientAsync(Client data, XmlWriter xmlWriter)
    {
        if (null != data.Id)
        {
            xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync",
                data.Id.ToString().RemoveInvalidXmlCharacters());
        }

        if (null != data.Code)
        {
            xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.Code.RemoveInvalidXmlCharacters());
        }

        if (null != data.Name)
        {
            xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());
        }

        if (null != data.IsActive)
        {
            // For example, IsActive = true is written as "True".
            xmlWriter.WriteElementString("IsActive", "http://solridex.com/ShadowSync", data.IsActive.Value.ToString());
        }

        // The wrapper is opened here because WriteAddressConstructAsync writes only the address's
        // inner elements.
        if (null != data.Address)
        {
            xmlWriter.WriteStartElement("Address", "http://solridex.com/ShadowSync");
            await WriteAddressConstructAsync(data.Address, xmlWriter);
            xmlWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Reads thirty text labels, one property per child element name, with no nested objects. A
    /// missing label stays null and an unknown name is skipped.
    /// </summary>
    public async Task<ClientLabels> ReadClientLabelsAsync(XmlReader xmlReader)
    {
        ClientLabels data = new ClientLabels();

        if (!xmlReader.IsStartElement())
        {
            throw new InvalidOperationException();
        }

        var ret_bool_isEmptyElement = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || ret_bool_isEmptyElement)
        {
            return data;
        }

        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    if ("http://solridex.com/ShadowSync" == xmlReader.NamespaceURI)
                    {
                        switch (xmlReader.LocalName)
                        {
                            case "AccountNumber":
                                data.AccountNumber = xmlReader.ReadElementContentAsString();
                                continue;
                            case "AdmitDate":
                                data.AdmitDate = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Appointment":
                                data.Appointment = xmlReader.ReadElementContentAsString();
                                continue;
                            case "AppointmentDate":
                                data.AppointmentDate = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Appointments":
                                data.Appointments = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Bed":
                                data.Bed = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Birthdate":
                                data.Birthdate = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Dictator":
                                data.Dictator = xmlReader.ReadElementContentAsString();
                                continue;
                            case "DischargeDate":
                                data.DischargeDate = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Encounter":
                                data.Encounter = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Floor":
                                data.Floor = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Gender":
                                data.Gender = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Order":
                                data.Order = xmlReader.ReadElementContentAsString();
                                continue;
                            case "OrderDescription":
                                data.OrderDescription = xmlReader.ReadElementContentAsString();
                                continue;
                            case "OrderNumber":
                                data.OrderNumber = xmlReader.ReadElementContentAsString();
                                continue;
                            case "Orders":
                                data.Orders = xmlReader.ReadElementContentAsString();
                                continue;
                            case "OrdersOrderNumber":
                                data.OrdersOrderNumber = xmlReader.ReadElementContentAsString();
                                continue;
                            // Here Patient is a plain string, unlike the Patient child of
                            // Appointment, which is parsed as a nested object.
                            case "Patient":
                                data.Patient = xmlReader.ReadElementContentAsString();
                                continue;
                            case "PatientClass":
                                data.PatientClass = xmlReader.ReadElementContentAsString();
                                continue;
                            case "PatientId":
                                data.PatientId = xmlReader.ReadElementContentAsString();
                                continue;
                            case "PatientLetter":
                                data.PatientLetter = xmlReader.ReadElementContentAsString();
                                continue;
                            case "PatientName":
                                data.PatientName = xmlReader.ReadElementContentAsString();
                                continue;
                            // "Patients" and "Patient" are distinct case labels; the comparison is
                            // exact, so neither matches the other.
                            case "Patients":
                                data.Patients = xmlReader.ReadElementContentAsString();
                                continue;
                            case "PatientType":
                                data.PatientType = xmlReader.ReadElementContentAsString();
                                continue;
                            case "SearchAll":
                                data.SearchAll = xmlReader.ReadElementContentAsString();
                                continue;
                            // The five numbered user-field labels are separate properties, each
                            // filled only from the element with exactly that name.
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
                            // Any label name not listed above, including a misspelled or
                            // differently cased one, is skipped with its contents.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }

                    await xmlReader.SkipAsync();
                    continue;
                // Consuming the ClientLabels end tag here returns control to the caller with its
                // reader on the following node.
                case XmlNodeType.EndElement:
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    continue;
            }
        }
    }
}
