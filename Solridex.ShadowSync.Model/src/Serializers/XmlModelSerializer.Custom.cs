/*
 * Converts template, document-type, emulation and emulation-prompt records between objects and XML
 * elements in the ShadowSync namespace. Each Write method emits only the child elements for
 * properties that are non-null, and the caller opens and closes the wrapper element, as
 * WriteEmulationAsync does for its nested recording method. Each Read method expects the reader on
 * the wrapper's start tag. It fills a new object from recognised children in any order, skips
 * everything else, and returns after consuming the wrapper's end tag. Nested values are handed to
 * sibling Read and Write methods of the same partial class, so each nested read has to leave the
 * reader just past its own element.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using Solridex.Core;

#pragma warning disable 1591

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary />
    public partial class XmlModelSerializer
    {
        /// <summary />
        public async Task WriteDictationTemplateInfoAsync(DictationTemplateInfo data, System.Xml.XmlWriter xmlWriter)
        {
            // Writes the DictationTemplateInfo children in a fixed order, one element per non-null
            // property. A null property produces no element at all rather than an empty one, so a
            // reader finds it absent. A null data argument throws NullReferenceException on this
            // first property access. Code is written only by this method;
            // ReadDocumentTemplateInfoAsync has no case for it and would skip it as unknown.
            if (data.Code != null) xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.Code.RemoveInvalidXmlCharacters());
            // Uri-typed properties (Client, DocumentType, Location, User, ContentType) are turned
            // into text with ToString. That text then goes through RemoveInvalidXmlCharacters, the
            // same step applied to plain string properties.
            if (data.Client != null) xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", data.Client.ToString().RemoveInvalidXmlCharacters());
            if (data.DocumentType != null) xmlWriter.WriteElementString("DocumentType", "http://solridex.com/ShadowSync", data.DocumentType.ToString().RemoveInvalidXmlCharacters());
            if (data.Location != null) xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", data.Location.ToString().RemoveInvalidXmlCharacters());
            if (data.User != null) xmlWriter.WriteElementString("User", "http://solridex.com/ShadowSync", data.User.ToString().RemoveInvalidXmlCharacters());
            if (data.ContentType != null) xmlWriter.WriteElementString("ContentType", "http://solridex.com/ShadowSync", data.ContentType.ToString().RemoveInvalidXmlCharacters());
            if (data.MTNotes != null) xmlWriter.WriteElementString("MTNotes", "http://solridex.com/ShadowSync", data.MTNotes.RemoveInvalidXmlCharacters());
            // Nullable booleans and integers are written from Value.ToString() without
            // RemoveInvalidXmlCharacters. For example, a CanDismiss of true becomes the text
            // "True", and a VisibleCharacters of 42 becomes "42".
            if (data.CanDismiss != null) xmlWriter.WriteElementString("CanDismiss", "http://solridex.com/ShadowSync", data.CanDismiss.Value.ToString());
            if (data.TemplateVisibleCharacters != null) xmlWriter.WriteElementString("TemplateVisibleCharacters", "http://solridex.com/ShadowSync", data.TemplateVisibleCharacters.Value.ToString());
            if (data.TemplateNonVisibleCharacters != null) xmlWriter.WriteElementString("TemplateNonVisibleCharacters", "http://solridex.com/ShadowSync", data.TemplateNonVisibleCharacters.Value.ToString());
            if (data.VisibleCharacters != null) xmlWriter.WriteElementString("VisibleCharacters", "http://solridex.com/ShadowSync", data.VisibleCharacters.Value.ToString());
            if (data.NonVisibleCharacters != null) xmlWriter.WriteElementString("NonVisibleCharacters", "http://solridex.com/ShadowSync", data.NonVisibleCharacters.Value.ToString());
            // Every write above is synchronous. Awaiting the already-completed Task.FromResult(0)
            // gives this async method an await without yielding, so the returned Task is already
            // complete when the caller receives it.
            await Task.FromResult(0);
        }

        /// <summary />
        public async Task<DocumentTemplateInfo> ReadDocumentTemplateInfoAsync(System.Xml.XmlReader xmlReader)
        {
            // The object is created up front, so any property whose element is missing keeps
            // whatever the DocumentTemplateInfo constructor gave it. The empty-element and
            // end-of-stream exits can also return it directly.
            DocumentTemplateInfo data = new DocumentTemplateInfo();
            // IsStartElement moves past whitespace, comments and processing instructions to the
            // next content node, then checks for a start tag. If the reader sits on an end tag,
            // text or the end of input, this throws InvalidOperationException with no message.
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            // The empty flag has to be taken before Read. After Read the reader is on the
            // following node, and IsEmptyElement no longer describes the wrapper.
            bool isEmpty = xmlReader.IsEmptyElement;
            // The single | does not short-circuit, so Read always runs and moves past the
            // wrapper's start tag, even for an empty wrapper. Example: for
            // <DocumentTemplateInfo/>, isEmpty is true, Read steps beyond it, and the method
            // returns the fresh object without looking for an end tag that does not exist. A false
            // from Read means the input ended, and also returns the object as it stands.
            if (!xmlReader.Read() | isEmpty) { return data; }
            // Each pass handles the node under the reader and leaves the reader on the next node.
            // The loop ends only through the return at the wrapper's end tag or through an
            // exception thrown by the reader.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        // Children are matched on namespace URI, not prefix, so any prefix bound
                        // to the ShadowSync URI works. An element with a matching local name in
                        // another namespace falls to the else branch and is skipped.
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            // Local names are matched exactly and case-sensitively, and children
                            // may appear in any order. If a name appears twice, the later element
                            // overwrites the value read from the earlier one.
                            switch (xmlReader.LocalName)
                            {
                                case "CanDismiss":
                                    // Each ReadElementContentAs… call consumes a whole child
                                    // element, from start tag through end tag, and leaves the
                                    // reader on the node after it. That is why each case only
                                    // needs to break back to the loop.
                                    data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Client":
                                    // Client, ContentType, DocumentType, Location and User are
                                    // read back as Uri values, matching the ToString text their
                                    // writer produces.
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "ContentType":
                                    data.ContentType = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case "DocumentType":
                                    data.DocumentType = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Location":
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "MTNotes":
                                    data.MTNotes = xmlReader.ReadElementContentAsString();
                                    break;
                                case "NonVisibleCharacters":
                                    data.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "TemplateNonVisibleCharacters":
                                    data.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "TemplateVisibleCharacters":
                                    data.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "User":
                                    data.User = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "VisibleCharacters":
                                    data.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                default:
                                    // An unknown child in the ShadowSync namespace is skipped
                                    // together with everything nested inside it, so it is ignored
                                    // rather than failing the read. SkipAsync, like other async
                                    // XmlReader methods, needs a reader created with
                                    // XmlReaderSettings.Async set to true, while the synchronous
                                    // calls here work with either setting.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Elements from any other namespace are skipped whole in the same way,
                            // subtree included.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        // The only end tag this loop can reach is the wrapper's own, because every
                        // child element is consumed whole by its case or by a skip. ReadEndElement
                        // moves past that end tag, so the caller continues at the wrapper's next
                        // sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and any other non-element nodes between
                        // children are stepped over one node at a time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary />
        public async Task WriteDocumentTemplateInfoAsync(DocumentTemplateInfo data, System.Xml.XmlWriter xmlWriter)
        {
            // Writes the same field set and rules as WriteDictationTemplateInfoAsync, except that
            // it starts with Description where that method writes Code.
            // ReadDocumentTemplateInfoAsync matches by name, so it does not depend on this order.
            if (data.Description != null) xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync", data.Description.RemoveInvalidXmlCharacters());
            if (data.Client != null) xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", data.Client.ToString().RemoveInvalidXmlCharacters());
            if (data.DocumentType != null) xmlWriter.WriteElementString("DocumentType", "http://solridex.com/ShadowSync", data.DocumentType.ToString().RemoveInvalidXmlCharacters());
            if (data.Location != null) xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", data.Location.ToString().RemoveInvalidXmlCharacters());
            if (data.User != null) xmlWriter.WriteElementString("User", "http://solridex.com/ShadowSync", data.User.ToString().RemoveInvalidXmlCharacters());
            if (data.ContentType != null) xmlWriter.WriteElementString("ContentType", "http://solridex.com/ShadowSync", data.ContentType.ToString().RemoveInvalidXmlCharacters());
            if (data.MTNotes != null) xmlWriter.WriteElementString("MTNotes", "http://solridex.com/ShadowSync", data.MTNotes.RemoveInvalidXmlCharacters());
            // Booleans are again written as "True" or "False", and the integers that follow are
            // written without escaping.
            if (data.CanDismiss != null) xmlWriter.WriteElementString("CanDismiss", "http://solridex.com/ShadowSync", data.CanDismiss.Value.ToString());
            if (data.TemplateVisibleCharacters != null) xmlWriter.WriteElementString("TemplateVisibleCharacters", "http://solridex.com/ShadowSync", data.TemplateVisibleCharacters.Value.ToString());
            if (data.TemplateNonVisibleCharacters != null) xmlWriter.WriteElementString("TemplateNonVisibleCharacters", "http://solridex.com/ShadowSync", data.TemplateNonVisibleCharacters.Value.ToString());
            if (data.VisibleCharacters != null) xmlWriter.WriteElementString("VisibleCharacters", "http://solridex.com/ShadowSync", data.VisibleCharacters.Value.ToString());
            if (data.NonVisibleCharacters != null) xmlWriter.WriteElementString("NonVisibleCharacters", "http://solridex.com/ShadowSync", data.NonVisibleCharacters.Value.ToString());
            // The writes are synchronous, so the Task returned here is already complete, as in the
            // dictation template writer.
            await Task.FromResult(0);
        }

        /// <summary />
        public async Task<DocumentTypeSettings> ReadDocumentTypeSettingsAsync(System.Xml.XmlReader xmlReader)
        {
            // Reads DocumentTypeSettings with the same wrapper and loop pattern as
            // ReadDocumentTemplateInfoAsync, recognising three children.
            DocumentTypeSettings data = new DocumentTypeSettings();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | isEmpty) { return data; }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
                                // PreferredTranscriptionFormat is the only Uri here; the two flags
                                // below are nullable booleans. When either flag element is
                                // missing, the property keeps its constructor value rather than
                                // being set to false.
                                case "PreferredTranscriptionFormat":
                                    data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "RequiresAdditionalSignature":
                                    data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "UpdateAllArtifactFieldsOnApply":
                                    data.UpdateAllArtifactFieldsOnApply = xmlReader.ReadElementContentAsNullableBoolean();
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
                    case System.Xml.XmlNodeType.EndElement:
                        // Consumes the DocumentTypeSettings end tag and returns, so the caller
                        // resumes at the next sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary />
        public async Task WriteDocumentTypeSettingsAsync(DocumentTypeSettings data, System.Xml.XmlWriter xmlWriter)
        {
            // Writes at most three elements. An object with all three properties null writes no
            // children, so a caller that opens and closes a wrapper around this call gets an empty
            // element. The reader's isEmpty check then handles that element and returns a fresh
            // object.
            if (data.PreferredTranscriptionFormat != null) xmlWriter.WriteElementString("PreferredTranscriptionFormat", "http://solridex.com/ShadowSync", data.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            if (data.RequiresAdditionalSignature != null) xmlWriter.WriteElementString("RequiresAdditionalSignature", "http://solridex.com/ShadowSync", data.RequiresAdditionalSignature.Value.ToString());
            if (data.UpdateAllArtifactFieldsOnApply != null) xmlWriter.WriteElementString("UpdateAllArtifactFieldsOnApply", "http://solridex.com/ShadowSync", data.UpdateAllArtifactFieldsOnApply.Value.ToString());
            // Completes synchronously, like the other template writers.
            await Task.FromResult(0);
        }

        /// <summary />
        public async Task<Emulation> ReadEmulationAsync(System.Xml.XmlReader xmlReader)
        {
            // Reads the Emulation record with the same pattern. It has the most children: the Key…
            // settings as strings, counts, delays and sort positions as nullable integers, and
            // feature switches as nullable booleans.
            Emulation data = new Emulation();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | isEmpty) { return data; }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "DefaultRecordingMethod":
                                    // DefaultRecordingMethod is the only child here parsed by a
                                    // nested method. ReadRecordingMethodAsync starts with the
                                    // reader on this child's start tag, and the loop carries on
                                    // from wherever it leaves the reader. It therefore has to
                                    // consume the child through its end tag; otherwise the
                                    // EndElement case below would treat the child's end tag as the
                                    // end of the Emulation.
                                    data.DefaultRecordingMethod = await ReadRecordingMethodAsync(xmlReader);
                                    break;
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case "EmulationId":
                                    // EmulationId, like the other identifier, count and sort
                                    // fields, is read as a nullable integer.
                                    data.EmulationId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "ExtraPrompt":
                                    data.ExtraPrompt = xmlReader.ReadElementContentAsString();
                                    break;
                                case "ExtraPromptSort":
                                    data.ExtraPromptSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "ExtraPromptTag":
                                    data.ExtraPromptTag = xmlReader.ReadElementContentAsString();
                                    break;
                                case "FastForwardSeconds":
                                    data.FastForwardSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "IsDictationReviewEnabled":
                                    data.IsDictationReviewEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsMenuBeepEnabled":
                                    data.IsMenuBeepEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsMenuEnabled":
                                    data.IsMenuEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsStopPromptEnabled":
                                    data.IsStopPromptEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "KeyA":
                                    // Key… values are read as raw text. An empty element such as
                                    // <KeyA/> gives an empty string, not null. Because the writer
                                    // only leaves out null values, an empty string is written
                                    // again as an empty element and survives a round trip.
                                    data.KeyA = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyB":
                                    data.KeyB = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyC":
                                    data.KeyC = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyCancel":
                                    data.KeyCancel = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyCommand":
                                    data.KeyCommand = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyContinuousFastForward":
                                    data.KeyContinuousFastForward = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyContinuousRewind":
                                    data.KeyContinuousRewind = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyD":
                                    data.KeyD = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyDone":
                                    data.KeyDone = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyFastForward":
                                    data.KeyFastForward = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyHearInfo":
                                    data.KeyHearInfo = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyHelp":
                                    data.KeyHelp = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyInsert":
                                    data.KeyInsert = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyInsertMode":
                                    data.KeyInsertMode = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyNextPatient":
                                    data.KeyNextPatient = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyOverwrite":
                                    data.KeyOverwrite = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyPending":
                                    data.KeyPending = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyPlay":
                                    data.KeyPlay = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyRecord":
                                    data.KeyRecord = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyRewind":
                                    data.KeyRewind = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyStop":
                                    data.KeyStop = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyToEnd":
                                    data.KeyToEnd = xmlReader.ReadElementContentAsString();
                                    break;
                                case "KeyToStart":
                                    data.KeyToStart = xmlReader.ReadElementContentAsString();
                                    break;
                                case "LocationSort":
                                    data.LocationSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "MenuDelaySeconds":
                                    data.MenuDelaySeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "PatientIDSort":
                                    data.PatientIDSort = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "RequireWorkType":
                                    // RequireWorkType, UseLocation, UsePatientID and UseWorkType
                                    // are nullable booleans. A missing element leaves the
                                    // constructor's value in place.
                                    data.RequireWorkType = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "RewindSeconds":
                                    data.RewindSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "UseLocation":
                                    data.UseLocation = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "UsePatientID":
                                    data.UsePatientID = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "UseWorkType":
                                    data.UseWorkType = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "WorkTypeSort":
                                    data.WorkTypeSort = xmlReader.ReadElementContentAsNullableInt32();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary />
        public async Task WriteEmulationAsync(Emulation data, System.Xml.XmlWriter xmlWriter)
        {
            // Writes Emulation children in a fixed order that differs from the alphabetical order
            // of the reader's cases; the reader matches by name, so the order makes no difference
            // to it. A null data argument throws NullReferenceException here.
            if (data.EmulationId != null) xmlWriter.WriteElementString("EmulationId", "http://solridex.com/ShadowSync", data.EmulationId.Value.ToString());
            if (data.Description != null) xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync", data.Description.RemoveInvalidXmlCharacters());
            if (data.KeyHearInfo != null) xmlWriter.WriteElementString("KeyHearInfo", "http://solridex.com/ShadowSync", data.KeyHearInfo.RemoveInvalidXmlCharacters());
            if (data.KeyRecord != null) xmlWriter.WriteElementString("KeyRecord", "http://solridex.com/ShadowSync", data.KeyRecord.RemoveInvalidXmlCharacters());
            if (data.KeyPlay != null) xmlWriter.WriteElementString("KeyPlay", "http://solridex.com/ShadowSync", data.KeyPlay.RemoveInvalidXmlCharacters());
            if (data.KeyStop != null) xmlWriter.WriteElementString("KeyStop", "http://solridex.com/ShadowSync", data.KeyStop.RemoveInvalidXmlCharacters());
            if (data.KeyRewind != null) xmlWriter.WriteElementString("KeyRewind", "http://solridex.com/ShadowSync", data.KeyRewind.RemoveInvalidXmlCharacters());
            if (data.KeyFastForward != null) xmlWriter.WriteElementString("KeyFastForward", "http://solridex.com/ShadowSync", data.KeyFastForward.RemoveInvalidXmlCharacters());
            if (data.KeyInsert != null) xmlWriter.WriteElementString("KeyInsert", "http://solridex.com/ShadowSync", data.KeyInsert.RemoveInvalidXmlCharacters());
            if (data.KeyToStart != null) xmlWriter.WriteElementString("KeyToStart", "http://solridex.com/ShadowSync", data.KeyToStart.RemoveInvalidXmlCharacters());
            if (data.KeyToEnd != null) xmlWriter.WriteElementString("KeyToEnd", "http://solridex.com/ShadowSync", data.KeyToEnd.RemoveInvalidXmlCharacters());
            if (data.KeyHelp != null) xmlWriter.WriteElementString("KeyHelp", "http://solridex.com/ShadowSync", data.KeyHelp.RemoveInvalidXmlCharacters());
            if (data.KeyCancel != null) xmlWriter.WriteElementString("KeyCancel", "http://solridex.com/ShadowSync", data.KeyCancel.RemoveInvalidXmlCharacters());
            if (data.KeyDone != null) xmlWriter.WriteElementString("KeyDone", "http://solridex.com/ShadowSync", data.KeyDone.RemoveInvalidXmlCharacters());
            if (data.KeyCommand != null) xmlWriter.WriteElementString("KeyCommand", "http://solridex.com/ShadowSync", data.KeyCommand.RemoveInvalidXmlCharacters());
            if (data.KeyA != null) xmlWriter.WriteElementString("KeyA", "http://solridex.com/ShadowSync", data.KeyA.RemoveInvalidXmlCharacters());
            if (data.KeyB != null) xmlWriter.WriteElementString("KeyB", "http://solridex.com/ShadowSync", data.KeyB.RemoveInvalidXmlCharacters());
            if (data.KeyC != null) xmlWriter.WriteElementString("KeyC", "http://solridex.com/ShadowSync", data.KeyC.RemoveInvalidXmlCharacters());
            if (data.KeyD != null) xmlWriter.WriteElementString("KeyD", "http://solridex.com/ShadowSync", data.KeyD.RemoveInvalidXmlCharacters());
            if (data.KeyInsertMode != null) xmlWriter.WriteElementString("KeyInsertMode", "http://solridex.com/ShadowSync", data.KeyInsertMode.RemoveInvalidXmlCharacters());
            if (data.KeyOverwrite != null) xmlWriter.WriteElementString("KeyOverwrite", "http://solridex.com/ShadowSync", data.KeyOverwrite.RemoveInvalidXmlCharacters());
            if (data.KeyPending != null) xmlWriter.WriteElementString("KeyPending", "http://solridex.com/ShadowSync", data.KeyPending.RemoveInvalidXmlCharacters());
            if (data.KeyNextPatient != null) xmlWriter.WriteElementString("KeyNextPatient", "http://solridex.com/ShadowSync", data.KeyNextPatient.RemoveInvalidXmlCharacters());
            // The Use… and Require… flags are written as "True" or "False" only when they are
            // non-null.
            if (data.UseWorkType != null) xmlWriter.WriteElementString("UseWorkType", "http://solridex.com/ShadowSync", data.UseWorkType.Value.ToString());
            if (data.UsePatientID != null) xmlWriter.WriteElementString("UsePatientID", "http://solridex.com/ShadowSync", data.UsePatientID.Value.ToString());
            if (data.RequireWorkType != null) xmlWriter.WriteElementString("RequireWorkType", "http://solridex.com/ShadowSync", data.RequireWorkType.Value.ToString());
            if (data.ExtraPrompt != null) xmlWriter.WriteElementString("ExtraPrompt", "http://solridex.com/ShadowSync", data.ExtraPrompt.RemoveInvalidXmlCharacters());
            if (data.ExtraPromptTag != null) xmlWriter.WriteElementString("ExtraPromptTag", "http://solridex.com/ShadowSync", data.ExtraPromptTag.RemoveInvalidXmlCharacters());
            if (data.UseLocation != null) xmlWriter.WriteElementString("UseLocation", "http://solridex.com/ShadowSync", data.UseLocation.Value.ToString());
            if (data.IsDictationReviewEnabled != null) xmlWriter.WriteElementString("IsDictationReviewEnabled", "http://solridex.com/ShadowSync", data.IsDictationReviewEnabled.Value.ToString());
            // Sort positions are written as plain integer text. For example, a WorkTypeSort of 2
            // produces <WorkTypeSort>2</WorkTypeSort>.
            if (data.WorkTypeSort != null) xmlWriter.WriteElementString("WorkTypeSort", "http://solridex.com/ShadowSync", data.WorkTypeSort.Value.ToString());
            if (data.LocationSort != null) xmlWriter.WriteElementString("LocationSort", "http://solridex.com/ShadowSync", data.LocationSort.Value.ToString());
            if (data.PatientIDSort != null) xmlWriter.WriteElementString("PatientIDSort", "http://solridex.com/ShadowSync", data.PatientIDSort.Value.ToString());
            if (data.ExtraPromptSort != null) xmlWriter.WriteElementString("ExtraPromptSort", "http://solridex.com/ShadowSync", data.ExtraPromptSort.Value.ToString());
            // The nested recording method is written only when it is non-null, so its element is
            // either fully present or absent, never half-written by this method.
            if (data.DefaultRecordingMethod != null)
            {
                // The DefaultRecordingMethod start and end tags are written around the call,
                // following the convention of this file's Write methods, which emit only child
                // elements.
                xmlWriter.WriteStartElement("DefaultRecordingMethod", "http://solridex.com/ShadowSync");
                // This is the only real await in WriteEmulationAsync. If DefaultRecordingMethod is
                // null, the whole method runs synchronously and returns an already-completed Task.
                await WriteRecordingMethodAsync(data.DefaultRecordingMethod, xmlWriter);
                // WriteEndElement closes DefaultRecordingMethod. If the nested call wrote no
                // content, the element closes in short form and reads back through the
                // empty-element path.
                xmlWriter.WriteEndElement();
            }
            // The remaining timing, beep and continuous-key fields follow the nested element,
            // under the same null-skip rules.
            if (data.MenuDelaySeconds != null) xmlWriter.WriteElementString("MenuDelaySeconds", "http://solridex.com/ShadowSync", data.MenuDelaySeconds.Value.ToString());
            if (data.IsMenuBeepEnabled != null) xmlWriter.WriteElementString("IsMenuBeepEnabled", "http://solridex.com/ShadowSync", data.IsMenuBeepEnabled.Value.ToString());
            if (data.KeyContinuousRewind != null) xmlWriter.WriteElementString("KeyContinuousRewind", "http://solridex.com/ShadowSync", data.KeyContinuousRewind.RemoveInvalidXmlCharacters());
            if (data.KeyContinuousFastForward != null) xmlWriter.WriteElementString("KeyContinuousFastForward", "http://solridex.com/ShadowSync", data.KeyContinuousFastForward.RemoveInvalidXmlCharacters());
            if (data.RewindSeconds != null) xmlWriter.WriteElementString("RewindSeconds", "http://solridex.com/ShadowSync", data.RewindSeconds.Value.ToString());
            if (data.FastForwardSeconds != null) xmlWriter.WriteElementString("FastForwardSeconds", "http://solridex.com/ShadowSync", data.FastForwardSeconds.Value.ToString());
            if (data.IsMenuEnabled != null) xmlWriter.WriteElementString("IsMenuEnabled", "http://solridex.com/ShadowSync", data.IsMenuEnabled.Value.ToString());
            // The method ends here without a trailing completed-task await, because the nested
            // call above already supplies an await.
            if (data.IsStopPromptEnabled != null) xmlWriter.WriteElementString("IsStopPromptEnabled", "http://solridex.com/ShadowSync", data.IsStopPromptEnabled.Value.ToString());
        }

        /// <summary />
        public async Task<EmulationPrompt> ReadEmulationPromptAsync(System.Xml.XmlReader xmlReader)
        {
            // Reads an EmulationPrompt with the same wrapper pattern: a fresh object, a start-tag
            // check, an empty-element exit, then the child loop.
            EmulationPrompt data = new EmulationPrompt();
            if (!xmlReader.IsStartElement()) { throw new System.InvalidOperationException(); }
            bool isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | isEmpty) { return data; }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "EmulationId":
                                    // EmulationId and EmulationPromptId are both nullable
                                    // integers. A prompt read from XML that lacks them keeps its
                                    // constructor values for both.
                                    data.EmulationId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "EmulationPromptId":
                                    data.EmulationPromptId = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "EmulationPromptType":
                                    // EmulationPromptType is parsed by
                                    // ReadEmulationPromptTypeAsync, starting on this child's start
                                    // tag. As with DefaultRecordingMethod, that call has to
                                    // consume the child through its end tag before this loop
                                    // continues.
                                    data.EmulationPromptType = await ReadEmulationPromptTypeAsync(xmlReader);
                                    break;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                case "SortOrder":
                                    data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "TagName":
                                    data.TagName = xmlReader.ReadElementContentAsString();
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
                    case System.Xml.XmlNodeType.EndElement:
                        // Consumes the EmulationPrompt end tag and returns the filled object; the
                        // caller continues at the wrapper's next sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Non-element nodes between prompt children are skipped one node at a
                        // time, as in the other readers.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }
}
