/*
 * Converts client labels, client settings, support information, user, user settings and company
 * objects to and from XML elements in the ShadowSync namespace. Each Read method expects the
 * reader on the wrapper element. It fills a new object from the child elements it recognises, in
 * any order, and skips everything else. It then leaves the reader just past the wrapper. Each
 * Write method emits only child elements for non-null properties, so the caller must write the
 * wrapper's start and end tags around the call. The async signatures cover mostly synchronous
 * work: readers await only SkipAsync and, for a user's name, the nested name reader.
 */
using System;
using System.Threading.Tasks;
using System.Xml;

using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers;

public partial class XmlModelSerializer
{
    #region Async Serializers

    /// <summary>
    /// Writes each label that is not null as a ShadowSync element, passing its text through
    /// RemoveInvalidXmlCharacters first; a null label produces no element at all. The output order
    /// is fixed by the order of these statements, so reordering them changes the document produced.
    /// The caller owns the enclosing element and must have started it before this call.
    /// </summary>
    public async Task WriteClientLabelsAsync(ClientLabels data, XmlWriter xmlWriter)
    {
        // Because a namespace is passed, XmlWriter qualifies the element; if the caller has not
        // declared this namespace on an ancestor, the writer adds an xmlns declaration to each
        // element itself.
        if (data.Encounter is not null) xmlWriter.WriteElementString("Encounter", "http://solridex.com/ShadowSync", data.Encounter.RemoveInvalidXmlCharacters());
        if (data.AppointmentDate is not null) xmlWriter.WriteElementString("AppointmentDate", "http://solridex.com/ShadowSync", data.AppointmentDate.RemoveInvalidXmlCharacters());
        if (data.Birthdate is not null) xmlWriter.WriteElementString("Birthdate", "http://solridex.com/ShadowSync", data.Birthdate.RemoveInvalidXmlCharacters());
        if (data.Dictator is not null) xmlWriter.WriteElementString("Dictator", "http://solridex.com/ShadowSync", data.Dictator.RemoveInvalidXmlCharacters());
        if (data.Gender is not null) xmlWriter.WriteElementString("Gender", "http://solridex.com/ShadowSync", data.Gender.RemoveInvalidXmlCharacters());
        if (data.OrderNumber is not null) xmlWriter.WriteElementString("OrderNumber", "http://solridex.com/ShadowSync", data.OrderNumber.RemoveInvalidXmlCharacters());
        if (data.PatientId is not null) xmlWriter.WriteElementString("PatientId", "http://solridex.com/ShadowSync", data.PatientId.RemoveInvalidXmlCharacters());
        if (data.PatientName is not null) xmlWriter.WriteElementString("PatientName", "http://solridex.com/ShadowSync", data.PatientName.RemoveInvalidXmlCharacters());
        if (data.UserField1 is not null) xmlWriter.WriteElementString("UserField1", "http://solridex.com/ShadowSync", data.UserField1.RemoveInvalidXmlCharacters());
        if (data.UserField2 is not null) xmlWriter.WriteElementString("UserField2", "http://solridex.com/ShadowSync", data.UserField2.RemoveInvalidXmlCharacters());
        if (data.UserField3 is not null) xmlWriter.WriteElementString("UserField3", "http://solridex.com/ShadowSync", data.UserField3.RemoveInvalidXmlCharacters());
        if (data.UserField4 is not null) xmlWriter.WriteElementString("UserField4", "http://solridex.com/ShadowSync", data.UserField4.RemoveInvalidXmlCharacters());
        if (data.UserField5 is not null) xmlWriter.WriteElementString("UserField5", "http://solridex.com/ShadowSync", data.UserField5.RemoveInvalidXmlCharacters());
        if (data.PatientLetter is not null) xmlWriter.WriteElementString("PatientLetter", "http://solridex.com/ShadowSync", data.PatientLetter.RemoveInvalidXmlCharacters());
        if (data.Patient is not null) xmlWriter.WriteElementString("Patient", "http://solridex.com/ShadowSync", data.Patient.RemoveInvalidXmlCharacters());
        if (data.Patients is not null) xmlWriter.WriteElementString("Patients", "http://solridex.com/ShadowSync", data.Patients.RemoveInvalidXmlCharacters());
        if (data.AccountNumber is not null) xmlWriter.WriteElementString("AccountNumber", "http://solridex.com/ShadowSync", data.AccountNumber.RemoveInvalidXmlCharacters());
        if (data.AdmitDate is not null) xmlWriter.WriteElementString("AdmitDate", "http://solridex.com/ShadowSync", data.AdmitDate.RemoveInvalidXmlCharacters());
        if (data.DischargeDate is not null) xmlWriter.WriteElementString("DischargeDate", "http://solridex.com/ShadowSync", data.DischargeDate.RemoveInvalidXmlCharacters());
        if (data.PatientClass is not null) xmlWriter.WriteElementString("PatientClass", "http://solridex.com/ShadowSync", data.PatientClass.RemoveInvalidXmlCharacters());
        if (data.PatientType is not null) xmlWriter.WriteElementString("PatientType", "http://solridex.com/ShadowSync", data.PatientType.RemoveInvalidXmlCharacters());
        if (data.Floor is not null) xmlWriter.WriteElementString("Floor", "http://solridex.com/ShadowSync", data.Floor.RemoveInvalidXmlCharacters());
        if (data.Bed is not null) xmlWriter.WriteElementString("Bed", "http://solridex.com/ShadowSync", data.Bed.RemoveInvalidXmlCharacters());
        if (data.Orders is not null) xmlWriter.WriteElementString("Orders", "http://solridex.com/ShadowSync", data.Orders.RemoveInvalidXmlCharacters());
        if (data.OrdersOrderNumber is not null) xmlWriter.WriteElementString("OrdersOrderNumber", "http://solridex.com/ShadowSync", data.OrdersOrderNumber.RemoveInvalidXmlCharacters());
        if (data.OrderDescription is not null) xmlWriter.WriteElementString("OrderDescription", "http://solridex.com/ShadowSync", data.OrderDescription.RemoveInvalidXmlCharacters());
        if (data.Appointments is not null) xmlWriter.WriteElementString("Appointments", "http://solridex.com/ShadowSync", data.Appointments.RemoveInvalidXmlCharacters());
        if (data.Appointment is not null) xmlWriter.WriteElementString("Appointment", "http://solridex.com/ShadowSync", data.Appointment.RemoveInvalidXmlCharacters());
        if (data.Order is not null) xmlWriter.WriteElementString("Order", "http://solridex.com/ShadowSync", data.Order.RemoveInvalidXmlCharacters());
        if (data.SearchAll is not null) xmlWriter.WriteElementString("SearchAll", "http://solridex.com/ShadowSync", data.SearchAll.RemoveInvalidXmlCharacters());

        // Awaiting an already completed task adds no asynchrony; every write above has happened
        // synchronously by the time the returned task completes.
        await Task.FromResult(0);
    }

