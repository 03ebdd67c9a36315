/*
 * Holds the subsystem's loaded database entities in thirty collections keyed by Uri, one per
 * entity type, and gives typed access to them. DeserializeEntityItemsAsync reads one XML container
 * element whose children all belong to a single entity type, chosen by name, and stores each
 * deserialized entity under its Id in the matching collection. The TryGet methods then read those
 * same collections, and GetEntityCount adds up their sizes. A lookup can only succeed once the
 * entity has been stored, so reading has to come before lookups for the data to be visible.
 */
namespace Solridex.InScribe.Subsystems.Database;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;

/// <summary>Provides methods for accessing database data.</summary>
public partial class DatabaseSubsystem
{
    /// <summary>
    /// Totals the entries of all thirty collections, one term per collection. Each collection
    /// counts its own keys, so an Id stored in two different collections counts twice; 3 clients
    /// and 2 companies with everything else empty gives 5. The leading and trailing zeros add
    /// nothing and only let each collection term stand on its own line ending in a plus sign. A
    /// collection added to the class and to DeserializeEntityItemsAsync also needs a term here, or
    /// the total leaves it out.
    /// </summary>
    private int GetEntityCount() =>
        0 +
        this.entitiesClient.Count +
        this.entitiesClientUser.Count +
        this.entitiesClientLocation.Count +
        this.entitiesClientDocumentType.Count +
        this.entitiesClientAssociate.Count +
        this.entitiesCompany.Count +
        this.entitiesCompanyUser.Count +
        this.entitiesCompanyUserSettings.Count +
        this.entitiesClientLabels.Count +
        this.entitiesTranscriptionTag.Count +
        this.entitiesCompanyPasswordComplexitySettings.Count +
        this.entitiesClientAssociateType.Count +
        this.entitiesCompanyClientRelationship.Count +
        this.entitiesClientPoolSettings.Count +
        this.entitiesClientUserDictationTemplate.Count +
        this.entitiesClientUserDocumentTemplate.Count +
        this.entitiesCompanyQAProgram.Count +
        this.entitiesCompanyQACategory.Count +
        this.entitiesCompanyQARating.Count +
        this.entitiesClientSettings.Count +
        this.entitiesClientUserSettings.Count +
        this.entitiesClientDocumentTypeSettings.Count +
        this.entitiesClientDocumentTypeLocation.Count +
        this.entitiesClientDocumentTypeProgram.Count +
        this.entitiesClientProblemListCategory.Count +
        this.entitiesClientPatientLetter.Count +
        this.entitiesClientDocumentTypeGroup.Count +
        this.entitiesCompanySupportInformation.Count +
        this.entitiesHeaderConfigurationContainer.Count +
        this.entitiesClientAddressConfiguration.Count +
        0;

    /// <summary>
    /// Looks up a client by its Id in the collection that DeserializeEntityItemsAsync fills for the
    /// entity name Client. Returns true and the stored object when the key is present; otherwise
    /// returns false, and by the usual TryGetValue contract entity is set to its default, null.
    /// Every TryGet method below follows the same rule for its own collection, so callers should
    /// test the return value rather than the out value.
    /// </summary>
    public bool TryGetClient(Uri id, out Entities.Client? entity) => this.entitiesClient.TryGetValue(id, out entity);

    /// <summary>
    /// Reads the collection filled under the entity name ClientUser, keyed by the Id each
    /// deserialized user carried.
    /// </summary>
    public bool TryGetClientUser(
        Uri id,
        out Entities.ClientUser? entity) => this.entitiesClientUser.TryGetValue(id, out entity);

    public bool TryGetClientLocation(
        Uri id,
        out Entities.ClientLocation? entity) => this.entitiesClientLocation.TryGetValue(id, out entity);

    public bool TryGetClientDocumentType(
        Uri id,
        out Entities.ClientDocumentType? entity) => this.entitiesClientDocumentType.TryGetValue(id, out entity);

