/*
 * Sets up the state that every piece of XmlModelObjectSerializer shares: the two namespace URIs
 * its writers and readers use, the value serializers for dates, durations and the emulation prompt
 * type, and the list serializers that per-type methods call after opening a list element. The
 * constructor builds all of them, so each XmlModelObjectSerializer owns a separate set, and it
 * passes this instance to each list serializer. The constructor is the only code in this file that
 * assigns the serializer fields.
 */
using System;
using System.Collections.Generic;
using Solridex.Core;
using Solridex.Core.XmlSerializers;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
    /// The namespaces, the value serializers and the list serializers that the pieces of
    /// XmlModelObjectSerializer share.
    /// </summary>
    public partial class XmlModelObjectSerializer
    {
        /// <summary>
        /// ReadChildrenAsync hands only children in this namespace to a reader's switch. Each
        /// writer declares this namespace on the caller's element with the prefix ShadowSync when
        /// no prefix for it is in scope.
        /// </summary>
        public const string NAMESPACE_ShadowSync = "http://solridex.com/ShadowSync";
        /// <summary>
        /// Only a work item's Data element uses this namespace, and its writer declares the
        /// UserFields prefix only when Data is set.
        /// </summary>
        public const string NAMESPACE_UserFields = "http://solridex.com/Transcription/LegacyUserFields";

        /// <summary>
        /// externalSerializer0 writes the work item dates such as DateDictated and DueDate.
        /// externalSerializer3 is a LegacyRFC3339Serializer behind the same DateTimeOffset?
        /// contract.
        /// </summary>
        private IXmlSerializer<DateTimeOffset?> externalSerializer0;
        /// <summary>
        /// This is a TimeSpanSerializer, the same type ReadElementContentAsAtomTimeSpan reads with.
        /// The work item writer uses it for DictationLength, the idle and active times, and
        /// DictationIndex.
        /// </summary>
        private IXmlSerializer<TimeSpan?> externalSerializer1;
        private IXmlSerializer<DateTimeOffset?> externalSerializer3;
        /// <summary>
        /// It is typed on the nullable enum, so a read can give null; the EmulationListenPrompt
        /// reader turns that into the enum's zero value with GetValueOrDefault.
        /// </summary>
        private IXmlSerializer<EmulationPromptType?> externalSerializer4;
        /// <summary>
        /// Each list field serializes a whole list and is called after the owning writer has opened
        /// the list element, as the work item writer does for Associates and Tags.
        /// </summary>
        private IXmlSerializer<List<Associate>> internalSerializer7;
        private IXmlSerializer<List<Authentication>> internalSerializer8;
        private IXmlSerializer<List<CDASection>> internalSerializer9;
        private IXmlSerializer<List<CodigoMessage>> internalSerializer10;
        private IXmlSerializer<List<CodigoReceiptAcknowledgment>> internalSerializer11;
        private IXmlSerializer<List<DeviceFolder>> internalSerializer12;
        private IXmlSerializer<List<DeviceFolderConfigurationOption>> internalSerializer13;
        private IXmlSerializer<List<DictationAssociateInfo>> internalSerializer14;
        private IXmlSerializer<List<DictationOrderInfo>> internalSerializer15;
        private IXmlSerializer<List<DictationSignatureInfo>> internalSerializer16;
        private IXmlSerializer<List<LatentInformation>> internalSerializer17;
        private IXmlSerializer<List<OptionalVariable>> internalSerializer18;
        private IXmlSerializer<List<PatientOrder>> internalSerializer19;
        private IXmlSerializer<List<QAFeedbackRating>> internalSerializer20;
        private IXmlSerializer<List<UtteranceBillingLogItem>> internalSerializer21;
        private IXmlSerializer<List<WorkflowRequestJob>> internalSerializer22;
        private IXmlSerializer<List<WorkflowResponseJob>> internalSerializer23;
        private IXmlSerializer<List<string>> internalSerializer24;
        private IXmlSerializer<List<string>> internalSerializer25;
        private IXmlSerializer<List<string>> internalSerializer26;
        private IXmlSerializer<List<string>> internalSerializer27;
        private IXmlSerializer<List<string>> internalSerializer28;
        private IXmlSerializer<List<string>> internalSerializer29;
        private IXmlSerializer<List<Uri>> internalSerializer30;
        private IXmlSerializer<List<Uri>> internalSerializer34;
        private IXmlSerializer<List<Uri>> internalSerializer35;
        private IXmlSerializer<List<Uri>> internalSerializer36;

        /// <summary>
        /// Serializer of the types that no piece of this class writes or reads itself.
        /// </summary>
        private readonly XmlModelSerializer modelSerializer = new XmlModelSerializer();

        /// <summary>
        /// The per-type methods call these fields without a null check, so each one has to be
        /// assigned here before any of those methods runs.
        /// </summary>
        public XmlModelObjectSerializer()
        {
            this.externalSerializer0 = new RFC3339Serializer();
            this.externalSerializer1 = new TimeSpanSerializer();
            this.externalSerializer3 = new LegacyRFC3339Serializer();
            this.externalSerializer4 = new ValidatingNullableEnumSerializer<EmulationPromptType>();
            // this is passed while the constructor is still running, so a list serializer's
            // constructor would still see the fields assigned below it as null.
            this.internalSerializer7 = new __InternalSerializer7(this);
            this.internalSerializer8 = new __InternalSerializer8(this);
            this.internalSerializer9 = new __InternalSerializer9(this);
            this.internalSerializer10 = new __InternalSerializer10(this);
            this.internalSerializer11 = new __InternalSerializer11(this);
            this.internalSerializer12 = new __InternalSerializer12(this);
            this.internalSerializer13 = new __InternalSerializer13(this);
            this.internalSerializer14 = new __InternalSerializer14(this);
            this.internalSerializer15 = new __InternalSerializer15(this);
            this.internalSerializer16 = new __InternalSerializer16(this);
            this.internalSerializer17 = new __InternalSerializer17(this);
            this.internalSerializer18 = new __InternalSerializer18(this);
            this.internalSerializer19 = new __InternalSerializer19(this);
            this.internalSerializer20 = new __InternalSerializer20(this);
            this.internalSerializer21 = new __InternalSerializer21(this);
            this.internalSerializer22 = new __InternalSerializer22(this);
            this.internalSerializer23 = new __InternalSerializer23(this);
            this.internalSerializer24 = new __InternalSerializer24(this);
            this.internalSerializer25 = new __InternalSerializer25(this);
            this.internalSerializer26 = new __InternalSerializer26(this);
            this.internalSerializer27 = new __InternalSerializer27(this);
            this.internalSerializer28 = new __InternalSerializer28(this);
            this.internalSerializer29 = new __InternalSerializer29(this);
            this.internalSerializer30 = new __InternalSerializer30(this);
            // Checkout's WorkItemTypes and LocalWorkItems and WorkItem's Tags are Uri lists of
            // "Item" children, which __InternalSerializer31 to 33 write and read.
            this.internalSerializer34 = new __InternalSerializer31(this);
            this.internalSerializer35 = new __InternalSerializer32(this);
            // internalSerializer36 is the one the work item writer uses for Tags.
            // __InternalSerializer33's reader takes each ShadowSync Item child as a Uri.
            this.internalSerializer36 = new __InternalSerializer33(this);
        }
    }
}
