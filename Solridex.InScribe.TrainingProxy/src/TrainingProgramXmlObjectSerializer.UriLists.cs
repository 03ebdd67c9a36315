/*
 * Writes and reads lists of Uri values as XML in the Training namespace, with one nested
 * serializer for each child element name: DocumentType, Author, User, AssociateType and Client.
 * Each SerializeAsync expects the caller to have already opened the wrapper element. It declares
 * the namespace on that element if needed, writes one child per non-null Uri, then closes the
 * wrapper itself. Each DeserializeAsync starts on the wrapper's start tag, collects the children
 * whose name and namespace match, skips everything else, and consumes the wrapper's end tag before
 * returning. The five classes differ only in the child element name and in whether they keep a
 * parent reference.
 */
namespace Solridex.InScribe.TrainingProxy;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.TrainingProxy.Entities;

public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Program>, IXmlSerializer<Lesson>, IXmlSerializer<Client>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Author>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientSettings>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<AuthorSettings>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientTemplateContent>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CDAOptions>, IXmlSerializer<CDASection>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<WorkItem>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<CompanyUserContactInfo>
{
    private partial class __InternalSerializer30 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>
    {
        /// <summary>
        /// Handles the DocumentType variant. The caller must have written the wrapper's start tag
        /// and nothing after it. The namespace declaration below is an attribute, and attributes
        /// are only accepted while the start tag is still open.
        /// </summary>
        async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.SerializeAsync(global::System.Collections.Generic.List<global::System.Uri> element, global::System.Xml.XmlWriter xmlWriter)
        {
            {
                // A null prefix means no enclosing element has bound NAMESPACE_Training yet. If a
                // prefix already exists, the declaration is not written again, which avoids
                // repeating xmlns on every nested list.
                if (xmlWriter.LookupPrefix((string)NAMESPACE_Training) == null)
                {
                    // Passing "xmlns" as the prefix and "Training" as the local name emits
                    // xmlns:Training="…" on the open wrapper. The child elements written below can
                    // then reuse that prefix.
                    xmlWriter.WriteAttributeString(( string )"xmlns", ( string )"Training", ( string )default!, ( string )NAMESPACE_Training);
                }
                // Children are written in list order, and duplicates are written once per
                // occurrence, so a later read gives back the same sequence.
                foreach (System.Uri i in element)
                {
                    // Null entries produce no element at all. For example, [a, null, b] writes two
                    // DocumentType children, and reading them back yields a two-item list.
                    if (((object)i) != (null))
                    {
                        // The Uri's ToString text is passed through RemoveInvalidXmlCharacters
                        // before WriteElementString, so characters that XML cannot carry are
                        // removed from the written text.
                        xmlWriter.WriteElementString(( string )"DocumentType", ( string )NAMESPACE_Training, ( string )Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters((System.String)i.ToString()));
                    }
                }
                // This closes the wrapper that the caller opened, not anything this method
                // started. A caller that also ends the wrapper would close its parent element
                // instead.
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// The reader must be at, or just before, the wrapper element. The returned list is never
        /// null: it is empty for a self-closed wrapper or one with no matching children.
        /// </summary>
        async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::System.Uri>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
        {
            {
                global::System.Collections.Generic.List<global::System.Uri> data = null!;
                // The list is created before any check, so each early return below hands back an
                // empty list instead of null.
                data = new global::System.Collections.Generic.List<global::System.Uri>();
                // IsStartElement skips whitespace, comments and processing instructions, then
                // tests for an element start tag. Any other position, such as an end tag or text,
                // raises InvalidOperationException.
                if (!((bool)xmlReader.IsStartElement()))
                {
                    throw new System.InvalidOperationException();
                }
                // IsEmptyElement must be read now, because Read moves past the start tag. Despite
                // the name, hasValue is true when the wrapper is self-closed, as in <X/>.
                global::System.Boolean hasValue = (bool)xmlReader.IsEmptyElement;
                // Read steps into the wrapper's content. A false result means the input has ended.
                // For a self-closed wrapper there is no content and no end tag, so the reader is
                // already past it and the empty list is final.
                if (((bool)!(xmlReader.Read())) || ((bool)hasValue))
                {
                    return data;
                }
                // The loop ends only through the return on the wrapper's end tag. Every other
                // branch either consumes a node or skips one before looping again.
                while (true)
                {
                    // Non-element nodes are either the wrapper's end tag or filler such as
                    // whitespace, text or comments. Filler falls through to the skip at the bottom
                    // of the loop.
                    if (((bool)!(((System.Boolean)(xmlReader.NodeType == XmlNodeType.Element)))))
                    {
                        if (((bool)((System.Boolean)(xmlReader.NodeType == XmlNodeType.EndElement))))
                        {
                            // Nested children are consumed whole by the branches below. So the
                            // first EndElement seen at this level is the wrapper's own end tag,
                            // and reading it leaves the reader on the node after the wrapper.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    }
                    else
                    {
                        // The namespace is compared as a string against NAMESPACE_Training, so a
                        // matching local name in any other namespace is ignored.
                        if (((bool)((System.Boolean)(xmlReader.NamespaceURI == NAMESPACE_Training))))
                        {
                            if (((bool)((System.Boolean)(xmlReader.LocalName == "DocumentType"))))
                            {
                                global::System.Uri __value = default!;
                                // The loop continues straight after this call with no skip. That
                                // relies on the call moving the reader past the DocumentType
                                // element; each match adds one Uri, keeping document order and
                                // duplicates.
                                __value = global::Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                (data).Add((System.Uri)__value);
                                continue;
                            }
                            else
                            {
                                // Sibling elements in the Training namespace with other names are
                                // skipped whole, subtree included. For example,
                                // <DocumentType>u</DocumentType><Note/> gives a one-item list.
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                        else
                        {
                            // Foreign-namespace elements are skipped the same way, so extra markup
                            // from other vocabularies inside the wrapper does not break the read.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    }
                    // Reached only for non-element, non-end nodes such as whitespace between
                    // children. Skipping one node moves the loop on to the next sibling.
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
    /// <summary>
    /// Same read and write shape as the DocumentType variant, but the child elements are named
    /// Author. Unlike that variant, it takes the outer serializer in its constructor.
    /// </summary>
    private class __InternalSerializer31 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>
    {
        /// <summary>
        /// Holds the outer serializer instance handed in at construction. It is assigned once in
        /// the constructor.
        /// </summary>
        TrainingProgramXmlObjectSerializer parent = default!;
        public __InternalSerializer31(TrainingProgramXmlObjectSerializer parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The caller opens the wrapper, and this method closes it at the end. Writing an empty
        /// list still produces a valid empty wrapper, possibly carrying only the namespace
        /// declaration.
        /// </summary>
        async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.SerializeAsync(global::System.Collections.Generic.List<global::System.Uri> element, global::System.Xml.XmlWriter xmlWriter)
        {
            {
                if (xmlWriter.LookupPrefix((string)NAMESPACE_Training) == null)
                {
                    xmlWriter.WriteAttributeString(( string )"xmlns", ( string )"Training", ( string )default!, ( string )NAMESPACE_Training);
                }
                foreach (System.Uri i in element)
                {
                    if (((object)i) != (null))
                    {
                        // Each non-null Uri becomes one Author element in the Training namespace,
                        // whose text is the cleaned ToString value.
                        xmlWriter.WriteElementString(( string )"Author", ( string )NAMESPACE_Training, ( string )Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters((System.String)i.ToString()));
                    }
                }
                // The wrapper is ended here even when the list was empty or held only nulls, so
                // the start and end tags always pair up.
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// The reader must be on the wrapper's start tag. Author children are collected in order,
        /// and the wrapper's end tag is consumed before returning.
        /// </summary>
        async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::System.Uri>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
        {
            {
                global::System.Collections.Generic.List<global::System.Uri> data = null!;
                data = new global::System.Collections.Generic.List<global::System.Uri>();
                if (!((bool)xmlReader.IsStartElement()))
                {
                    throw new System.InvalidOperationException();
                }
                global::System.Boolean hasValue = (bool)xmlReader.IsEmptyElement;
                // End of input and a self-closed wrapper both return the empty list created above.
                // A list that was written empty can therefore come back as either form.
                if (((bool)!(xmlReader.Read())) || ((bool)hasValue))
                {
                    return data;
                }
                while (true)
                {
                    if (((bool)!(((System.Boolean)(xmlReader.NodeType == XmlNodeType.Element)))))
                    {
                        if (((bool)((System.Boolean)(xmlReader.NodeType == XmlNodeType.EndElement))))
                        {
                            // Consuming the end tag here lets the caller continue reading at the
                            // wrapper's next sibling.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    }
                    else
                    {
                        if (((bool)((System.Boolean)(xmlReader.NamespaceURI == NAMESPACE_Training))))
                        {
                            // Only Author elements in the Training namespace are kept. A
                            // DocumentType or User child inside this wrapper would be skipped
                            // rather than converted.
                            if (((bool)((System.Boolean)(xmlReader.LocalName == "Author"))))
                            {
                                global::System.Uri __value = default!;
                                __value = global::Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                (data).Add((System.Uri)__value);
                                continue;
                            }
                            else
                            {
                                // A non-Author child in the Training namespace is skipped as a
                                // whole subtree, so any elements nested inside it cannot be
                                // mistaken for list items.
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    }
                    // Whitespace, comments and text between Author elements are passed over one
                    // node at a time.
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
    /// <summary>
    /// Variant for lists written as User child elements, with the same wrapper handling and the
    /// same parent reference as the Author variant.
    /// </summary>
    private class __InternalSerializer32 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>
    {
        /// <summary>
        /// Set once by the constructor from the outer serializer instance.
        /// </summary>
        TrainingProgramXmlObjectSerializer parent = default!;
        public __InternalSerializer32(TrainingProgramXmlObjectSerializer parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Same contract as the other variants: start tag open on entry, wrapper closed on exit.
        /// </summary>
        async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.SerializeAsync(global::System.Collections.Generic.List<global::System.Uri> element, global::System.Xml.XmlWriter xmlWriter)
        {
            {
                if (xmlWriter.LookupPrefix((string)NAMESPACE_Training) == null)
                {
                    xmlWriter.WriteAttributeString(( string )"xmlns", ( string )"Training", ( string )default!, ( string )NAMESPACE_Training);
                }
                foreach (System.Uri i in element)
                {
                    if (((object)i) != (null))
                    {
                        // For example, a list of two non-null Uris produces two User elements
                        // under the wrapper, each holding its cleaned ToString text.
                        xmlWriter.WriteElementString(( string )"User", ( string )NAMESPACE_Training, ( string )Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters((System.String)i.ToString()));
                    }
                }
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Returns User values in document order. Input that is not positioned on a start tag
        /// throws before anything is read.
        /// </summary>
        async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::System.Uri>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
        {
            {
                global::System.Collections.Generic.List<global::System.Uri> data = null!;
                data = new global::System.Collections.Generic.List<global::System.Uri>();
                if (!((bool)xmlReader.IsStartElement()))
                {
                    throw new System.InvalidOperationException();
                }
                global::System.Boolean hasValue = (bool)xmlReader.IsEmptyElement;
                // The empty-element flag captured above is used together with Read's result. For
                // <Users/>, Read succeeds but hasValue is true, so the method returns immediately.
                if (((bool)!(xmlReader.Read())) || ((bool)hasValue))
                {
                    return data;
                }
                while (true)
                {
                    if (((bool)!(((System.Boolean)(xmlReader.NodeType == XmlNodeType.Element)))))
                    {
                        if (((bool)((System.Boolean)(xmlReader.NodeType == XmlNodeType.EndElement))))
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    }
                    else
                    {
                        if (((bool)((System.Boolean)(xmlReader.NamespaceURI == NAMESPACE_Training))))
                        {
                            // Only a User child in the Training namespace adds an item. Other
                            // names fall through to the skip branch.
                            if (((bool)((System.Boolean)(xmlReader.LocalName == "User"))))
                            {
                                global::System.Uri __value = default!;
                                __value = global::Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                (data).Add((System.Uri)__value);
                                continue;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                        else
                        {
                            // Elements outside the Training namespace are skipped even when their
                            // local name is User.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
    /// <summary>
    /// Variant whose child elements are named AssociateType. Apart from that name, it behaves like
    /// the other list serializers with a parent reference.
    /// </summary>
    private class __InternalSerializer33 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>
    {
        /// <summary>
        /// Stores the outer serializer passed to the constructor.
        /// </summary>
        TrainingProgramXmlObjectSerializer parent = default!;
        public __InternalSerializer33(TrainingProgramXmlObjectSerializer parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Writes AssociateType children into the wrapper that the caller opened, then closes that
        /// wrapper.
        /// </summary>
        async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.SerializeAsync(global::System.Collections.Generic.List<global::System.Uri> element, global::System.Xml.XmlWriter xmlWriter)
        {
            {
                if (xmlWriter.LookupPrefix((string)NAMESPACE_Training) == null)
                {
                    xmlWriter.WriteAttributeString(( string )"xmlns", ( string )"Training", ( string )default!, ( string )NAMESPACE_Training);
                }
                foreach (System.Uri i in element)
                {
                    if (((object)i) != (null))
                    {
                        // A null entry writes nothing. A list of three Uris with one null yields
                        // two AssociateType elements.
                        xmlWriter.WriteElementString(( string )"AssociateType", ( string )NAMESPACE_Training, ( string )Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters((System.String)i.ToString()));
                    }
                }
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads AssociateType children from the wrapper the reader is on and consumes the wrapper
        /// completely, end tag included.
        /// </summary>
        async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::System.Uri>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
        {
            {
                global::System.Collections.Generic.List<global::System.Uri> data = null!;
                data = new global::System.Collections.Generic.List<global::System.Uri>();
                if (!((bool)xmlReader.IsStartElement()))
                {
                    throw new System.InvalidOperationException();
                }
                global::System.Boolean hasValue = (bool)xmlReader.IsEmptyElement;
                if (((bool)!(xmlReader.Read())) || ((bool)hasValue))
                {
                    return data;
                }
                while (true)
                {
                    if (((bool)!(((System.Boolean)(xmlReader.NodeType == XmlNodeType.Element)))))
                    {
                        if (((bool)((System.Boolean)(xmlReader.NodeType == XmlNodeType.EndElement))))
                        {
                            // The wrapper's end tag is read here, and the list built so far is
                            // returned. That list may be empty if no child matched.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    }
                    else
                    {
                        if (((bool)((System.Boolean)(xmlReader.NamespaceURI == NAMESPACE_Training))))
                        {
                            if (((bool)((System.Boolean)(xmlReader.LocalName == "AssociateType"))))
                            {
                                global::System.Uri __value = default!;
                                // As in the other variants, the loop continues without skipping,
                                // so this read has to leave the reader past the AssociateType
                                // element.
                                __value = global::Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                (data).Add((System.Uri)__value);
                                continue;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                        else
                        {
                            // Elements from other namespaces are dropped without affecting the
                            // items already collected.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
    /// <summary>
    /// Variant whose child elements are named Client, with the same constructor and the same
    /// wrapper contract as the others that keep a parent reference.
    /// </summary>
    private class __InternalSerializer34 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>
    {
        /// <summary>
        /// Assigned only in the constructor, from the outer serializer.
        /// </summary>
        TrainingProgramXmlObjectSerializer parent = default!;
        public __InternalSerializer34(TrainingProgramXmlObjectSerializer parent)
        {
            this.parent = parent;
        }

        async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.SerializeAsync(global::System.Collections.Generic.List<global::System.Uri> element, global::System.Xml.XmlWriter xmlWriter)
        {
            {
                if (xmlWriter.LookupPrefix((string)NAMESPACE_Training) == null)
                {
                    xmlWriter.WriteAttributeString(( string )"xmlns", ( string )"Training", ( string )default!, ( string )NAMESPACE_Training);
                }
                foreach (System.Uri i in element)
                {
                    if (((object)i) != (null))
                    {
                        // Each non-null Uri is written as a Client element. Its text is ToString
                        // with invalid XML characters removed.
                        xmlWriter.WriteElementString(( string )"Client", ( string )NAMESPACE_Training, ( string )Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters((System.String)i.ToString()));
                    }
                }
                // Ends the caller's wrapper, so the caller must not write its own end tag for it.
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Collects Client children in order. Wrappers written by the other variants yield an empty
        /// list here, because their child names do not match.
        /// </summary>
        async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::System.Uri>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader)
        {
            {
                global::System.Collections.Generic.List<global::System.Uri> data = null!;
                data = new global::System.Collections.Generic.List<global::System.Uri>();
                if (!((bool)xmlReader.IsStartElement()))
                {
                    throw new System.InvalidOperationException();
                }
                global::System.Boolean hasValue = (bool)xmlReader.IsEmptyElement;
                // Either the input ended or the wrapper had no content. In both cases the empty
                // list is returned without entering the loop.
                if (((bool)!(xmlReader.Read())) || ((bool)hasValue))
                {
                    return data;
                }
                while (true)
                {
                    if (((bool)!(((System.Boolean)(xmlReader.NodeType == XmlNodeType.Element)))))
                    {
                        if (((bool)((System.Boolean)(xmlReader.NodeType == XmlNodeType.EndElement))))
                        {
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    }
                    else
                    {
                        if (((bool)((System.Boolean)(xmlReader.NamespaceURI == NAMESPACE_Training))))
                        {
                            // Each matching Client element adds one Uri. For example,
                            // <Clients><Client>a</Client><Client>a</Client></Clients> yields two
                            // equal entries.
                            if (((bool)((System.Boolean)(xmlReader.LocalName == "Client"))))
                            {
                                global::System.Uri __value = default!;
                                __value = global::Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
                                (data).Add((System.Uri)__value);
                                continue;
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                                continue;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    }
                    // Non-element, non-end nodes between Client children are stepped over here
                    // before the loop checks the next node.
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
}