    public bool TryGetClientAssociate(
        Uri id,
        out Entities.ClientAssociate? entity) => this.entitiesClientAssociate.TryGetValue(id, out entity);

    /// <summary>
    /// Company entities live in their own collection, separate from clients, so a Uri stored only
    /// as a client Id finds nothing here.
    /// </summary>
    public bool TryGetCompany(Uri id, out Entities.Company? entity) => this.entitiesCompany.TryGetValue(id, out entity);

    public bool TryGetCompanyUser(
        Uri id,
        out Entities.CompanyUser? entity) => this.entitiesCompanyUser.TryGetValue(id, out entity);

    public bool TryGetCompanyUserSettings(
        Uri id,
        out Entities.CompanyUserSettings? entity) => this.entitiesCompanyUserSettings.TryGetValue(id, out entity);

    public bool TryGetClientLabels(
        Uri id,
        out Entities.ClientLabels? entity) => this.entitiesClientLabels.TryGetValue(id, out entity);

    public bool TryGetTranscriptionTag(
        Uri id,
        out Entities.TranscriptionTag? entity) => this.entitiesTranscriptionTag.TryGetValue(id, out entity);

    /// <summary>
    /// The entity name CompanyPasswordComplexitySettings in DeserializeEntityItemsAsync is what
    /// puts entries into the collection read here.
    /// </summary>
    public bool TryGetCompanyPasswordComplexitySettings(
        Uri id,
        out Entities.CompanyPasswordComplexitySettings? entity) =>
        this.entitiesCompanyPasswordComplexitySettings.TryGetValue(
            id,
            out entity);

    public bool TryGetClientAssociateType(
        Uri id,
        out Entities.ClientAssociateType? entity) => this.entitiesClientAssociateType.TryGetValue(id, out entity);

    public bool TryGetCompanyClientRelationship(
        Uri id,
        out Entities.CompanyClientRelationship? entity) =>
        this.entitiesCompanyClientRelationship.TryGetValue(id, out entity);

    public bool TryGetClientPoolSettings(
        Uri id,
        out Entities.ClientPoolSettings? entity) => this.entitiesClientPoolSettings.TryGetValue(id, out entity);

    public bool TryGetClientUserDictationTemplate(
        Uri id,
        out Entities.ClientUserDictationTemplate? entity) =>
        this.entitiesClientUserDictationTemplate.TryGetValue(id, out entity);

    public bool TryGetClientUserDocumentTemplate(
        Uri id,
        out Entities.ClientUserDocumentTemplate? entity) =>
        this.entitiesClientUserDocumentTemplate.TryGetValue(id, out entity);

    /// <summary>
    /// Reads the collection filled under the entity name CompanyQAProgram; the category and rating
    /// lookups that follow each have their own collection and key space.
    /// </summary>
    public bool TryGetCompanyQAProgram(
        Uri id,
        out Entities.CompanyQAProgram? entity) => this.entitiesCompanyQAProgram.TryGetValue(id, out entity);

    public bool TryGetCompanyQACategory(
        Uri id,
        out Entities.CompanyQACategory? entity) => this.entitiesCompanyQACategory.TryGetValue(id, out entity);

    public bool TryGetCompanyQARating(
        Uri id,
        out Entities.CompanyQARating? entity) => this.entitiesCompanyQARating.TryGetValue(id, out entity);

    /// <summary>
    /// Settings are a separate collection from clients, keyed by the Id property of each
    /// ClientSettings entity as stored by DeserializeEntityItemsAsync.
    /// </summary>
    public bool TryGetClientSettings(
        Uri id,
        out Entities.ClientSettings? entity) => this.entitiesClientSettings.TryGetValue(id, out entity);

    public bool TryGetClientUserSettings(
        Uri id,
        out Entities.ClientUserSettings? entity) => this.entitiesClientUserSettings.TryGetValue(id, out entity);

    public bool TryGetClientDocumentTypeSettings(
        Uri id,
        out Entities.ClientDocumentTypeSettings? entity) =>
        this.entitiesClientDocumentTypeSettings.TryGetValue(id, out entity);

