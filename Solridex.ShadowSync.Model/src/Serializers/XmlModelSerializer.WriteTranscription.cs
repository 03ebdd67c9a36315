/*
 * Writes a Transcription's members as child elements into an already opened XmlWriter, in a fixed
 * order, skipping each null member rather than writing an empty element. Plain values go out
 * through WriteElementString; nested objects go through a start element, the matching
 * Write...Async helper on this class and an end element; the string and Uri collections go through
 * WriteList with one Item child per entry. The enclosing element for the transcription itself is
 * neither opened nor closed here.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
    /// This serializer class is used to Serialize to XmlElement the client data from the Hub
    /// </summary>
    public partial class XmlModelSerializer
    {
        public async Task WriteTranscriptionAsync(Transcription data, XmlWriter xmlWriter)
        {
            // All elements except Data share this namespace; Data uses its own namespace in its
            // branch below.
            var constNamespace = "http://solridex.com/ShadowSync";
            if (data.Id is not null)
            {
                xmlWriter.WriteElementString("Id", constNamespace, data.Id.ToString());
            }
            if (data.DocumentType is not null)
            {
                xmlWriter.WriteElementString("DocumentType", constNamespace, data.DocumentType);
            }
            if (data.DateDictated is not null)
            {
                // The cast unwraps the value checked just above; DateDictated, AppointmentDate and
                // DateArchived all pass through ToAtomDateString, so they share one date format.
                xmlWriter.WriteElementString("DateDictated", constNamespace, ((DateTimeOffset)data.DateDictated).ToAtomDateString());
            }
            if (data.AppointmentDate is not null)
            {
                xmlWriter.WriteElementString("AppointmentDate", constNamespace, ((DateTimeOffset)data.AppointmentDate).ToAtomDateString());
            }
            if (data.User is not null)
            {
                // The wrapper is opened and closed here around the helper's content, unlike
                // TimeSpanSerializer and SecureStringXmlSerializer, whose SerializeAsync methods
                // write their own end element; Location, Patient, Data, CurrentSignature, WorkType
                // and Appends follow the same pattern.
                xmlWriter.WriteStartElement("User", constNamespace);
                await this.WriteClientUserAsync(data.User, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.Location is not null)
            {
                xmlWriter.WriteStartElement("Location", constNamespace);
                await this.WriteLocationAsync(data.Location, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.Patient is not null)
            {
                xmlWriter.WriteStartElement("Patient", constNamespace);
                await this.WritePatientAsync(data.Patient, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.Data is not null)
            {
                // Data goes under a separate namespace from every other element, and its content
                // comes from WriteUserFieldsConstructAsync.
                xmlWriter.WriteStartElement("Data", "http://solridex.com/Transcription/LegacyUserFields");
                await this.WriteUserFieldsConstructAsync(data.Data, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.Comment is not null)
            {
                xmlWriter.WriteElementString("Comment", constNamespace, data.Comment);
            }
            if (data.CurrentSignature is not null)
            {
                xmlWriter.WriteStartElement("CurrentSignature", constNamespace);
                await this.WriteAuthenticationAsync(data.CurrentSignature, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.WorkType is not null)
            {
                xmlWriter.WriteStartElement("WorkType", constNamespace);
                // WorkType is filled by the document-type writer, while the DocumentType member
                // above is written as a plain string element.
                await this.WriteDocumentTypeAsync(data.WorkType, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.Actions is not null)
            {
                xmlWriter.WriteStartElement("Actions", constNamespace);
                // Each action is written as an Item element in the shared namespace, holding the
                // raw string.
                xmlWriter.WriteList(data.Actions, "Item", constNamespace, (xw, item) =>
                {
                    xw.WriteString(item);
                });
                xmlWriter.WriteEndElement();
            }
            if (data.Authorizers is not null)
            {
                xmlWriter.WriteStartElement("Authorizers", constNamespace);
                // Authorizers use XmlWriterExtensions.WriteUri as the per-item writer instead of a
                // string lambda.
                xmlWriter.WriteList(data.Authorizers, "Item", constNamespace, XmlWriterExtensions.WriteUri);
                xmlWriter.WriteEndElement();
            }
            if (data.Tags is not null)
            {
                xmlWriter.WriteStartElement("Tags", constNamespace);
                xmlWriter.WriteList(data.Tags, "Item", constNamespace, (xw, item) =>
                {
                    xw.WriteString(item);
                });
                xmlWriter.WriteEndElement();
            }
            if (data.Appends is not null)
            {
                xmlWriter.WriteStartElement("Appends", constNamespace);
                await this.WriteTranscriptionAppendsAsync(data.Appends, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            if (data.ReceiptCode is not null)
            {
                xmlWriter.WriteElementString("ReceiptCode", constNamespace, data.ReceiptCode);
            }
            if (data.Folder is not null)
            {
                // Folder and IsStat are written with ToString, so their text follows that type's
                // default formatting.
                xmlWriter.WriteElementString("Folder", constNamespace, data.Folder.ToString());
            }
            if (data.IsStat is not null)
            {
                xmlWriter.WriteElementString("IsStat", constNamespace, data.IsStat.ToString());
            }
            if (data.DateArchived is not null)
            {
                xmlWriter.WriteElementString("DateArchived", constNamespace, ((DateTimeOffset)data.DateArchived).ToAtomDateString());
            }
            await Task.FromResult<int>(0);
        }
    }
}
