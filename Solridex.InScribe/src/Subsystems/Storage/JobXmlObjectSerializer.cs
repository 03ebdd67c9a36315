/*
 * Converts a Job record and the records hanging off it to and from XML in one fixed namespace,
 * using asynchronous readers and writers. The class implements the serializer interface once per
 * record type. Nested objects are handled by casting the instance to the matching interface, lists
 * by eight small nested classes that call back into the same instance, and dates, times, flags and
 * counts by eight helper serializers built once in the constructor. Writing and reading follow one
 * contract. The caller opens an element and the serializer fills it and closes it; a reader
 * positioned on a start tag is consumed through the matching end tag, and unknown content is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.Core.XmlSerializers;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.XmlSerializers;

namespace Solridex.InScribe.Subsystems.Storage
{
	/// <summary>
	/// One instance is the serializer for fifteen record types. Every implementation is explicit,
	/// so neither outside code nor this class can call them through a JobXmlObjectSerializer
	/// reference; each call site first casts to the IXmlSerializer&lt;T&gt; it needs, which is why
	/// the nested-object branches below cast `this`. The class keeps no per-call state: its fields
	/// are assigned in the constructor and only read afterwards.
	/// </summary>
	public class JobXmlObjectSerializer : IXmlSerializer<Solridex.InScribe.Subsystems.Job.Job>, IXmlSerializer<Associate>, IXmlSerializer<Authenticator>, IXmlSerializer<Patient>, IXmlSerializer<Field>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<MTNotesEntry>, IXmlSerializer<QARatingSettings>, IXmlSerializer<PatientOrder>, IXmlSerializer<PatientVisit>, IXmlSerializer<Dictation>, IXmlSerializer<DictationLatentInfo>, IXmlSerializer<OriginalDictationInfo>, IXmlSerializer<SpeechToTextDraft>
	{
		/// <summary>
		/// Every element this class writes goes into this namespace, and on read only elements
		/// whose NamespaceURI equals this exact string are dispatched. A document that puts the
		/// same element names under any other URI is not rejected. All of its children are skipped
		/// and the returned objects keep their constructor values.
		/// </summary>
		public const string NAMESPACE_Jobs = "http://solridex.com/InScribe/6/Jobs";

		
		/// <summary>
		/// DateTimeOffset? helper. On Job it is used for DateQueued, DateDictationReceived,
		/// DueDate, AdmitDate and DischargeDate. It is also used for the date fields of
		/// MTNotesEntry, PatientOrder, PatientVisit, Dictation and OriginalDictationInfo that are
		/// not plain DateTime. A field must be read with the same helper that wrote it, so a change
		/// on one side needs the same change on the other.
		/// </summary>
		private IXmlSerializer<DateTimeOffset?> externalSerializer0;
		/// <summary>
		/// TimeSpan? helper shared by every duration-like field. On Job these are DictationLength,
		/// DictationIndex, CorrectionDictationLength, DictationMaxPlaybackPosition,
		/// InitialIdleTime, TotalActiveTime and TotalIdleTime; elsewhere they are
		/// QAFeedbackRating.DictationTime and DictationLatentInfo.Start and End.
		/// </summary>
		private IXmlSerializer<TimeSpan?> externalSerializer1;
		/// <summary>
		/// First of three DateTime? helpers. This one writes AppointmentDate on Job, Patient and
		/// OriginalDictationInfo, and Birthdate on Patient and OriginalDictationInfo. Because the
		/// three fields share one declared type, the compiler cannot catch a swap between them. A
		/// swapped helper would write text in one helper's format that is then parsed by another.
		/// </summary>
		private IXmlSerializer<DateTime?> externalSerializer2;
		/// <summary>
		/// DateTime? helper used only for AppointmentTime, on Job and on OriginalDictationInfo.
		/// </summary>
		private IXmlSerializer<DateTime?> externalSerializer3;
		/// <summary>
		/// DateTime? helper used for DateDictated (Job and OriginalDictationInfo) and
		/// Job.DateCreated.
		/// </summary>
		private IXmlSerializer<DateTime?> externalSerializer4;
		/// <summary>
		/// Helper for the non-nullable bool properties, which are written unconditionally. Nullable
		/// bool properties bypass it and are written with Boolean.ToString, so the two kinds of
		/// flag do not share a text format.
		/// </summary>
		private IXmlSerializer<bool> externalSerializer5;
		/// <summary>
		/// Helper for the three non-nullable int character counts on Job. Nullable ints elsewhere
		/// are written with Int32.ToString instead.
		/// </summary>
		private IXmlSerializer<int> externalSerializer6;
		/// <summary>
		/// Enum helper used only for Associate.AssociateCreationType, on both the write and the
		/// read side.
		/// </summary>
		private IXmlSerializer<AssociateCreationType?> externalSerializer7;
		/// <summary>
		/// List serializer for Job.Associates; each item becomes an "Associate" child element. This
		/// field and the seven that follow are created in the constructor with a reference to this
		/// instance.
		/// </summary>
		private IXmlSerializer<List<Associate>> internalSerializer8;
		/// <summary>
		/// List serializer for Job.Authenticators; each item becomes an "Authenticator" child
		/// element.
		/// </summary>
		private IXmlSerializer<List<Authenticator>> internalSerializer9;
		/// <summary>
		/// List serializer for Job.DictationLatents; each item becomes a "DictationLatentInfo"
		/// child element.
		/// </summary>
		private IXmlSerializer<List<DictationLatentInfo>> internalSerializer10;
		/// <summary>
		/// List serializer for Job.DiscreteDataFields; each item becomes a "Field" child element.
		/// </summary>
		private IXmlSerializer<List<Field>> internalSerializer11;
		/// <summary>
		/// List serializer for Job.QAFeedbackRatings; each item becomes a "QAFeedbackRating" child
		/// element.
		/// </summary>
		private IXmlSerializer<List<QAFeedbackRating>> internalSerializer12;
		/// <summary>
		/// Uri list serializer for Associate.AssociateTypes; each Uri becomes an "AssociateType"
		/// text element.
		/// </summary>
		private IXmlSerializer<List<Uri>> internalSerializer13;
		/// <summary>
		/// ObservableCollection serializer for Job.PatientOrders; each item becomes a
		/// "PatientOrder" child element.
		/// </summary>
		private IXmlSerializer<ObservableCollection<PatientOrder>> internalSerializer14;
		/// <summary>
		/// ObservableCollection&lt;Uri&gt; serializer for Job.Tags; each Uri becomes a "Tag" text
		/// element.
		/// </summary>
		private IXmlSerializer<ObservableCollection<Uri>> internalSerializer15;

		/// <summary>
		/// Builds every helper up front so serialize and deserialize calls only read fields. The
		/// list serializers receive `this` before construction has finished. This causes no harm
		/// here because their constructors only store the reference and call back through it only
		/// when a serialize or deserialize call is made later.
		/// </summary>
		public JobXmlObjectSerializer()
		{
			externalSerializer0 = new RFC3339Serializer();
			externalSerializer1 = new TimeSpanInSecondsXmlSerializer();
			externalSerializer2 = new DateOnlyXmlObjectSerializer();
			externalSerializer3 = new DateTimeWithoutDateXmlObjectSerializer();
			externalSerializer4 = new DateTimeXmlObjectSerializer();
			externalSerializer5 = new CheaterBooleanXmlObjectSerializer();
			externalSerializer6 = new CheaterInt32XmlObjectSerializer();
			// Fully qualified and closed over AssociateCreationType, so this instance handles that
			// one enum type only.
			externalSerializer7 = new Solridex.Core.XmlSerializers.ValidatingNullableEnumSerializer<AssociateCreationType>();
			// The nested list classes get the parent so they can reach the item serializers, such
			// as IXmlSerializer<Associate>, which exist only as explicit implementations on this
			// class.
			internalSerializer8 = new __InternalSerializer8( this );
			internalSerializer9 = new __InternalSerializer9( this );
			internalSerializer10 = new __InternalSerializer10( this );
			internalSerializer11 = new __InternalSerializer11( this );
			internalSerializer12 = new __InternalSerializer12( this );
			internalSerializer13 = new __InternalSerializer13( this );
			internalSerializer14 = new __InternalSerializer14( this );
			internalSerializer15 = new __InternalSerializer15( this );
		}

		/// <summary>
		/// Writes one Job into an element the caller has already opened with WriteStartElement,
		/// under whatever name the caller chose. Attributes come first and child elements follow in
		/// a fixed order, then the caller's element is closed. Nothing may be written into that
		/// element before this call, because the namespace declaration and the LocalId attributes
		/// must precede any child. A property that is null produces no element at all, so it reads
		/// back as whatever the Job constructor sets.
		/// </summary>
		async Task IXmlSerializer<Solridex.InScribe.Subsystems.Job.Job>.SerializeAsync( Solridex.InScribe.Subsystems.Job.Job element, XmlWriter xmlWriter )
		{
			// LookupPrefix returns null when no prefix in scope maps to the URI. Declaring
			// xmlns:Jobs here on the freshly opened element makes every child below use that
			// prefix, instead of each child getting its own declaration. When an enclosing element
			// already declared it, the check avoids a duplicate declaration.
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			var LocalId = element.LocalId;
			// The "B" format is 32 hex digits in hyphenated groups inside braces, e.g.
			// {3f2504e0-4f89-11d3-9a0c-0305e82c3301}. The reader parses with TryParseExact and the
			// same "B" specifier, so the two format strings must stay identical; otherwise every
			// LocalId would read back as Guid.Empty.
			xmlWriter.WriteAttributeString( null, "LocalId", null, element.LocalId.ToString( "B" )  );
			// The attribute is omitted when there is no parent. A document without it leaves
			// ParentLocalId as the Job constructor sets it, whereas an unparsable value is read
			// back as null.
			if ( element.ParentLocalId != null )
			{
				xmlWriter.WriteAttributeString( null, "ParentLocalId", null, element.ParentLocalId.Value.ToString( "B" ) );
			}
			// Only the start tag is written here. The helper writes the value and must close this
			// element itself, since this method emits just one WriteEndElement, at the very end,
			// for the Job element. The same split applies to every WriteStartElement followed by a
			// helper or nested serializer call below.
			if ( element.AppointmentDate != null )
			{
				xmlWriter.WriteStartElement( "AppointmentDate", NAMESPACE_Jobs );
				await externalSerializer2.SerializeAsync( element.AppointmentDate, xmlWriter );
			}
			if ( element.AppointmentTime != null )
			{
				xmlWriter.WriteStartElement( "AppointmentTime", NAMESPACE_Jobs );
				await externalSerializer3.SerializeAsync( element.AppointmentTime, xmlWriter );
			}
			// Uri-valued properties are written as their ToString text after passing through
			// RemoveInvalidXmlCharacters, and are read back through ReadElementContentAsUri. The
			// read side does not undo the character removal, so any text that step alters does not
			// round-trip unchanged.
			if ( null != element.EditMediaURL )
			{
				xmlWriter.WriteElementString( "EditMediaURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.EditMediaURL.ToString() ) );
			}
			if ( null != element.TranscriptionURL )
			{
				xmlWriter.WriteElementString( "TranscriptionURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.TranscriptionURL.ToString() ) );
			}
			if ( null != element.QAProgramURL )
			{
				xmlWriter.WriteElementString( "QAProgramURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.QAProgramURL.ToString() ) );
			}
			if ( null != element.ClientURL )
			{
				xmlWriter.WriteElementString( "ClientURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ClientURL.ToString() ) );
			}
			if ( null != element.DictationURL )
			{
				xmlWriter.WriteElementString( "DictationURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DictationURL.ToString() ) );
			}
			if ( null != element.CorrectionDictationURL )
			{
				xmlWriter.WriteElementString( "CorrectionDictationURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.CorrectionDictationURL.ToString() ) );
			}
			if ( null != element.WorkItemHistoryURL )
			{
				xmlWriter.WriteElementString( "WorkItemHistoryURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.WorkItemHistoryURL.ToString() ) );
			}
			// RemoteId is handled like the URL properties above: written from ToString and read
			// back as a Uri.
			if ( null != element.RemoteId )
			{
				xmlWriter.WriteElementString( "RemoteId", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.RemoteId.ToString() ) );
			}
			// Nullable ints are written as their plain Int32.ToString text without character
			// cleaning, e.g. 1024 becomes "1024". They are read back through
			// ReadElementContentAsNullableInt32. A null value writes nothing, which is distinct
			// from writing zero.
			if ( element.TranscriptionID != null )
			{
				xmlWriter.WriteElementString( "TranscriptionID", NAMESPACE_Jobs, element.TranscriptionID.Value.ToString() );
			}
			if ( element.OriginalTranscriptionID != null )
			{
				xmlWriter.WriteElementString( "OriginalTranscriptionID", NAMESPACE_Jobs, element.OriginalTranscriptionID.Value.ToString() );
			}
			if ( element.AppendTranscriptionID != null )
			{
				xmlWriter.WriteElementString( "AppendTranscriptionID", NAMESPACE_Jobs, element.AppendTranscriptionID.Value.ToString() );
			}
			if ( element.CorrectionTranscriptionID != null )
			{
				xmlWriter.WriteElementString( "CorrectionTranscriptionID", NAMESPACE_Jobs, element.CorrectionTranscriptionID.Value.ToString() );
			}
			// Author, Client, DocumentType, Location, HeaderConfiguration and PatientLetter are
			// Uri-valued here, unlike the same names on other records; PatientVisit.Location and
			// OriginalDictationInfo.Author are also Uris, but Dictation.Location differs.
			if ( null != element.Author )
			{
				xmlWriter.WriteElementString( "Author", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Author.ToString() ) );
			}
			if ( null != element.Client )
			{
				xmlWriter.WriteElementString( "Client", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Client.ToString() ) );
			}
			if ( null != element.DocumentType )
			{
				xmlWriter.WriteElementString( "DocumentType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DocumentType.ToString() ) );
			}
			if ( null != element.Location )
			{
				xmlWriter.WriteElementString( "Location", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Location.ToString() ) );
			}
			if ( null != element.HeaderConfiguration )
			{
				xmlWriter.WriteElementString( "HeaderConfiguration", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.HeaderConfiguration.ToString() ) );
			}
			if ( null != element.HeaderConfigurationURL )
			{
				xmlWriter.WriteElementString( "HeaderConfigurationURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.HeaderConfigurationURL.ToString() ) );
			}
			if ( null != element.PatientLetter )
			{
				xmlWriter.WriteElementString( "PatientLetter", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientLetter.ToString() ) );
			}
			// Plain strings are cleaned and written as element text. An empty string is not null,
			// so it still produces an element, one with no text; ReadElementContentAsString
			// returns "" for it. This keeps null and empty distinct across a round trip.
			if ( element.OrderNumber != null )
			{
				xmlWriter.WriteElementString( "OrderNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderNumber ) );
			}
			if ( element.UserField1 != null )
			{
				xmlWriter.WriteElementString( "UserField1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField1 ) );
			}
			if ( element.UserField2 != null )
			{
				xmlWriter.WriteElementString( "UserField2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField2 ) );
			}
			if ( element.UserField3 != null )
			{
				xmlWriter.WriteElementString( "UserField3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField3 ) );
			}
			if ( element.UserField4 != null )
			{
				xmlWriter.WriteElementString( "UserField4", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField4 ) );
			}
			if ( element.UserField5 != null )
			{
				xmlWriter.WriteElementString( "UserField5", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField5 ) );
			}
			if ( element.Comments != null )
			{
				xmlWriter.WriteElementString( "Comments", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Comments ) );
			}
			// DateDictated and DateCreated go through the DateTime? helper in externalSerializer4,
			// while DateQueued and DueDate below go through the DateTimeOffset? helper. The
			// property types differ, so these helpers are not interchangeable.
			if ( element.DateDictated != null )
			{
				xmlWriter.WriteStartElement( "DateDictated", NAMESPACE_Jobs );
				await externalSerializer4.SerializeAsync( element.DateDictated, xmlWriter );
			}
			// Four TimeSpan? fields share externalSerializer1. Each element is opened here and
			// closed by the helper.
			if ( element.DictationLength != null )
			{
				xmlWriter.WriteStartElement( "DictationLength", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.DictationLength, xmlWriter );
			}
			if ( element.DictationIndex != null )
			{
				xmlWriter.WriteStartElement( "DictationIndex", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.DictationIndex, xmlWriter );
			}
			if ( element.CorrectionDictationLength != null )
			{
				xmlWriter.WriteStartElement( "CorrectionDictationLength", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.CorrectionDictationLength, xmlWriter );
			}
			if ( element.DictationMaxPlaybackPosition != null )
			{
				xmlWriter.WriteStartElement( "DictationMaxPlaybackPosition", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.DictationMaxPlaybackPosition, xmlWriter );
			}
			// Priority is a nullable int written with ToString, e.g. 3 becomes "3".
			if ( element.Priority != null )
			{
				xmlWriter.WriteElementString( "Priority", NAMESPACE_Jobs, element.Priority.Value.ToString() );
			}
			if ( element.DateQueued != null )
			{
				xmlWriter.WriteStartElement( "DateQueued", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DateQueued, xmlWriter );
			}
			if ( element.DateDictationReceived != null )
			{
				xmlWriter.WriteStartElement( "DateDictationReceived", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DateDictationReceived, xmlWriter );
			}
			if ( element.DateCreated != null )
			{
				xmlWriter.WriteStartElement( "DateCreated", NAMESPACE_Jobs );
				await externalSerializer4.SerializeAsync( element.DateCreated, xmlWriter );
			}
			if ( element.DueDate != null )
			{
				xmlWriter.WriteStartElement( "DueDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DueDate, xmlWriter );
			}
			// WorkflowOverride and TranscriptionContentType are Uri-valued and go through the same
			// ToString-and-clean path as the URL properties.
			if ( null != element.WorkflowOverride )
			{
				xmlWriter.WriteElementString( "WorkflowOverride", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.WorkflowOverride.ToString() ) );
			}
			if ( null != element.TranscriptionContentType )
			{
				xmlWriter.WriteElementString( "TranscriptionContentType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.TranscriptionContentType.ToString() ) );
			}
			if ( element.DictationMediaType != null )
			{
				xmlWriter.WriteElementString( "DictationMediaType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DictationMediaType ) );
			}
			if ( element.CorrectionDictationMediaType != null )
			{
				xmlWriter.WriteElementString( "CorrectionDictationMediaType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.CorrectionDictationMediaType ) );
			}
			// A nullable bool written this way produces Boolean.ToString text, "True" or "False".
			// ReadElementContentAsNullableBoolean on the read side has to accept that capitalised
			// spelling for IsModified to round-trip.
			if ( element.IsModified != null )
			{
				xmlWriter.WriteElementString( "IsModified", NAMESPACE_Jobs, element.IsModified.Value.ToString() );
			}
			// IsDone is a non-nullable bool, so its element is written on every call, including
			// when the value is false. The bare braces only scope the write. A document that lacks
			// the element leaves IsDone at the Job constructor's value.
			var IsDone = element.IsDone;
			{
				xmlWriter.WriteStartElement( "IsDone", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsDone, xmlWriter );
			}
			var HasTranscription = element.HasTranscription;
			{
				xmlWriter.WriteStartElement( "HasTranscription", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.HasTranscription, xmlWriter );
			}
			var HasCorrectionDictation = element.HasCorrectionDictation;
			{
				xmlWriter.WriteStartElement( "HasCorrectionDictation", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.HasCorrectionDictation, xmlWriter );
			}
			var IsLocked = element.IsLocked;
			{
				xmlWriter.WriteStartElement( "IsLocked", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsLocked, xmlWriter );
			}
			var IsMarkedForQA = element.IsMarkedForQA;
			{
				xmlWriter.WriteStartElement( "IsMarkedForQA", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsMarkedForQA, xmlWriter );
			}
			var IsMarkedForClientReview = element.IsMarkedForClientReview;
			{
				xmlWriter.WriteStartElement( "IsMarkedForClientReview", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsMarkedForClientReview, xmlWriter );
			}
			var IsFirstLoad = element.IsFirstLoad;
			{
				xmlWriter.WriteStartElement( "IsFirstLoad", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsFirstLoad, xmlWriter );
			}
			// The three character counts are non-nullable ints, so they are always written, zero
			// included, through externalSerializer6.
			var AutoTextCharacters = element.AutoTextCharacters;
			{
				xmlWriter.WriteStartElement( "AutoTextCharacters", NAMESPACE_Jobs );
				await externalSerializer6.SerializeAsync( element.AutoTextCharacters, xmlWriter );
			}
			var TemplateQTVisibleCharacters = element.TemplateQTVisibleCharacters;
			{
				xmlWriter.WriteStartElement( "TemplateQTVisibleCharacters", NAMESPACE_Jobs );
				await externalSerializer6.SerializeAsync( element.TemplateQTVisibleCharacters, xmlWriter );
			}
			var TemplateQTNonVisibleCharacters = element.TemplateQTNonVisibleCharacters;
			{
				xmlWriter.WriteStartElement( "TemplateQTNonVisibleCharacters", NAMESPACE_Jobs );
				await externalSerializer6.SerializeAsync( element.TemplateQTNonVisibleCharacters, xmlWriter );
			}
			// TrainingProgram and TrainingLesson are Uri-valued, written only when set.
			if ( null != element.TrainingProgram )
			{
				xmlWriter.WriteElementString( "TrainingProgram", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.TrainingProgram.ToString() ) );
			}
			if ( null != element.TrainingLesson )
			{
				xmlWriter.WriteElementString( "TrainingLesson", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.TrainingLesson.ToString() ) );
			}
			// IsSplit and WasSplit are always written, like the other non-nullable flags.
			var IsSplit = element.IsSplit;
			{
				xmlWriter.WriteStartElement( "IsSplit", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsSplit, xmlWriter );
			}
			var WasSplit = element.WasSplit;
			{
				xmlWriter.WriteStartElement( "WasSplit", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.WasSplit, xmlWriter );
			}
			// The element name differs from the property name: RevisionHistoryInitials is stored
			// as WorkItemRevisionHistoryInitials. The read switch matches the same element string.
			// Renaming the property does not change the XML, but renaming either string alone
			// breaks the round trip.
			if ( element.RevisionHistoryInitials != null )
			{
				xmlWriter.WriteElementString( "WorkItemRevisionHistoryInitials", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.RevisionHistoryInitials ) );
			}
			if ( element.RevisionHistoryString != null )
			{
				xmlWriter.WriteElementString( "WorkItemRevisionHistoryString", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.RevisionHistoryString ) );
			}
			// Idle and active times reuse the TimeSpan? helper; each element is omitted when its
			// value is null.
			if ( element.InitialIdleTime != null )
			{
				xmlWriter.WriteStartElement( "InitialIdleTime", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.InitialIdleTime, xmlWriter );
			}
			if ( element.TotalActiveTime != null )
			{
				xmlWriter.WriteStartElement( "TotalActiveTime", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.TotalActiveTime, xmlWriter );
			}
			if ( element.TotalIdleTime != null )
			{
				xmlWriter.WriteStartElement( "TotalIdleTime", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.TotalIdleTime, xmlWriter );
			}
			// AudioPlayed and AudioPlayedFully are nullable bools written as "True"/"False" text.
			if ( element.AudioPlayed != null )
			{
				xmlWriter.WriteElementString( "AudioPlayed", NAMESPACE_Jobs, element.AudioPlayed.Value.ToString() );
			}
			if ( element.AudioPlayedFully != null )
			{
				xmlWriter.WriteElementString( "AudioPlayedFully", NAMESPACE_Jobs, element.AudioPlayedFully.Value.ToString() );
			}
			// Patient is a full nested record, not a reference. This method opens the "Patient"
			// element, and the Patient serializer on this same instance, reached by the interface
			// cast because it is an explicit implementation, fills and closes it.
			if ( element.Patient != null )
			{
				xmlWriter.WriteStartElement( "Patient", NAMESPACE_Jobs );
				await ((IXmlSerializer<Patient>) this).SerializeAsync( element.Patient, xmlWriter );
			}
			// PoolSettings, MTNotesEntry and QARatingSettings follow the same nested-record
			// pattern. Each is reached through its own interface cast and each closes its own
			// element.
			if ( element.PoolSettings != null )
			{
				xmlWriter.WriteStartElement( "PoolSettings", NAMESPACE_Jobs );
				await ((IXmlSerializer<PoolSettings>) this).SerializeAsync( element.PoolSettings, xmlWriter );
			}
			if ( element.MTNotesEntry != null )
			{
				xmlWriter.WriteStartElement( "MTNotesEntry", NAMESPACE_Jobs );
				await ((IXmlSerializer<MTNotesEntry>) this).SerializeAsync( element.MTNotesEntry, xmlWriter );
			}
			if ( element.QARatingSettings != null )
			{
				xmlWriter.WriteStartElement( "QARatingSettings", NAMESPACE_Jobs );
				await ((IXmlSerializer<QARatingSettings>) this).SerializeAsync( element.QARatingSettings, xmlWriter );
			}
			// A null collection writes nothing. An empty collection still writes a "Tags" element
			// with no children, which reads back as an empty collection rather than null.
			if ( element.Tags != null )
			{
				xmlWriter.WriteStartElement( "Tags", NAMESPACE_Jobs );
				await internalSerializer15.SerializeAsync( element.Tags, xmlWriter );
			}
			// The list serializer writes one "Authenticator" child per non-null item inside the
			// "Authenticators" element opened here, then closes the list element.
			if ( element.Authenticators != null )
			{
				xmlWriter.WriteStartElement( "Authenticators", NAMESPACE_Jobs );
				await internalSerializer9.SerializeAsync( element.Authenticators, xmlWriter );
			}
			// Associates are written as "Associate" children. Each child carries the Associate's
			// own nested "AssociateTypes" list.
			if ( element.Associates != null )
			{
				xmlWriter.WriteStartElement( "Associates", NAMESPACE_Jobs );
				await internalSerializer8.SerializeAsync( element.Associates, xmlWriter );
			}
			// DiscreteDataFields become "Field" children, each holding a Name and a Value.
			if ( element.DiscreteDataFields != null )
			{
				xmlWriter.WriteStartElement( "DiscreteDataFields", NAMESPACE_Jobs );
				await internalSerializer11.SerializeAsync( element.DiscreteDataFields, xmlWriter );
			}
			// QAFeedbackRatings become "QAFeedbackRating" children.
			if ( element.QAFeedbackRatings != null )
			{
				xmlWriter.WriteStartElement( "QAFeedbackRatings", NAMESPACE_Jobs );
				await internalSerializer12.SerializeAsync( element.QAFeedbackRatings, xmlWriter );
			}
			// PatientVisit is a nested record written by this instance's PatientVisit serializer.
			if ( element.PatientVisit != null )
			{
				xmlWriter.WriteStartElement( "PatientVisit", NAMESPACE_Jobs );
				await ((IXmlSerializer<PatientVisit>) this).SerializeAsync( element.PatientVisit, xmlWriter );
			}
			// PatientOrders is an ObservableCollection, so it goes through the
			// ObservableCollection-based serializer rather than a List-based one.
			if ( element.PatientOrders != null )
			{
				xmlWriter.WriteStartElement( "PatientOrders", NAMESPACE_Jobs );
				await internalSerializer14.SerializeAsync( element.PatientOrders, xmlWriter );
			}
			// Description and the following visit-style strings (AccountNumber, Bed, Floor,
			// PatientLocation) are plain cleaned text on the Job itself, separate from the
			// PatientVisit record.
			if ( element.Description != null )
			{
				xmlWriter.WriteElementString( "Description", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Description ) );
			}
			// AdmitDate and DischargeDate on Job are DateTimeOffset? values handled by
			// externalSerializer0.
			if ( element.AdmitDate != null )
			{
				xmlWriter.WriteStartElement( "AdmitDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.AdmitDate, xmlWriter );
			}
			if ( element.DischargeDate != null )
			{
				xmlWriter.WriteStartElement( "DischargeDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DischargeDate, xmlWriter );
			}
			if ( element.AccountNumber != null )
			{
				xmlWriter.WriteElementString( "AccountNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AccountNumber ) );
			}
			if ( element.Bed != null )
			{
				xmlWriter.WriteElementString( "Bed", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Bed ) );
			}
			if ( element.Floor != null )
			{
				xmlWriter.WriteElementString( "Floor", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Floor ) );
			}
			if ( element.PatientLocation != null )
			{
				xmlWriter.WriteElementString( "PatientLocation", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientLocation ) );
			}
			// Dictation is a nested record written by the Dictation serializer on this instance.
			if ( element.Dictation != null )
			{
				xmlWriter.WriteStartElement( "Dictation", NAMESPACE_Jobs );
				await ((IXmlSerializer<Dictation>) this).SerializeAsync( element.Dictation, xmlWriter );
			}
			if ( null != element.LatentInformationURL )
			{
				xmlWriter.WriteElementString( "LatentInformationURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.LatentInformationURL.ToString() ) );
			}
			// HasLatentInformation is always written. The DictationLatents list below is written
			// only when it is non-null, so the two can disagree in a stored document.
			var HasLatentInformation = element.HasLatentInformation;
			{
				xmlWriter.WriteStartElement( "HasLatentInformation", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.HasLatentInformation, xmlWriter );
			}
			// DictationLatents become "DictationLatentInfo" children, each with its own timing
			// fields.
			if ( element.DictationLatents != null )
			{
				xmlWriter.WriteStartElement( "DictationLatents", NAMESPACE_Jobs );
				await internalSerializer10.SerializeAsync( element.DictationLatents, xmlWriter );
			}
			// OriginalDictation is a nested record; its element name is not the type name
			// OriginalDictationInfo.
			if ( element.OriginalDictation != null )
			{
				xmlWriter.WriteStartElement( "OriginalDictation", NAMESPACE_Jobs );
				await ((IXmlSerializer<OriginalDictationInfo>) this).SerializeAsync( element.OriginalDictation, xmlWriter );
			}
			if ( null != element.STTDraftURL )
			{
				xmlWriter.WriteElementString( "STTDraftURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.STTDraftURL.ToString() ) );
			}
			// STTDraft is written under that name and holds a SpeechToTextDraft record.
			if ( element.STTDraft != null )
			{
				xmlWriter.WriteStartElement( "STTDraft", NAMESPACE_Jobs );
				await ((IXmlSerializer<SpeechToTextDraft>) this).SerializeAsync( element.STTDraft, xmlWriter );
			}
			// The last three URL properties are Uri-valued and written only when set.
			if ( null != element.ReprocessInstaNoteJobURL )
			{
				xmlWriter.WriteElementString( "ReprocessInstaNoteJobURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ReprocessInstaNoteJobURL.ToString() ) );
			}
			if ( null != element.FilterMedicalTermsURL )
			{
				xmlWriter.WriteElementString( "FilterMedicalTermsURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FilterMedicalTermsURL.ToString() ) );
			}
			if ( null != element.FilterPHITermsURL )
			{
				xmlWriter.WriteElementString( "FilterPHITermsURL", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FilterPHITermsURL.ToString() ) );
			}
			// Closes the element the caller opened. Called without an open element, the writer
			// throws an InvalidOperationException. Any element opened above and not closed by its
			// helper would be closed here instead of the Job element, which would shift the
			// document's structure.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one Job from a reader positioned on its start tag, or on whitespace or comments
		/// before it, since IsStartElement first moves to content. The method reads the attributes,
		/// then the child elements in any order, and returns after consuming the matching end tag.
		/// Each property comes only from its element; properties with no element keep their
		/// constructor values.
		/// </summary>
		async Task<Solridex.InScribe.Subsystems.Job.Job> IXmlSerializer<Solridex.InScribe.Subsystems.Job.Job>.DeserializeAsync( XmlReader xmlReader )
		{
			// The object is created before any check, so each early return hands back a Job with
			// only what has been read so far.
			Solridex.InScribe.Subsystems.Job.Job data = new Solridex.InScribe.Subsystems.Job.Job();

			// A reader not on a start tag (for example on an end tag or text) is rejected with an
			// InvalidOperationException rather than producing an empty Job.
			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			// MoveToFirstAttribute returns false when there is nothing to move to, so the
			// AttributeCount test and the move together guard the do/while. That loop would
			// otherwise inspect the element itself as if it were an attribute.
			if ( xmlReader.AttributeCount != 0 && xmlReader.MoveToFirstAttribute() )
			{
				do
				{
					// Only unprefixed attributes are considered. Namespace declarations such as
					// xmlns:Jobs carry the xmlns namespace URI and are passed over, and so would a
					// prefixed Jobs:LocalId.
					if ( String.Empty == xmlReader.NamespaceURI )
					{
						switch ( xmlReader.LocalName )
						{
							// Parsing requires the braced "B" form.
							// "{3f2504e0-4f89-11d3-9a0c-0305e82c3301}" parses, while the same
							// digits without braces fail and set LocalId to Guid.Empty,
							// overwriting the constructor's value. ParentLocalId instead falls
							// back to null on failure.
							case "LocalId": if ( Guid.TryParseExact( xmlReader.ReadContentAsString(), "B", out var LocalId ) ) { data.LocalId = LocalId; } else { data.LocalId = Guid.Empty; } break;
							case "ParentLocalId": if ( Guid.TryParseExact( xmlReader.ReadContentAsString(), "B", out var ParentLocalId ) ) { data.ParentLocalId = ParentLocalId; } else { data.ParentLocalId = null; } break;
						}
					}
				} while ( xmlReader.MoveToNextAttribute() );

				// Moves from the last attribute back to the element node. Without this,
				// IsEmptyElement and Read below would act on the attribute instead of the element.
				xmlReader.MoveToElement();
			}

			// Captured before Read because afterwards the reader describes the next node. An empty
			// element such as <Jobs:Job /> has no separate end tag. The reader is already past it
			// after Read, so the loop must not run; it would consume the parent's end tag and
			// return early from the wrong element.
			bool IsEmptyElement = xmlReader.IsEmptyElement;

			// Read returns false only at the end of input; what has been gathered, attributes
			// included, is returned.
			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			// Each pass handles the node under the reader. A child element is consumed whole, the
			// Job's own end tag returns, and any other node is stepped over. Progress through the
			// document therefore comes entirely from the calls inside the switch.
			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					// Child elements are matched by namespace and local name. Unknown names in the
					// Jobs namespace, and every element in any other namespace, are skipped
					// together with their subtrees instead of causing a failure.
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								// Helpers and ReadElementContentAs calls read the whole child
								// element, end tag included. Any new case must also leave the
								// reader past its element, or the loop would see the same start
								// tag again.
								case "AppointmentDate": data.AppointmentDate = await externalSerializer2.DeserializeAsync( xmlReader ); break;
								case "AppointmentTime": data.AppointmentTime = await externalSerializer3.DeserializeAsync( xmlReader ); break;
								// Elements may arrive in any order. A repeated element overwrites
								// the earlier value, so with two EditMediaURL elements the second
								// one wins.
								case "EditMediaURL": data.EditMediaURL = xmlReader.ReadElementContentAsUri(); break;
								case "TranscriptionURL": data.TranscriptionURL = xmlReader.ReadElementContentAsUri(); break;
								case "QAProgramURL": data.QAProgramURL = xmlReader.ReadElementContentAsUri(); break;
								case "ClientURL": data.ClientURL = xmlReader.ReadElementContentAsUri(); break;
								case "DictationURL": data.DictationURL = xmlReader.ReadElementContentAsUri(); break;
								case "CorrectionDictationURL": data.CorrectionDictationURL = xmlReader.ReadElementContentAsUri(); break;
								case "WorkItemHistoryURL": data.WorkItemHistoryURL = xmlReader.ReadElementContentAsUri(); break;
								case "RemoteId": data.RemoteId = xmlReader.ReadElementContentAsUri(); break;
								// The four transcription ids are nullable ints. An absent element
								// leaves the property as constructed; what an empty element yields
								// depends on ReadElementContentAsNullableInt32.
								case "TranscriptionID": data.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "OriginalTranscriptionID": data.OriginalTranscriptionID = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "AppendTranscriptionID": data.AppendTranscriptionID = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "CorrectionTranscriptionID": data.CorrectionTranscriptionID = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "Author": data.Author = xmlReader.ReadElementContentAsUri(); break;
								case "Client": data.Client = xmlReader.ReadElementContentAsUri(); break;
								case "DocumentType": data.DocumentType = xmlReader.ReadElementContentAsUri(); break;
								case "Location": data.Location = xmlReader.ReadElementContentAsUri(); break;
								case "HeaderConfiguration": data.HeaderConfiguration = xmlReader.ReadElementContentAsUri(); break;
								case "HeaderConfigurationURL": data.HeaderConfigurationURL = xmlReader.ReadElementContentAsUri(); break;
								case "PatientLetter": data.PatientLetter = xmlReader.ReadElementContentAsUri(); break;
								// ReadElementContentAsString returns the element's text and moves
								// past its end tag. It throws if the element contains child
								// elements, so a nested structure where plain text is expected
								// fails the whole Job read.
								case "OrderNumber": data.OrderNumber = xmlReader.ReadElementContentAsString(); break;
								case "UserField1": data.UserField1 = xmlReader.ReadElementContentAsString(); break;
								case "UserField2": data.UserField2 = xmlReader.ReadElementContentAsString(); break;
								case "UserField3": data.UserField3 = xmlReader.ReadElementContentAsString(); break;
								case "UserField4": data.UserField4 = xmlReader.ReadElementContentAsString(); break;
								case "UserField5": data.UserField5 = xmlReader.ReadElementContentAsString(); break;
								case "Comments": data.Comments = xmlReader.ReadElementContentAsString(); break;
								// Each date field is read with the same helper instance that
								// writes it in SerializeAsync, keeping the format pairing intact.
								case "DateDictated": data.DateDictated = await externalSerializer4.DeserializeAsync( xmlReader ); break;
								case "DictationLength": data.DictationLength = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "DictationIndex": data.DictationIndex = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "CorrectionDictationLength": data.CorrectionDictationLength = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "DictationMaxPlaybackPosition": data.DictationMaxPlaybackPosition = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "Priority": data.Priority = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "DateQueued": data.DateQueued = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "DateDictationReceived": data.DateDictationReceived = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "DateCreated": data.DateCreated = await externalSerializer4.DeserializeAsync( xmlReader ); break;
								case "DueDate": data.DueDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "WorkflowOverride": data.WorkflowOverride = xmlReader.ReadElementContentAsUri(); break;
								case "TranscriptionContentType": data.TranscriptionContentType = xmlReader.ReadElementContentAsUri(); break;
								case "DictationMediaType": data.DictationMediaType = xmlReader.ReadElementContentAsString(); break;
								case "CorrectionDictationMediaType": data.CorrectionDictationMediaType = xmlReader.ReadElementContentAsString(); break;
								// IsModified uses the nullable-boolean reader, while IsDone and
								// the other flags below use externalSerializer5, mirroring the
								// split on the write side.
								case "IsModified": data.IsModified = xmlReader.ReadElementContentAsNullableBoolean(); break;
								// Non-nullable flags are assigned only when their element is
								// present; otherwise the Job keeps the constructor value.
								case "IsDone": data.IsDone = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "HasTranscription": data.HasTranscription = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "HasCorrectionDictation": data.HasCorrectionDictation = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsLocked": data.IsLocked = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsMarkedForQA": data.IsMarkedForQA = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsMarkedForClientReview": data.IsMarkedForClientReview = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsFirstLoad": data.IsFirstLoad = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "AutoTextCharacters": data.AutoTextCharacters = await externalSerializer6.DeserializeAsync( xmlReader ); break;
								case "TemplateQTVisibleCharacters": data.TemplateQTVisibleCharacters = await externalSerializer6.DeserializeAsync( xmlReader ); break;
								case "TemplateQTNonVisibleCharacters": data.TemplateQTNonVisibleCharacters = await externalSerializer6.DeserializeAsync( xmlReader ); break;
								case "TrainingProgram": data.TrainingProgram = xmlReader.ReadElementContentAsUri(); break;
								case "TrainingLesson": data.TrainingLesson = xmlReader.ReadElementContentAsUri(); break;
								case "IsSplit": data.IsSplit = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "WasSplit": data.WasSplit = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								// These two cases match the WorkItemRevisionHistory element names
								// and store into the RevisionHistory properties, mirroring the
								// rename in SerializeAsync.
								case "WorkItemRevisionHistoryInitials": data.RevisionHistoryInitials = xmlReader.ReadElementContentAsString(); break;
								case "WorkItemRevisionHistoryString": data.RevisionHistoryString = xmlReader.ReadElementContentAsString(); break;
								case "InitialIdleTime": data.InitialIdleTime = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "TotalActiveTime": data.TotalActiveTime = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "TotalIdleTime": data.TotalIdleTime = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "AudioPlayed": data.AudioPlayed = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "AudioPlayedFully": data.AudioPlayedFully = xmlReader.ReadElementContentAsNullableBoolean(); break;
								// Nested records are read by this instance's own serializers
								// through interface casts. Each consumes its element through the
								// end tag, so the loop resumes at the next sibling.
								case "Patient": data.Patient = await ((IXmlSerializer<Patient>) this).DeserializeAsync( xmlReader ); break;
								case "PoolSettings": data.PoolSettings = await ((IXmlSerializer<PoolSettings>) this).DeserializeAsync( xmlReader ); break;
								case "MTNotesEntry": data.MTNotesEntry = await ((IXmlSerializer<MTNotesEntry>) this).DeserializeAsync( xmlReader ); break;
								case "QARatingSettings": data.QARatingSettings = await ((IXmlSerializer<QARatingSettings>) this).DeserializeAsync( xmlReader ); break;
								// Collections are replaced, not merged. A new Tags collection is
								// built from the document and assigned, so handlers attached to a
								// collection the constructor created see no changes.
								case "Tags": data.Tags = await internalSerializer15.DeserializeAsync( xmlReader ); break;
								case "Authenticators": data.Authenticators = await internalSerializer9.DeserializeAsync( xmlReader ); break;
								case "Associates": data.Associates = await internalSerializer8.DeserializeAsync( xmlReader ); break;
								case "DiscreteDataFields": data.DiscreteDataFields = await internalSerializer11.DeserializeAsync( xmlReader ); break;
								case "QAFeedbackRatings": data.QAFeedbackRatings = await internalSerializer12.DeserializeAsync( xmlReader ); break;
								case "PatientVisit": data.PatientVisit = await ((IXmlSerializer<PatientVisit>) this).DeserializeAsync( xmlReader ); break;
								// PatientOrders likewise receives a fresh ObservableCollection
								// built by the list serializer.
								case "PatientOrders": data.PatientOrders = await internalSerializer14.DeserializeAsync( xmlReader ); break;
								case "Description": data.Description = xmlReader.ReadElementContentAsString(); break;
								case "AdmitDate": data.AdmitDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "DischargeDate": data.DischargeDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "AccountNumber": data.AccountNumber = xmlReader.ReadElementContentAsString(); break;
								case "Bed": data.Bed = xmlReader.ReadElementContentAsString(); break;
								case "Floor": data.Floor = xmlReader.ReadElementContentAsString(); break;
								case "PatientLocation": data.PatientLocation = xmlReader.ReadElementContentAsString(); break;
								// Dictation, OriginalDictation and STTDraft are read by their
								// nested serializers; all three start from the element's start
								// tag, which the reader is on here.
								case "Dictation": data.Dictation = await ((IXmlSerializer<Dictation>) this).DeserializeAsync( xmlReader ); break;
								case "LatentInformationURL": data.LatentInformationURL = xmlReader.ReadElementContentAsUri(); break;
								case "HasLatentInformation": data.HasLatentInformation = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "DictationLatents": data.DictationLatents = await internalSerializer10.DeserializeAsync( xmlReader ); break;
								case "OriginalDictation": data.OriginalDictation = await ((IXmlSerializer<OriginalDictationInfo>) this).DeserializeAsync( xmlReader ); break;
								case "STTDraftURL": data.STTDraftURL = xmlReader.ReadElementContentAsUri(); break;
								case "STTDraft": data.STTDraft = await ((IXmlSerializer<SpeechToTextDraft>) this).DeserializeAsync( xmlReader ); break;
								case "ReprocessInstaNoteJobURL": data.ReprocessInstaNoteJobURL = xmlReader.ReadElementContentAsUri(); break;
								case "FilterMedicalTermsURL": data.FilterMedicalTermsURL = xmlReader.ReadElementContentAsUri(); break;
								case "FilterPHITermsURL": data.FilterPHITermsURL = xmlReader.ReadElementContentAsUri(); break;
								// An element in the Jobs namespace that matches no case is skipped
								// with its whole subtree, so extra elements leave the other
								// properties unaffected.
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							// Elements from other namespaces are skipped the same way; their
							// content never reaches the Job.
							await xmlReader.SkipAsync();
						}

						break;
					}
					// Because every child was consumed in full, the first end tag seen here is the
					// Job's own. ReadEndElement checks that it is an end tag, moves past it, and
					// leaves the reader on the Job's next sibling for the caller.
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					// Text, whitespace, comments and processing instructions directly inside the
					// Job element are stepped over one node at a time and discarded.
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one Associate into an element already opened by the caller, normally the
		/// "Associate" element of the Associates list serializer, and then closes it. Null strings
		/// and Uris are omitted; the five flags are always present.
		/// </summary>
		async Task IXmlSerializer<Associate>.SerializeAsync( Associate element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.LastName != null )
			{
				xmlWriter.WriteElementString( "LastName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.LastName ) );
			}
			if ( element.FirstName != null )
			{
				xmlWriter.WriteElementString( "FirstName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FirstName ) );
			}
			if ( element.MiddleName != null )
			{
				xmlWriter.WriteElementString( "MiddleName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.MiddleName ) );
			}
			if ( element.Prefix != null )
			{
				xmlWriter.WriteElementString( "Prefix", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Prefix ) );
			}
			if ( element.Suffix != null )
			{
				xmlWriter.WriteElementString( "Suffix", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Suffix ) );
			}
			if ( element.FullName != null )
			{
				xmlWriter.WriteElementString( "FullName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FullName ) );
			}
			if ( element.Greeting != null )
			{
				xmlWriter.WriteElementString( "Greeting", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Greeting ) );
			}
			if ( element.Specialty != null )
			{
				xmlWriter.WriteElementString( "Specialty", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Specialty ) );
			}
			// Id is a Uri here, written from ToString and read back through
			// ReadElementContentAsUri.
			if ( null != element.Id )
			{
				xmlWriter.WriteElementString( "Id", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Id.ToString() ) );
			}
			if ( element.Code != null )
			{
				xmlWriter.WriteElementString( "Code", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Code ) );
			}
			// DeliveryType is a nullable int written as plain digits, e.g. 2 becomes "2"; no
			// character cleaning is applied to it.
			if ( element.DeliveryType != null )
			{
				xmlWriter.WriteElementString( "DeliveryType", NAMESPACE_Jobs, element.DeliveryType.Value.ToString() );
			}
			if ( element.Email != null )
			{
				xmlWriter.WriteElementString( "Email", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Email ) );
			}
			if ( element.Fax != null )
			{
				xmlWriter.WriteElementString( "Fax", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Fax ) );
			}
			if ( element.Phone != null )
			{
				xmlWriter.WriteElementString( "Phone", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Phone ) );
			}
			if ( element.BusinessName != null )
			{
				xmlWriter.WriteElementString( "BusinessName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.BusinessName ) );
			}
			if ( element.Company != null )
			{
				xmlWriter.WriteElementString( "Company", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Company ) );
			}
			if ( element.Address1 != null )
			{
				xmlWriter.WriteElementString( "Address1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Address1 ) );
			}
			if ( element.Address2 != null )
			{
				xmlWriter.WriteElementString( "Address2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Address2 ) );
			}
			if ( element.Address3 != null )
			{
				xmlWriter.WriteElementString( "Address3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Address3 ) );
			}
			if ( element.City != null )
			{
				xmlWriter.WriteElementString( "City", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.City ) );
			}
			if ( element.State != null )
			{
				xmlWriter.WriteElementString( "State", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.State ) );
			}
			if ( element.ZipCode != null )
			{
				xmlWriter.WriteElementString( "ZipCode", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ZipCode ) );
			}
			if ( element.Country != null )
			{
				xmlWriter.WriteElementString( "Country", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Country ) );
			}
			// The only enum in the file. The element is opened here and the enum helper writes the
			// value and closes it.
			if ( element.AssociateCreationType != null )
			{
				xmlWriter.WriteStartElement( "AssociateCreationType", NAMESPACE_Jobs );
				await externalSerializer7.SerializeAsync( element.AssociateCreationType, xmlWriter );
			}
			// ReferralLocation and ReferralUser are Uri-valued.
			if ( null != element.ReferralLocation )
			{
				xmlWriter.WriteElementString( "ReferralLocation", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ReferralLocation.ToString() ) );
			}
			if ( null != element.ReferralUser )
			{
				xmlWriter.WriteElementString( "ReferralUser", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ReferralUser.ToString() ) );
			}
			// AutoFax and the four flags after it are non-nullable, so all five elements appear in
			// every Associate, false included.
			var AutoFax = element.AutoFax;
			{
				xmlWriter.WriteStartElement( "AutoFax", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.AutoFax, xmlWriter );
			}
			var IsPrimary = element.IsPrimary;
			{
				xmlWriter.WriteStartElement( "IsPrimary", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsPrimary, xmlWriter );
			}
			var IsInformal = element.IsInformal;
			{
				xmlWriter.WriteStartElement( "IsInformal", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsInformal, xmlWriter );
			}
			var AddAssociate = element.AddAssociate;
			{
				xmlWriter.WriteStartElement( "AddAssociate", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.AddAssociate, xmlWriter );
			}
			var IsPCPForPatient = element.IsPCPForPatient;
			{
				xmlWriter.WriteStartElement( "IsPCPForPatient", NAMESPACE_Jobs );
				await externalSerializer5.SerializeAsync( element.IsPCPForPatient, xmlWriter );
			}
			// AssociateTypes is a list of Uris. It is written by the Uri list serializer as
			// "AssociateType" text children inside the "AssociateTypes" element opened here.
			if ( element.AssociateTypes != null )
			{
				xmlWriter.WriteStartElement( "AssociateTypes", NAMESPACE_Jobs );
				await internalSerializer13.SerializeAsync( element.AssociateTypes, xmlWriter );
			}
			// Closes the caller's element, e.g. the "Associate" element opened by the list
			// serializer. This is why that serializer writes no end tag per item.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one Associate, consuming its start tag through its end tag. Attributes on the
		/// element are not examined, unlike the Job reader; only child elements in the Jobs
		/// namespace fill properties.
		/// </summary>
		async Task<Associate> IXmlSerializer<Associate>.DeserializeAsync( XmlReader xmlReader )
		{
			Associate data = new Associate();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			// The same empty-element handling as the Job reader: <Jobs:Associate /> yields an
			// Associate with constructor values, and the reader is left past it.
			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "LastName": data.LastName = xmlReader.ReadElementContentAsString(); break;
								case "FirstName": data.FirstName = xmlReader.ReadElementContentAsString(); break;
								case "MiddleName": data.MiddleName = xmlReader.ReadElementContentAsString(); break;
								case "Prefix": data.Prefix = xmlReader.ReadElementContentAsString(); break;
								case "Suffix": data.Suffix = xmlReader.ReadElementContentAsString(); break;
								case "FullName": data.FullName = xmlReader.ReadElementContentAsString(); break;
								case "Greeting": data.Greeting = xmlReader.ReadElementContentAsString(); break;
								case "Specialty": data.Specialty = xmlReader.ReadElementContentAsString(); break;
								// Id is read as a Uri, matching the ToString written by
								// SerializeAsync.
								case "Id": data.Id = xmlReader.ReadElementContentAsUri(); break;
								case "Code": data.Code = xmlReader.ReadElementContentAsString(); break;
								case "DeliveryType": data.DeliveryType = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "Email": data.Email = xmlReader.ReadElementContentAsString(); break;
								case "Fax": data.Fax = xmlReader.ReadElementContentAsString(); break;
								case "Phone": data.Phone = xmlReader.ReadElementContentAsString(); break;
								case "BusinessName": data.BusinessName = xmlReader.ReadElementContentAsString(); break;
								case "Company": data.Company = xmlReader.ReadElementContentAsString(); break;
								case "Address1": data.Address1 = xmlReader.ReadElementContentAsString(); break;
								case "Address2": data.Address2 = xmlReader.ReadElementContentAsString(); break;
								case "Address3": data.Address3 = xmlReader.ReadElementContentAsString(); break;
								case "City": data.City = xmlReader.ReadElementContentAsString(); break;
								case "State": data.State = xmlReader.ReadElementContentAsString(); break;
								case "ZipCode": data.ZipCode = xmlReader.ReadElementContentAsString(); break;
								case "Country": data.Country = xmlReader.ReadElementContentAsString(); break;
								// The enum helper reads the element through its end tag; its
								// handling of unknown names is its own and is not repeated here.
								case "AssociateCreationType": data.AssociateCreationType = await externalSerializer7.DeserializeAsync( xmlReader ); break;
								case "ReferralLocation": data.ReferralLocation = xmlReader.ReadElementContentAsUri(); break;
								case "ReferralUser": data.ReferralUser = xmlReader.ReadElementContentAsUri(); break;
								case "AutoFax": data.AutoFax = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsPrimary": data.IsPrimary = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsInformal": data.IsInformal = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "AddAssociate": data.AddAssociate = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								case "IsPCPForPatient": data.IsPCPForPatient = await externalSerializer5.DeserializeAsync( xmlReader ); break;
								// AssociateTypes is replaced by a new list holding the
								// "AssociateType" children in document order.
								case "AssociateTypes": data.AssociateTypes = await internalSerializer13.DeserializeAsync( xmlReader ); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					// Reached only on the Associate's own end tag, since every child element was
					// consumed whole.
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one Authenticator into the caller's open element. The body has no await, so the
		/// work happens synchronously and the returned task is already complete.
		/// </summary>
		async Task IXmlSerializer<Authenticator>.SerializeAsync( Authenticator element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.FullName != null )
			{
				xmlWriter.WriteElementString( "FullName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FullName ) );
			}
			if ( element.FirstName != null )
			{
				xmlWriter.WriteElementString( "FirstName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FirstName ) );
			}
			if ( element.MiddleName != null )
			{
				xmlWriter.WriteElementString( "MiddleName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.MiddleName ) );
			}
			if ( element.LastName != null )
			{
				xmlWriter.WriteElementString( "LastName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.LastName ) );
			}
			if ( element.Prefix != null )
			{
				xmlWriter.WriteElementString( "Prefix", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Prefix ) );
			}
			if ( element.Suffix != null )
			{
				xmlWriter.WriteElementString( "Suffix", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Suffix ) );
			}
			// UseCommaBeforeSuffix is a nullable bool written as "True" or "False".
			if ( element.UseCommaBeforeSuffix != null )
			{
				xmlWriter.WriteElementString( "UseCommaBeforeSuffix", NAMESPACE_Jobs, element.UseCommaBeforeSuffix.Value.ToString() );
			}
			// The element name is "Uri", the same as the property; the value is the Uri's ToString
			// text after cleaning.
			if ( null != element.Uri )
			{
				xmlWriter.WriteElementString( "Uri", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Uri.ToString() ) );
			}
			// Closes the "Authenticator" element opened by the Authenticators list serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one Authenticator. Names such as FullName and Prefix also appear in Associate and
		/// Patient. Each reader has its own switch, so a name only has to be unique within one
		/// record type.
		/// </summary>
		async Task<Authenticator> IXmlSerializer<Authenticator>.DeserializeAsync( XmlReader xmlReader )
		{
			Authenticator data = new Authenticator();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "FullName": data.FullName = xmlReader.ReadElementContentAsString(); break;
								case "FirstName": data.FirstName = xmlReader.ReadElementContentAsString(); break;
								case "MiddleName": data.MiddleName = xmlReader.ReadElementContentAsString(); break;
								case "LastName": data.LastName = xmlReader.ReadElementContentAsString(); break;
								case "Prefix": data.Prefix = xmlReader.ReadElementContentAsString(); break;
								case "Suffix": data.Suffix = xmlReader.ReadElementContentAsString(); break;
								// The nullable-boolean reader must accept the "True"/"False"
								// spelling written above.
								case "UseCommaBeforeSuffix": data.UseCommaBeforeSuffix = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "Uri": data.Uri = xmlReader.ReadElementContentAsUri(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one Patient into the "Patient" element opened by the Job serializer. Both date
		/// fields use externalSerializer2; the remaining fields are cleaned strings, except Id,
		/// which is a Uri, and AddToDB, which is a nullable bool.
		/// </summary>
		async Task IXmlSerializer<Patient>.SerializeAsync( Patient element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			// Id is a Uri. PatientOrder and PatientVisit instead refer to a patient by a Uri
			// written in an element named "Patient".
			if ( null != element.Id )
			{
				xmlWriter.WriteElementString( "Id", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Id.ToString() ) );
			}
			if ( element.Gender != null )
			{
				xmlWriter.WriteElementString( "Gender", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Gender ) );
			}
			if ( element.Code != null )
			{
				xmlWriter.WriteElementString( "Code", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Code ) );
			}
			// Opened here and closed by the DateTime? helper, the same helper Job.AppointmentDate
			// uses.
			if ( element.AppointmentDate != null )
			{
				xmlWriter.WriteStartElement( "AppointmentDate", NAMESPACE_Jobs );
				await externalSerializer2.SerializeAsync( element.AppointmentDate, xmlWriter );
			}
			// Birthdate shares externalSerializer2 with AppointmentDate, so both are written in
			// that helper's format.
			if ( element.Birthdate != null )
			{
				xmlWriter.WriteStartElement( "Birthdate", NAMESPACE_Jobs );
				await externalSerializer2.SerializeAsync( element.Birthdate, xmlWriter );
			}
			if ( element.HomePhone != null )
			{
				xmlWriter.WriteElementString( "HomePhone", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.HomePhone ) );
			}
			if ( element.WorkPhone != null )
			{
				xmlWriter.WriteElementString( "WorkPhone", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.WorkPhone ) );
			}
			if ( element.FullName != null )
			{
				xmlWriter.WriteElementString( "FullName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FullName ) );
			}
			if ( element.MiddleName != null )
			{
				xmlWriter.WriteElementString( "MiddleName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.MiddleName ) );
			}
			if ( element.FirstName != null )
			{
				xmlWriter.WriteElementString( "FirstName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FirstName ) );
			}
			if ( element.LastName != null )
			{
				xmlWriter.WriteElementString( "LastName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.LastName ) );
			}
			if ( element.Company != null )
			{
				xmlWriter.WriteElementString( "Company", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Company ) );
			}
			if ( element.Address1 != null )
			{
				xmlWriter.WriteElementString( "Address1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Address1 ) );
			}
			if ( element.Address2 != null )
			{
				xmlWriter.WriteElementString( "Address2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Address2 ) );
			}
			if ( element.Address3 != null )
			{
				xmlWriter.WriteElementString( "Address3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Address3 ) );
			}
			if ( element.City != null )
			{
				xmlWriter.WriteElementString( "City", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.City ) );
			}
			if ( element.State != null )
			{
				xmlWriter.WriteElementString( "State", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.State ) );
			}
			if ( element.ZipCode != null )
			{
				xmlWriter.WriteElementString( "ZipCode", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ZipCode ) );
			}
			if ( element.OrderNumber != null )
			{
				xmlWriter.WriteElementString( "OrderNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderNumber ) );
			}
			if ( element.UserField1 != null )
			{
				xmlWriter.WriteElementString( "UserField1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField1 ) );
			}
			if ( element.UserField2 != null )
			{
				xmlWriter.WriteElementString( "UserField2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField2 ) );
			}
			if ( element.UserField3 != null )
			{
				xmlWriter.WriteElementString( "UserField3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField3 ) );
			}
			if ( element.UserField4 != null )
			{
				xmlWriter.WriteElementString( "UserField4", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField4 ) );
			}
			if ( element.UserField5 != null )
			{
				xmlWriter.WriteElementString( "UserField5", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField5 ) );
			}
			// AddToDB is a nullable bool and appears only when it has a value.
			if ( element.AddToDB != null )
			{
				xmlWriter.WriteElementString( "AddToDB", NAMESPACE_Jobs, element.AddToDB.Value.ToString() );
			}
			// Closes the "Patient" element opened by the caller.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the nested Patient from the reader positioned on the Job's "Patient" start tag,
		/// returning once its end tag is consumed so the Job loop continues at the next sibling.
		/// </summary>
		async Task<Patient> IXmlSerializer<Patient>.DeserializeAsync( XmlReader xmlReader )
		{
			Patient data = new Patient();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								// Here "Id" is read as a Uri; the string properties follow.
								case "Id": data.Id = xmlReader.ReadElementContentAsUri(); break;
								case "Gender": data.Gender = xmlReader.ReadElementContentAsString(); break;
								case "Code": data.Code = xmlReader.ReadElementContentAsString(); break;
								// Both dates go through externalSerializer2 to match how they were
								// written.
								case "AppointmentDate": data.AppointmentDate = await externalSerializer2.DeserializeAsync( xmlReader ); break;
								case "Birthdate": data.Birthdate = await externalSerializer2.DeserializeAsync( xmlReader ); break;
								case "HomePhone": data.HomePhone = xmlReader.ReadElementContentAsString(); break;
								case "WorkPhone": data.WorkPhone = xmlReader.ReadElementContentAsString(); break;
								case "FullName": data.FullName = xmlReader.ReadElementContentAsString(); break;
								case "MiddleName": data.MiddleName = xmlReader.ReadElementContentAsString(); break;
								case "FirstName": data.FirstName = xmlReader.ReadElementContentAsString(); break;
								case "LastName": data.LastName = xmlReader.ReadElementContentAsString(); break;
								case "Company": data.Company = xmlReader.ReadElementContentAsString(); break;
								case "Address1": data.Address1 = xmlReader.ReadElementContentAsString(); break;
								case "Address2": data.Address2 = xmlReader.ReadElementContentAsString(); break;
								case "Address3": data.Address3 = xmlReader.ReadElementContentAsString(); break;
								case "City": data.City = xmlReader.ReadElementContentAsString(); break;
								case "State": data.State = xmlReader.ReadElementContentAsString(); break;
								case "ZipCode": data.ZipCode = xmlReader.ReadElementContentAsString(); break;
								case "OrderNumber": data.OrderNumber = xmlReader.ReadElementContentAsString(); break;
								case "UserField1": data.UserField1 = xmlReader.ReadElementContentAsString(); break;
								case "UserField2": data.UserField2 = xmlReader.ReadElementContentAsString(); break;
								case "UserField3": data.UserField3 = xmlReader.ReadElementContentAsString(); break;
								case "UserField4": data.UserField4 = xmlReader.ReadElementContentAsString(); break;
								case "UserField5": data.UserField5 = xmlReader.ReadElementContentAsString(); break;
								// AddToDB stays at its constructor value when the element is
								// absent.
								case "AddToDB": data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one Field as a Name/Value pair inside the "Field" element opened by the
		/// DiscreteDataFields list serializer.
		/// </summary>
		async Task IXmlSerializer<Field>.SerializeAsync( Field element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.Name != null )
			{
				xmlWriter.WriteElementString( "Name", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Name ) );
			}
			// A null Value writes no element and reads back as the constructor's value. An empty
			// string writes an element with no text and reads back as "", so the two states stay
			// distinct.
			if ( element.Value != null )
			{
				xmlWriter.WriteElementString( "Value", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Value ) );
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one Field. Name and Value are the only recognised children; anything else inside
		/// the Field is skipped.
		/// </summary>
		async Task<Field> IXmlSerializer<Field>.DeserializeAsync( XmlReader xmlReader )
		{
			Field data = new Field();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								// A repeated Name element overwrites the earlier one: the last
								// occurrence wins.
								case "Name": data.Name = xmlReader.ReadElementContentAsString(); break;
								case "Value": data.Value = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes PoolSettings into the element the Job serializer opened. Every property is a
		/// nullable bool or int, except DefaultWorkflowOverride, which is a Uri; each is omitted
		/// when null.
		/// </summary>
		async Task IXmlSerializer<PoolSettings>.SerializeAsync( PoolSettings element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.QAIsOptional != null )
			{
				xmlWriter.WriteElementString( "QAIsOptional", NAMESPACE_Jobs, element.QAIsOptional.Value.ToString() );
			}
			// QAPercent is a nullable int written as plain digits, e.g. 25 becomes "25".
			if ( element.QAPercent != null )
			{
				xmlWriter.WriteElementString( "QAPercent", NAMESPACE_Jobs, element.QAPercent.Value.ToString() );
			}
			if ( element.CanCorrect != null )
			{
				xmlWriter.WriteElementString( "CanCorrect", NAMESPACE_Jobs, element.CanCorrect.Value.ToString() );
			}
			if ( element.CanChooseQALevel != null )
			{
				xmlWriter.WriteElementString( "CanChooseQALevel", NAMESPACE_Jobs, element.CanChooseQALevel.Value.ToString() );
			}
			if ( element.CanDeliverToClient != null )
			{
				xmlWriter.WriteElementString( "CanDeliverToClient", NAMESPACE_Jobs, element.CanDeliverToClient.Value.ToString() );
			}
			if ( element.CanViewPrior != null )
			{
				xmlWriter.WriteElementString( "CanViewPrior", NAMESPACE_Jobs, element.CanViewPrior.Value.ToString() );
			}
			if ( element.CanPrint != null )
			{
				xmlWriter.WriteElementString( "CanPrint", NAMESPACE_Jobs, element.CanPrint.Value.ToString() );
			}
			if ( element.MarkPriorAsQT != null )
			{
				xmlWriter.WriteElementString( "MarkPriorAsQT", NAMESPACE_Jobs, element.MarkPriorAsQT.Value.ToString() );
			}
			if ( element.CanInvalidate != null )
			{
				xmlWriter.WriteElementString( "CanInvalidate", NAMESPACE_Jobs, element.CanInvalidate.Value.ToString() );
			}
			// DefaultWorkflowOverride is a Uri, cleaned and written like the URL properties on
			// Job.
			if ( null != element.DefaultWorkflowOverride )
			{
				xmlWriter.WriteElementString( "DefaultWorkflowOverride", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DefaultWorkflowOverride.ToString() ) );
			}
			if ( element.AlwaysSearchForPatientRelatedArtifactsOnLoad != null )
			{
				xmlWriter.WriteElementString( "AlwaysSearchForPatientRelatedArtifactsOnLoad", NAMESPACE_Jobs, element.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value.ToString() );
			}
			if ( element.AlwaysShowSinglePatientArtifact != null )
			{
				xmlWriter.WriteElementString( "AlwaysShowSinglePatientArtifact", NAMESPACE_Jobs, element.AlwaysShowSinglePatientArtifact.Value.ToString() );
			}
			if ( element.AlwaysShowSinglePatientRelatedArtifact != null )
			{
				xmlWriter.WriteElementString( "AlwaysShowSinglePatientRelatedArtifact", NAMESPACE_Jobs, element.AlwaysShowSinglePatientRelatedArtifact.Value.ToString() );
			}
			if ( element.AlwaysLoadFirstPatientVisitArtifact != null )
			{
				xmlWriter.WriteElementString( "AlwaysLoadFirstPatientVisitArtifact", NAMESPACE_Jobs, element.AlwaysLoadFirstPatientVisitArtifact.Value.ToString() );
			}
			if ( element.AlwaysShowSinglePatientArtifactFromAuthorListing != null )
			{
				xmlWriter.WriteElementString( "AlwaysShowSinglePatientArtifactFromAuthorListing", NAMESPACE_Jobs, element.AlwaysShowSinglePatientArtifactFromAuthorListing.Value.ToString() );
			}
			// Closes the "PoolSettings" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads PoolSettings. Each setting left out of the document stays at its constructor
		/// value; the reader does not set it to null explicitly.
		/// </summary>
		async Task<PoolSettings> IXmlSerializer<PoolSettings>.DeserializeAsync( XmlReader xmlReader )
		{
			PoolSettings data = new PoolSettings();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "QAIsOptional": data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean(); break;
								// QAPercent is the only nullable int in this record.
								case "QAPercent": data.QAPercent = xmlReader.ReadElementContentAsNullableInt32(); break;
								case "CanCorrect": data.CanCorrect = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "CanChooseQALevel": data.CanChooseQALevel = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "CanDeliverToClient": data.CanDeliverToClient = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "CanViewPrior": data.CanViewPrior = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "CanPrint": data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "MarkPriorAsQT": data.MarkPriorAsQT = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "CanInvalidate": data.CanInvalidate = xmlReader.ReadElementContentAsNullableBoolean(); break;
								// DefaultWorkflowOverride is the only Uri in this record.
								case "DefaultWorkflowOverride": data.DefaultWorkflowOverride = xmlReader.ReadElementContentAsUri(); break;
								case "AlwaysSearchForPatientRelatedArtifactsOnLoad": data.AlwaysSearchForPatientRelatedArtifactsOnLoad = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "AlwaysShowSinglePatientArtifact": data.AlwaysShowSinglePatientArtifact = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "AlwaysShowSinglePatientRelatedArtifact": data.AlwaysShowSinglePatientRelatedArtifact = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "AlwaysLoadFirstPatientVisitArtifact": data.AlwaysLoadFirstPatientVisitArtifact = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "AlwaysShowSinglePatientArtifactFromAuthorListing": data.AlwaysShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one QAFeedbackRating into the element the list serializer opened. Id, RatingId
		/// and CategoryId are Uris, Notes and ErrorMarker are strings, and DictationTime goes
		/// through the TimeSpan? helper.
		/// </summary>
		async Task IXmlSerializer<QAFeedbackRating>.SerializeAsync( QAFeedbackRating element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( null != element.Id )
			{
				xmlWriter.WriteElementString( "Id", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Id.ToString() ) );
			}
			if ( null != element.RatingId )
			{
				xmlWriter.WriteElementString( "RatingId", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.RatingId.ToString() ) );
			}
			if ( null != element.CategoryId )
			{
				xmlWriter.WriteElementString( "CategoryId", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.CategoryId.ToString() ) );
			}
			if ( element.Notes != null )
			{
				xmlWriter.WriteElementString( "Notes", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Notes ) );
			}
			// The helper writes the duration and closes "DictationTime"; no end call follows here.
			if ( element.DictationTime != null )
			{
				xmlWriter.WriteStartElement( "DictationTime", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.DictationTime, xmlWriter );
			}
			if ( element.ErrorMarker != null )
			{
				xmlWriter.WriteElementString( "ErrorMarker", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ErrorMarker ) );
			}
			// Closes the "QAFeedbackRating" element opened by the list serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one QAFeedbackRating, consuming it through its end tag so the list reader can
		/// continue with the next item.
		/// </summary>
		async Task<QAFeedbackRating> IXmlSerializer<QAFeedbackRating>.DeserializeAsync( XmlReader xmlReader )
		{
			QAFeedbackRating data = new QAFeedbackRating();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								// The three identifiers are parsed as Uris, matching their
								// ToString form on write.
								case "Id": data.Id = xmlReader.ReadElementContentAsUri(); break;
								case "RatingId": data.RatingId = xmlReader.ReadElementContentAsUri(); break;
								case "CategoryId": data.CategoryId = xmlReader.ReadElementContentAsUri(); break;
								case "Notes": data.Notes = xmlReader.ReadElementContentAsString(); break;
								// DictationTime must be read with externalSerializer1, the helper
								// that wrote it.
								case "DictationTime": data.DictationTime = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "ErrorMarker": data.ErrorMarker = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes the MTNotesEntry nested in a Job. TemplateId is a Uri, CanDismiss a nullable
		/// bool, LastMTNotesUpdate a DateTimeOffset? and MTNotes a cleaned string.
		/// </summary>
		async Task IXmlSerializer<MTNotesEntry>.SerializeAsync( MTNotesEntry element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( null != element.TemplateId )
			{
				xmlWriter.WriteElementString( "TemplateId", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.TemplateId.ToString() ) );
			}
			if ( element.CanDismiss != null )
			{
				xmlWriter.WriteElementString( "CanDismiss", NAMESPACE_Jobs, element.CanDismiss.Value.ToString() );
			}
			// LastMTNotesUpdate uses the DateTimeOffset? helper, not one of the DateTime? helpers.
			if ( element.LastMTNotesUpdate != null )
			{
				xmlWriter.WriteStartElement( "LastMTNotesUpdate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.LastMTNotesUpdate, xmlWriter );
			}
			if ( element.MTNotes != null )
			{
				xmlWriter.WriteElementString( "MTNotes", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.MTNotes ) );
			}
			// Closes the "MTNotesEntry" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the nested MTNotesEntry and leaves the reader on the node after its end tag.
		/// </summary>
		async Task<MTNotesEntry> IXmlSerializer<MTNotesEntry>.DeserializeAsync( XmlReader xmlReader )
		{
			MTNotesEntry data = new MTNotesEntry();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "TemplateId": data.TemplateId = xmlReader.ReadElementContentAsUri(); break;
								case "CanDismiss": data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean(); break;
								// The same helper instance as on the write side, so the timestamp
								// format pairs up.
								case "LastMTNotesUpdate": data.LastMTNotesUpdate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "MTNotes": data.MTNotes = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes QARatingSettings: Program is a Uri and the three remaining properties are
		/// nullable bools, each omitted when null.
		/// </summary>
		async Task IXmlSerializer<QARatingSettings>.SerializeAsync( QARatingSettings element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( null != element.Program )
			{
				xmlWriter.WriteElementString( "Program", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Program.ToString() ) );
			}
			if ( element.IsFeedbackGraded != null )
			{
				xmlWriter.WriteElementString( "IsFeedbackGraded", NAMESPACE_Jobs, element.IsFeedbackGraded.Value.ToString() );
			}
			if ( element.CanChangeIsFeedbackGraded != null )
			{
				xmlWriter.WriteElementString( "CanChangeIsFeedbackGraded", NAMESPACE_Jobs, element.CanChangeIsFeedbackGraded.Value.ToString() );
			}
			if ( element.RatingsEnabled != null )
			{
				xmlWriter.WriteElementString( "RatingsEnabled", NAMESPACE_Jobs, element.RatingsEnabled.Value.ToString() );
			}
			// Closes the "QARatingSettings" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads QARatingSettings; unknown children and children in other namespaces are skipped.
		/// </summary>
		async Task<QARatingSettings> IXmlSerializer<QARatingSettings>.DeserializeAsync( XmlReader xmlReader )
		{
			QARatingSettings data = new QARatingSettings();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								// Program is read as a Uri, matching its ToString text on write.
								case "Program": data.Program = xmlReader.ReadElementContentAsUri(); break;
								case "IsFeedbackGraded": data.IsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "CanChangeIsFeedbackGraded": data.CanChangeIsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "RatingsEnabled": data.RatingsEnabled = xmlReader.ReadElementContentAsNullableBoolean(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one PatientOrder inside the "PatientOrder" element opened by the PatientOrders
		/// collection serializer. Patient and Appointment here are Uri references written as text,
		/// not nested records as Job.Patient is.
		/// </summary>
		async Task IXmlSerializer<PatientOrder>.SerializeAsync( PatientOrder element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( null != element.Id )
			{
				xmlWriter.WriteElementString( "Id", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Id.ToString() ) );
			}
			// The element name "Patient" matches Job's nested Patient element, but here it holds
			// only a Uri string. The readers do not mix them up, because each record type has its
			// own switch.
			if ( null != element.Patient )
			{
				xmlWriter.WriteElementString( "Patient", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Patient.ToString() ) );
			}
			if ( null != element.Appointment )
			{
				xmlWriter.WriteElementString( "Appointment", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Appointment.ToString() ) );
			}
			if ( element.AccountNumber != null )
			{
				xmlWriter.WriteElementString( "AccountNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AccountNumber ) );
			}
			if ( element.OrderNumber != null )
			{
				xmlWriter.WriteElementString( "OrderNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderNumber ) );
			}
			if ( element.AccessionNumber != null )
			{
				xmlWriter.WriteElementString( "AccessionNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AccessionNumber ) );
			}
			if ( element.OrderStatusCode != null )
			{
				xmlWriter.WriteElementString( "OrderStatusCode", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderStatusCode ) );
			}
			// DateObserved and DateRequested use the DateTimeOffset? helper, which opens nothing
			// itself and closes the element started here.
			if ( element.DateObserved != null )
			{
				xmlWriter.WriteStartElement( "DateObserved", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DateObserved, xmlWriter );
			}
			if ( element.DateRequested != null )
			{
				xmlWriter.WriteStartElement( "DateRequested", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DateRequested, xmlWriter );
			}
			if ( element.ItemCode != null )
			{
				xmlWriter.WriteElementString( "ItemCode", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ItemCode ) );
			}
			if ( element.Description != null )
			{
				xmlWriter.WriteElementString( "Description", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Description ) );
			}
			if ( element.Notes != null )
			{
				xmlWriter.WriteElementString( "Notes", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Notes ) );
			}
			if ( element.UserField1 != null )
			{
				xmlWriter.WriteElementString( "UserField1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField1 ) );
			}
			if ( element.UserField2 != null )
			{
				xmlWriter.WriteElementString( "UserField2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField2 ) );
			}
			if ( element.UserField3 != null )
			{
				xmlWriter.WriteElementString( "UserField3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField3 ) );
			}
			if ( element.UserField4 != null )
			{
				xmlWriter.WriteElementString( "UserField4", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField4 ) );
			}
			if ( element.UserField5 != null )
			{
				xmlWriter.WriteElementString( "UserField5", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField5 ) );
			}
			if ( element.OrderingPhysician != null )
			{
				xmlWriter.WriteElementString( "OrderingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderingPhysician ) );
			}
			// Closes the "PatientOrder" element opened by the collection serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one PatientOrder. It is called by the collection reader once per "PatientOrder"
		/// child and consumes that child through its end tag.
		/// </summary>
		async Task<PatientOrder> IXmlSerializer<PatientOrder>.DeserializeAsync( XmlReader xmlReader )
		{
			PatientOrder data = new PatientOrder();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "Id": data.Id = xmlReader.ReadElementContentAsUri(); break;
								// Patient is read as a Uri here; it is not passed to the Patient
								// serializer.
								case "Patient": data.Patient = xmlReader.ReadElementContentAsUri(); break;
								case "Appointment": data.Appointment = xmlReader.ReadElementContentAsUri(); break;
								case "AccountNumber": data.AccountNumber = xmlReader.ReadElementContentAsString(); break;
								case "OrderNumber": data.OrderNumber = xmlReader.ReadElementContentAsString(); break;
								case "AccessionNumber": data.AccessionNumber = xmlReader.ReadElementContentAsString(); break;
								case "OrderStatusCode": data.OrderStatusCode = xmlReader.ReadElementContentAsString(); break;
								// Both dates use externalSerializer0 to match the write side.
								case "DateObserved": data.DateObserved = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "DateRequested": data.DateRequested = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "ItemCode": data.ItemCode = xmlReader.ReadElementContentAsString(); break;
								case "Description": data.Description = xmlReader.ReadElementContentAsString(); break;
								case "Notes": data.Notes = xmlReader.ReadElementContentAsString(); break;
								case "UserField1": data.UserField1 = xmlReader.ReadElementContentAsString(); break;
								case "UserField2": data.UserField2 = xmlReader.ReadElementContentAsString(); break;
								case "UserField3": data.UserField3 = xmlReader.ReadElementContentAsString(); break;
								case "UserField4": data.UserField4 = xmlReader.ReadElementContentAsString(); break;
								case "UserField5": data.UserField5 = xmlReader.ReadElementContentAsString(); break;
								case "OrderingPhysician": data.OrderingPhysician = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes the PatientVisit nested in a Job. Id, Type, Location and Patient are Uris;
		/// AppointmentDate, AdmitDate and DischargeDate are DateTimeOffset? values; the rest are
		/// cleaned strings.
		/// </summary>
		async Task IXmlSerializer<PatientVisit>.SerializeAsync( PatientVisit element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( null != element.Id )
			{
				xmlWriter.WriteElementString( "Id", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Id.ToString() ) );
			}
			if ( null != element.Type )
			{
				xmlWriter.WriteElementString( "Type", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Type.ToString() ) );
			}
			if ( null != element.Location )
			{
				xmlWriter.WriteElementString( "Location", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Location.ToString() ) );
			}
			if ( null != element.Patient )
			{
				xmlWriter.WriteElementString( "Patient", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Patient.ToString() ) );
			}
			// Unlike Job.AppointmentDate, which uses the DateTime? helper in externalSerializer2,
			// this AppointmentDate goes through externalSerializer0. The element name is the same,
			// but the text format comes from a different helper.
			if ( element.AppointmentDate != null )
			{
				xmlWriter.WriteStartElement( "AppointmentDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.AppointmentDate, xmlWriter );
			}
			if ( element.Description != null )
			{
				xmlWriter.WriteElementString( "Description", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Description ) );
			}
			if ( element.OrderNumber != null )
			{
				xmlWriter.WriteElementString( "OrderNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderNumber ) );
			}
			if ( element.UserField1 != null )
			{
				xmlWriter.WriteElementString( "UserField1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField1 ) );
			}
			if ( element.UserField2 != null )
			{
				xmlWriter.WriteElementString( "UserField2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField2 ) );
			}
			if ( element.UserField3 != null )
			{
				xmlWriter.WriteElementString( "UserField3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField3 ) );
			}
			if ( element.UserField4 != null )
			{
				xmlWriter.WriteElementString( "UserField4", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField4 ) );
			}
			if ( element.UserField5 != null )
			{
				xmlWriter.WriteElementString( "UserField5", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField5 ) );
			}
			if ( element.AdmitDate != null )
			{
				xmlWriter.WriteStartElement( "AdmitDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.AdmitDate, xmlWriter );
			}
			if ( element.DischargeDate != null )
			{
				xmlWriter.WriteStartElement( "DischargeDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DischargeDate, xmlWriter );
			}
			if ( element.AccountNumber != null )
			{
				xmlWriter.WriteElementString( "AccountNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AccountNumber ) );
			}
			if ( element.Room != null )
			{
				xmlWriter.WriteElementString( "Room", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Room ) );
			}
			if ( element.Bed != null )
			{
				xmlWriter.WriteElementString( "Bed", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Bed ) );
			}
			if ( element.Floor != null )
			{
				xmlWriter.WriteElementString( "Floor", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Floor ) );
			}
			if ( element.Facility != null )
			{
				xmlWriter.WriteElementString( "Facility", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Facility ) );
			}
			if ( element.PatientLocation != null )
			{
				xmlWriter.WriteElementString( "PatientLocation", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientLocation ) );
			}
			if ( element.PatientClass != null )
			{
				xmlWriter.WriteElementString( "PatientClass", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientClass ) );
			}
			if ( element.PatientType != null )
			{
				xmlWriter.WriteElementString( "PatientType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientType ) );
			}
			if ( element.ReferringPhysician != null )
			{
				xmlWriter.WriteElementString( "ReferringPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ReferringPhysician ) );
			}
			if ( element.AttendingPhysician != null )
			{
				xmlWriter.WriteElementString( "AttendingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AttendingPhysician ) );
			}
			if ( element.ConsultingPhysician != null )
			{
				xmlWriter.WriteElementString( "ConsultingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ConsultingPhysician ) );
			}
			if ( element.AdmittingPhysician != null )
			{
				xmlWriter.WriteElementString( "AdmittingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AdmittingPhysician ) );
			}
			if ( element.PrimaryCarePhysician != null )
			{
				xmlWriter.WriteElementString( "PrimaryCarePhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PrimaryCarePhysician ) );
			}
			if ( element.AppointmentStatusID != null )
			{
				xmlWriter.WriteElementString( "AppointmentStatusID", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AppointmentStatusID ) );
			}
			if ( element.AppointmentClientCode != null )
			{
				xmlWriter.WriteElementString( "AppointmentClientCode", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AppointmentClientCode ) );
			}
			// Closes the "PatientVisit" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the nested PatientVisit. Only children in the Jobs namespace with known names fill
		/// properties.
		/// </summary>
		async Task<PatientVisit> IXmlSerializer<PatientVisit>.DeserializeAsync( XmlReader xmlReader )
		{
			PatientVisit data = new PatientVisit();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "Id": data.Id = xmlReader.ReadElementContentAsUri(); break;
								case "Type": data.Type = xmlReader.ReadElementContentAsUri(); break;
								case "Location": data.Location = xmlReader.ReadElementContentAsUri(); break;
								case "Patient": data.Patient = xmlReader.ReadElementContentAsUri(); break;
								// This must stay externalSerializer0 to match how
								// PatientVisit.AppointmentDate is written, even though Job's
								// element of the same name uses another helper.
								case "AppointmentDate": data.AppointmentDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "Description": data.Description = xmlReader.ReadElementContentAsString(); break;
								case "OrderNumber": data.OrderNumber = xmlReader.ReadElementContentAsString(); break;
								case "UserField1": data.UserField1 = xmlReader.ReadElementContentAsString(); break;
								case "UserField2": data.UserField2 = xmlReader.ReadElementContentAsString(); break;
								case "UserField3": data.UserField3 = xmlReader.ReadElementContentAsString(); break;
								case "UserField4": data.UserField4 = xmlReader.ReadElementContentAsString(); break;
								case "UserField5": data.UserField5 = xmlReader.ReadElementContentAsString(); break;
								case "AdmitDate": data.AdmitDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "DischargeDate": data.DischargeDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "AccountNumber": data.AccountNumber = xmlReader.ReadElementContentAsString(); break;
								case "Room": data.Room = xmlReader.ReadElementContentAsString(); break;
								case "Bed": data.Bed = xmlReader.ReadElementContentAsString(); break;
								case "Floor": data.Floor = xmlReader.ReadElementContentAsString(); break;
								case "Facility": data.Facility = xmlReader.ReadElementContentAsString(); break;
								case "PatientLocation": data.PatientLocation = xmlReader.ReadElementContentAsString(); break;
								case "PatientClass": data.PatientClass = xmlReader.ReadElementContentAsString(); break;
								case "PatientType": data.PatientType = xmlReader.ReadElementContentAsString(); break;
								case "ReferringPhysician": data.ReferringPhysician = xmlReader.ReadElementContentAsString(); break;
								case "AttendingPhysician": data.AttendingPhysician = xmlReader.ReadElementContentAsString(); break;
								case "ConsultingPhysician": data.ConsultingPhysician = xmlReader.ReadElementContentAsString(); break;
								case "AdmittingPhysician": data.AdmittingPhysician = xmlReader.ReadElementContentAsString(); break;
								case "PrimaryCarePhysician": data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString(); break;
								case "AppointmentStatusID": data.AppointmentStatusID = xmlReader.ReadElementContentAsString(); break;
								case "AppointmentClientCode": data.AppointmentClientCode = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes the Dictation nested in a Job. Client, DictationSource, DocumentType, Location
		/// and User are Uris; IsStat is a nullable bool; AppointmentDate is a DateTimeOffset?; the
		/// rest are cleaned strings.
		/// </summary>
		async Task IXmlSerializer<Dictation>.SerializeAsync( Dictation element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.AccountNumber != null )
			{
				xmlWriter.WriteElementString( "AccountNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AccountNumber ) );
			}
			// AppointmentDate here is a DateTimeOffset? and uses externalSerializer0.
			if ( element.AppointmentDate != null )
			{
				xmlWriter.WriteStartElement( "AppointmentDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.AppointmentDate, xmlWriter );
			}
			if ( null != element.Client )
			{
				xmlWriter.WriteElementString( "Client", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Client.ToString() ) );
			}
			if ( element.Comment != null )
			{
				xmlWriter.WriteElementString( "Comment", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Comment ) );
			}
			if ( null != element.DictationSource )
			{
				xmlWriter.WriteElementString( "DictationSource", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DictationSource.ToString() ) );
			}
			if ( null != element.DocumentType )
			{
				xmlWriter.WriteElementString( "DocumentType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DocumentType.ToString() ) );
			}
			// IsStat is written as "True" or "False" text when set.
			if ( element.IsStat != null )
			{
				xmlWriter.WriteElementString( "IsStat", NAMESPACE_Jobs, element.IsStat.Value.ToString() );
			}
			if ( null != element.Location )
			{
				xmlWriter.WriteElementString( "Location", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Location.ToString() ) );
			}
			if ( element.OrderNumber != null )
			{
				xmlWriter.WriteElementString( "OrderNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderNumber ) );
			}
			// PatientId is a plain string, not a Uri like Patient.Id.
			if ( element.PatientId != null )
			{
				xmlWriter.WriteElementString( "PatientId", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientId ) );
			}
			if ( null != element.User )
			{
				xmlWriter.WriteElementString( "User", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.User.ToString() ) );
			}
			if ( element.UserField1 != null )
			{
				xmlWriter.WriteElementString( "UserField1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField1 ) );
			}
			if ( element.UserField2 != null )
			{
				xmlWriter.WriteElementString( "UserField2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField2 ) );
			}
			if ( element.UserField3 != null )
			{
				xmlWriter.WriteElementString( "UserField3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField3 ) );
			}
			if ( element.UserField4 != null )
			{
				xmlWriter.WriteElementString( "UserField4", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField4 ) );
			}
			if ( element.UserField5 != null )
			{
				xmlWriter.WriteElementString( "UserField5", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField5 ) );
			}
			// Closes the "Dictation" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the nested Dictation and returns after its end tag, so the Job loop resumes at the
		/// next sibling.
		/// </summary>
		async Task<Dictation> IXmlSerializer<Dictation>.DeserializeAsync( XmlReader xmlReader )
		{
			Dictation data = new Dictation();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "AccountNumber": data.AccountNumber = xmlReader.ReadElementContentAsString(); break;
								// Read with the same DateTimeOffset? helper that wrote it.
								case "AppointmentDate": data.AppointmentDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "Client": data.Client = xmlReader.ReadElementContentAsUri(); break;
								case "Comment": data.Comment = xmlReader.ReadElementContentAsString(); break;
								case "DictationSource": data.DictationSource = xmlReader.ReadElementContentAsUri(); break;
								case "DocumentType": data.DocumentType = xmlReader.ReadElementContentAsUri(); break;
								case "IsStat": data.IsStat = xmlReader.ReadElementContentAsNullableBoolean(); break;
								case "Location": data.Location = xmlReader.ReadElementContentAsUri(); break;
								case "OrderNumber": data.OrderNumber = xmlReader.ReadElementContentAsString(); break;
								case "PatientId": data.PatientId = xmlReader.ReadElementContentAsString(); break;
								case "User": data.User = xmlReader.ReadElementContentAsUri(); break;
								case "UserField1": data.UserField1 = xmlReader.ReadElementContentAsString(); break;
								case "UserField2": data.UserField2 = xmlReader.ReadElementContentAsString(); break;
								case "UserField3": data.UserField3 = xmlReader.ReadElementContentAsString(); break;
								case "UserField4": data.UserField4 = xmlReader.ReadElementContentAsString(); break;
								case "UserField5": data.UserField5 = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one DictationLatentInfo inside the element the DictationLatents list serializer
		/// opened. LatentId and SpeedUpFactor are nullable ints; Start and End are TimeSpan? values
		/// through externalSerializer1.
		/// </summary>
		async Task IXmlSerializer<DictationLatentInfo>.SerializeAsync( DictationLatentInfo element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.LatentId != null )
			{
				xmlWriter.WriteElementString( "LatentId", NAMESPACE_Jobs, element.LatentId.Value.ToString() );
			}
			if ( element.Start != null )
			{
				xmlWriter.WriteStartElement( "Start", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.Start, xmlWriter );
			}
			if ( element.End != null )
			{
				xmlWriter.WriteStartElement( "End", NAMESPACE_Jobs );
				await externalSerializer1.SerializeAsync( element.End, xmlWriter );
			}
			// SpeedUpFactor is a nullable int written as plain digits, e.g. 2 becomes "2"; it is
			// not a fraction.
			if ( element.SpeedUpFactor != null )
			{
				xmlWriter.WriteElementString( "SpeedUpFactor", NAMESPACE_Jobs, element.SpeedUpFactor.Value.ToString() );
			}
			// Closes the "DictationLatentInfo" element opened by the list serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one DictationLatentInfo for the list reader, consuming its element completely.
		/// </summary>
		async Task<DictationLatentInfo> IXmlSerializer<DictationLatentInfo>.DeserializeAsync( XmlReader xmlReader )
		{
			DictationLatentInfo data = new DictationLatentInfo();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "LatentId": data.LatentId = xmlReader.ReadElementContentAsNullableInt32(); break;
								// Start and End are read with the TimeSpan? helper that wrote
								// them.
								case "Start": data.Start = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "End": data.End = await externalSerializer1.DeserializeAsync( xmlReader ); break;
								case "SpeedUpFactor": data.SpeedUpFactor = xmlReader.ReadElementContentAsNullableInt32(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes OriginalDictationInfo, which mixes all four date helpers. AppointmentDate and
		/// Birthdate use externalSerializer2, AppointmentTime uses externalSerializer3,
		/// DateDictated uses externalSerializer4, and AdmitDate and DischargeDate use
		/// externalSerializer0. The read side must keep exactly the same pairing.
		/// </summary>
		async Task IXmlSerializer<OriginalDictationInfo>.SerializeAsync( OriginalDictationInfo element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.Gender != null )
			{
				xmlWriter.WriteElementString( "Gender", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Gender ) );
			}
			if ( element.Code != null )
			{
				xmlWriter.WriteElementString( "Code", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Code ) );
			}
			if ( element.AppointmentDate != null )
			{
				xmlWriter.WriteStartElement( "AppointmentDate", NAMESPACE_Jobs );
				await externalSerializer2.SerializeAsync( element.AppointmentDate, xmlWriter );
			}
			if ( element.AppointmentTime != null )
			{
				xmlWriter.WriteStartElement( "AppointmentTime", NAMESPACE_Jobs );
				await externalSerializer3.SerializeAsync( element.AppointmentTime, xmlWriter );
			}
			if ( element.Birthdate != null )
			{
				xmlWriter.WriteStartElement( "Birthdate", NAMESPACE_Jobs );
				await externalSerializer2.SerializeAsync( element.Birthdate, xmlWriter );
			}
			if ( element.DateDictated != null )
			{
				xmlWriter.WriteStartElement( "DateDictated", NAMESPACE_Jobs );
				await externalSerializer4.SerializeAsync( element.DateDictated, xmlWriter );
			}
			if ( element.AdmitDate != null )
			{
				xmlWriter.WriteStartElement( "AdmitDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.AdmitDate, xmlWriter );
			}
			if ( element.DischargeDate != null )
			{
				xmlWriter.WriteStartElement( "DischargeDate", NAMESPACE_Jobs );
				await externalSerializer0.SerializeAsync( element.DischargeDate, xmlWriter );
			}
			if ( element.FullName != null )
			{
				xmlWriter.WriteElementString( "FullName", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.FullName ) );
			}
			if ( element.OrderNumber != null )
			{
				xmlWriter.WriteElementString( "OrderNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.OrderNumber ) );
			}
			if ( element.UserField1 != null )
			{
				xmlWriter.WriteElementString( "UserField1", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField1 ) );
			}
			if ( element.UserField2 != null )
			{
				xmlWriter.WriteElementString( "UserField2", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField2 ) );
			}
			if ( element.UserField3 != null )
			{
				xmlWriter.WriteElementString( "UserField3", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField3 ) );
			}
			if ( element.UserField4 != null )
			{
				xmlWriter.WriteElementString( "UserField4", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField4 ) );
			}
			if ( element.UserField5 != null )
			{
				xmlWriter.WriteElementString( "UserField5", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.UserField5 ) );
			}
			if ( element.AccountNumber != null )
			{
				xmlWriter.WriteElementString( "AccountNumber", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AccountNumber ) );
			}
			if ( element.Description != null )
			{
				xmlWriter.WriteElementString( "Description", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Description ) );
			}
			if ( element.Bed != null )
			{
				xmlWriter.WriteElementString( "Bed", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Bed ) );
			}
			if ( element.Floor != null )
			{
				xmlWriter.WriteElementString( "Floor", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Floor ) );
			}
			// Author, DocumentType, Location and PatientLetter are Uris here, as on Job.
			if ( null != element.Author )
			{
				xmlWriter.WriteElementString( "Author", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Author.ToString() ) );
			}
			if ( null != element.DocumentType )
			{
				xmlWriter.WriteElementString( "DocumentType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.DocumentType.ToString() ) );
			}
			if ( null != element.Location )
			{
				xmlWriter.WriteElementString( "Location", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Location.ToString() ) );
			}
			if ( null != element.PatientLetter )
			{
				xmlWriter.WriteElementString( "PatientLetter", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientLetter.ToString() ) );
			}
			if ( element.ReferringPhysician != null )
			{
				xmlWriter.WriteElementString( "ReferringPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ReferringPhysician ) );
			}
			if ( element.AttendingPhysician != null )
			{
				xmlWriter.WriteElementString( "AttendingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AttendingPhysician ) );
			}
			if ( element.ConsultingPhysician != null )
			{
				xmlWriter.WriteElementString( "ConsultingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.ConsultingPhysician ) );
			}
			if ( element.AdmittingPhysician != null )
			{
				xmlWriter.WriteElementString( "AdmittingPhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.AdmittingPhysician ) );
			}
			if ( element.PrimaryCarePhysician != null )
			{
				xmlWriter.WriteElementString( "PrimaryCarePhysician", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PrimaryCarePhysician ) );
			}
			if ( element.PatientClass != null )
			{
				xmlWriter.WriteElementString( "PatientClass", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientClass ) );
			}
			if ( element.PatientType != null )
			{
				xmlWriter.WriteElementString( "PatientType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.PatientType ) );
			}
			// Closes the "OriginalDictation" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads OriginalDictationInfo from the Job's "OriginalDictation" element, dispatching each
		/// date field to the helper that wrote it.
		/// </summary>
		async Task<OriginalDictationInfo> IXmlSerializer<OriginalDictationInfo>.DeserializeAsync( XmlReader xmlReader )
		{
			OriginalDictationInfo data = new OriginalDictationInfo();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "Gender": data.Gender = xmlReader.ReadElementContentAsString(); break;
								case "Code": data.Code = xmlReader.ReadElementContentAsString(); break;
								// The four date cases mirror the write side: two fields on
								// externalSerializer2, one on 3, one on 4, and the next two on 0.
								case "AppointmentDate": data.AppointmentDate = await externalSerializer2.DeserializeAsync( xmlReader ); break;
								case "AppointmentTime": data.AppointmentTime = await externalSerializer3.DeserializeAsync( xmlReader ); break;
								case "Birthdate": data.Birthdate = await externalSerializer2.DeserializeAsync( xmlReader ); break;
								case "DateDictated": data.DateDictated = await externalSerializer4.DeserializeAsync( xmlReader ); break;
								case "AdmitDate": data.AdmitDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "DischargeDate": data.DischargeDate = await externalSerializer0.DeserializeAsync( xmlReader ); break;
								case "FullName": data.FullName = xmlReader.ReadElementContentAsString(); break;
								case "OrderNumber": data.OrderNumber = xmlReader.ReadElementContentAsString(); break;
								case "UserField1": data.UserField1 = xmlReader.ReadElementContentAsString(); break;
								case "UserField2": data.UserField2 = xmlReader.ReadElementContentAsString(); break;
								case "UserField3": data.UserField3 = xmlReader.ReadElementContentAsString(); break;
								case "UserField4": data.UserField4 = xmlReader.ReadElementContentAsString(); break;
								case "UserField5": data.UserField5 = xmlReader.ReadElementContentAsString(); break;
								case "AccountNumber": data.AccountNumber = xmlReader.ReadElementContentAsString(); break;
								case "Description": data.Description = xmlReader.ReadElementContentAsString(); break;
								case "Bed": data.Bed = xmlReader.ReadElementContentAsString(); break;
								case "Floor": data.Floor = xmlReader.ReadElementContentAsString(); break;
								case "Author": data.Author = xmlReader.ReadElementContentAsUri(); break;
								case "DocumentType": data.DocumentType = xmlReader.ReadElementContentAsUri(); break;
								case "Location": data.Location = xmlReader.ReadElementContentAsUri(); break;
								case "PatientLetter": data.PatientLetter = xmlReader.ReadElementContentAsUri(); break;
								case "ReferringPhysician": data.ReferringPhysician = xmlReader.ReadElementContentAsString(); break;
								case "AttendingPhysician": data.AttendingPhysician = xmlReader.ReadElementContentAsString(); break;
								case "ConsultingPhysician": data.ConsultingPhysician = xmlReader.ReadElementContentAsString(); break;
								case "AdmittingPhysician": data.AdmittingPhysician = xmlReader.ReadElementContentAsString(); break;
								case "PrimaryCarePhysician": data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString(); break;
								case "PatientClass": data.PatientClass = xmlReader.ReadElementContentAsString(); break;
								case "PatientType": data.PatientType = xmlReader.ReadElementContentAsString(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes the speech-to-text draft: Content as cleaned text and DraftFormatID as a nullable
		/// int.
		/// </summary>
		async Task IXmlSerializer<SpeechToTextDraft>.SerializeAsync( SpeechToTextDraft element, XmlWriter xmlWriter )
		{
			if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
			{
				xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
			}
			if ( element.Content != null )
			{
				xmlWriter.WriteElementString( "Content", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( element.Content ) );
			}
			if ( element.DraftFormatID != null )
			{
				xmlWriter.WriteElementString( "DraftFormatID", NAMESPACE_Jobs, element.DraftFormatID.Value.ToString() );
			}
			// Closes the "STTDraft" element opened by the Job serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the draft; Content comes back through ReadElementContentAsString, so it must be
		/// plain text with no child elements.
		/// </summary>
		async Task<SpeechToTextDraft> IXmlSerializer<SpeechToTextDraft>.DeserializeAsync( XmlReader xmlReader )
		{
			SpeechToTextDraft data = new SpeechToTextDraft();

			if ( !xmlReader.IsStartElement() )
			{
				throw new InvalidOperationException();
			}

			bool IsEmptyElement = xmlReader.IsEmptyElement;

			if ( !xmlReader.Read() )
			{
				return data;
			}

			if ( IsEmptyElement )
			{
				return data;
			}

			while ( true )
			{
				switch ( xmlReader.NodeType )
				{
					case XmlNodeType.Element:
					{
						if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
						{
							switch ( xmlReader.LocalName )
							{
								case "Content": data.Content = xmlReader.ReadElementContentAsString(); break;
								case "DraftFormatID": data.DraftFormatID = xmlReader.ReadElementContentAsNullableInt32(); break;
								default: await xmlReader.SkipAsync(); break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;
					}
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						return data;
					}
					default:
					{
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Serializes List&lt;Associate&gt; by wrapping each item in an "Associate" element and
		/// delegating the item to the parent. The class holds no state of its own beyond that
		/// parent reference.
		/// </summary>
		private class __InternalSerializer8 : IXmlSerializer<List<Associate>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer8(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// The caller has already opened the list element, e.g. "Associates". This writes one
			/// child per item, skips null items, and then closes the list element. For example, [A,
			/// null, B] produces two "Associate" children and reads back as a two-item list.
			/// </summary>
			async Task IXmlSerializer<List<Associate>>.SerializeAsync( List<Associate> element, XmlWriter xmlWriter )
			{
				// Repeats the namespace check so the list can also be written under an element
				// where no Jobs prefix is in scope; under a Job element the prefix already exists
				// and nothing is added.
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						xmlWriter.WriteStartElement( "Associate", NAMESPACE_Jobs );

						// The item serializer closes the "Associate" element opened just above, so
						// this loop writes no end tag per item.
						await ((IXmlSerializer<Associate>) parent).SerializeAsync( listElement, xmlWriter );
					}
				}
				// Closes the list element the caller opened; an empty list therefore still
				// produces the list element with no children.
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Reads the list: each "Associate" child in the Jobs namespace is read by the parent
			/// and appended in document order. Other children are skipped, and an empty list
			/// element yields an empty list, not null.
			/// </summary>
			async Task<List<Associate>> IXmlSerializer<List<Associate>>.DeserializeAsync( XmlReader xmlReader )
			{
				List<Associate> data = new List<Associate>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				// <Jobs:Associates /> is handled here. After Read the reader is already past it,
				// so an empty list is returned without looking for an end tag.
				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// Every matching child becomes an item, so duplicates are kept
									// as separate entries rather than overwriting one another.
									case "Associate": { Associate listElement = await ((IXmlSerializer<Associate>) parent).DeserializeAsync( xmlReader ); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							// The list element's own end tag; reaching it ends the list and leaves
							// the reader on the next node for the Job reader.
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Same wrapper pattern as the Associate list, with "Authenticator" as the item element.
		/// </summary>
		private class __InternalSerializer9 : IXmlSerializer<List<Authenticator>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer9(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// Null items are dropped on write, so a list with nulls reads back shorter, without
			/// them.
			/// </summary>
			async Task IXmlSerializer<List<Authenticator>>.SerializeAsync( List<Authenticator> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						xmlWriter.WriteStartElement( "Authenticator", NAMESPACE_Jobs );

						await ((IXmlSerializer<Authenticator>) parent).SerializeAsync( listElement, xmlWriter );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Appends one Authenticator per "Authenticator" child; the order in the document is
			/// the order in the list.
			/// </summary>
			async Task<List<Authenticator>> IXmlSerializer<List<Authenticator>>.DeserializeAsync( XmlReader xmlReader )
			{
				List<Authenticator> data = new List<Authenticator>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// The parent's Authenticator reader consumes the child through
									// its end tag before the item is added.
									case "Authenticator": { Authenticator listElement = await ((IXmlSerializer<Authenticator>) parent).DeserializeAsync( xmlReader ); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Wrapper for List&lt;DictationLatentInfo&gt;; items are written as "DictationLatentInfo"
		/// elements.
		/// </summary>
		private class __InternalSerializer10 : IXmlSerializer<List<DictationLatentInfo>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer10(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// The item element name matches the type name, which the read case also uses.
			/// </summary>
			async Task IXmlSerializer<List<DictationLatentInfo>>.SerializeAsync( List<DictationLatentInfo> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						xmlWriter.WriteStartElement( "DictationLatentInfo", NAMESPACE_Jobs );

						await ((IXmlSerializer<DictationLatentInfo>) parent).SerializeAsync( listElement, xmlWriter );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Builds a new list from "DictationLatentInfo" children; other children are ignored.
			/// </summary>
			async Task<List<DictationLatentInfo>> IXmlSerializer<List<DictationLatentInfo>>.DeserializeAsync( XmlReader xmlReader )
			{
				List<DictationLatentInfo> data = new List<DictationLatentInfo>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// Each item's Start, End and other fields are filled by the
									// parent's DictationLatentInfo reader.
									case "DictationLatentInfo": { DictationLatentInfo listElement = await ((IXmlSerializer<DictationLatentInfo>) parent).DeserializeAsync( xmlReader ); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Wrapper for List&lt;Field&gt;, used for Job.DiscreteDataFields; items are "Field"
		/// elements.
		/// </summary>
		private class __InternalSerializer11 : IXmlSerializer<List<Field>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer11(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// Writes one "Field" per non-null entry. A Field whose Name and Value are both null
			/// still writes an empty "Field" element and reads back as a Field with constructor
			/// values.
			/// </summary>
			async Task IXmlSerializer<List<Field>>.SerializeAsync( List<Field> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						xmlWriter.WriteStartElement( "Field", NAMESPACE_Jobs );

						await ((IXmlSerializer<Field>) parent).SerializeAsync( listElement, xmlWriter );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Collects "Field" children into a new list in document order.
			/// </summary>
			async Task<List<Field>> IXmlSerializer<List<Field>>.DeserializeAsync( XmlReader xmlReader )
			{
				List<Field> data = new List<Field>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// A repeated field name inside the list is kept as a separate
									// entry; no merging by Name happens here.
									case "Field": { Field listElement = await ((IXmlSerializer<Field>) parent).DeserializeAsync( xmlReader ); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Wrapper for List&lt;QAFeedbackRating&gt;; items are "QAFeedbackRating" elements.
		/// </summary>
		private class __InternalSerializer12 : IXmlSerializer<List<QAFeedbackRating>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer12(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// Each non-null rating is written by the parent's QAFeedbackRating serializer, which
			/// closes its own element.
			/// </summary>
			async Task IXmlSerializer<List<QAFeedbackRating>>.SerializeAsync( List<QAFeedbackRating> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						xmlWriter.WriteStartElement( "QAFeedbackRating", NAMESPACE_Jobs );

						await ((IXmlSerializer<QAFeedbackRating>) parent).SerializeAsync( listElement, xmlWriter );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Reads the ratings in document order into a new list.
			/// </summary>
			async Task<List<QAFeedbackRating>> IXmlSerializer<List<QAFeedbackRating>>.DeserializeAsync( XmlReader xmlReader )
			{
				List<QAFeedbackRating> data = new List<QAFeedbackRating>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// The parent consumes each rating through its end tag, so the
									// loop resumes at the next sibling.
									case "QAFeedbackRating": { QAFeedbackRating listElement = await ((IXmlSerializer<QAFeedbackRating>) parent).DeserializeAsync( xmlReader ); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Serializes List&lt;Uri&gt; for Associate.AssociateTypes. Unlike the record lists, it
		/// writes each Uri directly as text and does not call back into the parent, although it is
		/// given one.
		/// </summary>
		private class __InternalSerializer13 : IXmlSerializer<List<Uri>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer13(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<Uri>>.SerializeAsync( List<Uri> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						// Each Uri becomes its cleaned ToString text in an "AssociateType"
						// element, e.g. two Uris give two "AssociateType" elements.
						xmlWriter.WriteElementString( "AssociateType", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( listElement.ToString() ) );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Reads each "AssociateType" child as a Uri and appends it; other children are
			/// skipped.
			/// </summary>
			async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync( XmlReader xmlReader )
			{
				List<Uri> data = new List<Uri>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// ReadElementContentAsUri reads the text and moves past the
									// child's end tag, so no separate skip is needed.
									case "AssociateType": { Uri listElement = xmlReader.ReadElementContentAsUri(); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Serializes ObservableCollection&lt;PatientOrder&gt; for Job.PatientOrders using
		/// "PatientOrder" item elements.
		/// </summary>
		private class __InternalSerializer14 : IXmlSerializer<ObservableCollection<PatientOrder>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer14(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			/// <summary>
			/// The same write contract as the List-based serializers: the caller opens
			/// "PatientOrders", and this writes the non-null items and closes it.
			/// </summary>
			async Task IXmlSerializer<ObservableCollection<PatientOrder>>.SerializeAsync( ObservableCollection<PatientOrder> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						xmlWriter.WriteStartElement( "PatientOrder", NAMESPACE_Jobs );

						await ((IXmlSerializer<PatientOrder>) parent).SerializeAsync( listElement, xmlWriter );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Builds a new ObservableCollection. It is not attached to anything yet, so adding
			/// items raises notifications only to handlers that do not exist.
			/// </summary>
			async Task<ObservableCollection<PatientOrder>> IXmlSerializer<ObservableCollection<PatientOrder>>.DeserializeAsync( XmlReader xmlReader )
			{
				ObservableCollection<PatientOrder> data = new ObservableCollection<PatientOrder>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// Each "PatientOrder" child is read by the parent's
									// PatientOrder reader and appended.
									case "PatientOrder": { PatientOrder listElement = await ((IXmlSerializer<PatientOrder>) parent).DeserializeAsync( xmlReader ); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
		/// <summary>
		/// Serializes ObservableCollection&lt;Uri&gt; for Job.Tags, writing each Uri directly as a
		/// "Tag" element without using the parent.
		/// </summary>
		private class __InternalSerializer15 : IXmlSerializer<ObservableCollection<Uri>>
		{
			private JobXmlObjectSerializer parent;

			public __InternalSerializer15(JobXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<ObservableCollection<Uri>>.SerializeAsync( ObservableCollection<Uri> element, XmlWriter xmlWriter )
			{
				if ( xmlWriter.LookupPrefix( NAMESPACE_Jobs ) == null )
				{
					xmlWriter.WriteAttributeString( "xmlns", "Jobs", null, NAMESPACE_Jobs );
				}
				foreach( var listElement in element )
				{
					if ( listElement != null )
					{
						// Each non-null tag Uri is written as its cleaned ToString text.
						xmlWriter.WriteElementString( "Tag", NAMESPACE_Jobs, StringExtensions.RemoveInvalidXmlCharacters( listElement.ToString() ) );
					}
				}
				xmlWriter.WriteEndElement();
			}
	
			/// <summary>
			/// Reads "Tag" children as Uris into a new collection, which the Job reader then
			/// assigns to Job.Tags.
			/// </summary>
			async Task<ObservableCollection<Uri>> IXmlSerializer<ObservableCollection<Uri>>.DeserializeAsync( XmlReader xmlReader )
			{
				ObservableCollection<Uri> data = new ObservableCollection<Uri>();

				if ( !xmlReader.IsStartElement() )
				{
					throw new InvalidOperationException();
				}

				bool IsEmptyElement = xmlReader.IsEmptyElement;

				if ( !xmlReader.Read() )
				{
					return data;
				}

				if ( IsEmptyElement )
				{
					return data;
				}

				while ( true )
				{
					switch ( xmlReader.NodeType )
					{
						case XmlNodeType.Element:
						{
							if ( xmlReader.NamespaceURI == NAMESPACE_Jobs )
							{
								switch ( xmlReader.LocalName )
								{
									// Every "Tag" child adds an entry, so a repeated tag appears
									// twice in the result.
									case "Tag": { Uri listElement = xmlReader.ReadElementContentAsUri(); data.Add( listElement ); break; }
									default: await xmlReader.SkipAsync(); break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}

							break;
						}
						case XmlNodeType.EndElement:
						{
							// The end tag of the "Tags" element itself; after it the Job reader
							// continues with the Job's remaining children.
							xmlReader.ReadEndElement();
							return data;
						}
						default:
						{
							await xmlReader.SkipAsync();
							break;
						}
					}
				}

			}
		}
	}
}
