/*
 * Turns a parsed Atom entry and its deserialized model object into a typed container. The
 * container pairs the entry's Id with the model and copies selected link URIs onto named
 * properties. Every GetContainer sets Id from the entry, and those given a source also set
 * Content. Each then probes the entry with TryGetAlternateLink, TryGetRelatedLink by relation
 * title, or TryGetEditMediaLink, and sets a property only when the probe succeeds. Most links are
 * optional, but the Company and CompanyUser builders throw when required ones are absent.
 * GetModelSerializer returns the XML serializer for each model type, usually the single instance
 * held in the field at the end of the class.
 */
using Solridex.Atom;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.Core;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using System;
using System.Collections.Generic;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.InScribe.ServiceProxy
{
	/// <summary>
	/// Implements one IContainerFactory pair per model type, plus single-parameter factories for
	/// containers built from the entry alone. Most members are explicit interface implementations,
	/// so callers reach them only through the interface that names both the model and the
	/// container. ProblemListCategory and UriKeyValueConstruct each appear with several container
	/// types. For those two, the container type the caller asks for, not the model, decides which
	/// builder runs.
	/// </summary>
	internal class ContainerFactory : IContainerFactory<Patient, PatientContainer>,
	IContainerFactory<PatientVisit, PatientVisitContainer>,
	IContainerFactory<PatientOrder, PatientOrderContainer>,
	IContainerFactory<WorkItem, WorkItemContainer>,
	IContainerFactory<Configuration, HeaderConfigurationContainer>,
	IContainerFactory<Row, HeaderConfigurationSearchRowContainer>,
	IContainerFactory<ClientLabels, ClientLabelsContainer>,
	IContainerFactory<PoolSettings, PoolSettingsContainer>,
	IContainerFactory<DocumentTypeSettings, DocumentTypeSettingsContainer>,
	IContainerFactory<DocumentTemplateInfo, DocumentTemplateInfoContainer>,
	IContainerFactory<Associate, AssociateContainer>,
	IContainerFactory<Appointment, AppointmentContainer>,
	IContainerFactory<CDAOptions, CDAOptionsContainer>,
	IContainerFactory<Client, ClientContainer>,
	IContainerFactory<Transcription, TranscriptionContainer>,
	IContainerFactory<AssociateType, AssociateTypeContainer>,
	IContainerFactory<ClientSettings, ClientSettingsContainer>,
	IContainerFactory<ClientUser, ClientUserContainer>,
	IContainerFactory<ClientUserSettings, ClientUserSettingsContainer>,
	IContainerFactory<Company, CompanyContainer>,
	IContainerFactory<CompanyClientRelationship, CompanyClientRelationshipContainer>,
	IContainerFactory<CompanySupportInformation, CompanySupportInformationContainer>,
	IContainerFactory<CompanyUser, CompanyUserContainer>,
	IContainerFactory<CompanyUserSettings, CompanyUserSettingsContainer>,
	IContainerFactory<TranscriptionLogEntry, TranscriptionLogEntryContainer>,
	IContainerFactory<DictationTemplateInfo, DictationTemplateInfoContainer>,
	IContainerFactory<WorkItemLogEntry, WorkItemLogEntryContainer>,
	IContainerFactory<DocumentType, DocumentTypeContainer>,
	IContainerFactory<DocumentTypeGroup, DocumentTypeGroupContainer>,
	IContainerFactory<Location, LocationContainer>,
	IContainerFactory<OptionalVariable, OptionalVariableContainer>,
	IContainerFactory<PatientLetter, PatientLetterContainer>,
	IContainerFactory<UriKeyValueConstruct, DocumentTypePatientLetterContainer>,
	IContainerFactory<ProblemListCategory, ClientProblemListCategoryContainer>,
	IContainerFactory<ProblemListCategory, PatientProblemListCategoryContainer>,
	IContainerFactory<PasswordComplexitySettings, PasswordComplexitySettingsContainer>,
	IContainerFactory<PoolCounts, PoolCountsContainer>,
	IContainerFactory<Program, ProgramContainer>,
	IContainerFactory<ProgramVersion, ProgramVersionContainer>,
	IContainerFactory<QACategory, QACategoryContainer>,
	IContainerFactory<QARating, QARatingContainer>,
	IContainerFactory<QAProgram, QAProgramContainer>,
	IContainerFactory<ShadowSync.Model.Ticket, TicketsContainer>,
	IContainerFactory<TicketAttachment, TicketAttachmentContainer>,
	IContainerFactory<FeedbackCounts, FeedbackCountsContainer>,
	IContainerFactory<TranscriptionTag, TranscriptionTagContainer>,
	IContainerFactory<TranscriptionPreviewContainer>,
	IContainerFactory<TranscriptionContentVersionFormatContainer>,
	IContainerFactory<TranscriptionDocumentVersionFormatContainer>,
	IContainerFactory<TranscriptionCounts, TranscriptionCountsContainer>,
	IContainerFactory<UriKeyValueConstruct, DocumentTypeProgramContainer>,
	IContainerFactory<UriKeyValueConstruct, DocumentTypeLocationContainer>,
	IContainerFactory<TranscriptionReportEntry, TranscriptionReportEntryContainer>,
	IContainerFactory<AddressConfiguration, ClientAddressConfigurationContainer>,
	IContainerFactory<CompanyUserContactInfo, CompanyUserContactInfoContainer>,
	IContainerFactory<DictationLatents, DictationLatentContainer>,
	IContainerFactory<STTDraft, STTDraftContainer>,
	IContainerFactory<ReprocessContainer>,
	IContainerFactory<FilterMedicalTermsContainer>,
	IContainerFactory<FilterPHITermsContainer>,
	IContainerFactory<Solridex.ShadowSync.Model.HighlightWords, HighlightWordsContainer>
	{
		// Wraps a header Configuration. Its alternate link, when the entry has one, becomes
		// ConfigurationURL; otherwise that property is left untouched.
		HeaderConfigurationContainer IContainerFactory<Configuration, HeaderConfigurationContainer>.GetContainer(Configuration source, Entry entry)
		{
			var container = new HeaderConfigurationContainer
			{
				Id = entry.Id,
				Content = source,
			};

			// The out variable only carries a value worth reading when TryGetAlternateLink returns
			// true, so it is used solely inside that branch.
			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.ConfigurationURL = link.Uri;
			}

			return container;
		}

		// Configuration uses a dedicated HeaderConfigurationSerializer rather than the shared
		// model serializer, and a new instance is created on every call, so no two callers receive
		// the same object.
		IXmlSerializer<Configuration> IContainerFactory<Configuration, HeaderConfigurationContainer>.GetModelSerializer() {
			return new HeaderConfigurationSerializer();
		}

		// Wraps one row of a header configuration search result. Besides the row's own alternate
		// link, it can point at the patient, visit and order the row refers to, each found by its
		// relation title.
		HeaderConfigurationSearchRowContainer IContainerFactory<Row, HeaderConfigurationSearchRowContainer>.GetContainer(Row source, Entry entry)
		{
			var container = new HeaderConfigurationSearchRowContainer
			{
				Id = entry.Id,
				Content = source,
			};

			// A single Link variable is reused by every probe below. Each assignment happens only
			// inside a branch whose Try call returned true, so a failed probe never copies an
			// earlier link's Uri onto the wrong property.
			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.AlternateLink = link.Uri;
			}
			// The relation titles are literal strings, spaces included. If the feed titles a link
			// differently from what TryGetRelatedLink looks for, the matching property simply
			// stays unset and no error is raised.
			if (entry.TryGetRelatedLink("Patient", out link)) {
				container.PatientLink = link.Uri;
			}
			if (entry.TryGetRelatedLink("Patient Visit", out link)) {
				container.PatientVisitLink = link.Uri;
			}
			if (entry.TryGetRelatedLink("Patient Order", out link)) {
				container.PatientOrderLink = link.Uri;
			}

			return container;
		}

		// Rows use the same HeaderConfigurationSerializer type as Configuration, again one new
		// instance per call.
		IXmlSerializer<Row> IContainerFactory<Row, HeaderConfigurationSearchRowContainer>.GetModelSerializer() {
			return new HeaderConfigurationSerializer();
		}

		// Wraps a Patient and records up to three optional related links: its problem list
		// categories, its associates and its primary associate. A patient entry with none of them
		// still yields a container with just Id and Content.
		PatientContainer IContainerFactory<Patient, PatientContainer>.GetContainer(Patient source, Entry entry)
		{
			var container = new PatientContainer
			{
				Id = entry.Id,
				Content = source,
			};

			Link link;
			if (entry.TryGetRelatedLink("Problem List Categories", out link))
			{
				container.ProblemListURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Associates", out link))
			{
				container.AssociatesURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Primary Associate", out link))
			{
				container.PrimaryAssociateURL = link.Uri;
			}
			return container;
		}

		// Patient, PatientVisit and PatientOrder each allocate a new XmlModelObjectSerializer per
		// call instead of returning the shared field. The result has the same type as that field,
		// only not the same instance.
		IXmlSerializer<Patient> IContainerFactory<Patient, PatientContainer>.GetModelSerializer() {
			return new XmlModelObjectSerializer();
		}

		// Wraps a PatientVisit. The only link looked for is the one titled Associates, which ends
		// up in AssociatesURL.
		PatientVisitContainer IContainerFactory<PatientVisit, PatientVisitContainer>.GetContainer(PatientVisit source, Entry entry)
		{
			var container = new PatientVisitContainer
			{
				Id = entry.Id,
				Content = source,
			};

			Link associates;
			if (entry.TryGetRelatedLink("Associates", out associates))
			{
				container.AssociatesURL = associates.Uri;
			}

			return container;
		}

		IXmlSerializer<PatientVisit> IContainerFactory<PatientVisit, PatientVisitContainer>.GetModelSerializer() {
			return new XmlModelObjectSerializer();
		}

		// Wraps a PatientOrder the same way as a visit: Id, Content and an optional Associates
		// link.
		PatientOrderContainer IContainerFactory<PatientOrder, PatientOrderContainer>.GetContainer(PatientOrder source, Entry entry)
		{
			var container = new PatientOrderContainer
			{
				Id = entry.Id,
				Content = source,
			};

			Link associates;
			if (entry.TryGetRelatedLink("Associates", out associates))
			{
				container.AssociatesURL = associates.Uri;
			}

			return container;
		}

		IXmlSerializer<PatientOrder> IContainerFactory<PatientOrder, PatientOrderContainer>.GetModelSerializer() {
			return new XmlModelObjectSerializer();
		}

		// Wraps a WorkItem and gathers the largest set of optional links in this class. These
		// cover its transcription, dictation and correction dictation, client and relationship, QA
		// program, history, package, header configuration, latent information, STT draft, three
		// InstaNote job endpoints and the edit-media link. None is required, so a work item
		// lacking any of them still produces a container.
		WorkItemContainer IContainerFactory<WorkItem, WorkItemContainer>.GetContainer(WorkItem source, Entry entry)
		{
			var container = new WorkItemContainer
			{
				Id = entry.Id,
				Content = source,
			};

			Link link;
			if (entry.TryGetRelatedLink("Transcription", out link))
			{
				container.TranscriptionURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Dictation", out link))
			{
				container.DictationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Correction Dictation", out link))
			{
				container.CorrectionDictationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Company Client Relationship", out link))
			{
				container.CompanyClientRelationshipURL = link.Uri;
			}
			// The link titled QA Rating Program is stored as QAProgramURL; QARating below reads
			// the same title into its own QAProgramURL.
			if (entry.TryGetRelatedLink("QA Rating Program", out link))
			{
				container.QAProgramURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Client", out link))
			{
				container.ClientURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Work Item History", out link))
			{
				container.WorkItemHistoryURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Package", out link))
			{
				container.PackageURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Header Configuration", out link))
			{
				container.HeaderConfigurationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Dictation Latent Information", out link))
			{
				container.LatentInformationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("STT Draft", out link))
			{
				container.STTDraftURL = link.Uri;
			}
			// Only each link's Uri is kept. No request is sent to any of these endpoints while the
			// container is built.
			if (entry.TryGetRelatedLink("Reprocess InstaNote Job", out link))
			{
				container.ReprocessInstaNoteJobURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Filter InstaNote Medical Terms", out link))
			{
				container.FilterMedicalTermsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Filter InstaNote PHI Terms", out link))
			{
				container.FilterPHITermsURL = link.Uri;
			}
			// TryGetEditMediaLink is reached through a cast to Document, so this builder needs an
			// entry whose runtime value converts to Document. The edit-media link is probed last
			// and stored in EditMediaURL.
			if (((Document)entry).TryGetEditMediaLink(out link))
			{
				container.EditMediaURL = link.Uri;
			}
			return container;
		}

		// From WorkItem onward, model serializers come from the single XmlModelObjectSerializer
		// field, so every caller of this factory receives that same instance.
		IXmlSerializer<WorkItem> IContainerFactory<WorkItem, WorkItemContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Client labels carry no links, so the container holds only the entry Id and the model.
		ClientLabelsContainer IContainerFactory<ClientLabels, ClientLabelsContainer>.GetContainer(ClientLabels source, Entry entry) {
			return new ClientLabelsContainer {
				Id = entry.Id,
				Content = source,
			};
		}

		IXmlSerializer<ClientLabels> IContainerFactory<ClientLabels, ClientLabelsContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Pool settings are content only: Id and Content, with no link probing.
		PoolSettingsContainer IContainerFactory<PoolSettings, PoolSettingsContainer>.GetContainer(PoolSettings source, Entry entry)
		{
			return new PoolSettingsContainer
			{
				Id = entry.Id,
				Content = source,
			};
		}

		IXmlSerializer<PoolSettings> IContainerFactory<PoolSettings, PoolSettingsContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Document type settings are content only; the link to them lives on DocumentTypeContainer
		// as DocumentTypeSettingsURL.
		DocumentTypeSettingsContainer IContainerFactory<DocumentTypeSettings, DocumentTypeSettingsContainer>.GetContainer(DocumentTypeSettings source, Entry entry)
		{
			return new DocumentTypeSettingsContainer
			{
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<DocumentTypeSettings> IContainerFactory<DocumentTypeSettings, DocumentTypeSettingsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps template metadata. The alternate link is the template itself, kept in
		// DocumentTemplateURL, and the edit-media link, taken through the Document cast, is stored
		// separately in EditMediaURL. Optional user, document type, location and CDA options links
		// follow.
		DocumentTemplateInfoContainer IContainerFactory<DocumentTemplateInfo, DocumentTemplateInfoContainer>.GetContainer(DocumentTemplateInfo source, Entry entry) {
			var container = new DocumentTemplateInfoContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link))
			{
				container.DocumentTemplateURL = link.Uri;
			}
			if (((Document)entry).TryGetEditMediaLink(out link))
			{
				container.EditMediaURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("User", out link))
			{
				container.UserURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type", out link))
			{
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Location", out link))
			{
				container.LocationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("CDA Options", out link))
			{
				container.CDAOptionsURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<DocumentTemplateInfo> IContainerFactory<DocumentTemplateInfo, DocumentTemplateInfoContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps an Associate and keeps its alternate link as AssociateURL.
		AssociateContainer IContainerFactory<Associate, AssociateContainer>.GetContainer(Associate source, Entry entry)
		{
			var container = new AssociateContainer
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link))
			{
				container.AssociateURL = link.Uri;
			}

			return container;
		}

		IXmlSerializer<Associate> IContainerFactory<Associate, AssociateContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps an Appointment. Like visits and orders, it looks only for the Associates link.
		AppointmentContainer IContainerFactory<Appointment, AppointmentContainer>.GetContainer(Appointment source, Entry entry)
		{
			var container = new AppointmentContainer
			{
				Id = entry.Id,
				Content = source
			};

			Link associates;
			if (entry.TryGetRelatedLink("Associates", out associates))
			{
				container.AssociatesURL = associates.Uri;
			}

			return container;
		}

		IXmlSerializer<Appointment> IContainerFactory<Appointment, AppointmentContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// CDA options are content only. DocumentTemplateInfoContainer holds the URL that points to
		// them.
		CDAOptionsContainer IContainerFactory<CDAOptions, CDAOptionsContainer>.GetContainer(CDAOptions source, Entry entry) {
			return new CDAOptionsContainer {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<CDAOptions> IContainerFactory<CDAOptions, CDAOptionsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps a Client and probes twenty-six related links by title, plus the alternate link,
		// each into its own URL property. All are optional, so a client entry exposing only some
		// of them yields a partly filled container without error.
		ClientContainer IContainerFactory<Client, ClientContainer>.GetContainer(Client source, Entry entry) {
			var container = new ClientContainer {
				Id = entry.Id,
				Content = source,
			};

			Link link;
			if (entry.TryGetRelatedLink("Users", out link)) {
				container.UsersURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Types", out link)) {
				container.DocumentTypesURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Locations", out link)) {
				container.LocationsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Labels", out link)) {
				container.LabelsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Transcription Tags", out link)) {
				container.TranscriptionTagsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Patients Search", out link)) {
				container.PatientsSearchURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Appointments Search", out link)) {
				container.AppointmentsSearchURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Associates Search", out link)) {
				container.AssociatesSearchURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Associate Types", out link)) {
				container.AssociateTypesURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Company Client Relationship", out link)) {
				container.CompanyClientRelationshipURL = link.Uri;
			}
			// Title and property differ in wording here: the link titled Transcriptionist Client
			// Pool Defaults is stored as CompanyUserClientPoolDefaultsURL.
			if (entry.TryGetRelatedLink("Transcriptionist Client Pool Defaults", out link)) {
				container.CompanyUserClientPoolDefaultsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Template Info Search", out link)) {
				container.DocumentTemplateInfoSearchURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Dictation Template Info Search", out link)) {
				container.DictationTemplateInfoSearchURL = link.Uri;
			}
			// The title here is just Settings and it fills ClientSettingsURL. CompanyUser also
			// reads a link titled Settings, so the same title maps to different properties
			// depending on which builder handles the entry.
			if (entry.TryGetRelatedLink("Settings", out link)) {
				container.ClientSettingsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type Locations", out link)) {
				container.DocumentTypeLocationsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type QA Programs", out link))
			{
				container.DocumentTypeQAProgramsURL = link.Uri;
			}
			// QA Program is read into QAProgramURL, separately from the Document Type QA Programs
			// link just above.
			if (entry.TryGetRelatedLink("QA Program", out link))
			{
				container.QAProgramURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type Groups", out link)) {
				container.DocumentTypeGroupsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Problem List Categories", out link)) {
				container.ProblemListCategoriesURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Patients", out link)) {
				container.PatientsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Patient Letters", out link)) {
				container.PatientLettersURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Types Patient Letters", out link)) {
				container.DocumentTypesPatientLettersURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Header Configuration Search", out link)) {
				container.HeaderConfigurationSearchURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Header Configurations", out link)) {
				container.HeaderConfigurationsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Artifact Search", out link)) {
				container.ArtifactSearchURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Address Configuration", out link)) {
				container.AddressConfigurationURL = link.Uri;
			}

			// The client's own alternate link is probed after all related links and stored in
			// ClientURL. The order has no effect, because each probe writes a different property.
			if (entry.TryGetAlternateLink(out link)) {
				container.ClientURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<Client> IContainerFactory<Client, ClientContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Wraps a Transcription with optional links to its user, document type, location, preview,
		// the two HTML renderings and its dictation.
		TranscriptionContainer IContainerFactory<Transcription, TranscriptionContainer>.GetContainer(Transcription source, Entry entry)
		{
			var container = new TranscriptionContainer
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("User", out link))
			{
				container.UserURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type", out link))
			{
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Location", out link))
			{
				container.LocationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Transcription Preview", out link))
			{
				container.TranscriptionPreviewURL = link.Uri;
			}
			// The HTML renderings are split by title: Current Document As HTML feeds the
			// document-version property and Current Content As HTML feeds the content-version
			// property.
			if (entry.TryGetRelatedLink("Current Document As HTML", out link))
			{
				container.TranscriptionDocumentVersionFormatURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Current Content As HTML", out link))
			{
				container.TranscriptionContentVersionFormatURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Dictation", out link))
			{
				container.DictationURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<Transcription> IContainerFactory<Transcription, TranscriptionContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Associate types are content only.
		AssociateTypeContainer IContainerFactory<AssociateType, AssociateTypeContainer>.GetContainer(AssociateType source, Entry entry) {
			return new AssociateTypeContainer {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<AssociateType> IContainerFactory<AssociateType, AssociateTypeContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Client settings are content only; ClientContainer carries the URL that leads to them.
		ClientSettingsContainer IContainerFactory<ClientSettings, ClientSettingsContainer>.GetContainer(ClientSettings source, Entry entry) {
			return new ClientSettingsContainer {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<ClientSettings> IContainerFactory<ClientSettings, ClientSettingsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps a ClientUser. Its alternate link is the user resource itself and is stored as
		// UserURL, followed by optional dictation templates, user settings, authenticators and
		// associates links.
		ClientUserContainer IContainerFactory<ClientUser, ClientUserContainer>.GetContainer(ClientUser source, Entry entry) {
			var container = new ClientUserContainer {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.UserURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Dictation Templates", out link)) {
				container.DictationTemplatesURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("User Settings", out link)) {
				container.ClientUserSettingsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Authenticators", out link)) {
				container.AuthenticatorsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Associates", out link)) {
				container.AssociatesURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<ClientUser> IContainerFactory<ClientUser, ClientUserContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Client user settings are content only.
		ClientUserSettingsContainer IContainerFactory<ClientUserSettings, ClientUserSettingsContainer>.GetContainer(ClientUserSettings source, Entry entry) {
			return new ClientUserSettingsContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<ClientUserSettings> IContainerFactory<ClientUserSettings, ClientUserSettingsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Company is one of two builders that enforce links. The Password Complexity Settings link
		// must exist, or an InvalidOperationException is thrown before any optional link is read
		// and no container is returned.
		CompanyContainer IContainerFactory<Company, CompanyContainer>.GetContainer(Company source, Entry entry) {
			var container = new CompanyContainer {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (!entry.TryGetRelatedLink("Password Complexity Settings", out link)) {
				throw new InvalidOperationException("GetCompany did not return Password Complexity Settings link");
			}
			container.PasswordComplexitySettingsURL = link.Uri;
			// The remaining three links, for QA programs, clients and support information, are
			// optional.
			if (entry.TryGetRelatedLink("QA Rating Programs", out link))
			{
				container.QAProgramsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Clients", out link)) {
				container.ClientsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Support Information", out link))
			{
				container.SupportInformationURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<Company> IContainerFactory<Company, CompanyContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Company to client relationships are content only; WorkItem and Client both hold URLs
		// pointing to them.
		CompanyClientRelationshipContainer IContainerFactory<CompanyClientRelationship, CompanyClientRelationshipContainer>.GetContainer(CompanyClientRelationship source, Entry entry) {
			return new CompanyClientRelationshipContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<CompanyClientRelationship> IContainerFactory<CompanyClientRelationship, CompanyClientRelationshipContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps company support information, with one optional link titled InScribe Support Notes.
		CompanySupportInformationContainer IContainerFactory<CompanySupportInformation, CompanySupportInformationContainer>.GetContainer(CompanySupportInformation source, Entry entry)
		{
			var container = new CompanySupportInformationContainer
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("InScribe Support Notes", out link))
			{
				container.InScribeSupportNotesURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<CompanySupportInformation> IContainerFactory<CompanySupportInformation, CompanySupportInformationContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// Each of the fifteen related links read here is required and checked in a fixed order.
		// The first one missing throws InvalidOperationException with a message naming it, so an
		// entry lacking several links reports only the earliest in this order.
		CompanyUserContainer IContainerFactory<CompanyUser, CompanyUserContainer>.GetContainer(CompanyUser source, Entry entry) {
			var container = new CompanyUserContainer {
				Id = entry.Id,
				Content = source
			};

			Link link;
			// Checks and assignments alternate, so a throw partway through abandons a partly
			// filled container that the caller never receives.
			if (!entry.TryGetRelatedLink("Clients", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return Clients link");
			}
			container.ClientsURL = link.Uri;
			if (!entry.TryGetRelatedLink("Company", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return Company link");
			}
			container.CompanyURL = link.Uri;
			if (!entry.TryGetRelatedLink("Transcription Pool", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return Transcription Pool link");
			}
			container.TranscriptionPoolURL = link.Uri;
			if (!entry.TryGetRelatedLink("Transcription Pool Counts", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return a pool counts link");
			}
			container.TranscriptionPoolCountsURL = link.Uri;
			if (!entry.TryGetRelatedLink("Work Items", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return Work Items link");
			}
			container.WorkItemsURL = link.Uri;
			if (!entry.TryGetRelatedLink("Incoming Packages", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return Incoming Packages link");
			}
			container.IncomingPackagesURL = link.Uri;
			if (!entry.TryGetRelatedLink("Checkout Work Item", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return Checkout Work Item link");
			}
			container.CheckoutWorkItemURL = link.Uri;
			if (!entry.TryGetRelatedLink("Password", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return a password link");
			}
			container.PasswordURL = link.Uri;
			if (!entry.TryGetRelatedLink("Settings", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return a settings link");
			}
			container.SettingsURL = link.Uri;
			if (!entry.TryGetRelatedLink("Transcriptions Search", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return a transcriptions search link");
			}
			container.TranscriptionsSearchURL = link.Uri;
			if (!entry.TryGetRelatedLink("Transcription Log Search", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return a transcription Log Search link");
			}
			container.TranscriptionLogSearchURL = link.Uri;
			if (!entry.TryGetRelatedLink("Transcription Previews", out link)) {
				throw new InvalidOperationException("GetCompanyUser did not return a transcription Previews link");
			}
			container.TranscriptionPreviewsURL = link.Uri;
			// The literal title is QAFeedback Counts, with no space after QA.
			if (!entry.TryGetRelatedLink("QAFeedback Counts", out link))
			{
				throw new InvalidOperationException("GetCompanyUser did not return a qa feedback counts link");
			}
			container.QAFeedbackCountsURL = link.Uri;
			if (!entry.TryGetRelatedLink("Tickets", out link))
			{
				throw new InvalidOperationException("GetCompanyUser did not return a tickets link");
			}
			container.TicketsURL = link.Uri;
			// Adding another required link to this sequence means any CompanyUser entry lacking it
			// will fail with this exception type rather than yield a container.
			if (!entry.TryGetRelatedLink("Contact Info", out link))
			{
				throw new InvalidOperationException("GetCompanyUser did not return a Contact Info link");
			}
			container.ContactInfoURL = link.Uri;

			return container;
		}

		IXmlSerializer<CompanyUser> IContainerFactory<CompanyUser, CompanyUserContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps company user settings with six optional links. Five are titled with an InScribe6
		// prefix and one with BenchmarkKB API Url, each copied to its own property.
		CompanyUserSettingsContainer IContainerFactory<CompanyUserSettings, CompanyUserSettingsContainer>.GetContainer(CompanyUserSettings source, Entry entry) {
			var container = new CompanyUserSettingsContainer {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("InScribe6 Editor Url", out link)) {
				container.EditorURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("InScribe6 Benchmark KB Information Url", out link)) {
				container.BenchmarkKBInformationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("InScribe6 Feedback Url", out link)) {
				container.FeedbackURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("InScribe6 Knowledge Base Url", out link)) {
				container.KnowledgeBaseURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("InScribe6 Software Url", out link)) {
				container.SoftwareURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("BenchmarkKB API Url", out link)) {
				container.BenchmarkKBApiURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<CompanyUserSettings> IContainerFactory<CompanyUserSettings, CompanyUserSettingsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Transcription log entries are content only.
		TranscriptionLogEntryContainer IContainerFactory<TranscriptionLogEntry, TranscriptionLogEntryContainer>.GetContainer(TranscriptionLogEntry source, Entry entry) {
			return new TranscriptionLogEntryContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<TranscriptionLogEntry> IContainerFactory<TranscriptionLogEntry, TranscriptionLogEntryContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps dictation template metadata the same way as DocumentTemplateInfo: alternate link,
		// edit-media link through the Document cast, then user, document type and location links.
		// It has no CDA options link.
		DictationTemplateInfoContainer IContainerFactory<DictationTemplateInfo, DictationTemplateInfoContainer>.GetContainer(DictationTemplateInfo source, Entry entry) {
			var container = new DictationTemplateInfoContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link))
			{
				container.DictationTemplateURL = link.Uri;
			}
			if (((Document)entry).TryGetEditMediaLink(out link))
			{
				container.EditMediaURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("User", out link))
			{
				container.UserURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type", out link))
			{
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Location", out link))
			{
				container.LocationURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<DictationTemplateInfo> IContainerFactory<DictationTemplateInfo, DictationTemplateInfoContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Work item log entries are content only.
		WorkItemLogEntryContainer IContainerFactory<WorkItemLogEntry, WorkItemLogEntryContainer>.GetContainer(WorkItemLogEntry source, Entry entry) {
			return new WorkItemLogEntryContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<WorkItemLogEntry> IContainerFactory<WorkItemLogEntry, WorkItemLogEntryContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps a DocumentType. Its alternate link becomes DocumentTypeURL and its settings link
		// becomes DocumentTypeSettingsURL.
		DocumentTypeContainer IContainerFactory<DocumentType, DocumentTypeContainer>.GetContainer(DocumentType source, Entry entry) {
			var container = new DocumentTypeContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type Settings", out link)) {
				container.DocumentTypeSettingsURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<DocumentType> IContainerFactory<DocumentType, DocumentTypeContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Document type groups are content only.
		DocumentTypeGroupContainer IContainerFactory<DocumentTypeGroup, DocumentTypeGroupContainer>.GetContainer(DocumentTypeGroup source, Entry entry) {
			return new DocumentTypeGroupContainer {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<DocumentTypeGroup> IContainerFactory<DocumentTypeGroup, DocumentTypeGroupContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps a Location and keeps its alternate link as LocationURL.
		LocationContainer IContainerFactory<Location, LocationContainer>.GetContainer(Location source, Entry entry) {
			var container = new LocationContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.LocationURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<Location> IContainerFactory<Location, LocationContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Optional variables are content only.
		OptionalVariableContainer IContainerFactory<OptionalVariable, OptionalVariableContainer>.GetContainer(OptionalVariable source, Entry entry) {
			return new OptionalVariableContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<OptionalVariable> IContainerFactory<OptionalVariable, OptionalVariableContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps a PatientLetter. Its alternate link becomes PatientLetterURL.
		PatientLetterContainer IContainerFactory<PatientLetter, PatientLetterContainer>.GetContainer(PatientLetter source, Entry entry) {
			var container = new PatientLetterContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.PatientLetterURL = link.Uri;
			}
			// A letter's document type is titled Patient Letter Document Type rather than Document
			// Type.
			if (entry.TryGetRelatedLink("Patient Letter Document Type", out link)) {
				container.DocumentTypeURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<PatientLetter> IContainerFactory<PatientLetter, PatientLetterContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// UriKeyValueConstruct is shared by three container types. This explicit implementation
		// runs only when the caller uses the IContainerFactory interface for
		// DocumentTypePatientLetterContainer. It records the pairing's own alternate link plus the
		// related document type and patient letter.
		DocumentTypePatientLetterContainer IContainerFactory<UriKeyValueConstruct, DocumentTypePatientLetterContainer>.GetContainer(UriKeyValueConstruct source, Entry entry) {
			var container = new DocumentTypePatientLetterContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.DocumentTypePatientLetterURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type", out link)) {
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Patient Letter", out link)) {
				container.PatientLetterURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<UriKeyValueConstruct> IContainerFactory<UriKeyValueConstruct, DocumentTypePatientLetterContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Patient-side problem list category: its alternate link, its edit-media link through the
		// Document cast, and a related Problem List Category link. That link is stored as
		// ClientProblemListCategoryURL.
		PatientProblemListCategoryContainer IContainerFactory<ProblemListCategory, PatientProblemListCategoryContainer>.GetContainer(ProblemListCategory source, Entry entry) {
			var container = new PatientProblemListCategoryContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.PatientProblemListCategoryURL = link.Uri;
			}
			if (((Document)entry).TryGetEditMediaLink(out link)) {
				container.EditMediaURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Problem List Category", out link)) {
				container.ClientProblemListCategoryURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<ProblemListCategory> IContainerFactory<ProblemListCategory, PatientProblemListCategoryContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Password complexity settings are content only; CompanyContainer always holds the URL to
		// them, since that link is mandatory there.
		PasswordComplexitySettingsContainer IContainerFactory<PasswordComplexitySettings, PasswordComplexitySettingsContainer>.GetContainer(PasswordComplexitySettings source, Entry entry) {
			return new PasswordComplexitySettingsContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<PasswordComplexitySettings> IContainerFactory<PasswordComplexitySettings, PasswordComplexitySettingsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Declared public rather than explicit, so it can be called directly on ContainerFactory
		// with a PoolCounts argument, and overload resolution picks it by the source type. It
		// reads no links.
		public PoolCountsContainer GetContainer(PoolCounts source, Entry entry) {
			return new PoolCountsContainer {
				Id = entry.Id,
				Content = source
			};
		}

		// The only public GetModelSerializer. Having no parameters, it implements only the
		// PoolCounts interface member, because IXmlSerializer<PoolCounts> matches no other
		// interface's return type. Every other model type's serializer must be reached through its
		// interface.
		public IXmlSerializer<PoolCounts> GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Wraps a Program. Its Latest Version link is stored in LastestVersionURL, spelt as the
		// property is declared.
		ProgramContainer IContainerFactory<Program, ProgramContainer>.GetContainer(Program source, Entry entry)
		{
			var container = new ProgramContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("Latest Version", out link))
			{
				container.LastestVersionURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<Program> IContainerFactory<Program, ProgramContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Client-side problem list category, for the same model as the patient-side builder above.
		// The container type requested decides which of the two runs, and this one keeps only the
		// alternate link.
		ClientProblemListCategoryContainer IContainerFactory<ProblemListCategory, ClientProblemListCategoryContainer>.GetContainer(ProblemListCategory source, Entry entry) {
			var container = new ClientProblemListCategoryContainer() {
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.ProblemListCategoryURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<ProblemListCategory> IContainerFactory<ProblemListCategory, ClientProblemListCategoryContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Wraps a ProgramVersion with optional links back to its Program and to its Download.
		ProgramVersionContainer IContainerFactory<ProgramVersion, ProgramVersionContainer>.GetContainer(ProgramVersion source, Entry entry)
		{
			var container = new ProgramVersionContainer
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("Program", out link))
			{
				container.ProgramURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Download", out link))
			{
				container.DownloadURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<ProgramVersion> IContainerFactory<ProgramVersion, ProgramVersionContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// QA categories are content only; QARating and QAProgram hold the URLs that lead to them.
		QACategoryContainer IContainerFactory<QACategory, QACategoryContainer>.GetContainer(QACategory source, Entry entry)
		{
			return new QACategoryContainer()
			{
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<QACategory> IContainerFactory<QACategory, QACategoryContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// Wraps a QARating with optional links to its category and to its program.
		QARatingContainer IContainerFactory<QARating, QARatingContainer>.GetContainer(QARating source, Entry entry)
		{
			var container = new QARatingContainer()
			{
				Id = entry.Id,
				Content = source
			};
			Link link;
			if (entry.TryGetRelatedLink("QA Rating Category", out link))
			{
				container.QACategoryURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("QA Rating Program", out link))
			{
				container.QAProgramURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<QARating> IContainerFactory<QARating, QARatingContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// Wraps a QAProgram. Its alternate link becomes QAProgramURL, and it also has links to its
		// ratings and rating categories.
		QAProgramContainer IContainerFactory<QAProgram, QAProgramContainer>.GetContainer(QAProgram source, Entry entry)
		{
			var container = new QAProgramContainer()
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetAlternateLink(out link))
			{
				container.QAProgramURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("QA Ratings", out link))
			{
				container.QARatingsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("QA Rating Categories", out link))
			{
				container.QACategoriesURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<QAProgram> IContainerFactory<QAProgram, QAProgramContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// Wraps a ticket with optional Replies and Attachments links; the model is named through
		// ShadowSync.Model, as in the class's interface list.
		TicketsContainer IContainerFactory<ShadowSync.Model.Ticket, TicketsContainer>.GetContainer(ShadowSync.Model.Ticket source, Entry entry)
		{
			var container = new TicketsContainer()
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("Replies", out link))
			{
				container.RepliesURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Attachments", out link))
			{
				container.AttachmentsURL = link.Uri;
			}

			return container;
		}

		IXmlSerializer<ShadowSync.Model.Ticket> IContainerFactory<ShadowSync.Model.Ticket, TicketsContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// A ticket attachment's edit-media link, reached through the Document cast, is the only
		// link kept. It goes into TicketAttachmentURL rather than a separate EditMediaURL.
		TicketAttachmentContainer IContainerFactory<TicketAttachment, TicketAttachmentContainer>.GetContainer(TicketAttachment source, Entry entry)
		{
			var container = new TicketAttachmentContainer()
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (((Document)entry).TryGetEditMediaLink(out link))
			{
				container.TicketAttachmentURL = link.Uri;
			}

			return container;
		}

		IXmlSerializer<TicketAttachment> IContainerFactory<TicketAttachment, TicketAttachmentContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// Public, like PoolCounts, so it is callable directly with a FeedbackCounts source; its
		// serializer method stays explicit.
		public FeedbackCountsContainer GetContainer(FeedbackCounts source, Entry entry)
		{
			var container = new FeedbackCountsContainer()
			{
				Id = entry.Id,
				Content = source
			};

			return container;
		}

		IXmlSerializer<FeedbackCounts> IContainerFactory<FeedbackCounts, FeedbackCountsContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Transcription tags are content only; ClientContainer holds the URL to the tag
		// collection.
		TranscriptionTagContainer IContainerFactory<TranscriptionTag, TranscriptionTagContainer>.GetContainer(TranscriptionTag source, Entry entry) {
			return new TranscriptionTagContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<TranscriptionTag> IContainerFactory<TranscriptionTag, TranscriptionTagContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Single-parameter factory: there is no model source, so the container carries only the
		// entry Id and up to three links, the preview itself, its counts and its content.
		TranscriptionPreviewContainer IContainerFactory<TranscriptionPreviewContainer>.GetContainer(Entry entry)
		{
			var container = new TranscriptionPreviewContainer
			{
				Id = entry.Id
			};

			Link link;
			if (entry.TryGetAlternateLink(out link))
			{
				container.TranscriptionPreviewURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Transcription Preview Counts", out link))
			{
				container.TranscriptionPreviewCountsURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Transcription Preview Content", out link))
			{
				container.TranscriptionPreviewContentURL = link.Uri;
			}

			return container;
		}

		// Built from the entry alone. The edit-media link, reached through the Document cast, is
		// the content-version file and is stored in TranscriptionContentVersionFormatFileURL.
		TranscriptionContentVersionFormatContainer IContainerFactory<TranscriptionContentVersionFormatContainer>.GetContainer(Entry entry)
		{
			var container = new TranscriptionContentVersionFormatContainer
			{
				Id = entry.Id
			};

			Link link;
			if (((Document)entry).TryGetEditMediaLink(out link))
			{
				container.TranscriptionContentVersionFormatFileURL = link.Uri;
			}

			return container;
		}

		// Same shape as the content-version builder, but the edit-media link is stored as the
		// document-version file URL.
		TranscriptionDocumentVersionFormatContainer IContainerFactory<TranscriptionDocumentVersionFormatContainer>.GetContainer(Entry entry)
		{
			var container = new TranscriptionDocumentVersionFormatContainer
			{
				Id = entry.Id
			};

			Link link;
			if (((Document)entry).TryGetEditMediaLink(out link))
			{
				container.TranscriptionDocumentVersionFormatFileURL = link.Uri;
			}

			return container;
		}

		// Transcription counts are content only.
		TranscriptionCountsContainer IContainerFactory<TranscriptionCounts, TranscriptionCountsContainer>.GetContainer(TranscriptionCounts source, Entry entry) {
			var container = new TranscriptionCountsContainer() {
				Id = entry.Id,
				Content = source
			};

			return container;
		}

		IXmlSerializer<TranscriptionCounts> IContainerFactory<TranscriptionCounts, TranscriptionCountsContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Second explicit UriKeyValueConstruct builder, chosen through the
		// DocumentTypeProgramContainer interface. It pairs a document type with a QA program and
		// reads no alternate link.
		DocumentTypeProgramContainer IContainerFactory<UriKeyValueConstruct, DocumentTypeProgramContainer>.GetContainer(UriKeyValueConstruct source, Entry entry)
		{
			var container = new DocumentTypeProgramContainer
			{
				Id = entry.Id,
				Content = source
			};
			Link link;
			if (entry.TryGetRelatedLink("Document Type", out link))
			{
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("QA Program", out link))
			{
				container.QAProgramURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<UriKeyValueConstruct> IContainerFactory<UriKeyValueConstruct, DocumentTypeProgramContainer>.GetModelSerializer()
		{
			return xmlModelObjectSerializer;
		}

		// The public overload for UriKeyValueConstruct. A direct call of
		// GetContainer(UriKeyValueConstruct, Entry) on a ContainerFactory variable therefore
		// always yields a DocumentTypeLocationContainer, while the patient-letter and program
		// variants are reachable only through their interfaces.
		public DocumentTypeLocationContainer GetContainer(UriKeyValueConstruct source, Entry entry)
		{
			var container = new DocumentTypeLocationContainer
			{
				Id = entry.Id,
				Content = source,
			};

			Link link;
			if (entry.TryGetAlternateLink(out link)) {
				container.DocumentTypeLocationURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Document Type", out link)) {
				container.DocumentTypeURL = link.Uri;
			}
			if (entry.TryGetRelatedLink("Location", out link)) {
				container.LocationURL = link.Uri;
			}
			return container;
		}

		IXmlSerializer<UriKeyValueConstruct> IContainerFactory<UriKeyValueConstruct, DocumentTypeLocationContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Transcription report entries are content only.
		TranscriptionReportEntryContainer IContainerFactory<TranscriptionReportEntry, TranscriptionReportEntryContainer>.GetContainer(TranscriptionReportEntry source, Entry entry) {
			return new TranscriptionReportEntryContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<TranscriptionReportEntry> IContainerFactory<TranscriptionReportEntry, TranscriptionReportEntryContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Client address configuration is content only; ClientContainer holds its URL under the
		// Address Configuration title.
		ClientAddressConfigurationContainer IContainerFactory<AddressConfiguration, ClientAddressConfigurationContainer>.GetContainer(AddressConfiguration source, Entry entry) {
			return new ClientAddressConfigurationContainer() {
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<AddressConfiguration> IContainerFactory<AddressConfiguration, ClientAddressConfigurationContainer>.GetModelSerializer() {

			return xmlModelObjectSerializer;
		}

		// Public builder for company user contact info, with one optional Email Verification link.
		// CompanyUserContainer always holds the contact info URL, since that link is required
		// there.
		public CompanyUserContactInfoContainer GetContainer(CompanyUserContactInfo source, Entry entry)
		{
			var container = new CompanyUserContactInfoContainer
			{
				Id = entry.Id,
				Content = source
			};

			Link link;
			if (entry.TryGetRelatedLink("Email Verification", out link))
			{
				container.EmailVerificationURL = link.Uri;
			}

			return container;
		}

		IXmlSerializer<CompanyUserContactInfo> IContainerFactory<CompanyUserContactInfo, CompanyUserContactInfoContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Public and content only; the container type is DictationLatentContainer, singular, while
		// the model is DictationLatents.
		public DictationLatentContainer GetContainer(DictationLatents source, Entry entry) {
			return new DictationLatentContainer()
			{
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<DictationLatents> IContainerFactory<DictationLatents, DictationLatentContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Public and content only for STT drafts; WorkItemContainer holds the URL under the STT
		// Draft title.
		public STTDraftContainer GetContainer(STTDraft source, Entry entry) {
			return new STTDraftContainer()
			{
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<STTDraft> IContainerFactory<STTDraft, STTDraftContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// The only public GetContainer(Entry). The preview, format, medical-terms and PHI-terms
		// versions of that signature are explicit, so a direct call with just an Entry reaches
		// this one and builds a ReprocessContainer.
		public ReprocessContainer GetContainer(Entry entry) {
			var container = new ReprocessContainer()
			{
				Id = entry.Id
			};
			Link link;
			if (entry.TryGetRelatedLink("InstaNote Reprocessed Document", out link))
			{
				container.ReprocessedURL = link.Uri;
			}
			return container;
		}

		// Explicit single-parameter builder with no model content. It keeps the entry Id and the
		// link titled InstaNote Filtered Medical Terms Document.
		FilterMedicalTermsContainer IContainerFactory<FilterMedicalTermsContainer>.GetContainer(Entry entry) {
			var container = new FilterMedicalTermsContainer()
			{
				Id = entry.Id
			};
			Link link;
			if (entry.TryGetRelatedLink("InstaNote Filtered Medical Terms Document", out link))
			{
				container.MedicalTermsURL = link.Uri;
			}
			return container;
		}

		// Mirrors the medical-terms builder but reads the link titled InstaNote Filtered PHI Terms
		// Document into PHITermsURL.
		FilterPHITermsContainer IContainerFactory<FilterPHITermsContainer>.GetContainer(Entry entry) {
			var container = new FilterPHITermsContainer()
			{
				Id = entry.Id
			};
			Link link;
			if (entry.TryGetRelatedLink("InstaNote Filtered PHI Terms Document", out link))
			{
				container.PHITermsURL = link.Uri;
			}
			return container;
		}

		// Public and content only; the model type is fully qualified here, as in the interface
		// list.
		public HighlightWordsContainer GetContainer(Solridex.ShadowSync.Model.HighlightWords source, Entry entry) {
			return new HighlightWordsContainer()
			{
				Id = entry.Id,
				Content = source
			};
		}

		IXmlSerializer<Solridex.ShadowSync.Model.HighlightWords> IContainerFactory<Solridex.ShadowSync.Model.HighlightWords, HighlightWordsContainer>.GetModelSerializer() {
			return xmlModelObjectSerializer;
		}

		// Created once per factory by the field initializer, so it exists before any method runs.
		// Every GetModelSerializer from WorkItem onward, PoolCounts included, returns this same
		// object, so all callers of one factory share it across all those model types.
		private XmlModelObjectSerializer xmlModelObjectSerializer = new XmlModelObjectSerializer();
    }
}
