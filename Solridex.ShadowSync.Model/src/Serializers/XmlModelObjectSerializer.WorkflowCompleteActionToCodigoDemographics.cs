/*
 * Converts a set of model objects to and from XML elements in the NAMESPACE_ShadowSync namespace:
 * workflow completion requests and results, workflow responses and jobs, worksheet messages and
 * patient demographics. Each type gets an explicit IXmlSerializer<T> implementation on the shared
 * partial serializer class. Every writer expects its caller to have already opened the element. It
 * declares the namespace only when no prefix is in scope, writes one child per non-null property
 * and then closes the element itself. Every reader must start on a start tag. It fills a new
 * object from the recognized children in any order, skips everything else and returns after
 * consuming the matching end tag. Nested values go either to this class's own serializer for that
 * type, reached by casting this, or to the internalSerializer and externalSerializer fields, which
 * follow the same open-by-caller, close-by-callee convention.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.ShadowSync.Model;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer : IXmlSerializer<Solridex.ShadowSync.Model.AddressConstruct>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.UriKeyValueConstruct>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DateRangeConstruct>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Associate>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AssociateType>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AdditionalAuthenticator>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AuthorGroup>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CDASection>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CompanySupportInformation>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PoolCounts>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Ticket>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.EncounterSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.LocationResource>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ProgramVersion>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CorrectionItem>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CompanyClientRelationship>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CompanyUserSettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Company>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ClientSettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ClientUserSettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Encounter>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.EncounterTarget>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PatientLetter>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.FeedbackCounts>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AccountLink>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionCounts>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionReportSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionReportEntry>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionLogSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionLogEntry>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DocumentTypeGroup>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DocumentTypeSettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ProblemListCategory>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Authentication>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Attestation>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionAppends>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationTemplateInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DocumentTemplateInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.QARatingSettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.QAFeedbackRating>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.QACategory>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.OptionalVariable>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PoolSettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.QAProgram>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.QARating>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Resource>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.UserFieldsConstruct>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.NameConstruct>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Appointment>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AppointmentSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Checkout>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ClientLabels>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Patient>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PasswordComplexitySettings>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Transcription>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TranscriptionTag>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CDAOptions>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowFolder>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkItemLogEntry>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkItem>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Client>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ClientUser>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CompanyUser>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CompanyUserContactInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DocumentType>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Location>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Emulation>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.EmulationPrompt>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.EmulationListenPrompt>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PatientVisit>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PatientVisit_WITHPATIENT>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.PatientOrder>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationOrderInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationAssociateInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationSignatureInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Program>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.TicketAttachment>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DocumentServiceJob>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Device>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DeviceFolder>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DeviceFolderConfigurationOption>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Notification>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ClientSupportInformation>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.UserAppointmentSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AddressConfiguration>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.ClientUserContactInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.InTouchUser>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.LatentInformation>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationLatents>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.Record>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowRequest>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowRequestJob>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowCompleteAction>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowResponse>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowResponseJob>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.WorkflowCompleteResult>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CodigoWorksheet>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CodigoMessage>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CodigoDemographics>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CodigoReceiptAcknowledgment>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.DictationSearch>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.AzureSpeechToken>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.UtteranceBillingLog>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.UtteranceBillingLogItem>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.STTDraft>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.InstaNoteTryItNowInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.InstaNoteTryItNowJobInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.CorrectionNoteJobInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.InstaNoteReprocessJobInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.SonioxSpeechToken>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.InstaNoteHighlightTermsInfo>,
                                            IXmlSerializer<Solridex.ShadowSync.Model.HighlightWords>
    {
        // Reads a WorkflowCompleteAction: Folder is read as a Uri, Authentication through this
        // class's Authentication reader, and three nullable boolean flags. Children may come in
        // any order. A repeated child overwrites the earlier value, so the last one wins. Any
        // child that is missing is left as the new instance has it. The reader must sit on the
        // action's start tag, and on return it sits on the node after the action's end tag.
        async Task<WorkflowCompleteAction> IXmlSerializer<WorkflowCompleteAction>.DeserializeAsync(XmlReader xmlReader)
        {
            // The object is created before any input is checked, so an empty element still
            // produces an instance with only its constructor defaults.
            var element = new WorkflowCompleteAction();

            // IsStartElement first moves past whitespace, comments and processing instructions to
            // the next content node. A reader left on text, an end tag or the end of input
            // therefore makes this throw instead of returning an empty object.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            // IsEmptyElement must be captured before Read, because after Read it describes the
            // next node, not this one.
            var wasEmpty = xmlReader.IsEmptyElement;
            // The non-short-circuit | makes Read run even when the element is empty, so a
            // self-closing tag is consumed and the caller resumes at the following node. Example:
            // for a self-closing tag, wasEmpty is true, Read moves past it and the fresh object is
            // returned. The method also returns when Read reports end of input.
            if (!xmlReader.Read() | wasEmpty)
            {
                return element;
            }

            // The only exit is the return in the EndElement case. Every branch consumes at least
            // one node, which is what keeps this loop from spinning on the same position.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            // Only the namespace and local name together select a field, so a
                            // child with a matching name in another namespace is skipped whole.
                            if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Folder":
                                        // The ReadElementContentAs helpers consume the whole
                                        // child, end tag included, and leave the reader on the
                                        // next sibling, ready for the next pass of the loop.
                                        element.Folder = xmlReader.ReadElementContentAsUri();
                                        break;
                                    case "Authentication":
                                        // The cast is needed because explicit interface
                                        // implementations can only be called through the interface
                                        // type. The nested reader does its own start-tag check and
                                        // consumes through its own end tag.
                                        element.Authentication = await (this as IXmlSerializer<Authentication>).DeserializeAsync(xmlReader);
                                        break;
                                    case "OverrideWarnings":
                                        // The flag stays null when the element is absent, so the
                                        // caller can tell "not sent" apart from false.
                                        element.OverrideWarnings = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "OverridePreventions":
                                        element.OverridePreventions = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "EnableBracketedFieldsValidation":
                                        element.EnableBracketedFieldsValidation = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    // Unrecognized children in this namespace are skipped with
                                    // their whole subtree, so extra elements in the input do not
                                    // stop the read.
                                    default:
                                        {
                                            await xmlReader.SkipAsync();
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // Foreign-namespace children are discarded with their subtree and
                                // never reach the name switch.
                                await xmlReader.SkipAsync();
                            }
                        }
                        break;
                    // Every child is consumed whole, so the first end tag met here is the parent's
                    // own end tag.
                    case XmlNodeType.EndElement:
                        {
                            // ReadEndElement consumes the end tag, leaving the caller's loop on
                            // the next sibling. Returning without it would make the caller see
                            // this end tag as its own.
                            xmlReader.ReadEndElement();
                            return element;
                        }
                    // Text, whitespace, comments and CDATA between children fall here. Skip on a
                    // non-element node advances just one node, so loose text inside the element is
                    // dropped.
                    default:
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                }
            }
        }


        // Writes a WorkflowResponse into an element the caller has already opened. The only child
        // is Jobs, and the method ends by closing the caller's element.
        async Task IXmlSerializer<WorkflowResponse>.SerializeAsync(WorkflowResponse element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null only when the namespace is not in scope at all. If the
            // caller opened the element in this namespace without a prefix, it is the default
            // namespace, the lookup returns an empty string, and no declaration is added. This
            // must run before any child, since attributes can only be added while the start tag is
            // still open.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                // Binds the prefix ShadowSync to the namespace on the open element. Nested
                // serializers called below then find it in scope and do not repeat the
                // declaration.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // A null Jobs writes nothing. The reader then leaves Jobs as the new instance has it,
            // so null and "never set" look the same after a round trip.
            if (element.Jobs != null)
            {
                // This method opens the Jobs start tag, but internalSerializer23 closes it. The
                // two calls must stay together or the writer's element stack goes out of balance.
                xmlWriter.WriteStartElement("Jobs", NAMESPACE_ShadowSync);
                await this.internalSerializer23.SerializeAsync(element.Jobs, xmlWriter);
            }

            // This closes the element the caller opened, so every call must follow exactly one
            // WriteStartElement for this object. Without that, XmlWriter throws or closes the
            // wrong element.
            xmlWriter.WriteEndElement();

        }
        // Reads a WorkflowResponse using the same loop as the other readers. Jobs is the only
        // recognized child, and everything else is skipped.
        async Task<WorkflowResponse> IXmlSerializer<WorkflowResponse>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new WorkflowResponse();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | wasEmpty)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                            {
                                switch (xmlReader.LocalName)
                                {

                                    case "Jobs":
                                        // internalSerializer23 receives the reader on the Jobs
                                        // start tag and is relied on to consume through its end
                                        // tag. It is the same field the writer uses, so both
                                        // directions share one format for the collection.
                                        element.Jobs = await this.internalSerializer23.DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        {
                                            await xmlReader.SkipAsync();
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return element;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                }
            }
        }


        // Writes a WorkflowResponseJob as up to three children: the integer TranscriptionId, the
        // Result text, and Complete. Complete is nested through this class's
        // WorkflowCompleteResult writer.
        async Task IXmlSerializer<WorkflowResponseJob>.SerializeAsync(WorkflowResponseJob element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // Only a null id is omitted; zero still has a value and is written. Example:
            // TranscriptionId 42 becomes an element whose text is 42.
            if (element.TranscriptionId.HasValue)
            {
                xmlWriter.WriteElementString("TranscriptionId", NAMESPACE_ShadowSync, element.TranscriptionId.Value.ToString());
            }
            if (element.Result != null)
            {
                // Result passes through RemoveInvalidXmlCharacters before writing. The reader
                // stores whatever text arrives, so after a round trip Result holds that call's
                // output rather than necessarily the original string.
                xmlWriter.WriteElementString("Result", NAMESPACE_ShadowSync, element.Result.RemoveInvalidXmlCharacters());
            }
            if (element.Complete != null)
            {
                // Opens Complete here and lets the WorkflowCompleteResult writer close it. The
                // cast is required because that writer is an explicit interface implementation.
                // The nested LookupPrefix check then finds the namespace already declared.
                xmlWriter.WriteStartElement("Complete", NAMESPACE_ShadowSync);
                await (this as IXmlSerializer<WorkflowCompleteResult>).SerializeAsync(element.Complete, xmlWriter);
            }

            xmlWriter.WriteEndElement();

        }
        // Reads a WorkflowResponseJob. TranscriptionId is read as a nullable integer, Result as
        // plain text, and Complete through this class's WorkflowCompleteResult reader. Any other
        // children are skipped.
        async Task<WorkflowResponseJob> IXmlSerializer<WorkflowResponseJob>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new WorkflowResponseJob();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | wasEmpty)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "TranscriptionId":
                                        // An absent TranscriptionId element leaves the id null,
                                        // matching the writer, which omits it when it has no
                                        // value.
                                        element.TranscriptionId = xmlReader.ReadElementContentAsNullableInt32();
                                        break;
                                    case "Result":
                                        // ReadElementContentAsString expects text-only content and
                                        // consumes the element, so the loop continues at the
                                        // following sibling.
                                        element.Result = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "Complete":
                                        // The nested reader checks its own start tag and consumes
                                        // up to and including the Complete end tag.
                                        element.Complete = await (this as IXmlSerializer<WorkflowCompleteResult>).DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        {
                                            await xmlReader.SkipAsync();
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return element;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                }
            }
        }


        // Writes a WorkflowCompleteResult: the CanOverrideWarnings flag and the ValidationMessages
        // collection, each only when present.
        async Task IXmlSerializer<WorkflowCompleteResult>.SerializeAsync(WorkflowCompleteResult element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.CanOverrideWarnings.HasValue)
            {
                // Boolean.ToString writes True or False with a capital first letter. The reader
                // parses this with ReadElementContentAsNullableBoolean, so any change to either
                // side must keep the other able to read it.
                xmlWriter.WriteElementString("CanOverrideWarnings", NAMESPACE_ShadowSync, element.CanOverrideWarnings.Value.ToString());
            }
            if (element.ValidationMessages != null)
            {
                // ValidationMessages is opened here and closed inside internalSerializer26. The
                // reader pairs the same element name with the same field.
                xmlWriter.WriteStartElement("ValidationMessages", NAMESPACE_ShadowSync);
                await this.internalSerializer26.SerializeAsync(element.ValidationMessages, xmlWriter);
            }

            xmlWriter.WriteEndElement();

        }
        // Reads a WorkflowCompleteResult. CanOverrideWarnings stays null when absent, and
        // ValidationMessages is read by internalSerializer26 from its own start tag through its
        // end tag.
        async Task<WorkflowCompleteResult> IXmlSerializer<WorkflowCompleteResult>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new WorkflowCompleteResult();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | wasEmpty)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "CanOverrideWarnings":
                                        element.CanOverrideWarnings = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "ValidationMessages":
                                        // This must be the same serializer field the writer uses
                                        // for ValidationMessages, or the collection format would
                                        // differ between writing and reading.
                                        element.ValidationMessages = await this.internalSerializer26.DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        {
                                            await xmlReader.SkipAsync();
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return element;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                }
            }
        }


        // Writes a CodigoWorksheet as an Id and a Messages collection. Both are skipped when null,
        // and the method closes the element its caller opened.
        async Task IXmlSerializer<CodigoWorksheet>.SerializeAsync(CodigoWorksheet element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Id != null)
            {
                // Id is written from its ToString text and read back with ReadElementContentAsUri.
                // Whatever ToString produces therefore has to parse back through that reader.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Messages != null)
            {
                // Messages is opened here and closed by internalSerializer10, which the reader
                // also uses for the same element name.
                xmlWriter.WriteStartElement("Messages", NAMESPACE_ShadowSync);
                await this.internalSerializer10.SerializeAsync(element.Messages, xmlWriter);
            }

            xmlWriter.WriteEndElement();

        }
        // Reads a CodigoWorksheet. Id is parsed as a Uri and Messages is read by
        // internalSerializer10. Repeated children overwrite earlier ones, and unknown ones are
        // skipped.
        async Task<CodigoWorksheet> IXmlSerializer<CodigoWorksheet>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new CodigoWorksheet();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | wasEmpty)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Id":
                                        element.Id = xmlReader.ReadElementContentAsUri();
                                        break;
                                    case "Messages":
                                        // internalSerializer10 must leave the reader just past the
                                        // Messages end tag so that the loop's next node is a
                                        // sibling or the worksheet's own end tag.
                                        element.Messages = await this.internalSerializer10.DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        {
                                            await xmlReader.SkipAsync();
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return element;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                }
            }
        }


        // Writes a CodigoMessage as up to twenty children in a fixed order. Strings go through
        // RemoveInvalidXmlCharacters, dates through externalSerializer0, booleans through
        // ToString, and the three collections through their own internal serializer fields. The
        // reader accepts the children in any order.
        async Task IXmlSerializer<CodigoMessage>.SerializeAsync(CodigoMessage element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Id != null)
            {
                // Id, ParentId and WorksheetId are all written from ToString text and read back as
                // Uri values, so the three follow the same rule.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.ParentId != null)
            {
                xmlWriter.WriteElementString("ParentId", NAMESPACE_ShadowSync, element.ParentId.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.SendingUser != null)
            {
                xmlWriter.WriteElementString("SendingUser", NAMESPACE_ShadowSync, element.SendingUser.RemoveInvalidXmlCharacters());
            }
            if (element.MessageType != null)
            {
                xmlWriter.WriteElementString("MessageType", NAMESPACE_ShadowSync, element.MessageType.RemoveInvalidXmlCharacters());
            }
            // MessageDate is written by externalSerializer0, which also handles AppointmentDate
            // here and every date in CodigoDemographics. Any change to that field changes all of
            // these elements at once.
            if (element.MessageDate != null)
            {
                // The start tag is opened here, and externalSerializer0 is relied on to write the
                // content and close the element.
                xmlWriter.WriteStartElement("MessageDate", NAMESPACE_ShadowSync);
                await this.externalSerializer0.SerializeAsync(element.MessageDate, xmlWriter);
            }
            if (element.MessageText != null)
            {
                xmlWriter.WriteElementString("MessageText", NAMESPACE_ShadowSync, element.MessageText.RemoveInvalidXmlCharacters());
            }
            if (element.PatientCode != null)
            {
                xmlWriter.WriteElementString("PatientCode", NAMESPACE_ShadowSync, element.PatientCode.RemoveInvalidXmlCharacters());
            }
            if (element.PatientFullName != null)
            {
                xmlWriter.WriteElementString("PatientFullName", NAMESPACE_ShadowSync, element.PatientFullName.RemoveInvalidXmlCharacters());
            }
            if (element.AppointmentDate != null)
            {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                await this.externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
            }
            if (element.VisitId != null)
            {
                xmlWriter.WriteElementString("VisitId", NAMESPACE_ShadowSync, element.VisitId.RemoveInvalidXmlCharacters());
            }
            if (element.DepartmentCode != null)
            {
                xmlWriter.WriteElementString("DepartmentCode", NAMESPACE_ShadowSync, element.DepartmentCode.RemoveInvalidXmlCharacters());
            }
            if (element.LocationCode != null)
            {
                xmlWriter.WriteElementString("LocationCode", NAMESPACE_ShadowSync, element.LocationCode.RemoveInvalidXmlCharacters());
            }
            // Only a null IsProcessed is omitted; false still has a value and is written as False.
            if (element.IsProcessed.HasValue)
            {
                xmlWriter.WriteElementString("IsProcessed", NAMESPACE_ShadowSync, element.IsProcessed.Value.ToString());
            }
            // RecipientList, QuickResponses and RecipientAcknowledgments each use a different
            // internal serializer field. The reader uses the same field for the same element name,
            // and that pairing must be kept on both sides.
            if (element.RecipientList != null)
            {
                xmlWriter.WriteStartElement("RecipientList", NAMESPACE_ShadowSync);
                await this.internalSerializer27.SerializeAsync(element.RecipientList, xmlWriter);
            }
            if (element.QuickResponses != null)
            {
                xmlWriter.WriteStartElement("QuickResponses", NAMESPACE_ShadowSync);
                await this.internalSerializer28.SerializeAsync(element.QuickResponses, xmlWriter);
            }
            if (element.RecipientAcknowledgments != null)
            {
                xmlWriter.WriteStartElement("RecipientAcknowledgments", NAMESPACE_ShadowSync);
                await this.internalSerializer11.SerializeAsync(element.RecipientAcknowledgments, xmlWriter);
            }
            // WorksheetId is written from ToString text and read back as a Uri, the same as Id.
            if (element.WorksheetId != null)
            {
                xmlWriter.WriteElementString("WorksheetId", NAMESPACE_ShadowSync, element.WorksheetId.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.WorksheetType != null)
            {
                xmlWriter.WriteElementString("WorksheetType", NAMESPACE_ShadowSync, element.WorksheetType.RemoveInvalidXmlCharacters());
            }
            // IsOutgoingMessage is the last child written, but because the reader matches by name
            // its position does not matter.
            if (element.IsOutgoingMessage.HasValue)
            {
                xmlWriter.WriteElementString("IsOutgoingMessage", NAMESPACE_ShadowSync, element.IsOutgoingMessage.Value.ToString());
            }

            // This closes the caller's element only after every child, including those opened for
            // the collection and date serializers, has been closed by its own callee.
            xmlWriter.WriteEndElement();

        }
        // Reads a CodigoMessage by matching each of the twenty child names to its field. The
        // element kinds mirror the writer: text, Uri, nullable boolean, externalSerializer0 for
        // dates, and the three internal serializer fields for collections. Missing children leave
        // the new instance's values.
        async Task<CodigoMessage> IXmlSerializer<CodigoMessage>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new CodigoMessage();

            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            var wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() | wasEmpty)
            {
                return element;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Id":
                                        // The Uri reader consumes the Id element. If ParentId or
                                        // WorksheetId is absent, that field stays as constructed.
                                        element.Id = xmlReader.ReadElementContentAsUri();
                                        break;
                                    case "ParentId":
                                        element.ParentId = xmlReader.ReadElementContentAsUri();
                                        break;
                                    case "SendingUser":
                                        element.SendingUser = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "MessageType":
                                        element.MessageType = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "MessageDate":
                                        // externalSerializer0 receives the reader on the
                                        // MessageDate start tag and is relied on to consume
                                        // through its end tag. AppointmentDate uses the same path.
                                        element.MessageDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        break;
                                    case "MessageText":
                                        element.MessageText = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "PatientCode":
                                        element.PatientCode = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "PatientFullName":
                                        element.PatientFullName = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "AppointmentDate":
                                        element.AppointmentDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        break;
                                    case "AccountNumber":
                                        element.AccountNumber = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "VisitId":
                                        element.VisitId = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "DepartmentCode":
                                        element.DepartmentCode = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "LocationCode":
                                        element.LocationCode = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "IsProcessed":
                                        element.IsProcessed = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "RecipientList":
                                        // Each collection reader must match the field its writer
                                        // used. Swapping internalSerializer27 and
                                        // internalSerializer28 here would misread both
                                        // RecipientList and QuickResponses.
                                        element.RecipientList = await this.internalSerializer27.DeserializeAsync(xmlReader);
                                        break;
                                    case "QuickResponses":
                                        element.QuickResponses = await this.internalSerializer28.DeserializeAsync(xmlReader);
                                        break;
                                    case "RecipientAcknowledgments":
                                        element.RecipientAcknowledgments = await this.internalSerializer11.DeserializeAsync(xmlReader);
                                        break;
                                    case "WorksheetId":
                                        element.WorksheetId = xmlReader.ReadElementContentAsUri();
                                        break;
                                    case "WorksheetType":
                                        element.WorksheetType = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "IsOutgoingMessage":
                                        // An absent IsOutgoingMessage leaves the flag null rather
                                        // than false.
                                        element.IsOutgoingMessage = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    default:
                                        {
                                            await xmlReader.SkipAsync();
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            xmlReader.ReadEndElement();
                            return element;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                }
            }
        }


        // Writes a CodigoDemographics as up to twelve children. Seven are strings filtered through
        // RemoveInvalidXmlCharacters, four are dates written by externalSerializer0, and Age is a
        // nullable integer. Like the other writers, it declares the namespace only when needed and
        // closes the element its caller opened.
        async Task IXmlSerializer<CodigoDemographics>.SerializeAsync(CodigoDemographics element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.PatientCode != null)
            {
                xmlWriter.WriteElementString("PatientCode", NAMESPACE_ShadowSync, element.PatientCode.RemoveInvalidXmlCharacters());
            }
            if (element.FullName != null)
            {
                xmlWriter.WriteElementString("FullName", NAMESPACE_ShadowSync, element.FullName.RemoveInvalidXmlCharacters());
            }
            // Birthdate, AppointmentDate, AdmitDate and DischargeDate each open their start tag
            // here and depend on externalSerializer0 to close it. A null date writes no element at
            // all.
            if (element.Birthdate != null)
            {
                xmlWriter.WriteStartElement("Birthdate", NAMESPACE_ShadowSync);
                await this.externalSerializer0.SerializeAsync(element.Birthdate, xmlWriter);
            }
            if (element.Gender != null)
            {
                xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());
            }
            if (element.PhoneNumber != null)
            {
                xmlWriter.WriteElementString("PhoneNumber", NAMESPACE_ShadowSync, element.PhoneNumber.RemoveInvalidXmlCharacters());
            }
            if (element.Email != null)
            {
                xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
            }
            if (element.Insurance != null)
            {
                xmlWriter.WriteElementString("Insurance", NAMESPACE_ShadowSync, element.Insurance.RemoveInvalidXmlCharacters());
            }
            if (element.AppointmentDate != null)
            {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                await this.externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            if (element.AdmitDate != null)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                await this.externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            if (element.DischargeDate != null)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                await this.externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
            }
            // Age is omitted only when null. An age of 0 has a value and is written as 0.
            if (element.Age.HasValue)
            {
                xmlWriter.WriteElementString("Age", NAMESPACE_ShadowSync, element.Age.Value.ToString());
            }

            // Closes the demographics element the caller opened, after all nested date elements
            // have been closed by externalSerializer0.
            xmlWriter.WriteEndElement();

        }
    }

}