    public bool TryGetClientDocumentTypeLocation(
        Uri id,
        out Entities.ClientDocumentTypeLocation? entity) =>
        this.entitiesClientDocumentTypeLocation.TryGetValue(id, out entity);

    public bool TryGetClientDocumentTypeProgram(
        Uri id,
        out Entities.ClientDocumentTypeProgram? entity) =>
        this.entitiesClientDocumentTypeProgram.TryGetValue(id, out entity);

    public bool TryGetClientProblemListCategory(
        Uri id,
        out Entities.ClientProblemListCategory? entity) =>
        this.entitiesClientProblemListCategory.TryGetValue(id, out entity);

    public bool TryGetClientPatientLetter(
        Uri id,
        out Entities.ClientPatientLetter? entity) => this.entitiesClientPatientLetter.TryGetValue(id, out entity);

    public bool TryGetClientDocumentTypeGroup(
        Uri id,
        out Entities.ClientDocumentTypeGroup? entity) => this.entitiesClientDocumentTypeGroup.TryGetValue(id, out entity);

    public bool TryGetCompanySupportInformation(
        Uri id,
        out Entities.CompanySupportInformation? entity) =>
        this.entitiesCompanySupportInformation.TryGetValue(id, out entity);

    public bool TryGetHeaderConfigurationContainer(
        Uri id,
        out Entities.HeaderConfigurationContainer? entity) =>
        this.entitiesHeaderConfigurationContainer.TryGetValue(id, out entity);

    /// <summary>
    /// Last of the lookups; its collection is filled by the final named branch in
    /// DeserializeEntityItemsAsync and counted by the final term of GetEntityCount.
    /// </summary>
    public bool TryGetClientAddressConfiguration(
        Uri id,
        out Entities.ClientAddressConfiguration? entity) =>
        this.entitiesClientAddressConfiguration.TryGetValue(id, out entity);

