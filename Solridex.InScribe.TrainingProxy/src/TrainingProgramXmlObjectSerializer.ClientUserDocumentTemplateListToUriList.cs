/*
 * Converts lists of training-proxy entities to and from XML, one nested class per item type. Each
 * nested class implements the list form of IXmlSerializer and handles only the list layer: the
 * items inside the list element. For each item it casts its parent
 * TrainingProgramXmlObjectSerializer to the single-item IXmlSerializer<T> and hands the item to
 * it. On output, it writes a start tag per item, and one end tag after the loop. On input, it
 * reads the list's start tag, collects every child that has the expected name in the Training
 * namespace, and skips every other node until it reaches and consumes the list's end tag.
 */
using Solridex.Core;
using Xml = System.Xml;

namespace Solridex.InScribe.TrainingProxy {
public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Program>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Client>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Location>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Author>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientLabels>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientSettings>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.AuthorSettings>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Company>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyUser>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDictationTemplate>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientTemplateContent>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyPasswordComplexitySettings>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CDAOptions>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CDASection>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientPatient>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientAssociate>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientAssociateType>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration>, IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyUserContactInfo> {
  // Internals

  private partial class __InternalSerializer21 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>> {
    /// <summary>
    /// Writes only the children of a list element, so the caller must already have opened that
    /// element on the writer. Each non-null item gets its own start tag and is then passed to the
    /// parent's single-item serializer. A null list makes the foreach throw a
    /// NullReferenceException before anything but the namespace declaration is written.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate> element, global::System.Xml.XmlWriter xmlWriter) {
      // LookupPrefix returns null when no prefix is bound to the Training namespace in the current
      // scope. In that case the namespace is declared as an attribute on the element that is
      // currently open. When an outer element has already bound it, the declaration is skipped and
      // nothing is repeated.
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        // Produces xmlns:Training="…" on the open element, so the item elements below it can use
        // the Training prefix.
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      // Null entries are dropped without writing anything. A list holding [a, null, b] therefore
      // writes two ClientUserDocumentTemplate elements and reads back as a list of two.
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate e in element) {
        if (e != null) {
          // The item's start tag is written here, but its end tag is not. Whatever the item
          // serializer writes lands inside this element.
          xmlWriter.WriteStartElement("ClientUserDocumentTemplate", NAMESPACE_Training);
          // The cast selects the parent's explicit ClientUserDocumentTemplate implementation. The
          // item is serialized before the loop moves on, so items are written one after another in
          // list order.
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      // Closes whichever element is open on the writer once the loop finishes. The tag balance
      // therefore depends on the caller having opened the list element and on the item serializer.
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Expects the reader on, or before, the list element's start tag, and returns the items in
    /// document order. The wrapper element's own name and namespace are never checked. For example,
    /// &lt;Any&gt;&lt;Training:ClientUserDocumentTemplate/&gt;&lt;Other/&gt;&lt;/Any&gt; yields one
    /// item, and Other is skipped.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>();
      // IsStartElement skips whitespace, comments and processing instructions to reach content. If
      // that content is not a start tag, such as text or an end tag, the method throws instead of
      // returning an empty list.
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      // This is captured before Read because Read moves the reader off the start tag. After the
      // move, IsEmptyElement would describe the next node instead.
      bool isEmptyElement = xmlReader.IsEmptyElement;
      // For a self-closing list element like <List/>, Read has already moved past it, so the empty
      // list comes back with the reader after the element. A Read that returns false means the
      // input ended, which also yields an empty list.
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      // Each pass handles the current child node. The loop exits only through the end-tag case or
      // an exception.
      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            // An element must match on both namespace URI and local name. An element with the
            // expected name in another namespace, or with no namespace, is skipped like any
            // unknown element.
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              if (xmlReader.LocalName == "ClientUserDocumentTemplate") {
                // The reader is left on the item's start tag for the item serializer. Any null the
                // item serializer returns is added to the list unchanged.
                global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                // Continues without reading further, so the item deserializer must leave the
                // reader past the item. Otherwise the same start tag would be handled again on the
                // next pass.
                continue;
              }
            }
            // SkipAsync on an element skips it together with all of its children. This drops
            // unknown or foreign-namespace siblings while keeping the known items.
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            // The first end tag at this level belongs to the list element, because every child
            // element was consumed whole above. ReadEndElement moves the reader past it, ready for
            // the caller's next node.
            xmlReader.ReadEndElement();
            return data;
          }
        }
        // Text, CDATA, whitespace, comments and other non-element nodes between items are stepped
        // over one at a time.
        await xmlReader.SkipAsync();
      }
    }
  }
  // Same list layer for CompanyClientRelationship items, written and read as
  // CompanyClientRelationship elements in the Training namespace.
  private class __InternalSerializer22 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>> {
    /// <summary>
    /// The outer serializer that each item is handed to. It is set once in the constructor and
    /// never changed here.
    /// </summary>
    private TrainingProgramXmlObjectSerializer parent;

    /// <summary>
    /// The parent must be the instance whose single-item implementations should handle the items. A
    /// null parent would fail only when the first item is processed.
    /// </summary>
    public __InternalSerializer22(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// Writes a CompanyClientRelationship start tag per non-null item. The single end tag after the
    /// loop closes whatever element is then open.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship e in element) {
        if (e != null) {
          xmlWriter.WriteStartElement("CompanyClientRelationship", NAMESPACE_Training);
          // Delegates to the parent's explicit CompanyClientRelationship implementation, one item
          // at a time in list order.
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Accepts any start element as the list wrapper. It returns an empty list for a self-closing
    /// wrapper, and it throws InvalidOperationException when the reader does not reach a start tag.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // Only CompanyClientRelationship elements in the Training namespace become items.
              // Every other child element is skipped whole below.
              if (xmlReader.LocalName == "CompanyClientRelationship") {
                global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            // Consumes the wrapper's end tag, so the reader ends past the whole list.
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for DocumentType items, using the element name DocumentType in both directions.
  private class __InternalSerializer23 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer23(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// A list of three DocumentType objects, one of them null, produces two DocumentType child
    /// elements, each filled by the parent's item serializer.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.DocumentType e in element) {
        if (e != null) {
          xmlWriter.WriteStartElement("DocumentType", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// The reader must be on, or before, a start tag. The wrapper's name is not checked, and
    /// unmatched children are skipped.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      // This is read before Read moves the reader off the start tag, so it still describes the
      // wrapper.
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // This name must match the one used by SerializeAsync above for a list to read back.
              if (xmlReader.LocalName == "DocumentType") {
                global::Solridex.InScribe.TrainingProxy.Entities.DocumentType item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.DocumentType>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for DocumentTypeSettings items, each written and read as a DocumentTypeSettings
  // element.
  private class __InternalSerializer24 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer24(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// The namespace is declared only when no prefix for it is in scope. Null items are left out,
    /// and the closing WriteEndElement ends the element open at that point.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings e in element) {
        if (e != null) {
          xmlWriter.WriteStartElement("DocumentTypeSettings", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Items are returned in document order, with non-matching elements, text and comments between
    /// them ignored.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // A DocumentTypeSettings element in another namespace does not match and is skipped
              // rather than deserialized.
              if (xmlReader.LocalName == "DocumentTypeSettings") {
                global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for HeaderConfigurationContainer items. The XML element name is
  // HeaderConfiguration, not the type name.
  private class __InternalSerializer25 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer25(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// Each non-null HeaderConfigurationContainer is written inside a HeaderConfiguration element.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer e in element) {
        if (e != null) {
          // The element name differs from the type name, and DeserializeAsync below matches the
          // same HeaderConfiguration name, so both directions stay in step.
          xmlWriter.WriteStartElement("HeaderConfiguration", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Collects HeaderConfiguration children of the current start element into
    /// HeaderConfigurationContainer objects.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // A child named HeaderConfigurationContainer would not match here and would be
              // skipped.
              if (xmlReader.LocalName == "HeaderConfiguration") {
                global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for Lesson items, each written and read as a Lesson element in the Training
  // namespace.
  private class __InternalSerializer26 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer26(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// Lessons are written in list order, so the order of Lesson elements matches the list, minus
    /// any null entries.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Lesson> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.Lesson e in element) {
        if (e != null) {
          xmlWriter.WriteStartElement("Lesson", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// For &lt;L&gt;&lt;Training:Lesson/&gt;&lt;Training:Lesson/&gt;&lt;/L&gt; with the Training
    /// prefix bound, this returns two lessons and leaves the reader after &lt;/L&gt;.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // Only Lesson elements are delegated to the parent. Each call must consume its
              // element so the loop can advance.
              if (xmlReader.LocalName == "Lesson") {
                global::Solridex.InScribe.TrainingProxy.Entities.Lesson item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Lesson>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for Location items, using the element name Location in both directions.
  private class __InternalSerializer27 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Location>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer27(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// An empty list still gets the namespace check and the final WriteEndElement, so the caller's
    /// open element is closed with no children.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Location>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Location> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.Location e in element) {
        if (e != null) {
          xmlWriter.WriteStartElement("Location", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Location>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// A wrapper that has only whitespace or comments inside comes back as an empty list after its
    /// end tag is consumed.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Location>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Location>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.Location>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // A Location element in the Training namespace is the only child turned into an
              // item.
              if (xmlReader.LocalName == "Location") {
                global::Solridex.InScribe.TrainingProxy.Entities.Location item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.Location>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for TranscriptionTag items, each stored as a TranscriptionTag element.
  private class __InternalSerializer28 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer28(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// Delegates each non-null TranscriptionTag to the parent after opening its element. Nulls
    /// leave no trace in the output.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag e in element) {
        if (e != null) {
          xmlWriter.WriteStartElement("TranscriptionTag", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Repeated TranscriptionTag elements are all kept, including duplicates, in the order they
    /// appear.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // Elements are compared by local name and namespace URI, so the prefix used in the
              // document does not matter.
              if (xmlReader.LocalName == "TranscriptionTag") {
                global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  // List layer for WorkItem items. Each item appears in XML as a PoolItem element, not under the
  // type name.
  private class __InternalSerializer29 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>> {
    private TrainingProgramXmlObjectSerializer parent;

    public __InternalSerializer29(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }

    /// <summary>
    /// Writes one PoolItem element per non-null WorkItem, with content supplied by the parent's
    /// WorkItem serializer.
    /// </summary>
    async global::System.Threading.Tasks.Task global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>>.SerializeAsync(global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem> element, global::System.Xml.XmlWriter xmlWriter) {
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
      }
      foreach (global::Solridex.InScribe.TrainingProxy.Entities.WorkItem e in element) {
        if (e != null) {
          // The element name here and the one matched in DeserializeAsync must stay identical for
          // a list to read back.
          xmlWriter.WriteStartElement("PoolItem", NAMESPACE_Training);
          await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>)parent).SerializeAsync(e, xmlWriter);
        }
      }
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Turns PoolItem children of the current start element into WorkItem objects. A child named
    /// WorkItem would be skipped.
    /// </summary>
    async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>> global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>>.DeserializeAsync(global::System.Xml.XmlReader xmlReader) {
      var data = new global::System.Collections.Generic.List<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>();
      if(!xmlReader.IsStartElement()) {
        throw new global::System.InvalidOperationException();
      }
      bool isEmptyElement = xmlReader.IsEmptyElement;
      if (xmlReader.Read() == false || isEmptyElement) {
        return data;
      }

      while (true) {
        switch (xmlReader.NodeType) {
          case global::System.Xml.XmlNodeType.Element: {
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              // Matches the PoolItem name written by SerializeAsync above.
              if (xmlReader.LocalName == "PoolItem") {
                global::Solridex.InScribe.TrainingProxy.Entities.WorkItem item = await ((global::Solridex.Core.IXmlSerializer<global::Solridex.InScribe.TrainingProxy.Entities.WorkItem>)parent).DeserializeAsync(xmlReader);
                data.Add(item);
                continue;
              }
            }
            await xmlReader.SkipAsync();
            continue;
          }

          case global::System.Xml.XmlNodeType.EndElement: {
            xmlReader.ReadEndElement();
            return data;
          }
        }
        await xmlReader.SkipAsync();
      }
    }
  }
  private partial class __InternalSerializer30 : global::Solridex.Core.IXmlSerializer<global::System.Collections.Generic.List<global::System.Uri>> {
    /// <summary>
    /// The outer serializer that this List&lt;Uri&gt; serializer works with. It is set once by the
    /// constructor below.
    /// </summary>
    private TrainingProgramXmlObjectSerializer parent;

    /// <summary>
    /// Stores the parent reference so the List&lt;Uri&gt; serializer can reach the outer
    /// serializer's members.
    /// </summary>
    public __InternalSerializer30(TrainingProgramXmlObjectSerializer parent) {
      this.parent = parent;
    }
  }
}
}
