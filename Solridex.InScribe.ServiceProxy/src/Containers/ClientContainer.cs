/*
 * Holds a client resource as a Uri Id, optional Client content and a long set of optional Uri
 * links. The links lead to the client's related collections, such as users, locations and
 * patients, and to its search endpoints. Each link is nullable and independent of the others, so a
 * caller must check the specific link it needs before following it.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientContainer : IContainer<Client>
	{
		public Uri Id { get; set; }
		public Client? Content { get; set; }
		/// <summary>
		/// ClientURL is a separate property from Id, and the two are not tied together here.
		/// </summary>
		public Uri? ClientURL { get; set; }
		public Uri? UsersURL { get; set; }
		public Uri? DocumentTypesURL { get; set; }
		public Uri? LocationsURL { get; set; }
		public Uri? LabelsURL { get; set; }
		public Uri? TranscriptionTagsURL { get; set; }
		/// <summary>
		/// The SearchURL properties sit beside the plain collection links, so PatientsSearchURL and
		/// PatientsURL can both be set.
		/// </summary>
		public Uri? PatientsSearchURL { get; set; }
		public Uri? AppointmentsSearchURL { get; set; }
		public Uri? AssociatesSearchURL { get; set; }
		public Uri? AssociateTypesURL { get; set; }
		public Uri? CompanyClientRelationshipURL { get; set; }
		public Uri? CompanyUserClientPoolDefaultsURL { get; set; }
		public Uri? DocumentTemplateInfoSearchURL { get; set; }
		public Uri? DictationTemplateInfoSearchURL { get; set; }
		public Uri? ClientSettingsURL { get; set; }
		public Uri? DocumentTypeLocationsURL { get; set; }
		public Uri? DocumentTypeQAProgramsURL { get; set; }
		public Uri? QAProgramURL { get; set; }
		public Uri? DocumentTypeGroupsURL { get; set; }
		public Uri? ProblemListCategoriesURL { get; set; }
		public Uri? PatientsURL { get; set; }
		public Uri? PatientLettersURL { get; set; }
		public Uri? DocumentTypesPatientLettersURL { get; set; }
		public Uri? HeaderConfigurationSearchURL { get; set; }
		public Uri? HeaderConfigurationsURL { get; set; }
		public Uri? ArtifactSearchURL { get; set; }
		public Uri? AddressConfigurationURL { get; set; }
	}
}