    /// <summary>
    /// Reads one container element from xmlReader and stores each child element as an entity of the
    /// type named by entityName; ser must implement the matching IXmlSerializer of that type, or
    /// the cast throws InvalidCastException. On return the reader sits just after the container.
    /// Example: with entityName Client and
    /// &lt;Clients&gt;&lt;Client/&gt;&lt;Client/&gt;&lt;/Clients&gt;, the reader starts on Clients,
    /// moves to the first child, two Client entities are stored by their Ids, and the closing
    /// Clients tag is consumed.
    /// </summary>
    private async Task DeserializeEntityItemsAsync(string entityName, DatabaseXmlObjectSerializer ser, XmlReader xmlReader)
    {
        // IsStartElement first moves past whitespace, comments and processing instructions, then
        // requires a start tag; any other position throws InvalidOperationException, so callers
        // must place the reader on the container.
        if (!xmlReader.IsStartElement()) {
            throw new System.InvalidOperationException();
        }
        // Captured before Read, because after Read the property describes the next node rather
        // than the container.
        bool isEmptyElement = xmlReader.IsEmptyElement;
        // The single bar evaluates both sides, so Read always runs: for an empty container such as
        // <Clients/> it steps past the tag and returns with no entities, and for a non-empty one
        // it returns early only if the stream has ended.
        if (!xmlReader.Read() | isEmptyElement) {
            return;
        }

        // Each pass handles the node the reader is on, and only the container's end tag leaves the
        // loop. DeserializeAsync and Skip must move the reader past the element they handle, or
        // the same node would be met again.
        while (true) {
            switch (xmlReader.NodeType) {
            case XmlNodeType.Element:
                // The branch is chosen by entityName, not by the child's own tag, so every child
                // element is read as the same type, whatever its name.
                if (entityName == "Client") {
                    // The cast picks the typed serializer interface, so a single serializer object
                    // can serve every entity type it implements.
                    Entities.Client entity = await ((Core.IXmlSerializer<Entities.Client>)ser).DeserializeAsync(xmlReader);
                    // Storing by indexer overwrites: if two children share an Id, the later one
                    // replaces the earlier and that Id still counts once in GetEntityCount.
                    this.entitiesClient[entity.Id] = entity;
                }
                else if (entityName == "ClientUser") {
                    Entities.ClientUser entity = await ((Core.IXmlSerializer<Entities.ClientUser>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientUser[entity.Id] = entity;
                }
                else if (entityName == "ClientLocation") {
                    Entities.ClientLocation entity = await ((Core.IXmlSerializer<Entities.ClientLocation>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientLocation[entity.Id] = entity;
                }
                else if (entityName == "ClientDocumentType") {
                    Entities.ClientDocumentType entity = await ((Core.IXmlSerializer<Entities.ClientDocumentType>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientDocumentType[entity.Id] = entity;
                }
                else if (entityName == "ClientAssociate") {
                    Entities.ClientAssociate entity = await ((Core.IXmlSerializer<Entities.ClientAssociate>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientAssociate[entity.Id] = entity;
                }
                else if (entityName == "Company") {
                    Entities.Company entity = await ((Core.IXmlSerializer<Entities.Company>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompany[entity.Id] = entity;
                }
                else if (entityName == "CompanyUser") {
                    Entities.CompanyUser entity = await ((Core.IXmlSerializer<Entities.CompanyUser>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyUser[entity.Id] = entity;
                }
                else if (entityName == "CompanyUserSettings") {
                    Entities.CompanyUserSettings entity = await ((Core.IXmlSerializer<Entities.CompanyUserSettings>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyUserSettings[entity.Id] = entity;
                }
                else if (entityName == "ClientLabels") {
                    Entities.ClientLabels entity = await ((Core.IXmlSerializer<Entities.ClientLabels>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientLabels[entity.Id] = entity;
                }
                else if (entityName == "TranscriptionTag") {
                    Entities.TranscriptionTag entity = await ((Core.IXmlSerializer<Entities.TranscriptionTag>)ser).DeserializeAsync(xmlReader);
                    this.entitiesTranscriptionTag[entity.Id] = entity;
                }
                else if (entityName == "CompanyPasswordComplexitySettings") {
                    Entities.CompanyPasswordComplexitySettings entity = await ((Core.IXmlSerializer<Entities.CompanyPasswordComplexitySettings>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyPasswordComplexitySettings[entity.Id] = entity;
                }
                else if (entityName == "ClientAssociateType") {
                    Entities.ClientAssociateType entity = await ((Core.IXmlSerializer<Entities.ClientAssociateType>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientAssociateType[entity.Id] = entity;
                }
                else if (entityName == "CompanyClientRelationship") {
                    Entities.CompanyClientRelationship entity = await ((Core.IXmlSerializer<Entities.CompanyClientRelationship>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyClientRelationship[entity.Id] = entity;
                }
                else if (entityName == "ClientPoolSettings") {
                    Entities.ClientPoolSettings entity = await ((Core.IXmlSerializer<Entities.ClientPoolSettings>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientPoolSettings[entity.Id] = entity;
                }
                else if (entityName == "ClientUserDictationTemplate") {
                    Entities.ClientUserDictationTemplate entity = await ((Core.IXmlSerializer<Entities.ClientUserDictationTemplate>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientUserDictationTemplate[entity.Id] = entity;
                }
                else if (entityName == "ClientUserDocumentTemplate") {
                    Entities.ClientUserDocumentTemplate entity = await ((Core.IXmlSerializer<Entities.ClientUserDocumentTemplate>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientUserDocumentTemplate[entity.Id] = entity;
                }
                else if (entityName == "CompanyQAProgram") {
                    Entities.CompanyQAProgram entity = await ((Core.IXmlSerializer<Entities.CompanyQAProgram>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyQAProgram[entity.Id] = entity;
                }
                else if (entityName == "CompanyQACategory") {
                    Entities.CompanyQACategory entity = await ((Core.IXmlSerializer<Entities.CompanyQACategory>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyQACategory[entity.Id] = entity;
                }
                else if (entityName == "CompanyQARating") {
                    Entities.CompanyQARating entity = await ((Core.IXmlSerializer<Entities.CompanyQARating>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanyQARating[entity.Id] = entity;
                }
                else if (entityName == "ClientSettings") {
                    Entities.ClientSettings entity = await ((Core.IXmlSerializer<Entities.ClientSettings>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientSettings[entity.Id] = entity;
                }
                else if (entityName == "ClientUserSettings") {
                    Entities.ClientUserSettings entity = await ((Core.IXmlSerializer<Entities.ClientUserSettings>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientUserSettings[entity.Id] = entity;
                }
                else if (entityName == "ClientDocumentTypeSettings") {
                    Entities.ClientDocumentTypeSettings entity = await ((Core.IXmlSerializer<Entities.ClientDocumentTypeSettings>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientDocumentTypeSettings[entity.Id] = entity;
                }
                else if (entityName == "ClientDocumentTypeLocation") {
                    Entities.ClientDocumentTypeLocation entity = await ((Core.IXmlSerializer<Entities.ClientDocumentTypeLocation>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientDocumentTypeLocation[entity.Id] = entity;
                }
                else if (entityName == "ClientDocumentTypeProgram") {
                    Entities.ClientDocumentTypeProgram entity = await ((Core.IXmlSerializer<Entities.ClientDocumentTypeProgram>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientDocumentTypeProgram[entity.Id] = entity;
                }
                else if (entityName == "ClientProblemListCategory") {
                    Entities.ClientProblemListCategory entity = await ((Core.IXmlSerializer<Entities.ClientProblemListCategory>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientProblemListCategory[entity.Id] = entity;
                }
                else if (entityName == "ClientPatientLetter") {
                    Entities.ClientPatientLetter entity = await ((Core.IXmlSerializer<Entities.ClientPatientLetter>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientPatientLetter[entity.Id] = entity;
                }
                else if (entityName == "ClientDocumentTypeGroup") {
                    Entities.ClientDocumentTypeGroup entity = await ((Core.IXmlSerializer<Entities.ClientDocumentTypeGroup>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientDocumentTypeGroup[entity.Id] = entity;
                }
                else if (entityName == "CompanySupportInformation") {
                    Entities.CompanySupportInformation entity = await ((Core.IXmlSerializer<Entities.CompanySupportInformation>)ser).DeserializeAsync(xmlReader);
                    this.entitiesCompanySupportInformation[entity.Id] = entity;
                }
                else if (entityName == "HeaderConfigurationContainer") {
                    Entities.HeaderConfigurationContainer entity = await ((Core.IXmlSerializer<Entities.HeaderConfigurationContainer>)ser).DeserializeAsync(xmlReader);
                    this.entitiesHeaderConfigurationContainer[entity.Id] = entity;
                }
                else if (entityName == "ClientAddressConfiguration") {
                    Entities.ClientAddressConfiguration entity = await ((Core.IXmlSerializer<Entities.ClientAddressConfiguration>)ser).DeserializeAsync(xmlReader);
                    this.entitiesClientAddressConfiguration[entity.Id] = entity;
                }
                else {
                    // For an entity name with no branch, each child element is skipped whole, so
                    // the container is still consumed and nothing is stored.
                    xmlReader.Skip();
                }
                // The continue applies to the while loop, so the next node is examined once the
                // element has been consumed.
                continue;
            case XmlNodeType.EndElement:
                // Only the container's own end tag can arrive here, since every child element is
                // consumed whole above; ReadEndElement checks that it is an end tag and moves past
                // it.
                xmlReader.ReadEndElement();
                return;
            default:
                // Text, whitespace, comments and other non-element nodes between children are
                // passed over without storing anything.
                await xmlReader.SkipAsync();
                continue;
            }
        }
    }
}
