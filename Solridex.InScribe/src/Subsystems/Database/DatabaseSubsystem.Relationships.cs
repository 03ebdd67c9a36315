/*
 * Keeps links between entities as lists of target Uri ids. Each list is stored in a
 * relationship_Source_Target field, under the Id of the source entity. Set methods take the source
 * entity and store a newly built list under its Id. TryGet methods take the source Uri and pass
 * three things to TryGetEntitiesFromRelationship: the matching relationship field, the entity
 * collection for the target type, and that Uri. To-one links reuse the same list shape with a
 * single id, and reads keep only the first entity returned. A read finds a link only when the Uri
 * it is given equals the Id used in the earlier Set call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.InScribe.Subsystems.Database;

public partial class DatabaseSubsystem
{
  /// <summary>
  /// The ids are copied into a new list by ToList, so later changes to the items sequence do not
  /// reach the stored link. Order and duplicates are kept as given, and an empty sequence stores an
  /// empty list. A null items sequence throws ArgumentNullException from Select, and a null source
  /// throws when its Id is read.
  /// </summary>
  public void SetTranscriptionTagsForClient(Entities.Client source, IEnumerable<Entities.TranscriptionTag> items)
  {
    this.relationship_Client_TranscriptionTag[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// Reads a to-one link by taking the first element of the helper's result. For example, after
  /// SetClientLabelsForClient(c, l) the stored list is [l.Id], and the first entity the helper
  /// yields for c.Id comes back in item. If the helper succeeds but yields nothing, FirstOrDefault
  /// gives null and the method returns false.
  /// </summary>
  public bool TryGetClientLabelsForClient(Uri sourceId, out Entities.ClientLabels? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientLabels, this.entitiesClientLabels, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    // Both failure paths leave item null, so item is non-null exactly when the method returns
    // true.
    item = null;

    return false;
  }
  public void SetClientLabelsForClient(Entities.Client source, Entities.ClientLabels item)
  {
    // Wraps the single id in a one-element list so that to-one links share the list-of-Uri storage
    // used by to-many links. Each call stores a fresh one-element list under the client's Id.
    this.relationship_Client_ClientLabels[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// To-many read: the flag and items come straight from the helper, with no extra check for an
  /// empty result. Unlike the to-one reads, this one can return true with no items.
  /// </summary>
  public bool TryGetClientAssociateTypesForClient(Uri sourceId, out IEnumerable<Entities.ClientAssociateType>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientAssociateType, this.entitiesClientAssociateType, sourceId, out items);
  }
  /// <summary>
  /// Stores a newly built list under the client's Id, with the same ToList copy and input rules as
  /// SetTranscriptionTagsForClient.
  /// </summary>
  public void SetClientAssociateTypesForClient(Entities.Client source, IEnumerable<Entities.ClientAssociateType> items)
  {
    this.relationship_Client_ClientAssociateType[source.Id] = items.Select(i => i.Id).ToList();
  }
  public bool TryGetHeaderConfigurationContainersForClient(Uri sourceId, out IEnumerable<Entities.HeaderConfigurationContainer>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Client_HeaderConfigurationContainer, this.entitiesHeaderConfigurationContainer, sourceId, out items);
  }
  public void SetHeaderConfigurationContainersForClient(Entities.Client source, IEnumerable<Entities.HeaderConfigurationContainer> items)
  {
    this.relationship_Client_HeaderConfigurationContainer[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// Same pass-through pattern as the other to-many reads. Only the relationship field and the
  /// target collection change.
  /// </summary>
  public bool TryGetClientDocumentTypeLocationsForClient(Uri sourceId, out IEnumerable<Entities.ClientDocumentTypeLocation>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientDocumentTypeLocation, this.entitiesClientDocumentTypeLocation, sourceId, out items);
  }
  public void SetClientDocumentTypeLocationsForClient(Entities.Client source, IEnumerable<Entities.ClientDocumentTypeLocation> items)
  {
    this.relationship_Client_ClientDocumentTypeLocation[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// The method name is used as it stands. The pattern matches the other to-many reads.
  /// </summary>
  public bool TryGetClientProblemListCategorysForClient(Uri sourceId, out IEnumerable<Entities.ClientProblemListCategory>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientProblemListCategory, this.entitiesClientProblemListCategory, sourceId, out items);
  }
  public void SetClientProblemListCategorysForClient(Entities.Client source, IEnumerable<Entities.ClientProblemListCategory> items)
  {
    this.relationship_Client_ClientProblemListCategory[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// Reads from entitiesClientPatientLetter, the same entity collection that
  /// TryGetClientPatientLettersForClientDocumentType uses. The relationship field is a separate
  /// one, though, so letters linked to a client and letters linked to a document type are stored
  /// independently.
  /// </summary>
  public bool TryGetClientPatientLettersForClient(Uri sourceId, out IEnumerable<Entities.ClientPatientLetter>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientPatientLetter, this.entitiesClientPatientLetter, sourceId, out items);
  }
  public void SetClientPatientLettersForClient(Entities.Client source, IEnumerable<Entities.ClientPatientLetter> items)
  {
    this.relationship_Client_ClientPatientLetter[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// Same to-one pattern as TryGetClientLabelsForClient: a true result guarantees a non-null item.
  /// </summary>
  public bool TryGetClientSettingsForClient(Uri sourceId, out Entities.ClientSettings? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientSettings, this.entitiesClientSettings, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  /// <summary>
  /// Stores a one-element list, so only the settings passed in the latest call are linked to the
  /// client.
  /// </summary>
  public void SetClientSettingsForClient(Entities.Client source, Entities.ClientSettings item)
  {
    this.relationship_Client_ClientSettings[source.Id] = new List<Uri> { item.Id };
  }
  public bool TryGetClientDocumentTypeGroupsForClient(Uri sourceId, out IEnumerable<Entities.ClientDocumentTypeGroup>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientDocumentTypeGroup, this.entitiesClientDocumentTypeGroup, sourceId, out items);
  }
  public void SetClientDocumentTypeGroupsForClient(Entities.Client source, IEnumerable<Entities.ClientDocumentTypeGroup> items)
  {
    this.relationship_Client_ClientDocumentTypeGroup[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// To-one read. When the stored list holds more than one id, only the first entity the helper
  /// yields is returned.
  /// </summary>
  public bool TryGetCompanyClientRelationshipForClient(Uri sourceId, out Entities.CompanyClientRelationship? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_Client_CompanyClientRelationship, this.entitiesCompanyClientRelationship, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetCompanyClientRelationshipForClient(Entities.Client source, Entities.CompanyClientRelationship item)
  {
    this.relationship_Client_CompanyClientRelationship[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// Same to-one pattern: the method returns false when the helper fails or yields no entity.
  /// </summary>
  public bool TryGetClientAddressConfigurationForClient(Uri sourceId, out Entities.ClientAddressConfiguration? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_Client_ClientAddressConfiguration, this.entitiesClientAddressConfiguration, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetClientAddressConfigurationForClient(Entities.Client source, Entities.ClientAddressConfiguration item)
  {
    this.relationship_Client_ClientAddressConfiguration[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// Self-referencing link: both the source and the targets are ClientUser. The targets are
  /// therefore resolved from entitiesClientUser, the same collection that
  /// TryGetClientUsersForClientDocumentTypeGroup reads.
  /// </summary>
  public bool TryGetAuthenticatorsForClientUser(Uri sourceId, out IEnumerable<Entities.ClientUser>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_ClientUser_ClientUser, this.entitiesClientUser, sourceId, out items);
  }
  /// <summary>
  /// No filtering is done, so the source user's own Id is stored if it appears among items.
  /// </summary>
  public void SetAuthenticatorsForClientUser(Entities.ClientUser source, IEnumerable<Entities.ClientUser> items)
  {
    this.relationship_ClientUser_ClientUser[source.Id] = items.Select(i => i.Id).ToList();
  }
  public bool TryGetClientAssociatesForClientUser(Uri sourceId, out IEnumerable<Entities.ClientAssociate>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_ClientUser_ClientAssociate, this.entitiesClientAssociate, sourceId, out items);
  }
  public void SetClientAssociatesForClientUser(Entities.ClientUser source, IEnumerable<Entities.ClientAssociate> items)
  {
    this.relationship_ClientUser_ClientAssociate[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// To-one read of the user's settings through the shared helper, keeping only its first entity.
  /// </summary>
  public bool TryGetClientUserSettingsForClientUser(Uri sourceId, out Entities.ClientUserSettings? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_ClientUser_ClientUserSettings, this.entitiesClientUserSettings, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetClientUserSettingsForClientUser(Entities.ClientUser source, Entities.ClientUserSettings item)
  {
    this.relationship_ClientUser_ClientUserSettings[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// Reads the Company-to-Client direction only. The Uri must be a company Id, not a client Id.
  /// </summary>
  public bool TryGetClientsForCompany(Uri sourceId, out IEnumerable<Entities.Client>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Company_Client, this.entitiesClient, sourceId, out items);
  }
  /// <summary>
  /// Writes only relationship_Company_Client, keyed by the company's Id. The list of client ids is
  /// copied by ToList.
  /// </summary>
  public void SetClientsForCompany(Entities.Company source, IEnumerable<Entities.Client> items)
  {
    this.relationship_Company_Client[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// To-one read: item is non-null exactly when the method returns true.
  /// </summary>
  public bool TryGetCompanyPasswordComplexitySettingsForCompany(Uri sourceId, out Entities.CompanyPasswordComplexitySettings? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_Company_CompanyPasswordComplexitySettings, this.entitiesCompanyPasswordComplexitySettings, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetCompanyPasswordComplexitySettingsForCompany(Entities.Company source, Entities.CompanyPasswordComplexitySettings item)
  {
    this.relationship_Company_CompanyPasswordComplexitySettings[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// To-many read of the QA programs stored under the company's Id.
  /// </summary>
  public bool TryGetCompanyQAProgramsForCompany(Uri sourceId, out IEnumerable<Entities.CompanyQAProgram>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_Company_CompanyQAProgram, this.entitiesCompanyQAProgram, sourceId, out items);
  }
  public void SetCompanyQAProgramsForCompany(Entities.Company source, IEnumerable<Entities.CompanyQAProgram> items)
  {
    this.relationship_Company_CompanyQAProgram[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// To-one read following the same FirstOrDefault pattern as the other single-item reads.
  /// </summary>
  public bool TryGetCompanySupportInformationForCompany(Uri sourceId, out Entities.CompanySupportInformation? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_Company_CompanySupportInformation, this.entitiesCompanySupportInformation, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetCompanySupportInformationForCompany(Entities.Company source, Entities.CompanySupportInformation item)
  {
    this.relationship_Company_CompanySupportInformation[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// Keyed by the company user's Id, with the same to-one handling.
  /// </summary>
  public bool TryGetCompanyUserSettingsForCompanyUser(Uri sourceId, out Entities.CompanyUserSettings? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_CompanyUser_CompanyUserSettings, this.entitiesCompanyUserSettings, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetCompanyUserSettingsForCompanyUser(Entities.CompanyUser source, Entities.CompanyUserSettings item)
  {
    this.relationship_CompanyUser_CompanyUserSettings[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// Reads the company linked to a company user as a single item. The reverse direction is not read
  /// here.
  /// </summary>
  public bool TryGetCompanyForCompanyUser(Uri sourceId, out Entities.Company? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_CompanyUser_Company, this.entitiesCompany, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  /// <summary>
  /// Stores the company's Id as a one-element list under the company user's Id.
  /// </summary>
  public void SetCompanyForCompanyUser(Entities.CompanyUser source, Entities.Company item)
  {
    this.relationship_CompanyUser_Company[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// To-many read keyed by the QA program's Id, returning the helper's items unchanged.
  /// </summary>
  public bool TryGetCompanyQACategorysForCompanyQAProgram(Uri sourceId, out IEnumerable<Entities.CompanyQACategory>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_CompanyQAProgram_CompanyQACategory, this.entitiesCompanyQACategory, sourceId, out items);
  }
  public void SetCompanyQACategorysForCompanyQAProgram(Entities.CompanyQAProgram source, IEnumerable<Entities.CompanyQACategory> items)
  {
    this.relationship_CompanyQAProgram_CompanyQACategory[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// Same pass-through pattern, using the rating relationship field and the rating collection.
  /// </summary>
  public bool TryGetCompanyQARatingsForCompanyQAProgram(Uri sourceId, out IEnumerable<Entities.CompanyQARating>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_CompanyQAProgram_CompanyQARating, this.entitiesCompanyQARating, sourceId, out items);
  }
  public void SetCompanyQARatingsForCompanyQAProgram(Entities.CompanyQAProgram source, IEnumerable<Entities.CompanyQARating> items)
  {
    this.relationship_CompanyQAProgram_CompanyQARating[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// To-one read: the settings linked to a document type, or false with a null item.
  /// </summary>
  public bool TryGetClientDocumentTypeSettingsForClientDocumentType(Uri sourceId, out Entities.ClientDocumentTypeSettings? item)
  {
    if (this.TryGetEntitiesFromRelationship(this.relationship_ClientDocumentType_ClientDocumentTypeSettings, this.entitiesClientDocumentTypeSettings, sourceId, out var items))
    {
      item = items.FirstOrDefault();

      return item is not null;
    }

    item = null;

    return false;
  }
  public void SetClientDocumentTypeSettingsForClientDocumentType(Entities.ClientDocumentType source, Entities.ClientDocumentTypeSettings item)
  {
    this.relationship_ClientDocumentType_ClientDocumentTypeSettings[source.Id] = new List<Uri> { item.Id };
  }
  /// <summary>
  /// Uses the same target collection as TryGetClientPatientLettersForClient, but a different
  /// relationship field keyed by document type Id.
  /// </summary>
  public bool TryGetClientPatientLettersForClientDocumentType(Uri sourceId, out IEnumerable<Entities.ClientPatientLetter>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_ClientDocumentType_ClientPatientLetter, this.entitiesClientPatientLetter, sourceId, out items);
  }
  public void SetClientPatientLettersForClientDocumentType(Entities.ClientDocumentType source, IEnumerable<Entities.ClientPatientLetter> items)
  {
    this.relationship_ClientDocumentType_ClientPatientLetter[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// To-many read of the document types stored under a group's Id.
  /// </summary>
  public bool TryGetClientDocumentTypesForClientDocumentTypeGroup(Uri sourceId, out IEnumerable<Entities.ClientDocumentType>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_ClientDocumentTypeGroup_ClientDocumentType, this.entitiesClientDocumentType, sourceId, out items);
  }
  public void SetClientDocumentTypesForClientDocumentTypeGroup(Entities.ClientDocumentTypeGroup source, IEnumerable<Entities.ClientDocumentType> items)
  {
    this.relationship_ClientDocumentTypeGroup_ClientDocumentType[source.Id] = items.Select(i => i.Id).ToList();
  }
  /// <summary>
  /// Resolves users from entitiesClientUser, the collection the authenticator link also uses.
  /// </summary>
  public bool TryGetClientUsersForClientDocumentTypeGroup(Uri sourceId, out IEnumerable<Entities.ClientUser>? items)
  {
    return this.TryGetEntitiesFromRelationship(this.relationship_ClientDocumentTypeGroup_ClientUser, this.entitiesClientUser, sourceId, out items);
  }
  /// <summary>
  /// Stores a newly built list of user ids under the group's Id. Duplicates and order are kept as
  /// given.
  /// </summary>
  public void SetClientUsersForClientDocumentTypeGroup(Entities.ClientDocumentTypeGroup source, IEnumerable<Entities.ClientUser> items)
  {
    this.relationship_ClientDocumentTypeGroup_ClientUser[source.Id] = items.Select(i => i.Id).ToList();
  }
}
