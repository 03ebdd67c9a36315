/*
 * Converts the subsystem's one-to-many relationship dictionaries to and from XML, and exposes two
 * composite relationships keyed by a pair of ids. On write, each dictionary becomes a Relationship
 * element with a Name attribute, one Item per key with an Id attribute, and nested Item elements
 * holding the related ids as text. On read, DeserializeRelationshipItemsAsync walks the Items of
 * one Relationship and hands each to DeserializeRelationshipItemsItemRelatedItemsAsync, which maps
 * the name back to the writer's dictionary. Each reading method needs the caller's XmlReader on a
 * start element and leaves it past the end tag it consumed.
 */
using Solridex.InScribe.Subsystems.Database.Entities;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Xml;
using System.Xml.Schema;

namespace Solridex.InScribe.Subsystems.Database
{
    public partial class DatabaseSubsystem
    {
        /// <summary>
        /// Reads the children of the element the reader is on, one Item per source id, and returns
        /// with the reader past that element's end tag. Each Item in NS_DATABASE is handed over
        /// with its Id, other elements are skipped whole, and text, whitespace or comments between
        /// them are passed over. For example, a container holding Item Id=A and Item Id=B makes two
        /// calls, one per source id, in document order.
        /// </summary>
        private async Task DeserializeRelationshipItemsAsync(string relationshipName, XmlReader xmlReader)
        {
            // IsStartElement first moves to content, skipping whitespace, comments and processing
            // instructions, so the reader may advance here; anything other than an element at that
            // point is rejected.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // IsEmptyElement must be captured before Read, because afterwards it describes the
            // next node instead of this one; a self-closing container has no end tag, so looping
            // on would consume its siblings.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Read returning false means the stream ended; in both cases there is nothing to
            // collect.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }

            // The loop has no counter; each branch moves the reader forward, and only the
            // container's own end tag ends it.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Both local name and namespace must match; an Item element in another
                        // namespace falls through to Skip.
                        if (xmlReader.LocalName == "Item" && xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            // GetAttribute returns null when Id is absent, and the Uri constructor
                            // then throws; a relative or malformed value also throws, because this
                            // constructor accepts only absolute URIs.
                            Uri id = new(xmlReader.GetAttribute("Id"));

                            // The reader is still on this Item's start tag; the callee consumes
                            // the whole Item, end tag included, or the self-closing tag alone, so
                            // the next pass of the switch sees the following sibling.
                            await DeserializeRelationshipItemsItemRelatedItemsAsync(relationshipName, id, xmlReader);
                        }
                        else
                        {
                            // Skip moves past the whole unknown element with all its descendants,
                            // so nested content never reaches the switch.
                            xmlReader.Skip();
                        }
                        break;
                    // An end tag at this depth closes the container; ReadEndElement consumes it so
                    // the caller resumes at the next sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    default:
                        // SkipAsync on a non-element node such as whitespace or text advances one
                        // node. For readers from XmlReader.Create, SkipAsync throws unless async
                        // was enabled in the reader settings.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Collects the related ids inside one source Item and stores them under id in the
        /// dictionary chosen by relationshipName. The reader must be on the Item start tag; each
        /// nested Item gives one URI from its text. Example: Item Id=A containing Item B and Item C
        /// leaves the chosen dictionary mapping A to the list B, C.
        /// </summary>
        private async Task DeserializeRelationshipItemsItemRelatedItemsAsync(string relationshipName, Uri id, XmlReader xmlReader)
        {
            Dictionary<Uri, IEnumerable<Uri>> relationship;
            // The name picks the dictionary; the chain holds the same names, in the same order,
            // that WriteRelationshipsAsync emits, so a relationship added to the writer needs a
            // matching branch here or reading it back throws below. The lookup runs before any
            // reading, so an unknown name throws with the reader still on the Item start tag.
            if (relationshipName == "CompanyUser_Client")
                relationship = relationship_CompanyUser_Client;
            else if (relationshipName == "Client_ClientUser")
                relationship = relationship_Client_ClientUser;
            else if (relationshipName == "Client_ClientDocumentType")
                relationship = relationship_Client_ClientDocumentType;
            else if (relationshipName == "Client_ClientLocation")
                relationship = relationship_Client_ClientLocation;
            else if (relationshipName == "Client_TranscriptionTag")
                relationship = relationship_Client_TranscriptionTag;
            else if (relationshipName == "Client_ClientLabels")
                relationship = relationship_Client_ClientLabels;
            else if (relationshipName == "Client_ClientAssociateType")
                relationship = relationship_Client_ClientAssociateType;
            else if (relationshipName == "Client_HeaderConfigurationContainer")
                relationship = relationship_Client_HeaderConfigurationContainer;
            else if (relationshipName == "Client_ClientDocumentTypeLocation")
                relationship = relationship_Client_ClientDocumentTypeLocation;
            else if (relationshipName == "Client_ClientProblemListCategory")
                relationship = relationship_Client_ClientProblemListCategory;
            else if (relationshipName == "Client_ClientPatientLetter")
                relationship = relationship_Client_ClientPatientLetter;
            else if (relationshipName == "Client_ClientSettings")
                relationship = relationship_Client_ClientSettings;
            else if (relationshipName == "Client_ClientDocumentTypeGroup")
                relationship = relationship_Client_ClientDocumentTypeGroup;
            else if (relationshipName == "Client_CompanyClientRelationship")
                relationship = relationship_Client_CompanyClientRelationship;
            else if (relationshipName == "Client_ClientAddressConfiguration")
                relationship = relationship_Client_ClientAddressConfiguration;
            else if (relationshipName == "ClientUser_ClientUser")
                relationship = relationship_ClientUser_ClientUser;
            else if (relationshipName == "ClientUser_ClientAssociate")
                relationship = relationship_ClientUser_ClientAssociate;
            else if (relationshipName == "ClientUser_ClientUserSettings")
                relationship = relationship_ClientUser_ClientUserSettings;
            else if (relationshipName == "Company_Client")
                relationship = relationship_Company_Client;
            else if (relationshipName == "Company_CompanyPasswordComplexitySettings")
                relationship = relationship_Company_CompanyPasswordComplexitySettings;
            else if (relationshipName == "Company_CompanyQAProgram")
                relationship = relationship_Company_CompanyQAProgram;
            else if (relationshipName == "Company_CompanySupportInformation")
                relationship = relationship_Company_CompanySupportInformation;
            else if (relationshipName == "CompanyUser_CompanyUserSettings")
                relationship = relationship_CompanyUser_CompanyUserSettings;
            else if (relationshipName == "CompanyUser_Company")
                relationship = relationship_CompanyUser_Company;
            else if (relationshipName == "CompanyQAProgram_CompanyQACategory")
                relationship = relationship_CompanyQAProgram_CompanyQACategory;
            else if (relationshipName == "CompanyQAProgram_CompanyQARating")
                relationship = relationship_CompanyQAProgram_CompanyQARating;
            else if (relationshipName == "ClientDocumentType_ClientDocumentTypeSettings")
                relationship = relationship_ClientDocumentType_ClientDocumentTypeSettings;
            else if (relationshipName == "ClientDocumentType_ClientPatientLetter")
                relationship = relationship_ClientDocumentType_ClientPatientLetter;
            else if (relationshipName == "ClientDocumentTypeGroup_ClientDocumentType")
                relationship = relationship_ClientDocumentTypeGroup_ClientDocumentType;
            else if (relationshipName == "ClientDocumentTypeGroup_ClientUser")
                relationship = relationship_ClientDocumentTypeGroup_ClientUser;
            else
                throw new InvalidOperationException($"No such relationship: {relationshipName}");

                // A fresh list per source id, stored as the dictionary value once the closing tag
                // is reached.
                List<Uri> items = new();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // A self-closing Item returns here before the store at the closing tag, so a source id
            // with no related ids gets no entry, and any entry already held for id is left as it
            // was.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only Item children in NS_DATABASE count as related ids; any other child
                        // element is skipped whole.
                        if (xmlReader.LocalName == "Item" && xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            // ReadElementContentAsString returns the text of a simple element and
                            // moves past its end tag, so no extra Read is needed; it throws if the
                            // element has child elements, and empty text makes the Uri constructor
                            // throw.
                            Uri item = new(xmlReader.ReadElementContentAsString());
                            // Duplicates are kept: B listed twice yields two entries in the list.
                            items.Add(item);
                        }
                        else
                        {
                            xmlReader.Skip();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Assignment rather than Add, so a second Item with the same Id replaces
                        // the first one's list instead of throwing or merging.
                        relationship[id] = items;
                        return;
                    default:
                        // Text or whitespace between nested Items is stepped over one node at a
                        // time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes each one-to-many relationship dictionary as a Relationship element in the shape
        /// the readers above parse: an Item with an Id attribute per key and one text Item per
        /// related id. Example: a dictionary mapping A to B and C writes Relationship Name=...,
        /// Item Id=A, Item B, Item C, then the two end tags. The work is synchronous; the returned
        /// task is already complete when the method returns.
        /// </summary>
        private Task WriteRelationshipsAsync(XmlWriter xmlWriter)
        {
            DatabaseXmlObjectSerializer xmlObjectSerializer = new DatabaseXmlObjectSerializer();

            // All elements go into NS_DATABASE, the namespace the readers require on every Item.
            string ns = NS_DATABASE;
            // A Relationship element is written even for an empty dictionary; the reader accepts
            // that self-closing form and returns at once.
            xmlWriter.WriteStartElement("Relationship", ns);
            // This Name value must match a branch in
            // DeserializeRelationshipItemsItemRelatedItemsAsync exactly, or reading the output
            // back throws.
            xmlWriter.WriteAttributeString("Name", "CompanyUser_Client");
            // Entry order follows dictionary enumeration; the reader stores each key by
            // assignment, and dictionary keys are distinct, so order does not change the result.
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_CompanyUser_Client)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                // A key whose sequence is empty still gets an Item, written self-closing with no
                // children; on reading, that empty Item leaves the key out.
                foreach (Uri i in kvp.Value)
                {
                    // Each related id becomes a text-only Item, the form
                    // ReadElementContentAsString expects; ToString is called on every element, so
                    // a null entry in the sequence throws here.
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                // Closes the per-key Item; on reading, this end tag is what triggers the store of
                // the collected list.
                xmlWriter.WriteEndElement();
            }
            // Closes the Relationship; the container reader returns on this end tag.
            xmlWriter.WriteEndElement();

            // Each following block repeats the same pattern for one dictionary, matching the
            // reader's name chain entry for entry.
            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientUser");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientUser)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientDocumentType");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientDocumentType)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientLocation");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientLocation)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_TranscriptionTag");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_TranscriptionTag)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientLabels");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientLabels)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientAssociateType");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientAssociateType)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_HeaderConfigurationContainer");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_HeaderConfigurationContainer)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientDocumentTypeLocation");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientDocumentTypeLocation)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientProblemListCategory");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientProblemListCategory)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientPatientLetter");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientPatientLetter)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientSettings");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientSettings)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientDocumentTypeGroup");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientDocumentTypeGroup)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_CompanyClientRelationship");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_CompanyClientRelationship)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Client_ClientAddressConfiguration");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Client_ClientAddressConfiguration)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientUser_ClientUser");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientUser_ClientUser)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientUser_ClientAssociate");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientUser_ClientAssociate)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientUser_ClientUserSettings");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientUser_ClientUserSettings)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Company_Client");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Company_Client)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Company_CompanyPasswordComplexitySettings");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Company_CompanyPasswordComplexitySettings)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Company_CompanyQAProgram");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Company_CompanyQAProgram)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "Company_CompanySupportInformation");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_Company_CompanySupportInformation)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "CompanyUser_CompanyUserSettings");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_CompanyUser_CompanyUserSettings)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "CompanyUser_Company");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_CompanyUser_Company)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "CompanyQAProgram_CompanyQACategory");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_CompanyQAProgram_CompanyQACategory)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "CompanyQAProgram_CompanyQARating");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_CompanyQAProgram_CompanyQARating)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientDocumentType_ClientDocumentTypeSettings");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientDocumentType_ClientDocumentTypeSettings)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientDocumentType_ClientPatientLetter");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientDocumentType_ClientPatientLetter)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientDocumentTypeGroup_ClientDocumentType");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientDocumentTypeGroup_ClientDocumentType)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Relationship", ns);
            xmlWriter.WriteAttributeString("Name", "ClientDocumentTypeGroup_ClientUser");
            foreach (KeyValuePair<Uri, IEnumerable<Uri>> kvp in relationship_ClientDocumentTypeGroup_ClientUser)
            {
                xmlWriter.WriteStartElement("Item", ns);
                xmlWriter.WriteAttributeString("Id", kvp.Key.ToString());
                foreach (Uri i in kvp.Value)
                {
                    xmlWriter.WriteElementString("Item", ns, i.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            // Task.FromResult(0) serves as an already-completed Task; its int result is not
            // visible through the Task return type.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Counts entries, that is distinct (first id, second id) pairs, across both composite
        /// dictionaries, not the related ids inside their lists. Example: 3 program pairs holding 7
        /// ids in total plus 2 pool-settings pairs gives 5.
        /// </summary>
        private int GetCompositeRelationshipCount()
        {
            int count = 0;
            count += compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram.Count;
            count += compositeRelationship_CompanyUser_Client_ClientPoolSettings.Count;
            return count;
        }

        #region CompositeRelationship: CompanyUser_Client_ClientDocumentTypeProgram
        /// <summary>
        /// Looks up the programs related to one (source1Id, source2Id) pair. The key is built in
        /// that order, and Tuple equality compares component by component, so swapping the ids
        /// looks up a different entry. The lookup itself is done by
        /// TryGetEntitiesFromCompositeRelationship, given both the id map and the
        /// entitiesClientDocumentTypeProgram collection.
        /// </summary>
        public bool TryGetClientDocumentTypeProgramsForCompanyUserAndClient(Uri source1Id, Uri source2Id, out IEnumerable<ClientDocumentTypeProgram> items)
        {
            return TryGetEntitiesFromCompositeRelationship(compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram,
                entitiesClientDocumentTypeProgram, Tuple.Create(source1Id, source2Id), out items);
        }

        /// <summary>
        /// Records the programs for one user and client pair as a list of ids only. ToList runs at
        /// once, so later changes to the items sequence do not reach the stored list, and any
        /// earlier list for the same pair is replaced. A null source1, source2 or items, or a null
        /// element in items, throws before anything is stored.
        /// </summary>
        public void SetClientDocumentTypeProgramsForCompanyUserAndClient(CompanyUser source1, Client source2, IEnumerable<ClientDocumentTypeProgram> items)
        {
            // Same (CompanyUser id, Client id) order as the getter, so a value set here is found
            // with the user id as source1Id and the client id as source2Id.
            Tuple<Uri, Uri> key = Tuple.Create(source1.Id, source2.Id);
            compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram[key] = items.Select(i => i.Id).ToList();
        }
        #endregion CompositeRelationship: CompanyUser_Client_ClientDocumentTypeProgram

        #region CompositeRelationship: CompanyUser_Client_ClientPoolSettings
        /// <summary>
        /// Treats the composite map as holding one pool-settings entity per pair: only the first
        /// entity the lookup yields is returned.
        /// </summary>
        public bool TryGetClientPoolSettingsForCompanyUserAndClient(Uri source1Id, Uri source2Id, out ClientPoolSettings item)
        {
            if (TryGetEntitiesFromCompositeRelationship(compositeRelationship_CompanyUser_Client_ClientPoolSettings,
                entitiesClientPoolSettings, Tuple.Create(source1Id, source2Id), out IEnumerable<ClientPoolSettings> items))
            {
                // FirstOrDefault yields null for an empty sequence, so a pair whose list is empty,
                // or whose first entity is null, reports false even though the lookup succeeded.
                item = items.FirstOrDefault();
                return item != null;
            }

            // The out parameter must be assigned on every path; null goes with false.
            item = null;
            return false;
        }

        /// <summary>
        /// Stores the single settings id as a one-element list, replacing any earlier list for the
        /// pair; item.Id is read first, so a null item throws before the store.
        /// </summary>
        public void SetClientPoolSettingsForCompanyUserAndClient(CompanyUser source1, Client source2, ClientPoolSettings item)
        {
            Tuple<Uri, Uri> key = Tuple.Create(source1.Id, source2.Id);
            compositeRelationship_CompanyUser_Client_ClientPoolSettings[key] = new List<Uri>() { item.Id };
        }
        #endregion CompositeRelationship: CompanyUser_Client_ClientPoolSettings

        #region Deserialization of Composite Relationships

        /// <summary>
        /// Composite counterpart of DeserializeRelationshipItemsAsync with the same reader
        /// handling, except that each Item carries two source ids, Id1 and Id2, instead of one Id.
        /// The reader must be on the container's start tag and is left past its end tag. Example:
        /// Item Id1=A Id2=B passes A and B together with the name to the per-item method.
        /// </summary>
        private async Task DeserializeCompositeRelationshipItemsAsync(string compositeRelationshipName, XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // Captured before Read for the same reason as in the single-key reader: a self-closing
            // container has no end tag to wait for.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Same filter as the single-key reader: Item in NS_DATABASE is processed,
                        // other elements are skipped whole.
                        if (xmlReader.LocalName == "Item" && xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            // Both attributes are required; an absent, relative or malformed value
                            // throws from the Uri constructor before anything is passed on.
                            Uri id1 = new(xmlReader.GetAttribute("Id1"));
                            Uri id2 = new(xmlReader.GetAttribute("Id2"));

                            // This loop relies on the call leaving the reader past the Item's end
                            // tag; stopping inside the Item would make its nested children be read
                            // here as siblings.
                            await DeserializeCompositeRelationshipItemsItemRelatedItemsAsync(compositeRelationshipName, id1, id2, xmlReader);
                        }
                        else
                        {
                            xmlReader.Skip();
                        }
                        break;
                    // End of the container; it is consumed so the caller continues at the next
                    // sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    default:
                        // Non-element nodes between Items are stepped over, with the same
                        // async-reader requirement as above.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        #endregion
    }
}
