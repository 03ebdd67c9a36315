/*
 * Serializes the subsystem's in-memory entity collections to XML and handles the id lists that
 * link entities to one another. WriteEntitiesAsync walks 29 entity collections in a fixed order
 * and passes each stored value to one shared DatabaseXmlObjectSerializer, writing everything under
 * NS_DATABASE. GetRelationshipCount adds up the entries of 30 relationship_ maps, which accessors
 * such as TryGetClientsForCompanyUser and SetClientsForCompanyUser read and write. Each TryGet
 * accessor hands its map and the target entity collection to TryGetEntitiesFromRelationship. Each
 * Set accessor copies the target ids into a new list with ToList and replaces any list already
 * stored under the source id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Subsystems.Database
{
    /// <summary>
    /// Wraps the Database data layer.
    /// </summary>
    public partial class DatabaseSubsystem
    {
        /// <summary>
        /// Writes one Entity element per collection, in the fixed order below, each holding a Name
        /// element and an Items element. It writes several sibling Entity elements and nothing
        /// around them, so the writer must already be inside an open parent element for the result
        /// to be one well-formed XML document. Only entity values are written here; the
        /// relationship_ id maps are not.
        /// </summary>
        private async Task WriteEntitiesAsync(XmlWriter xmlWriter)
        {
            // One serializer instance serves all 29 entity types. It is used through a separate
            // IXmlSerializer<T> interface for each type, and the casts below choose which one.
            var ser = new DatabaseXmlObjectSerializer();
            // Read once so that every Entity, Name, Items and item element this method writes
            // shares the same namespace. Changing NS_DATABASE changes the namespace of all of
            // them.
            var ns = NS_DATABASE;
            // Each block is written even when its collection is empty. With no clients stored, the
            // output still holds an Entity element whose Name is Client, followed by an empty
            // Items element, so every type appears in the output whether or not it has data.
            xmlWriter.WriteStartElement("Entity", ns);
            // The type is identified by the text of a Name child element, not by an attribute.
            // That text matches the local name of each item element in the same block.
            xmlWriter.WriteElementString("Name", ns, "Client");
            xmlWriter.WriteStartElement("Items", ns);
            // Only the Value of each key/value pair is written; the key is not emitted here. Items
            // appear in the collection's enumeration order.
            foreach (var entity in entitiesClient)
            {
                var i = entity.Value;
                // The item element is opened here, and SerializeAsync receives the writer
                // positioned inside it to write that entity's content.
                xmlWriter.WriteStartElement("Client", ns);
                // The explicit cast chooses which interface's SerializeAsync runs for this entity
                // type, and it would fail at run time if the serializer did not implement
                // IXmlSerializer<Client>. Each call is awaited before the next element starts,
                // because an asynchronous XmlWriter rejects a new write while an earlier one is
                // still pending.
                await ((IXmlSerializer<Client>)ser).SerializeAsync(i, xmlWriter);
            }
            // XmlWriter.WriteEndElement closes whichever element is innermost at the moment of the
            // call, so what the two end calls that finish each block close depends on what
            // SerializeAsync leaves open.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // Every block follows the same pattern. The order of the blocks here is the order in
            // which the types appear in the XML output.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientUser");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientUser)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientUser", ns);
                await ((IXmlSerializer<ClientUser>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientLocation");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientLocation)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientLocation", ns);
                await ((IXmlSerializer<ClientLocation>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientDocumentType");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientDocumentType)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientDocumentType", ns);
                await ((IXmlSerializer<ClientDocumentType>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // Company blocks are mixed in among Client blocks rather than grouped by prefix, and
            // the sequence is not alphabetical.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "Company");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompany)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("Company", ns);
                await ((IXmlSerializer<Company>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyUser");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanyUser)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyUser", ns);
                await ((IXmlSerializer<CompanyUser>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // Element names are the type names used unchanged, so a plural-looking name such as
            // CompanyUserSettings or ClientLabels keeps that form for each single item element.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyUserSettings");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanyUserSettings)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyUserSettings", ns);
                await ((IXmlSerializer<CompanyUserSettings>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientLabels");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientLabels)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientLabels", ns);
                await ((IXmlSerializer<ClientLabels>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "TranscriptionTag");
            xmlWriter.WriteStartElement("Items", ns);
            // TranscriptionTag values can also be reached per client through
            // relationship_Client_TranscriptionTag. Here, though, the whole collection is written
            // once, regardless of which client links to each tag.
            foreach (var entity in entitiesTranscriptionTag)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("TranscriptionTag", ns);
                await ((IXmlSerializer<TranscriptionTag>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyPasswordComplexitySettings");
            xmlWriter.WriteStartElement("Items", ns);
            // Linked from Company through relationship_Company_CompanyPasswordComplexitySettings,
            // but written here as a flat collection with no reference to its company.
            foreach (var entity in entitiesCompanyPasswordComplexitySettings)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyPasswordComplexitySettings", ns);
                await ((IXmlSerializer<CompanyPasswordComplexitySettings>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientAssociateType");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientAssociateType)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientAssociateType", ns);
                await ((IXmlSerializer<ClientAssociateType>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // CompanyClientRelationship is stored and written as an ordinary entity collection. It
            // is separate from the relationship_ id maps, which this method leaves out.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyClientRelationship");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanyClientRelationship)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyClientRelationship", ns);
                await ((IXmlSerializer<CompanyClientRelationship>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // ClientPoolSettings, ClientUserDictationTemplate, ClientUserDocumentTemplate and
            // ClientDocumentTypeProgram have no relationship_ map among those counted in
            // GetRelationshipCount. They are still written here like every other collection.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientPoolSettings");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientPoolSettings)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientPoolSettings", ns);
                await ((IXmlSerializer<ClientPoolSettings>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientUserDictationTemplate");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientUserDictationTemplate)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientUserDictationTemplate", ns);
                await ((IXmlSerializer<ClientUserDictationTemplate>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientUserDocumentTemplate");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientUserDocumentTemplate)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientUserDocumentTemplate", ns);
                await ((IXmlSerializer<ClientUserDocumentTemplate>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // CompanyQAProgram is written before CompanyQACategory and CompanyQARating, the two
            // types that the relationship_CompanyQAProgram_ maps link to it.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyQAProgram");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanyQAProgram)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyQAProgram", ns);
                await ((IXmlSerializer<CompanyQAProgram>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyQACategory");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanyQACategory)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyQACategory", ns);
                await ((IXmlSerializer<CompanyQACategory>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanyQARating");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanyQARating)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanyQARating", ns);
                await ((IXmlSerializer<CompanyQARating>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientSettings");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientSettings)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientSettings", ns);
                await ((IXmlSerializer<ClientSettings>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientUserSettings");
            xmlWriter.WriteStartElement("Items", ns);
            // Linked from ClientUser through relationship_ClientUser_ClientUserSettings. Here
            // every value is written once, in one flat list.
            foreach (var entity in entitiesClientUserSettings)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientUserSettings", ns);
                await ((IXmlSerializer<ClientUserSettings>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientDocumentTypeSettings");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientDocumentTypeSettings)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientDocumentTypeSettings", ns);
                await ((IXmlSerializer<ClientDocumentTypeSettings>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientDocumentTypeLocation");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientDocumentTypeLocation)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientDocumentTypeLocation", ns);
                await ((IXmlSerializer<ClientDocumentTypeLocation>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientDocumentTypeProgram");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientDocumentTypeProgram)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientDocumentTypeProgram", ns);
                await ((IXmlSerializer<ClientDocumentTypeProgram>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientProblemListCategory");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientProblemListCategory)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientProblemListCategory", ns);
                await ((IXmlSerializer<ClientProblemListCategory>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientPatientLetter");
            xmlWriter.WriteStartElement("Items", ns);
            // Two maps, relationship_Client_ClientPatientLetter and
            // relationship_ClientDocumentType_ClientPatientLetter, point at this type, yet each
            // letter is written only once, here.
            foreach (var entity in entitiesClientPatientLetter)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientPatientLetter", ns);
                await ((IXmlSerializer<ClientPatientLetter>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // The relationship_ClientDocumentTypeGroup_ maps link this type to ClientDocumentType
            // and ClientUser, and both of those are written earlier in the sequence.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientDocumentTypeGroup");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientDocumentTypeGroup)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientDocumentTypeGroup", ns);
                await ((IXmlSerializer<ClientDocumentTypeGroup>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "CompanySupportInformation");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesCompanySupportInformation)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("CompanySupportInformation", ns);
                await ((IXmlSerializer<CompanySupportInformation>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // The name has no Client or Company prefix, but Client links to this type through
            // relationship_Client_HeaderConfigurationContainer.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "HeaderConfigurationContainer");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesHeaderConfigurationContainer)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("HeaderConfigurationContainer", ns);
                await ((IXmlSerializer<HeaderConfigurationContainer>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            // ClientAddressConfiguration is the last block. A new entity type needs its own block
            // in which the Name text, the item element name and the IXmlSerializer type argument
            // are all the same, as in the blocks above.
            xmlWriter.WriteStartElement("Entity", ns);
            xmlWriter.WriteElementString("Name", ns, "ClientAddressConfiguration");
            xmlWriter.WriteStartElement("Items", ns);
            foreach (var entity in entitiesClientAddressConfiguration)
            {
                var i = entity.Value;
                xmlWriter.WriteStartElement("ClientAddressConfiguration", ns);
                await ((IXmlSerializer<ClientAddressConfiguration>)ser).SerializeAsync(i, xmlWriter);
            }
            xmlWriter.WriteEndElement();
            // The method returns after the last block without flushing or closing the writer. The
            // caller owns the writer and decides when the output is complete.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Adds up the Count of each of the 30 relationship_ maps. Only each map's own Count is
        /// added; the lengths of the id lists stored under each source id are not. For example, if
        /// relationship_CompanyUser_Client reports 2, relationship_Client_ClientUser reports 3 and
        /// every other map reports 0, the result is 5.
        /// </summary>
        private int GetRelationshipCount()
        {
            // The total is an int, and C# arithmetic is unchecked by default, so a total above
            // int.MaxValue would wrap around rather than throw.
            var count = 0;
            // Each map is counted on its own with no deduplication across maps, so
            // CompanyUser_Client, CompanyUser_Company and Company_Client each add their full Count
            // to the total.
            count += relationship_CompanyUser_Client.Count;
            count += relationship_Client_ClientUser.Count;
            count += relationship_Client_ClientDocumentType.Count;
            count += relationship_Client_ClientLocation.Count;
            count += relationship_Client_TranscriptionTag.Count;
            count += relationship_Client_ClientLabels.Count;
            count += relationship_Client_ClientAssociateType.Count;
            count += relationship_Client_HeaderConfigurationContainer.Count;
            count += relationship_Client_ClientDocumentTypeLocation.Count;
            count += relationship_Client_ClientProblemListCategory.Count;
            count += relationship_Client_ClientPatientLetter.Count;
            count += relationship_Client_ClientSettings.Count;
            count += relationship_Client_ClientDocumentTypeGroup.Count;
            count += relationship_Client_CompanyClientRelationship.Count;
            count += relationship_Client_ClientAddressConfiguration.Count;
            // ClientUser_ClientUser links the type to itself and is counted like any other map.
            count += relationship_ClientUser_ClientUser.Count;
            count += relationship_ClientUser_ClientAssociate.Count;
            count += relationship_ClientUser_ClientUserSettings.Count;
            count += relationship_Company_Client.Count;
            count += relationship_Company_CompanyPasswordComplexitySettings.Count;
            count += relationship_Company_CompanyQAProgram.Count;
            count += relationship_Company_CompanySupportInformation.Count;
            count += relationship_CompanyUser_CompanyUserSettings.Count;
            count += relationship_CompanyUser_Company.Count;
            count += relationship_CompanyQAProgram_CompanyQACategory.Count;
            count += relationship_CompanyQAProgram_CompanyQARating.Count;
            count += relationship_ClientDocumentType_ClientDocumentTypeSettings.Count;
            count += relationship_ClientDocumentType_ClientPatientLetter.Count;
            count += relationship_ClientDocumentTypeGroup_ClientDocumentType.Count;
            // A relationship map that is not listed here is left out of the total, so any newly
            // added map needs its own line.
            count += relationship_ClientDocumentTypeGroup_ClientUser.Count;
            return count;
        }
        #region Relationship(s) between Client and CompanyUser
        /// <summary>
        /// Gets related Client from CompanyUser.
        /// </summary>
        /// <param name="sourceId">Id of the source.</param>
        /// <param name="items">Retrieved Client value.</param>
        /// <returns>True if retrieved, False otherwise.</returns>
        public bool TryGetClientsForCompanyUser(Uri sourceId, out IEnumerable<Client> items)
            => TryGetEntitiesFromRelationship(relationship_CompanyUser_Client, entitiesClient, sourceId, out items);
        /// <summary>
        /// Sets related Client to the CompanyUser.
        /// </summary>
        /// <param name="source">CompanyUser to set Client for.</param>
        /// <param name="items">Client to set to CompanyUser.</param>
        public void SetClientsForCompanyUser(CompanyUser source, IEnumerable<Client> items)
            => relationship_CompanyUser_Client[source.Id] = items.Select(i => i.Id).ToList();
        #endregion

        #region Relationship(s) between ClientUser and Client
        /// <summary>
        /// Gets related ClientUser from Client.
        /// </summary>
        /// <param name="sourceId">Id of the source.</param>
        /// <param name="items">Retrieved ClientUser value.</param>
        /// <returns>True if retrieved, False otherwise.</returns>
        public bool TryGetClientUsersForClient(Uri sourceId, out IEnumerable<ClientUser> items)
            => TryGetEntitiesFromRelationship(relationship_Client_ClientUser, entitiesClientUser, sourceId, out items);
        /// <summary>
        /// Sets related ClientUser to the Client.
        /// </summary>
        /// <param name="source">Client to set ClientUser for.</param>
        /// <param name="items">ClientUser to set to Client.</param>
        public void SetClientUsersForClient(Client source, IEnumerable<ClientUser> items)
            => relationship_Client_ClientUser[source.Id] = items.Select(i => i.Id).ToList();
        #endregion

        #region Relationship(s) between ClientDocumentType and Client
        /// <summary>
        /// Gets related ClientDocumentType from Client.
        /// </summary>
        /// <param name="sourceId">Id of the source.</param>
        /// <param name="items">Retrieved ClientDocumentType value.</param>
        /// <returns>True if retrieved, False otherwise.</returns>
        public bool TryGetClientDocumentTypesForClient(Uri sourceId, out IEnumerable<ClientDocumentType> items)
            => TryGetEntitiesFromRelationship(relationship_Client_ClientDocumentType, entitiesClientDocumentType, sourceId, out items);
        /// <summary>
        /// Sets related ClientDocumentType to the Client.
        /// </summary>
        /// <param name="source">Client to set ClientDocumentType for.</param>
        /// <param name="items">ClientDocumentType to set to Client.</param>
        public void SetClientDocumentTypesForClient(Client source, IEnumerable<ClientDocumentType> items)
            => relationship_Client_ClientDocumentType[source.Id] = items.Select(i => i.Id).ToList();
        #endregion

        #region Relationship(s) between ClientLocation and Client
        /// <summary>
        /// Gets related ClientLocation from Client.
        /// </summary>
        /// <param name="sourceId">Id of the source.</param>
        /// <param name="items">Retrieved ClientLocation value.</param>
        /// <returns>True if retrieved, False otherwise.</returns>
        public bool TryGetClientLocationsForClient(Uri sourceId, out IEnumerable<ClientLocation> items)
            => TryGetEntitiesFromRelationship(relationship_Client_ClientLocation, entitiesClientLocation, sourceId, out items);
        /// <summary>
        /// Sets related ClientLocation to the Client.
        /// </summary>
        /// <param name="source">Client to set ClientLocation for.</param>
        /// <param name="items">ClientLocation to set to Client.</param>
        public void SetClientLocationsForClient(Client source, IEnumerable<ClientLocation> items)
            => relationship_Client_ClientLocation[source.Id] = items.Select(i => i.Id).ToList();
        #endregion

        #region Relationship(s) between TranscriptionTag and Client
        /// <summary>
        /// Gets related TranscriptionTag from Client.
        /// </summary>
        /// <param name="sourceId">Id of the source.</param>
        /// <param name="items">Retrieved TranscriptionTag value.</param>
        /// <returns>True if retrieved, False otherwise.</returns>
        public bool TryGetTranscriptionTagsForClient(Uri sourceId, out IEnumerable<TranscriptionTag> items)
            => TryGetEntitiesFromRelationship(relationship_Client_TranscriptionTag, entitiesTranscriptionTag, sourceId, out items);
        #endregion
    }
}