    /// <summary>
    /// Builds a ClientSettings from the element under the reader. Trace for a ShadowSync wrapper
    /// holding UseProblemList and then an unknown Extra element: the start check passes and Read
    /// moves to UseProblemList, which is dispatched and consumed. Extra falls to the default branch
    /// and is skipped. The wrapper's end tag then triggers ReadEndElement, and the object returns
    /// with only UseProblemList assigned.
    /// </summary>
    public async Task<ClientSettings> ReadClientSettingsAsync(XmlReader xmlReader)
    {
        var data = new ClientSettings();

        // IsStartElement first moves past whitespace, comments and processing instructions, so a
        // reader sitting just before the element is accepted; text, an end tag or end of input is
        // rejected with InvalidOperationException.
        if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

        // The empty flag has to be captured before Read, because after Read the reader describes
        // the next node and IsEmptyElement no longer refers to the wrapper.
        var empty = xmlReader.IsEmptyElement;

        // For a self-closing wrapper, Read steps past the whole element, so returning here leaves
        // the reader where the normal path ends up after ReadEndElement; a false Read means the
        // input ended, and an object with every property null is returned.
        if (!xmlReader.Read() || empty) return data;

        // Each pass handles the node under the reader; every recognised child is read through its
        // own end tag, so the next pass sees the following sibling or the wrapper's end tag.
        do
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:

                    // The comparison is an exact string match, so children with no namespace or
                    // with any other namespace are skipped whole, together with their descendants.
                    if (xmlReader.NamespaceURI != "http://solridex.com/ShadowSync")
                    {
                        await xmlReader.SkipAsync();

                        break;
                    }

                    // Children may appear in any order; if one appears twice, the later value
                    // overwrites the earlier because each case simply assigns.
                    switch (xmlReader.LocalName)
                    {
                        case "CanSaveInSyncDictations":

                            data.CanSaveInSyncDictations = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "CanSaveInSyncPassword":

                            data.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "CanSaveMobilePassword":

                            data.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        // DefaultDocumentType, DefaultLocation, PreferredTranscriptionFormat and
                        // WorkflowType go through ReadElementContentAsUri, while the flags use the
                        // nullable boolean reader; changing a property's type means changing both
                        // its reader here and its formatting in WriteClientSettingsAsync.
                        case "DefaultDocumentType":

                            data.DefaultDocumentType = xmlReader.ReadElementContentAsUri();

                            break;

                        case "DefaultLocation":

                            data.DefaultLocation = xmlReader.ReadElementContentAsUri();

                            break;

                        case "IsBenchmarkKBEnabled":

                            data.IsBenchmarkKBEnabled = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "PreferredTranscriptionFormat":

                            data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();

                            break;

                        case "ShowCommentOnCopy":

                            data.ShowCommentOnCopy = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "UseProblemList":

                            data.UseProblemList = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "WorkflowType":

                            data.WorkflowType = xmlReader.ReadElementContentAsUri();

                            break;

                        // Unknown elements in the ShadowSync namespace are skipped rather than
                        // rejected, so a document carrying extra elements still loads, with only
                        // the known properties filled.
                        default:

                            await xmlReader.SkipAsync();

                            break;
                    }

                    break;

                // This end tag can only be the wrapper's, because every child element is consumed
                // whole by the branches above; ReadEndElement consumes it so the caller continues
                // from the node after the wrapper.
                case XmlNodeType.EndElement:

                    xmlReader.ReadEndElement();

                    return data;

                // Text, whitespace, comments and other non-element nodes between children are
                // passed over; for such nodes SkipAsync simply advances to the next node.
                default:

                    await xmlReader.SkipAsync();

                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Writes the non-null settings in a fixed order that differs from the reader's case order,
    /// which is harmless because the reader matches children by name. Nullable flags are formatted
    /// by interpolation, which calls Boolean.ToString and yields True or False. These are written
    /// without RemoveInvalidXmlCharacters, while the URI-valued settings are formatted with
    /// ToString and then passed through it.
    /// </summary>
    public async Task WriteClientSettingsAsync(ClientSettings data, XmlWriter xmlWriter)
    {
        if (data.CanSaveMobilePassword is not null)
            xmlWriter.WriteElementString("CanSaveMobilePassword", "http://solridex.com/ShadowSync", $"{data.CanSaveMobilePassword}");

        if (data.CanSaveInSyncPassword is not null)
            xmlWriter.WriteElementString("CanSaveInSyncPassword", "http://solridex.com/ShadowSync", $"{data.CanSaveInSyncPassword}");

        if (data.PreferredTranscriptionFormat is not null)
            xmlWriter.WriteElementString("PreferredTranscriptionFormat", "http://solridex.com/ShadowSync", $"{data.PreferredTranscriptionFormat}".RemoveInvalidXmlCharacters());

        if (data.UseProblemList is not null)
            xmlWriter.WriteElementString("UseProblemList", "http://solridex.com/ShadowSync", $"{data.UseProblemList}");

        if (data.WorkflowType is not null)
            xmlWriter.WriteElementString("WorkflowType", "http://solridex.com/ShadowSync", $"{data.WorkflowType}".RemoveInvalidXmlCharacters());

        if (data.IsBenchmarkKBEnabled is not null)
            xmlWriter.WriteElementString("IsBenchmarkKBEnabled", "http://solridex.com/ShadowSync", $"{data.IsBenchmarkKBEnabled}");

        if (data.ShowCommentOnCopy is not null)
            xmlWriter.WriteElementString("ShowCommentOnCopy", "http://solridex.com/ShadowSync", $"{data.ShowCommentOnCopy}");

        if (data.CanSaveInSyncDictations is not null)
            xmlWriter.WriteElementString("CanSaveInSyncDictations", "http://solridex.com/ShadowSync", $"{data.CanSaveInSyncDictations}");

        if (data.DefaultDocumentType is not null)
            xmlWriter.WriteElementString("DefaultDocumentType", "http://solridex.com/ShadowSync", $"{data.DefaultDocumentType}".RemoveInvalidXmlCharacters());

        if (data.DefaultLocation is not null)
            xmlWriter.WriteElementString("DefaultLocation", "http://solridex.com/ShadowSync", $"{data.DefaultLocation}".RemoveInvalidXmlCharacters());

        // The task handed back is already complete when the method returns; no part of the writing
        // waits on I/O here.
        await Task.FromResult(0);
    }



    /// <summary>
    /// Same loop as ReadClientSettingsAsync, but every recognised field is read with
    /// ReadElementContentAsString, which returns the element's text and moves past its end tag. A
    /// self-closing child yields an empty string rather than leaving the property null, and a child
    /// that itself contains elements makes it throw XmlException.
    /// </summary>
    public async Task<ClientSupportInformation> ReadClientSupportInformationAsync(XmlReader xmlReader)
    {
        var data = new ClientSupportInformation();

        if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

        var empty = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || empty) return data;

        do
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:

                    // Elements qualified with a foreign namespace are stepped over entirely, even
                    // when their local name matches one of the cases below.
                    if (xmlReader.NamespaceURI != "http://solridex.com/ShadowSync")
                    {
                        await xmlReader.SkipAsync();

                        break;
                    }

                    // Names are matched case-sensitively, so HelpDeskEMail must keep its capital
                    // M; a document spelling it HelpDeskEmail reaches the default branch and the
                    // property stays null.
                    switch (xmlReader.LocalName)
                    {
                        case "CompanyEmail":

                            data.CompanyEmail = xmlReader.ReadElementContentAsString();

                            break;

                        case "CompanyURL":

                            data.CompanyURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "HelpDeskEMail":

                            data.HelpDeskEMail = xmlReader.ReadElementContentAsString();

                            break;

                        case "HelpDeskPhone":

                            data.HelpDeskPhone = xmlReader.ReadElementContentAsString();

                            break;

                        case "HelpDeskURL":

                            data.HelpDeskURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "InQuiryHelpURL":

                            data.InQuiryHelpURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "InQuiryLogo":

                            data.InQuiryLogo = xmlReader.ReadElementContentAsString();

                            break;

                        case "InQuiryURL":

                            data.InQuiryURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "InScribeHelpURL":

                            data.InScribeHelpURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "InScribeLogo":

                            data.InScribeLogo = xmlReader.ReadElementContentAsString();

                            break;

                        case "InSyncHelpURL":

                            data.InSyncHelpURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "InSyncLogo":

                            data.InSyncLogo = xmlReader.ReadElementContentAsString();

                            break;

                        case "LicenseDescription":

                            data.LicenseDescription = xmlReader.ReadElementContentAsString();

                            break;

                        case "MobileInstructions":

                            data.MobileInstructions = xmlReader.ReadElementContentAsString();

                            break;

                        case "SoftwareURL":

                            data.SoftwareURL = xmlReader.ReadElementContentAsString();

                            break;

                        case "SystemName":

                            data.SystemName = xmlReader.ReadElementContentAsString();

                            break;

                        case "WelcomeURL":

                            data.WelcomeURL = xmlReader.ReadElementContentAsString();

                            break;

                        default:

                            await xmlReader.SkipAsync();

                            break;
                    }

                    break;

                // Reaching an end element here means the wrapper is closing; consuming it before
                // returning keeps the reader positioned for whatever the caller reads next.
                case XmlNodeType.EndElement:

                    xmlReader.ReadEndElement();

                    return data;

                default:

                    await xmlReader.SkipAsync();

                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Writes each non-null string after passing it through RemoveInvalidXmlCharacters; the output
    /// begins with LicenseDescription and SystemName, an order independent of the case order in the
    /// reader.
    /// </summary>
    public async Task WriteClientSupportInformationAsync(ClientSupportInformation data, XmlWriter xmlWriter)
    {
        if (data.LicenseDescription is not null)
            xmlWriter.WriteElementString("LicenseDescription", "http://solridex.com/ShadowSync", data.LicenseDescription.RemoveInvalidXmlCharacters());

        if (data.SystemName is not null)
            xmlWriter.WriteElementString("SystemName", "http://solridex.com/ShadowSync", data.SystemName.RemoveInvalidXmlCharacters());

        if (data.HelpDeskPhone is not null)
            xmlWriter.WriteElementString("HelpDeskPhone", "http://solridex.com/ShadowSync", data.HelpDeskPhone.RemoveInvalidXmlCharacters());

        if (data.HelpDeskEMail is not null)
            xmlWriter.WriteElementString("HelpDeskEMail", "http://solridex.com/ShadowSync", data.HelpDeskEMail.RemoveInvalidXmlCharacters());

        if (data.InQuiryLogo is not null)
            xmlWriter.WriteElementString("InQuiryLogo", "http://solridex.com/ShadowSync", data.InQuiryLogo.RemoveInvalidXmlCharacters());

        if (data.InSyncLogo is not null)
            xmlWriter.WriteElementString("InSyncLogo", "http://solridex.com/ShadowSync", data.InSyncLogo.RemoveInvalidXmlCharacters());

        if (data.InScribeLogo is not null)
            xmlWriter.WriteElementString("InScribeLogo", "http://solridex.com/ShadowSync", data.InScribeLogo.RemoveInvalidXmlCharacters());

        if (data.HelpDeskURL is not null)
            xmlWriter.WriteElementString("HelpDeskURL", "http://solridex.com/ShadowSync", data.HelpDeskURL.RemoveInvalidXmlCharacters());

        if (data.CompanyEmail is not null)
            xmlWriter.WriteElementString("CompanyEmail", "http://solridex.com/ShadowSync", data.CompanyEmail.RemoveInvalidXmlCharacters());

        if (data.CompanyURL is not null)
            xmlWriter.WriteElementString("CompanyURL", "http://solridex.com/ShadowSync", data.CompanyURL.RemoveInvalidXmlCharacters());

        if (data.InQuiryURL is not null)
            xmlWriter.WriteElementString("InQuiryURL", "http://solridex.com/ShadowSync", data.InQuiryURL.RemoveInvalidXmlCharacters());

        if (data.InQuiryHelpURL is not null)
            xmlWriter.WriteElementString("InQuiryHelpURL", "http://solridex.com/ShadowSync", data.InQuiryHelpURL.RemoveInvalidXmlCharacters());

        if (data.InSyncHelpURL is not null)
            xmlWriter.WriteElementString("InSyncHelpURL", "http://solridex.com/ShadowSync", data.InSyncHelpURL.RemoveInvalidXmlCharacters());

        if (data.InScribeHelpURL is not null)
            xmlWriter.WriteElementString("InScribeHelpURL", "http://solridex.com/ShadowSync", data.InScribeHelpURL.RemoveInvalidXmlCharacters());

        if (data.WelcomeURL is not null)
            xmlWriter.WriteElementString("WelcomeURL", "http://solridex.com/ShadowSync", data.WelcomeURL.RemoveInvalidXmlCharacters());

        if (data.SoftwareURL is not null)
            xmlWriter.WriteElementString("SoftwareURL", "http://solridex.com/ShadowSync", data.SoftwareURL.RemoveInvalidXmlCharacters());

        if (data.MobileInstructions is not null)
            xmlWriter.WriteElementString("MobileInstructions", "http://solridex.com/ShadowSync", data.MobileInstructions.RemoveInvalidXmlCharacters());

        await Task.FromResult(0);
    }



    /// <summary>
    /// Reads a ClientUser with the shared loop. Id and WorklistSchedulingResource go through
    /// ReadElementContentAsUri, the codes and user name through ReadElementContentAsString, and
    /// Name is a nested structure handed to ReadNameConstructAsync.
    /// </summary>
    public async Task<ClientUser> ReadClientUserAsync(XmlReader xmlReader)
    {
        var data = new ClientUser();

        if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

        var empty = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || empty) return data;

        do
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:

                    if (xmlReader.NamespaceURI != "http://solridex.com/ShadowSync")
                    {
                        await xmlReader.SkipAsync();

                        break;
                    }

                    switch (xmlReader.LocalName)
                    {
                        case "ClientCode":

                            data.ClientCode = xmlReader.ReadElementContentAsString();

                            break;

                        case "DictationId":

                            data.DictationId = xmlReader.ReadElementContentAsString();

                            break;

                        case "Id":

                            data.Id = xmlReader.ReadElementContentAsUri();

                            break;

                        case "Name":

                            // The reader is passed on while positioned at the Name start element.
                            // ReadNameConstructAsync must consume that element through its end
                            // tag, because the loop then breaks and inspects the current node, and
                            // an unconsumed Name would be dispatched again.
                            data.Name = await ReadNameConstructAsync(xmlReader);

                            break;

                        case "UserName":

                            data.UserName = xmlReader.ReadElementContentAsString();

                            break;

                        case "WorklistSchedulingResource":

                            data.WorklistSchedulingResource = xmlReader.ReadElementContentAsUri();

                            break;

                        default:

                            await xmlReader.SkipAsync();

                            break;
                    }

                    break;

                case XmlNodeType.EndElement:

                    xmlReader.ReadEndElement();

                    return data;

                default:

                    await xmlReader.SkipAsync();

                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Writes the user in the order Id, Name, ClientCode, DictationId, UserName,
    /// WorklistSchedulingResource, emitting only non-null members. Unlike the other writers it has
    /// no trailing completed-task await; its only await is the nested name writer.
    /// </summary>
    public async Task WriteClientUserAsync(ClientUser data, XmlWriter xmlWriter)
    {
        if (data.Id is not null) xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", $"{data.Id}".RemoveInvalidXmlCharacters());

        // This method writes the Name start and end tags around WriteNameConstructAsync, so that
        // call has to write only the name's contents for ReadClientUserAsync to find them inside
        // Name.
        if (data.Name is not null)
        {
            xmlWriter.WriteStartElement("Name", "http://solridex.com/ShadowSync");

            await WriteNameConstructAsync(data.Name, xmlWriter);

            // WriteEndElement has to follow the awaited call so the name's children land inside
            // Name rather than after it as siblings.
            xmlWriter.WriteEndElement();
        }

        if (data.ClientCode is not null) xmlWriter.WriteElementString("ClientCode", "http://solridex.com/ShadowSync", data.ClientCode.RemoveInvalidXmlCharacters());

        if (data.DictationId is not null) xmlWriter.WriteElementString("DictationId", "http://solridex.com/ShadowSync", data.DictationId.RemoveInvalidXmlCharacters());

        if (data.UserName is not null) xmlWriter.WriteElementString("UserName", "http://solridex.com/ShadowSync", data.UserName.RemoveInvalidXmlCharacters());

        // The resource value is formatted through interpolation and then passed through
        // RemoveInvalidXmlCharacters, the same treatment Id gets above.
        if (data.WorklistSchedulingResource is not null)
            xmlWriter.WriteElementString("WorklistSchedulingResource", "http://solridex.com/ShadowSync",
                $"{data.WorklistSchedulingResource}".RemoveInvalidXmlCharacters());
    }

    /// <summary>
    /// Reads user-level settings with the shared loop. Most members are nullable flags;
    /// PreferredTranscriptionFormat is read as a URI and SessionTimeout as a nullable integer. Any
    /// setting absent from the XML stays null on the returned object.
    /// </summary>
    public async Task<ClientUserSettings> ReadClientUserSettingsAsync(XmlReader xmlReader)
    {
        var data = new ClientUserSettings();

        if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

        var empty = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || empty) return data;

        do
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:

                    if (xmlReader.NamespaceURI != "http://solridex.com/ShadowSync")
                    {
                        await xmlReader.SkipAsync();

                        break;
                    }

                    switch (xmlReader.LocalName)
                    {
                        case "CanAccessSearchAll":

                            data.CanAccessSearchAll = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "CanDictate":

                            data.CanDictate = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "CanResumeMobileSession":

                            data.CanResumeMobileSession = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "CanSaveInSyncPassword":

                            data.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "CanSaveMobilePassword":

                            data.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "PreferredTranscriptionFormat":

                            data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();

                            break;

                        case "RequiresAdditionalSignature":

                            data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        case "SessionTimeout":

                            // SessionTimeout is the only integer field in this file; the matching
                            // writer formats it by interpolation, so a value of 30 is written back
                            // as the element text 30.
                            data.SessionTimeout = xmlReader.ReadElementContentAsNullableInt32();

                            break;

                        default:

                            // Unrecognised names land here; an element spelled sessionTimeout, for
                            // example, is skipped and leaves SessionTimeout null.
                            await xmlReader.SkipAsync();

                            break;
                    }

                    break;

                case XmlNodeType.EndElement:

                    xmlReader.ReadEndElement();

                    return data;

                default:

                    await xmlReader.SkipAsync();

                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Writes non-null user settings starting with SessionTimeout. Flags and the integer are
    /// written from their ToString output without RemoveInvalidXmlCharacters; only
    /// PreferredTranscriptionFormat passes through it.
    /// </summary>
    public async Task WriteClientUserSettingsAsync(ClientUserSettings data, XmlWriter xmlWriter)
    {
        if (data.SessionTimeout is not null)
            xmlWriter.WriteElementString("SessionTimeout", "http://solridex.com/ShadowSync", $"{data.SessionTimeout}");

        if (data.CanSaveMobilePassword is not null)
            xmlWriter.WriteElementString("CanSaveMobilePassword", "http://solridex.com/ShadowSync", $"{data.CanSaveMobilePassword}");

        if (data.CanResumeMobileSession is not null)
            xmlWriter.WriteElementString("CanResumeMobileSession", "http://solridex.com/ShadowSync", $"{data.CanResumeMobileSession}");

        if (data.CanSaveInSyncPassword is not null)
            xmlWriter.WriteElementString("CanSaveInSyncPassword", "http://solridex.com/ShadowSync", $"{data.CanSaveInSyncPassword}");

        if (data.CanDictate is not null)
            xmlWriter.WriteElementString("CanDictate", "http://solridex.com/ShadowSync", $"{data.CanDictate}");

        if (data.CanAccessSearchAll is not null)
            xmlWriter.WriteElementString("CanAccessSearchAll", "http://solridex.com/ShadowSync", $"{data.CanAccessSearchAll}");

        if (data.PreferredTranscriptionFormat is not null)
            xmlWriter.WriteElementString("PreferredTranscriptionFormat", "http://solridex.com/ShadowSync",
                $"{data.PreferredTranscriptionFormat}".RemoveInvalidXmlCharacters());

        if (data.RequiresAdditionalSignature is not null)
            xmlWriter.WriteElementString("RequiresAdditionalSignature", "http://solridex.com/ShadowSync", $"{data.RequiresAdditionalSignature}");

        await Task.FromResult(0);
    }



    /// <summary>
    /// Reads a Company. A self-closing Company element returns at once with Code, Name and IsActive
    /// all null. A ShadowSync Company holding Code with text A1 followed by an unknown Other
    /// element sets Code to A1, skips Other and consumes the closing tag.
    /// </summary>
    public async Task<Company> ReadCompanyAsync(XmlReader xmlReader)
    {
        var data = new Company();

        if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

        var empty = xmlReader.IsEmptyElement;

        if (!xmlReader.Read() || empty) return data;

        do
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:

                    if (xmlReader.NamespaceURI != "http://solridex.com/ShadowSync")
                    {
                        await xmlReader.SkipAsync();

                        break;
                    }

                    switch (xmlReader.LocalName)
                    {
                        case "Code":

                            data.Code = xmlReader.ReadElementContentAsString();

                            break;

                        case "IsActive":

                            data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();

                            break;

                        // Here Name is plain text, unlike ClientUser where the element of the same
                        // name holds a nested structure; the two readers are separate, so each
                        // keeps its own shape.
                        case "Name":

                            data.Name = xmlReader.ReadElementContentAsString();

                            break;

                        default:

                            await xmlReader.SkipAsync();

                            break;
                    }

                    break;

                case XmlNodeType.EndElement:

                    // ReadEndElement consumes the Company end tag; without it the reader would
                    // remain on that tag, and the caller would see it as the next node.
                    xmlReader.ReadEndElement();

                    return data;

                default:

                    await xmlReader.SkipAsync();

                    break;
            }
        } while (true);
    }

    /// <summary>
    /// Writes Code, Name and IsActive when set. IsActive is written as True or False from
    /// Boolean.ToString, so the boolean reader used in ReadCompanyAsync has to accept that casing
    /// for a round trip to keep the value.
    /// </summary>
    public async Task WriteCompanyAsync(Company data, XmlWriter xmlWriter)
    {
        if (data.Code is not null) xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.Code.RemoveInvalidXmlCharacters());
        if (data.Name is not null) xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());
        if (data.IsActive is not null) xmlWriter.WriteElementString("IsActive", "http://solridex.com/ShadowSync", $"{data.IsActive}");

        // As in the other writers, the task is complete once the element writes above have run.
        await Task.FromResult(0);
    }

    #endregion
}
