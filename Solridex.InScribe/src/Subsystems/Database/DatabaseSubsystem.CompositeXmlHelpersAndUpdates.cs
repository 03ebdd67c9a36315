/*
 * Serializes the two composite relationship tables to and from XML, resolves entity lists through
 * plain and composite relationship maps, and merges service containers into cached entities. A
 * composite table maps a pair of Uris to a list of Uris. The writer emits each entry as an Item
 * element whose Id1 and Id2 attributes hold the pair and whose nested Item elements hold the list.
 * The reader consumes one such element's children, with the pair supplied by its caller. Each
 * Update overload fetches or creates its entity through GetEntity and then copies values from the
 * container and its Content onto it.
 */
#nullable disable
#pragma warning disable 0168
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Solridex.InScribe.ServiceProxy.Containers;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Subsystems.Database
{
	public partial class DatabaseSubsystem
	{
		/// <summary>
		/// Collects the text of each child Item element in the database namespace as a Uri and
		/// stores the list under the (id1, id2) key, replacing any earlier entry for that pair. The
		/// reader must sit on a start element. On return the reader is past that element's end tag,
		/// or past the empty element itself.
		/// </summary>
		private async Task DeserializeCompositeRelationshipItemsItemRelatedItemsAsync(string compositeRelationshipName, Uri id1, Uri id2, XmlReader xmlReader)
		{
			// The table is chosen before any reading, so an unknown name throws and leaves the
			// reader untouched.
			Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>> compositeRelationship = compositeRelationshipName switch
			{
				"CompanyUser_Client_ClientDocumentTypeProgram" => compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram,
				"CompanyUser_Client_ClientPoolSettings" => compositeRelationship_CompanyUser_Client_ClientPoolSettings,
				_ => throw new InvalidOperationException("No such composite relationship: " + compositeRelationshipName),
			};
			List<Uri> items = new List<Uri>();

			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			// The single bar evaluates both operands, so Read() always runs and moves off the
			// start tag. For a self-closing element that consumes it entirely, and the pair is
			// recorded with an empty list. If Read() reaches the end of input, the same empty list
			// is stored.
			if (xmlReader.IsEmptyElement | !xmlReader.Read())
			{
				compositeRelationship[Tuple.Create(id1, id2)] = new List<Uri>();
				return;
			}
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
					{
						// Only Item elements in the database namespace contribute. Any other child
						// element is skipped together with its whole subtree, so nested elements
						// never reach the EndElement case.
						if ((xmlReader.LocalName == "Item") && (xmlReader.NamespaceURI == NS_DATABASE))
						{
							// ReadElementContentAsString consumes the element through its end tag,
							// which is why the loop breaks without a further Read. Text that is
							// not an absolute URI makes the Uri constructor throw. Duplicate Uris
							// are kept in document order.
							Uri item = new Uri(xmlReader.ReadElementContentAsString());
							items.Add(item);
							break;
						}
						else
						{
							xmlReader.Skip();
						}
						break;
					}
					// Because every child element is consumed whole, the first end tag seen here
					// closes the element this method started on. Consuming it hands the caller the
					// next sibling.
					case XmlNodeType.EndElement:
					{
						xmlReader.ReadEndElement();
						compositeRelationship[Tuple.Create(id1, id2)] = items;
						return;
					}
					default:
					{
						// Text, whitespace and comments between the Item children are stepped over
						// here.
						await xmlReader.SkipAsync();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes both composite tables as CompositeRelationship elements, each with a Name
		/// attribute, in the layout the reader expects. All writing is synchronous, so the method
		/// returns an already completed task.
		/// </summary>
		private Task WriteCompositeRelationshipsAsync(XmlWriter xmlWriter)
		{
			DatabaseXmlObjectSerializer xmlObjectSerializer = new DatabaseXmlObjectSerializer();
			string ns = NS_DATABASE;

			xmlWriter.WriteStartElement("CompositeRelationship", ns);
			xmlWriter.WriteAttributeString("Name", "CompanyUser_Client_ClientDocumentTypeProgram");
			foreach (KeyValuePair<Tuple<Uri, Uri>, IEnumerable<Uri>> item in compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram)
			{
				xmlWriter.WriteStartElement("Item", ns);
				xmlWriter.WriteAttributeString("Id1", item.Key.Item1.ToString());
				xmlWriter.WriteAttributeString("Id2", item.Key.Item2.ToString());
				// An entry with an empty list gets no child elements. WriteEndElement then closes
				// it in short form, which the reader handles through its IsEmptyElement branch.
				foreach (Uri item2 in item.Value)
				{
					xmlWriter.WriteElementString("Item", ns, item2.ToString());
				}
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			// The second table uses the same element layout as the first; only the Name attribute
			// and the source dictionary differ.
			xmlWriter.WriteStartElement("CompositeRelationship", ns);
			xmlWriter.WriteAttributeString("Name", "CompanyUser_Client_ClientPoolSettings");
			foreach (KeyValuePair<Tuple<Uri, Uri>, IEnumerable<Uri>> item in compositeRelationship_CompanyUser_Client_ClientPoolSettings)
			{
				xmlWriter.WriteStartElement("Item", ns);
				xmlWriter.WriteAttributeString("Id1", item.Key.Item1.ToString());
				xmlWriter.WriteAttributeString("Id2", item.Key.Item2.ToString());
				foreach (Uri item2 in item.Value)
				{
					xmlWriter.WriteElementString("Item", ns, item2.ToString());
				}
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();

			return Task.FromResult(0);
		}

		/// <summary>
		/// Get-or-create lookup. A missing id produces a new instance with only Id set and inserts
		/// it at once, so repeated calls with the same id return the same object and Update methods
		/// always edit the cached instance. A null id makes the dictionary throw.
		/// </summary>
		private T GetEntity<T>(Uri id, Dictionary<Uri, T> dictionary)
			where T : class, IEntity, new()
		{
			if (!dictionary.TryGetValue(id, out var entity))
			{
				entity = new T() { Id = id };
				dictionary[id] = entity;
			}
			return entity;
		}

		/// <summary>
		/// Resolves the ids listed for one entity into entities from the collection. With no
		/// relationship entry, it returns false and an empty list. Otherwise it returns true, and
		/// any listed id missing from the collection is dropped with a warning. For example, ids
		/// [a, b, c] with only a and c cached yield [a, c] and true, and true is returned even when
		/// every id is missing.
		/// </summary>
		private bool TryGetEntitiesFromRelationship<T>(Dictionary<Uri, IEnumerable<Uri>> relationship, Dictionary<Uri, T> collection, Uri id, out IEnumerable<T> results)
		{
			// The Start event is paired with the Stop in the finally block, so traces stay
			// balanced on every return path and on exceptions.
			traceSource.TraceEvent(TraceEventType.Start, 0, "TryGetEntitiesFromRelationship");
			try
			{
				if (!relationship.TryGetValue(id, out var ids))
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, "Relationship does not exist for entity: {0}", id);
					results = new List<T>();
					return false;
				}
				List<T> entities = new List<T>();
				foreach (var item in ids)
				{
					if (collection.TryGetValue(item, out var entity))
					{
						entities.Add(entity);
					}
					else
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, "Could not fetch entity: {0} for relationship: {1}", item, id);
					}
				}
				results = entities;
				return true;
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Same lookup as TryGetEntitiesFromRelationship, but keyed by a pair of Uris. Tuple
		/// equality compares items, so a freshly built Tuple.Create(id1, id2) finds the stored
		/// entry. Ids absent from the collection are dropped without a trace message.
		/// </summary>
		private bool TryGetEntitiesFromCompositeRelationship<T>(Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>> relationship, Dictionary<Uri, T> collection, Tuple<Uri, Uri> ids, out IEnumerable<T> results)
			where T : class
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "TryGetEntitiesFromCompositeRelationship");
			try
			{
				if (!relationship.TryGetValue(ids, out var entityIds))
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, "Composite relationship does not exist for entities: {0}, {1}", ids.Item1, ids.Item2);
					results = new List<T>();
					return false;
				}
				List<T> entities = new List<T>();
				foreach (var entityId in entityIds)
				{
					if (collection.TryGetValue(entityId, out var entity))
					{
						entities.Add(entity);
					}
				}
				results = entities;
				return true;
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

	}

	public partial class DatabaseSubsystem
	{

		/// <summary>
		/// Most fields merge: a null value in the container keeps the existing one. The name parts,
		/// Email and Phone fields are overwritten unconditionally, so a missing Name clears all
		/// three name parts. Content is dereferenced first, so a container without Content throws.
		/// </summary>
		public Entities.CompanyUser Update(CompanyUserContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesCompanyUser);
			entity.UserName = content.UserName ?? entity.UserName;

			entity.ClientsURL = container.ClientsURL ?? entity.ClientsURL;
			entity.CompanyURL = container.CompanyURL ?? entity.CompanyURL;
			entity.TranscriptionPoolURL = container.TranscriptionPoolURL ?? entity.TranscriptionPoolURL;
			entity.TranscriptionPoolCountsURL = container.TranscriptionPoolCountsURL ?? entity.TranscriptionPoolCountsURL;
			entity.WorkItemsURL = container.WorkItemsURL ?? entity.WorkItemsURL;
			entity.IncomingPackagesURL = container.IncomingPackagesURL ?? entity.IncomingPackagesURL;
			// The container's singular CheckoutWorkItemURL feeds the entity's plural
			// CheckoutWorkItemsURL.
			entity.CheckoutWorkItemsURL = container.CheckoutWorkItemURL ?? entity.CheckoutWorkItemsURL;
			entity.TranscriptionsSearchURL = container.TranscriptionsSearchURL ?? entity.TranscriptionsSearchURL;
			entity.TranscriptionLogSearchURL = container.TranscriptionLogSearchURL ?? entity.TranscriptionLogSearchURL;
			entity.TranscriptionPreviewsURL = container.TranscriptionPreviewsURL ?? entity.TranscriptionPreviewsURL;
			entity.QAFeedbackCountsURL = container.QAFeedbackCountsURL ?? entity.QAFeedbackCountsURL;
			entity.TicketsURL = container.TicketsURL ?? entity.TicketsURL;
			entity.SettingsURL = container.SettingsURL ?? entity.SettingsURL;
			entity.ContactInfoURL = container.ContactInfoURL ?? entity.ContactInfoURL;

			entity.UserId = content.UserId ?? entity.UserId;

			// A null Name makes each null-conditional access yield null, and that null is
			// assigned.
			entity.FirstName = content.Name?.First;
			entity.MiddleName = content.Name?.Middle;
			entity.LastName = content.Name?.Last;

			entity.Email = content.Email;
			entity.Phone1 = content.Phone1;
			entity.Phone2 = content.Phone2;

			return entity;
		}

		/// <summary>
		/// Pure merge: each nullable value from Content or the container replaces the entity value
		/// only when present.
		/// </summary>
		public Entities.Company Update(CompanyContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesCompany);
			entity.Name = content.Name ?? entity.Name;
			entity.Code = content.Code ?? entity.Code;

			entity.PasswordComplexitySettingsURL = container.PasswordComplexitySettingsURL ?? entity.PasswordComplexitySettingsURL;
			entity.ClientsURL = container.ClientsURL ?? entity.ClientsURL;
			entity.QAProgramsURL = container.QAProgramsURL ?? entity.QAProgramsURL;
			entity.SupportInformationURL = container.SupportInformationURL ?? entity.SupportInformationURL;

			// IsGenAIEnabled is nullable in Content; when it is absent, the cached flag is kept.
			entity.IsGenAIEnabled = content.IsGenAIEnabled ?? entity.IsGenAIEnabled;

			return entity;
		}

		/// <summary>
		/// Unlike the other overloads, most settings fall back to fixed defaults instead of keeping
		/// the cached value. For example, an entity holding MaximumLocalWorkItemCount 10 is reset
		/// to 5 if the new content omits it. Only the URLs, the email verification fields and
		/// EmailExpirationMinutes merge with existing values.
		/// </summary>
		public Entities.CompanyUserSettings Update(CompanyUserSettingsContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesCompanyUserSettings);

			entity.MaximumLocalWorkItemCount = content.MaximumLocalWorkItemCount ?? 5;
			entity.MaximumIncompleteLocalWorkItemCount = content.MaximumIncompleteLocalWorkItemCount ?? 2;
			entity.CanEditPatient = content.CanEditPatient ?? false;
			entity.CanUploadContent = content.CanUploadContent ?? false;
			entity.CanCreateNewTranscriptions = content.CanCreateNewTranscriptions ?? false;
			entity.CanAddAssociates = content.CanAddAssociates ?? false;
			entity.CanViewPool = content.CanViewPool ?? false;
			entity.CanViewPriorTranscriptions = content.CanViewPriorTranscriptions ?? false;
			// QALevel is copied as given, with no default and no merge.
			entity.QALevel = content.QALevel;
			entity.ShowFinalCounts = content.ShowFinalCounts ?? false;
			entity.CanCheckForNewDictations = content.CanCheckForNewDictations ?? false;
			entity.EditorURL = container.EditorURL ?? entity.EditorURL;
			entity.BenchmarkKBInformationURL = container.BenchmarkKBInformationURL ?? entity.BenchmarkKBInformationURL;
			entity.FeedbackURL = container.FeedbackURL ?? entity.FeedbackURL;
			entity.KnowledgeBaseURL = container.KnowledgeBaseURL ?? entity.KnowledgeBaseURL;
			entity.SoftwareURL = container.SoftwareURL ?? entity.SoftwareURL;

			entity.EmailVerificationPolicy = content.EmailVerificationPolicy ?? entity.EmailVerificationPolicy;
			// Casting the nullable double to int? truncates toward zero, so an expiration of 90.5
			// minutes is stored as 90. A null expiration keeps the stored minutes.
			entity.EmailExpirationMinutes = (int?)content.EmailVerificationExpiration?.TotalMinutes ?? entity.EmailExpirationMinutes;

			// These three values are overwritten directly, so an omitted value clears the stored
			// one.
			entity.BenchmarkKBSiteID = content.BenchmarkKBSiteID;
			entity.BenchmarkKBSiteKey = content.BenchmarkKBSiteKey;
			entity.BenchmarkKBApiURL = container.BenchmarkKBApiURL;

			entity.QualifiedTextPaymentEnabled = content.QualifiedTextPaymentEnabled ?? false;

			entity.CanViewSTTDraft = content.CanViewSTTDraft ?? false;

			entity.DisableCopyPasteInInScribe = content.DisableCopyPasteInInScribe ?? false;

			entity.CanReProcessInstaNote = content.CanReProcessInstaNote ?? false;
			entity.CanAccessHighlightMedicalTerms = content.CanAccessHighlightMedicalTerms ?? false;
			entity.CanAccessHighlightPHITerms = content.CanAccessHighlightPHITerms ?? false;

			return entity;
		}

		/// <summary>
		/// Pure merge: each policy value changes only when the incoming content supplies it.
		/// </summary>
		public Entities.CompanyPasswordComplexitySettings Update(PasswordComplexitySettingsContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesCompanyPasswordComplexitySettings);

			entity.HistoryCount = content.HistoryCount ?? entity.HistoryCount;
			entity.IsCaseSensitive = content.IsCaseSensitive ?? entity.IsCaseSensitive;
			entity.MinimumLength = content.MinimumLength ?? entity.MinimumLength;
			entity.PatternLength = content.PatternLength ?? entity.PatternLength;
			entity.RequireLowerCase = content.RequireLowerCase ?? entity.RequireLowerCase;
			entity.RequireNumerical = content.RequireNumerical ?? entity.RequireNumerical;
			entity.RequireSpecial = content.RequireSpecial ?? entity.RequireSpecial;
			entity.RequireUpperCase = content.RequireUpperCase ?? entity.RequireUpperCase;
			entity.UsernamePatternLength = content.UsernamePatternLength ?? entity.UsernamePatternLength;

			return entity;
		}

		/// <summary>
		/// Pure merge of the relationship flags and StatusLevels; absent values keep what the
		/// entity already holds.
		/// </summary>
		public Entities.CompanyClientRelationship Update(CompanyClientRelationshipContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesCompanyClientRelationship);

			entity.AutomaticDictationCheckIn = content.AutomaticDictationCheckIn ?? entity.AutomaticDictationCheckIn;
			entity.CanAddAssociates = content.CanAddAssociates ?? entity.CanAddAssociates;
			entity.CanKeepWorkLocal = content.CanKeepWorkLocal ?? entity.CanKeepWorkLocal;
			entity.EnableClientFeedback = content.EnableClientFeedback ?? entity.EnableClientFeedback;
			entity.EnableRetrieveAndCorrect = content.EnableRetrieveAndCorrect ?? entity.EnableRetrieveAndCorrect;
			entity.MarkTextFromPriorTranscriptionAsQT = content.MarkTextFromPriorTranscriptionAsQT ?? entity.MarkTextFromPriorTranscriptionAsQT;
			entity.QABeforeRelease = content.QABeforeRelease ?? entity.QABeforeRelease;
			entity.QAIsOptional = content.QAIsOptional ?? entity.QAIsOptional;
			entity.StatusLevels = content.StatusLevels ?? entity.StatusLevels;
			entity.IsClientPrimaryCompany = content.IsClientPrimaryCompany ?? entity.IsClientPrimaryCompany;

			return entity;
		}

		/// <summary>
		/// Pure merge: every pool setting keeps its cached value unless the content provides a new
		/// one.
		/// </summary>
		public Entities.ClientPoolSettings Update(PoolSettingsContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesClientPoolSettings);

			entity.CanChooseQALevel = content.CanChooseQALevel ?? entity.CanChooseQALevel;
			entity.CanCorrect = content.CanCorrect ?? entity.CanCorrect;
			entity.CanDeliverToClient = content.CanDeliverToClient ?? entity.CanDeliverToClient;
			entity.CanInvalidate = content.CanInvalidate ?? entity.CanInvalidate;
			entity.CanViewPrior = content.CanViewPrior ?? entity.CanViewPrior;
			entity.CanPrint = content.CanPrint ?? entity.CanPrint;
			entity.DefaultWorkflowOverride = content.DefaultWorkflowOverride ?? entity.DefaultWorkflowOverride;
			entity.MarkPriorAsQT = content.MarkPriorAsQT ?? entity.MarkPriorAsQT;
			entity.QAIsOptional = content.QAIsOptional ?? entity.QAIsOptional;
			entity.QAPercent = content.QAPercent ?? entity.QAPercent;
			entity.AlwaysSearchForPatientRelatedArtifactsOnLoad = content.AlwaysSearchForPatientRelatedArtifactsOnLoad ?? entity.AlwaysSearchForPatientRelatedArtifactsOnLoad;
			entity.AlwaysShowSinglePatientArtifact = content.AlwaysShowSinglePatientArtifact ?? entity.AlwaysShowSinglePatientArtifact;
			entity.AlwaysShowSinglePatientRelatedArtifact = content.AlwaysShowSinglePatientRelatedArtifact ?? entity.AlwaysShowSinglePatientRelatedArtifact;
			entity.AlwaysLoadFirstPatientVisitArtifact = content.AlwaysLoadFirstPatientVisitArtifact ?? entity.AlwaysLoadFirstPatientVisitArtifact;
			entity.AlwaysShowSinglePatientArtifactFromAuthorListing = content.AlwaysShowSinglePatientArtifactFromAuthorListing ?? entity.AlwaysShowSinglePatientArtifactFromAuthorListing;
			
			return entity;
		}

		/// <summary>
		/// Link URLs come from the container, while Code, Name and the address come from Content,
		/// each merged only when non-null.
		/// </summary>
		public Entities.Client Update(ClientContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesClient);
			entity.ClientURL = container.ClientURL ?? entity.ClientURL;
			entity.Code = content.Code ?? entity.Code;
			entity.DocumentTypesURL = container.DocumentTypesURL ?? entity.DocumentTypesURL;
			entity.LocationsURL = container.LocationsURL ?? entity.LocationsURL;
			entity.Name = content.Name ?? entity.Name;
			entity.UsersURL = container.UsersURL ?? entity.UsersURL;
			entity.LabelsURL = container.LabelsURL ?? entity.LabelsURL;
			entity.TranscriptionTagsURL = container.TranscriptionTagsURL ?? entity.TranscriptionTagsURL;
			entity.PatientsSearchURL = container.PatientsSearchURL ?? entity.PatientsSearchURL;
			entity.AppointmentsSearchURL = container.AppointmentsSearchURL ?? entity.AppointmentsSearchURL;
			entity.AssociatesSearchURL = container.AssociatesSearchURL ?? entity.AssociatesSearchURL;
			entity.AssociateTypesURL = container.AssociateTypesURL ?? entity.AssociateTypesURL;
			entity.CompanyClientRelationshipURL = container.CompanyClientRelationshipURL ?? entity.CompanyClientRelationshipURL;
			entity.DocumentTemplateInfoSearchURL = container.DocumentTemplateInfoSearchURL ?? entity.DocumentTemplateInfoSearchURL;
			entity.DictationTemplateInfoSearchURL = container.DictationTemplateInfoSearchURL ?? entity.DictationTemplateInfoSearchURL;
			entity.ClientSettingsURL = container.ClientSettingsURL ?? entity.ClientSettingsURL;
			entity.CompanyUserClientPoolDefaultsURL = container.CompanyUserClientPoolDefaultsURL ?? entity.CompanyUserClientPoolDefaultsURL;
			entity.DocumentTypeLocationsURL = container.DocumentTypeLocationsURL ?? entity.DocumentTypeLocationsURL;
			// The container's DocumentTypeQAProgramsURL is stored in DocumentTypeProgramsURL.
			entity.DocumentTypeProgramsURL = container.DocumentTypeQAProgramsURL ?? entity.DocumentTypeProgramsURL;
			entity.QAProgramURL = container.QAProgramURL ?? entity.QAProgramURL;
			entity.DocumentTypeGroupsURL = container.DocumentTypeGroupsURL ?? entity.DocumentTypeGroupsURL;
			entity.ProblemListCateogiresURL = container.ProblemListCategoriesURL ?? entity.ProblemListCateogiresURL;
			entity.PatientsURL = container.PatientsURL ?? entity.PatientsURL;
			entity.PatientLettersURL = container.PatientLettersURL ?? entity.PatientLettersURL;
			entity.DocumentTypesPatientLettersURL = container.DocumentTypesPatientLettersURL ?? entity.DocumentTypesPatientLettersURL;
			entity.HeaderConfigurationsURL = container.HeaderConfigurationsURL ?? entity.HeaderConfigurationsURL;
			entity.HeaderConfigurationSearchURL = container.HeaderConfigurationSearchURL ?? entity.HeaderConfigurationSearchURL;
			// ArtifactSearchURL from the container is stored in the entity's ArtifactSearch.
			entity.ArtifactSearch = container.ArtifactSearchURL ?? entity.ArtifactSearch;
			entity.AddressConfigurationURL = container.AddressConfigurationURL ?? entity.AddressConfigurationURL;

			// With no Address in the content, the stored address is left whole. When an Address is
			// present, each part still merges on its own, so a null City keeps the old city.
			if (content.Address != null)
			{
				entity.Address1 = content.Address.Address1 ?? entity.Address1;
				entity.Address2 = content.Address.Address2 ?? entity.Address2;
				entity.Address3 = content.Address.Address3 ?? entity.Address3;
				entity.City = content.Address.City ?? entity.City;
				entity.State = content.Address.State ?? entity.State;
				entity.ZipCode = content.Address.ZipCode ?? entity.ZipCode;
			}
			return entity;
		}

		/// <summary>
		/// Code and Name come from Content and the two URLs from the container, all merged only
		/// when present.
		/// </summary>
		public Entities.ClientDocumentType Update(DocumentTypeContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesClientDocumentType);
			entity.Code = content.Code ?? entity.Code;

			entity.DocumentTypeURL = container.DocumentTypeURL ?? entity.DocumentTypeURL;
			entity.DocumentTypeSettingsURL = container.DocumentTypeSettingsURL ?? entity.DocumentTypeSettingsURL;
			entity.Name = content.Name ?? entity.Name;
			return entity;
		}

		/// <summary>
		/// Name and DocumentType come from Content and the URLs from the container; absent values
		/// keep the cached ones.
		/// </summary>
		public Entities.ClientPatientLetter Update(PatientLetterContainer container)
		{
			var content = container.Content;

			var entity = GetEntity(container.Id, entitiesClientPatientLetter);

			entity.Name = content.Name ?? entity.Name;
			entity.DocumentType = content.DocumentType ?? entity.DocumentType;
			entity.PatientLetterURL = container.PatientLetterURL ?? entity.PatientLetterURL;
			entity.DocumentTypeURL = container.DocumentTypeURL ?? entity.DocumentTypeURL;

			return entity;
		}

	}

}
