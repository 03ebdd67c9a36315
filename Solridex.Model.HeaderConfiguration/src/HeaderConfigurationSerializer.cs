/*
 * Converts a header configuration object graph to and from XML in one namespace, with one explicit
 * IXmlSerializer<T> implementation per model type. Each SerializeAsync expects its caller to have
 * opened the element that stands for the value, then writes that value's children and the matching
 * end tag. The one exception is a Date, Time or Moment value with data set, where closing is left
 * to the external serializer. Each DeserializeAsync expects the reader on that element's start tag
 * and leaves the reader after its end tag. Composite types call the sibling implementations by
 * casting this, lists and IData values go through nested helpers that hold a back reference, and
 * scalars go to external serializers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.Core.XmlSerializers;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Searching;
namespace Solridex.Model.HeaderConfiguration
{
	/// <summary>
	/// Every interface is implemented explicitly, so callers, and this class itself, reach a
	/// mapping only by casting to the matching IXmlSerializer&lt;T&gt;. The helper fields are
	/// assigned only in the constructor, and the methods keep no other state between calls.
	/// </summary>
	public class HeaderConfigurationSerializer :
		IXmlSerializer<Configuration>,
		IXmlSerializer<DemographicConfiguration>,
		IXmlSerializer<DemographicControl>,
		IXmlSerializer<SearchingConfiguration>,
		IXmlSerializer<Criterion>,
		IXmlSerializer<Column>,
		IXmlSerializer<Query>,
		IXmlSerializer<Row>,
		IXmlSerializer<FieldData>,
		IXmlSerializer<QueryParameterFieldData>,
		IXmlSerializer<TextData>,
		IXmlSerializer<DateData>,
		IXmlSerializer<TimeData>,
		IXmlSerializer<MomentData>,
		IXmlSerializer<IntegerData>,
		IXmlSerializer<UriData>,
		IXmlSerializer<NameData>,
		IXmlSerializer<Field>,
		IXmlSerializer<SelectionCriteria>,
		IXmlSerializer<UserField>
	{
		/// <summary>
		/// This is the namespace URI of every element written here except the children of Field and
		/// SelectionCriteria, which get no namespace argument. Reading compares NamespaceURI
		/// against it with ordinal string equality, so the URI must match exactly.
		/// </summary>
		public const string NAMESPACE_NS = "http://solridex.example/Model/HeaderConfiguration";
		/// <summary>
		/// One instance serves DemographicControl.DataType, Criterion.Type and Column.Type. Those
		/// values are never null-checked, so they are written on every call.
		/// </summary>
		private IXmlSerializer<FieldDataType> externalSerializer0;
		/// <summary>
		/// Used only for MomentData values.
		/// </summary>
		private IXmlSerializer<DateTimeOffset?> externalSerializer1;
		/// <summary>
		/// One instance serves both the Required and the ReadOnly element of a DemographicControl.
		/// </summary>
		private IXmlSerializer<bool> externalSerializer2;
		/// <summary>
		/// Used only for QueryParameterFieldData.Operator, and only when that value is not null.
		/// </summary>
		private IXmlSerializer<QueryParameterFieldDataOperator?> externalSerializer3;
		/// <summary>
		/// Used only for DateData values.
		/// </summary>
		private IXmlSerializer<DateTime?> externalSerializer4;
		/// <summary>
		/// This is the same RFC3339Serializer class as externalSerializer1, but a separate instance
		/// used through its TimeSpan? interface for TimeData.
		/// </summary>
		private IXmlSerializer<TimeSpan?> externalSerializer5;
		/// <summary>
		/// Serves FieldData.Data and writes the content of the Data wrapper as one element named
		/// after the value's concrete type.
		/// </summary>
		private IXmlSerializer<IData> internalSerializer6;
		/// <summary>
		/// Serves QueryParameterFieldData.Data and behaves exactly like internalSerializer6, as a
		/// separate instance.
		/// </summary>
		private IXmlSerializer<IData> internalSerializer7;
		/// <summary>
		/// Serves DemographicConfiguration.Controls, with each item written as a Control element.
		/// </summary>
		private IXmlSerializer<List<DemographicControl>> internalSerializer8;
		/// <summary>
		/// Serves DemographicConfiguration.Fields, where only UserField items are written or read.
		/// </summary>
		private IXmlSerializer<List<IDemographicField>> internalSerializer9;
		/// <summary>
		/// Serves Query.Columns, with each item written as a Field element.
		/// </summary>
		private IXmlSerializer<List<Field>> internalSerializer10;
		/// <summary>
		/// Serves Query.Filters, with each item written as a Filter element.
		/// </summary>
		private IXmlSerializer<List<FieldData>> internalSerializer11;
		/// <summary>
		/// Serves Row.Fields. It has the same item type as internalSerializer11 but names each item
		/// Item, so the two XML forms are not interchangeable.
		/// </summary>
		private IXmlSerializer<List<FieldData>> internalSerializer12;
		/// <summary>
		/// Serves Query.Parameters, with each item written as a Parameter element.
		/// </summary>
		private IXmlSerializer<List<QueryParameterFieldData>> internalSerializer13;
		/// <summary>
		/// Serves SearchingConfiguration.Columns, with each item written as a Column element.
		/// </summary>
		private IXmlSerializer<List<Column>> internalSerializer14;
		/// <summary>
		/// Serves SearchingConfiguration.Criteria, with each item written as a Criterion element.
		/// </summary>
		private IXmlSerializer<List<Criterion>> internalSerializer15;
		/// <summary>
		/// Serves SearchingConfiguration.ReadOnlyCriteria and is identical in behavior to
		/// internalSerializer15.
		/// </summary>
		private IXmlSerializer<List<Criterion>> internalSerializer16;
		/// <summary>
		/// Serves DemographicControl.Choices, with each string written as a Choice element.
		/// </summary>
		private IXmlSerializer<List<string>> internalSerializer17;
		/// <summary>
		/// Serves SearchingConfiguration.Sources, with each string written as a Source element.
		/// </summary>
		private IXmlSerializer<List<string>> internalSerializer18;
		/// <summary>
		/// Serves Query.Sources, with each string written as a Source element.
		/// </summary>
		private IXmlSerializer<List<string>> internalSerializer19;
		/// <summary>
		/// Serves UserField.Choices, with each string written as a Choice element.
		/// </summary>
		private IXmlSerializer<List<string>> internalSerializer20;
		/// <summary>
		/// Builds every helper up front. The nested ones receive this so that their item and
		/// variant cases can call back into the parent's explicit implementations. The parent and
		/// its helpers therefore reference each other for as long as the parent lives.
		/// </summary>
		public HeaderConfigurationSerializer()
		{
			this.externalSerializer0 = new ValidatingEnumSerializer<FieldDataType>();
			this.externalSerializer1 = new RFC3339Serializer();
			this.externalSerializer2 = new ValidatingBooleanSerializer();
			this.externalSerializer3 = new ValidatingNullableEnumSerializer<QueryParameterFieldDataOperator>();
			// The name is fully qualified because its namespace is not among the using directives.
			this.externalSerializer4 = new Solridex.InScribe.XmlSerializers.DateOnlyXmlObjectSerializer();
			this.externalSerializer5 = new RFC3339Serializer();
			// Passing this from inside the constructor is harmless here because the nested
			// constructors only store the reference and make no calls on it.
			this.internalSerializer6 = new __InternalSerializer6(this);
			this.internalSerializer7 = new __InternalSerializer7(this);
			this.internalSerializer8 = new __InternalSerializer8(this);
			this.internalSerializer9 = new __InternalSerializer9(this);
			this.internalSerializer10 = new __InternalSerializer10(this);
			this.internalSerializer11 = new __InternalSerializer11(this);
			this.internalSerializer12 = new __InternalSerializer12(this);
			this.internalSerializer13 = new __InternalSerializer13(this);
			this.internalSerializer14 = new __InternalSerializer14(this);
			this.internalSerializer15 = new __InternalSerializer15(this);
			this.internalSerializer16 = new __InternalSerializer16(this);
			this.internalSerializer17 = new __InternalSerializer17(this);
			this.internalSerializer18 = new __InternalSerializer18(this);
			this.internalSerializer19 = new __InternalSerializer19(this);
			this.internalSerializer20 = new __InternalSerializer20(this);
		}

		/// <summary>
		/// Writes the content of the Configuration element, which the caller must already have
		/// opened with WriteStartElement. The namespace declaration below is an attribute and can
		/// only be added while that start tag is still open. Children are written in a fixed order,
		/// each only when non-null, and the final WriteEndElement closes the caller's element.
		/// </summary>
		async Task IXmlSerializer<Configuration>.SerializeAsync(Configuration element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				// Writes xmlns:NS on the open start tag, so every later WriteStartElement with
				// NAMESPACE_NS can reuse the NS prefix. XmlWriter throws if an attribute is
				// written after child content, which is why this check comes before any child.
				// Nested mappings find the prefix already in scope and write nothing.
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Name != null)
			{
				// The string passes through RemoveInvalidXmlCharacters on write and nothing
				// reverses that on read. The value read back is therefore what that method
				// produced, which may differ from the original.
				xmlWriter.WriteElementString("Name", NAMESPACE_NS, element.Name.RemoveInvalidXmlCharacters());
			}

			if (element.Description != null)
			{
				xmlWriter.WriteElementString("Description", NAMESPACE_NS, element.Description.RemoveInvalidXmlCharacters());
			}

			if (element.Demographics != null)
			{
				// Only the start tag is written here. The DemographicConfiguration mapping writes
				// the children and the matching end tag, so these two calls must stay paired.
				xmlWriter.WriteStartElement("Demographics", NAMESPACE_NS);
				await ((IXmlSerializer<DemographicConfiguration>)this).SerializeAsync(element.Demographics, xmlWriter);
			}

			if (element.PatientSearching != null)
			{
				xmlWriter.WriteStartElement("PatientSearching", NAMESPACE_NS);
				// PatientSearching and ArtifactSearching share the SearchingConfiguration mapping
				// and differ only in the wrapping element name.
				await ((IXmlSerializer<SearchingConfiguration>)this).SerializeAsync(element.PatientSearching, xmlWriter);
			}

			if (element.ArtifactSearching != null)
			{
				xmlWriter.WriteStartElement("ArtifactSearching", NAMESPACE_NS);
				await ((IXmlSerializer<SearchingConfiguration>)this).SerializeAsync(element.ArtifactSearching, xmlWriter);
			}

			if (null != element.RemovedPatientTranscriptionTag)
			{
				// The Uri is stored as the text of its ToString form and is read back with
				// ReadElementContentAsUri.
				xmlWriter.WriteElementString("RemovedPatientTranscriptionTag", NAMESPACE_NS, element.RemovedPatientTranscriptionTag.ToString().RemoveInvalidXmlCharacters());
			}

			if (null != element.RemovedArtifactsTranscriptionTag)
			{
				xmlWriter.WriteElementString("RemovedArtifactsTranscriptionTag", NAMESPACE_NS, element.RemovedArtifactsTranscriptionTag.ToString().RemoveInvalidXmlCharacters());
			}

			// This end tag belongs to the element the caller opened, not to any element opened in
			// this method.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads a Configuration whose start tag is the reader's current node and returns with the
		/// reader past its end tag. Children may appear in any order. A repeated child overwrites
		/// the earlier value, and a missing child leaves its property at the new object's default.
		/// </summary>
		async Task<Configuration> IXmlSerializer<Configuration>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Configuration();
			// IsStartElement first moves past whitespace, comments and processing instructions, so
			// the reader may sit just before the start tag. An end tag, text, or end of input is
			// rejected with InvalidOperationException.
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			// Because | does not short-circuit, Read runs even for an empty <Configuration/>,
			// which moves the reader past it so the caller's loop continues with the next sibling.
			// For a non-empty element, Read lands on the first child node. A false result at end
			// of input also returns the default object.
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			// Each pass handles one node. Every branch must consume the whole node it is on, or
			// the loop would revisit that node or land inside a child's content.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Elements in other namespaces are skipped together with all of their
						// descendants.
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Name":
									{
										// ReadElementContentAsString consumes the whole Name
										// element including its end tag. It throws XmlException if
										// the element contains child elements.
										data.Name = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Description":
									{
										data.Description = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Demographics":
									{
										// The nested deserializer leaves the reader just after the
										// Demographics end tag, which lets this loop continue with
										// the next sibling.
										data.Demographics = await ((IXmlSerializer<DemographicConfiguration>)this).DeserializeAsync(xmlReader);
										break;
									}
								case "PatientSearching":
									{
										data.PatientSearching = await ((IXmlSerializer<SearchingConfiguration>)this).DeserializeAsync(xmlReader);
										break;
									}
								case "ArtifactSearching":
									{
										data.ArtifactSearching = await ((IXmlSerializer<SearchingConfiguration>)this).DeserializeAsync(xmlReader);
										break;
									}
								case "RemovedPatientTranscriptionTag":
									{
										// A missing tag leaves the property at the default of a
										// new Configuration.
										data.RemovedPatientTranscriptionTag = xmlReader.ReadElementContentAsUri();
										break;
									}
								case "RemovedArtifactsTranscriptionTag":
									{
										data.RemovedArtifactsTranscriptionTag = xmlReader.ReadElementContentAsUri();
										break;
									}
								default:
									{
										// Unknown element names in the namespace are skipped, so a
										// document with extra children still loads.
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					// Only the end tag of the Configuration element itself can be reached here,
					// because each child is consumed whole. ReadEndElement moves past it and ends
					// the read.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					// Text, whitespace, comments and other non-element nodes between children are
					// passed over, so stray text under Configuration is ignored rather than
					// rejected.
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes Controls and Fields as list wrappers. Each list helper writes its items and the
		/// wrapper's end tag, and the final WriteEndElement closes the element the caller opened.
		/// </summary>
		async Task IXmlSerializer<DemographicConfiguration>.SerializeAsync(DemographicConfiguration element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				// Inside a Configuration the prefix is already in scope and nothing is written. A
				// declaration appears only when a DemographicConfiguration is serialized as the
				// outermost element.
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Controls != null)
			{
				xmlWriter.WriteStartElement("Controls", NAMESPACE_NS);
				// An empty list still produces an empty Controls element and reads back as an
				// empty list. A null list produces no element and reads back as the property's
				// default.
				await this.internalSerializer8.SerializeAsync(element.Controls, xmlWriter);
			}

			if (element.Fields != null)
			{
				xmlWriter.WriteStartElement("Fields", NAMESPACE_NS);
				// Items that are not UserField are dropped by this helper. A Fields list holding
				// only such items is written as an empty Fields element.
				await this.internalSerializer9.SerializeAsync(element.Fields, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Uses the same reading loop as the Configuration mapping, recognizing only Controls and
		/// Fields.
		/// </summary>
		async Task<DemographicConfiguration> IXmlSerializer<DemographicConfiguration>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new DemographicConfiguration();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Controls":
									{
										// The helper returns an empty list, never null, when the
										// Controls element has no Control children.
										data.Controls = await this.internalSerializer8.DeserializeAsync(xmlReader);
										break;
									}
								case "Fields":
									{
										data.Fields = await this.internalSerializer9.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Label, Field, MaximumLength and Choices are optional. DataType, Required and ReadOnly
		/// come from value-type properties and are written on every call, so even a
		/// default-constructed control produces those three elements.
		/// </summary>
		async Task IXmlSerializer<DemographicControl>.SerializeAsync(DemographicControl element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Label != null)
			{
				xmlWriter.WriteElementString("Label", NAMESPACE_NS, element.Label.RemoveInvalidXmlCharacters());
			}

			if (element.Field != null)
			{
				xmlWriter.WriteStartElement("Field", NAMESPACE_NS);
				// The Field mapping writes Source and Attribute with no namespace argument and
				// closes this Field element.
				await ((IXmlSerializer<Field>)this).SerializeAsync(element.Field, xmlWriter);
			}

			{
				// The braces scope val, so the same name can be reused in the blocks that follow.
				var val = element.DataType;
				xmlWriter.WriteStartElement("DataType", NAMESPACE_NS);
				// As with every call here that follows a bare WriteStartElement, closing the
				// DataType element is left to the serializer being called.
				await this.externalSerializer0.SerializeAsync(val, xmlWriter);
			}

			{
				var val = element.IsRequired;
				xmlWriter.WriteStartElement("Required", NAMESPACE_NS);
				// The element is named Required while the property is IsRequired. Readers and
				// other producers of this XML must use the element name.
				await this.externalSerializer2.SerializeAsync(val, xmlWriter);
			}

			{
				var val = element.IsReadOnly;
				xmlWriter.WriteStartElement("ReadOnly", NAMESPACE_NS);
				// This reuses the same boolean serializer as Required, in the same way.
				await this.externalSerializer2.SerializeAsync(val, xmlWriter);
			}

			if (element.MaximumLength != null)
			{
				// Written only when MaximumLength has a value, so a null length round-trips as an
				// absent element.
				xmlWriter.WriteElementString("MaximumLength", NAMESPACE_NS, element.MaximumLength.Value.ToString());
			}

			if (element.Choices != null)
			{
				xmlWriter.WriteStartElement("Choices", NAMESPACE_NS);
				// The Choice items are written by internalSerializer17, which skips null strings.
				await this.internalSerializer17.SerializeAsync(element.Choices, xmlWriter);
			}

			// Closes the element the caller opened for this control, such as a Control item inside
			// a Controls list.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads children into a new DemographicControl. The Required and ReadOnly elements map to
		/// IsRequired and IsReadOnly, and DataType, IsRequired and IsReadOnly keep their type
		/// defaults when their elements are absent.
		/// </summary>
		async Task<DemographicControl> IXmlSerializer<DemographicControl>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new DemographicControl();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Label":
									{
										// A Label that was written after
										// RemoveInvalidXmlCharacters is read back as is, with no
										// reverse step.
										data.Label = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Field":
									{
										data.Field = await ((IXmlSerializer<Field>)this).DeserializeAsync(xmlReader);
										break;
									}
								case "DataType":
									{
										// The external serializer must consume the whole DataType
										// element, end tag included, for this loop to stay aligned
										// with the child elements.
										data.DataType = await this.externalSerializer0.DeserializeAsync(xmlReader);
										break;
									}
								case "Required":
									{
										data.IsRequired = await this.externalSerializer2.DeserializeAsync(xmlReader);
										break;
									}
								case "ReadOnly":
									{
										data.IsReadOnly = await this.externalSerializer2.DeserializeAsync(xmlReader);
										break;
									}
								case "MaximumLength":
									{
										// The text is read with ReadElementContentAsNullableInt32,
										// matching the int.ToString form written by
										// SerializeAsync.
										data.MaximumLength = xmlReader.ReadElementContentAsNullableInt32();
										break;
									}
								case "Choices":
									{
										// A Choices element that holds no Choice children gives an
										// empty list, not null.
										data.Choices = await this.internalSerializer17.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes Sources, Target, Criteria, ReadOnlyCriteria and Columns in that order, each only
		/// when non-null. Criteria and ReadOnlyCriteria use separate but identical helpers, so both
		/// lists are written as Criterion items.
		/// </summary>
		async Task IXmlSerializer<SearchingConfiguration>.SerializeAsync(SearchingConfiguration element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Sources != null)
			{
				xmlWriter.WriteStartElement("Sources", NAMESPACE_NS);
				// Each non-null string becomes a Source element, and null entries are dropped.
				await this.internalSerializer18.SerializeAsync(element.Sources, xmlWriter);
			}

			if (element.Target != null)
			{
				// Target is a single plain string, not a list like Sources.
				xmlWriter.WriteElementString("Target", NAMESPACE_NS, element.Target.RemoveInvalidXmlCharacters());
			}

			if (element.Criteria != null)
			{
				xmlWriter.WriteStartElement("Criteria", NAMESPACE_NS);
				// Each non-null Criterion becomes a Criterion element under Criteria.
				await this.internalSerializer15.SerializeAsync(element.Criteria, xmlWriter);
			}

			if (element.ReadOnlyCriteria != null)
			{
				xmlWriter.WriteStartElement("ReadOnlyCriteria", NAMESPACE_NS);
				// This produces the same item shape as Criteria, under a ReadOnlyCriteria wrapper.
				await this.internalSerializer16.SerializeAsync(element.ReadOnlyCriteria, xmlWriter);
			}

			if (element.Columns != null)
			{
				xmlWriter.WriteStartElement("Columns", NAMESPACE_NS);
				// Columns here are Column objects, unlike Query.Columns, which holds bare Field
				// items.
				await this.internalSerializer14.SerializeAsync(element.Columns, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads a SearchingConfiguration from the element under the reader. Each list property
		/// stays at its default unless its wrapper element appears.
		/// </summary>
		async Task<SearchingConfiguration> IXmlSerializer<SearchingConfiguration>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new SearchingConfiguration();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Sources":
									{
										// Only Source children of Sources are collected. Any other
										// child is skipped by the helper.
										data.Sources = await this.internalSerializer18.DeserializeAsync(xmlReader);
										break;
									}
								case "Target":
									{
										// A Target that holds child elements makes
										// ReadElementContentAsString throw XmlException.
										data.Target = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Criteria":
									{
										// Criteria and ReadOnlyCriteria are read by separate
										// helpers, so the two lists come back as distinct List
										// instances.
										data.Criteria = await this.internalSerializer15.DeserializeAsync(xmlReader);
										break;
									}
								case "ReadOnlyCriteria":
									{
										data.ReadOnlyCriteria = await this.internalSerializer16.DeserializeAsync(xmlReader);
										break;
									}
								case "Columns":
									{
										data.Columns = await this.internalSerializer14.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Type is a value type and is always written, between the optional Label and Field.
		/// </summary>
		async Task IXmlSerializer<Criterion>.SerializeAsync(Criterion element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Label != null)
			{
				xmlWriter.WriteElementString("Label", NAMESPACE_NS, element.Label.RemoveInvalidXmlCharacters());
			}

			{
				// Written even when Type holds the enum's default value.
				var val = element.Type;
				xmlWriter.WriteStartElement("Type", NAMESPACE_NS);
				await this.externalSerializer0.SerializeAsync(val, xmlWriter);
			}

			if (element.Field != null)
			{
				xmlWriter.WriteStartElement("Field", NAMESPACE_NS);
				// The Field children are written without a namespace, so a Criterion carries
				// namespaced and non-namespaced elements side by side.
				await ((IXmlSerializer<Field>)this).SerializeAsync(element.Field, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads Label, Type and Field in any order. A missing Type leaves the enum default.
		/// </summary>
		async Task<Criterion> IXmlSerializer<Criterion>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Criterion();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Label":
									{
										data.Label = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Type":
									{
										// The external serializer must consume the whole Type
										// element for this loop to continue correctly.
										data.Type = await this.externalSerializer0.DeserializeAsync(xmlReader);
										break;
									}
								case "Field":
									{
										data.Field = await ((IXmlSerializer<Field>)this).DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Column and Criterion produce the same XML shape. They differ only in the item element
		/// name chosen by their list helpers.
		/// </summary>
		async Task IXmlSerializer<Column>.SerializeAsync(Column element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Label != null)
			{
				xmlWriter.WriteElementString("Label", NAMESPACE_NS, element.Label.RemoveInvalidXmlCharacters());
			}

			{
				// Like Criterion.Type, this value is written on every call.
				var val = element.Type;
				xmlWriter.WriteStartElement("Type", NAMESPACE_NS);
				await this.externalSerializer0.SerializeAsync(val, xmlWriter);
			}

			if (element.Field != null)
			{
				xmlWriter.WriteStartElement("Field", NAMESPACE_NS);
				// Closing the Field element is left to the Field mapping.
				await ((IXmlSerializer<Field>)this).SerializeAsync(element.Field, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Uses the same loop and field mapping as the Criterion reader.
		/// </summary>
		async Task<Column> IXmlSerializer<Column>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Column();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Label":
									{
										data.Label = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Type":
									{
										data.Type = await this.externalSerializer0.DeserializeAsync(xmlReader);
										break;
									}
								case "Field":
									{
										data.Field = await ((IXmlSerializer<Field>)this).DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes Sources, Parameters, Columns and Filters, each only when non-null. Columns are
		/// bare Field items rather than Column objects, and Filters are FieldData items named
		/// Filter.
		/// </summary>
		async Task IXmlSerializer<Query>.SerializeAsync(Query element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Sources != null)
			{
				xmlWriter.WriteStartElement("Sources", NAMESPACE_NS);
				// This uses internalSerializer19, whose items are Source elements, the same shape
				// as SearchingConfiguration.Sources.
				await this.internalSerializer19.SerializeAsync(element.Sources, xmlWriter);
			}

			if (element.Parameters != null)
			{
				xmlWriter.WriteStartElement("Parameters", NAMESPACE_NS);
				// Each parameter is written as a Parameter element with Field, Data and an
				// optional Operator.
				await this.internalSerializer13.SerializeAsync(element.Parameters, xmlWriter);
			}

			if (element.Columns != null)
			{
				xmlWriter.WriteStartElement("Columns", NAMESPACE_NS);
				// Each Field item is written under a Field element in the namespace, while its
				// Source and Attribute children are written without one.
				await this.internalSerializer10.SerializeAsync(element.Columns, xmlWriter);
			}

			if (element.Filters != null)
			{
				xmlWriter.WriteStartElement("Filters", NAMESPACE_NS);
				// Items are named Filter. A Row's Fields list uses Item for the same type, so the
				// two cannot be swapped in the XML.
				await this.internalSerializer11.SerializeAsync(element.Filters, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads a Query in any child order. List properties stay at their defaults unless their
		/// wrappers appear.
		/// </summary>
		async Task<Query> IXmlSerializer<Query>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Query();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Sources":
									{
										// A Sources element with no Source children gives an empty
										// list.
										data.Sources = await this.internalSerializer19.DeserializeAsync(xmlReader);
										break;
									}
								case "Parameters":
									{
										data.Parameters = await this.internalSerializer13.DeserializeAsync(xmlReader);
										break;
									}
								case "Columns":
									{
										// Only Field children are collected into Columns, and
										// anything else under Columns is skipped.
										data.Columns = await this.internalSerializer10.DeserializeAsync(xmlReader);
										break;
									}
								case "Filters":
									{
										data.Filters = await this.internalSerializer11.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Id is a Uri written through ToString, Source is a plain string, and Fields is a
		/// FieldData list whose items are named Item.
		/// </summary>
		async Task IXmlSerializer<Row>.SerializeAsync(Row element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			// The null test comes first because calling ToString on a null Id would throw.
			if (null != element.Id)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_NS, element.Id.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Source != null)
			{
				xmlWriter.WriteElementString("Source", NAMESPACE_NS, element.Source.RemoveInvalidXmlCharacters());
			}

			if (element.Fields != null)
			{
				xmlWriter.WriteStartElement("Fields", NAMESPACE_NS);
				// Each item carries a Field and a typed Data value, written through
				// internalSerializer12.
				await this.internalSerializer12.SerializeAsync(element.Fields, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads a Row, accepting Id, Source and Fields in any order.
		/// </summary>
		async Task<Row> IXmlSerializer<Row>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Row();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Id":
									{
										// The text is read with ReadElementContentAsUri, matching
										// the ToString form written by SerializeAsync.
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									}
								case "Source":
									{
										data.Source = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Fields":
									{
										// Only Item children are collected. A Filter element under
										// a Row's Fields is skipped.
										data.Fields = await this.internalSerializer12.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Field identifies what the value belongs to and Data carries the value. Data is written
		/// as a wrapper holding one element named after the value's class; for example, a TextData
		/// holding abc becomes Data containing Text with the content abc (prefixes omitted).
		/// </summary>
		async Task IXmlSerializer<FieldData>.SerializeAsync(FieldData element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Field != null)
			{
				xmlWriter.WriteStartElement("Field", NAMESPACE_NS);
				await ((IXmlSerializer<Field>)this).SerializeAsync(element.Field, xmlWriter);
			}

			if (element.Data != null)
			{
				xmlWriter.WriteStartElement("Data", NAMESPACE_NS);
				// internalSerializer6 writes the inner typed element and also the end tag of this
				// Data wrapper.
				await this.internalSerializer6.SerializeAsync(element.Data, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads Field and Data in any order. Data stays null if the wrapper is missing, empty, or
		/// holds no recognized typed child.
		/// </summary>
		async Task<FieldData> IXmlSerializer<FieldData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new FieldData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Field":
									{
										data.Field = await ((IXmlSerializer<Field>)this).DeserializeAsync(xmlReader);
										break;
									}
								case "Data":
									{
										// The returned value's concrete type is chosen by the name
										// of the child inside the Data wrapper.
										data.Data = await this.internalSerializer6.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes the same content as FieldData plus an optional Operator. Its Data goes through
		/// internalSerializer7, which produces the same XML as internalSerializer6.
		/// </summary>
		async Task IXmlSerializer<QueryParameterFieldData>.SerializeAsync(QueryParameterFieldData element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Field != null)
			{
				xmlWriter.WriteStartElement("Field", NAMESPACE_NS);
				await ((IXmlSerializer<Field>)this).SerializeAsync(element.Field, xmlWriter);
			}

			if (element.Data != null)
			{
				xmlWriter.WriteStartElement("Data", NAMESPACE_NS);
				// internalSerializer7 closes both the typed inner element and this Data wrapper.
				await this.internalSerializer7.SerializeAsync(element.Data, xmlWriter);
			}

			// Operator is nullable and is left out entirely when null, so a missing Operator
			// element reads back as null.
			if (element.Operator != null)
			{
				xmlWriter.WriteStartElement("Operator", NAMESPACE_NS);
				// The open Operator element is left for the nullable enum serializer to fill and
				// close.
				await this.externalSerializer3.SerializeAsync(element.Operator, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads Field, Data and Operator in any order, and each stays at its default when absent.
		/// </summary>
		async Task<QueryParameterFieldData> IXmlSerializer<QueryParameterFieldData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new QueryParameterFieldData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Field":
									{
										data.Field = await ((IXmlSerializer<Field>)this).DeserializeAsync(xmlReader);
										break;
									}
								case "Data":
									{
										data.Data = await this.internalSerializer7.DeserializeAsync(xmlReader);
										break;
									}
								case "Operator":
									{
										// The external serializer must consume the whole Operator
										// element for this loop to stay aligned.
										data.Operator = await this.externalSerializer3.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes the text as the direct content of the element the caller opened, Text inside a
		/// Data wrapper, and then closes it. No namespace check is made because no child elements
		/// are written. A null Data yields an empty element.
		/// </summary>
		async Task IXmlSerializer<TextData>.SerializeAsync(TextData element, XmlWriter xmlWriter)
		{
			if (element.Data != null)
			{
				// The text passes through RemoveInvalidXmlCharacters, and the reader takes back
				// whatever that produced.
				xmlWriter.WriteString(element.Data.RemoveInvalidXmlCharacters());
				xmlWriter.WriteEndElement();
			}
			else
			{
				// Even with no data, the caller's element must be closed here, or the enclosing
				// Data wrapper's end tag would close the wrong element.
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Leaf reader that does not loop over children. It consumes the Text element in a single
		/// step.
		/// </summary>
		async Task<TextData> IXmlSerializer<TextData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new TextData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			// An empty element leaves Data null. Read moves past the element so the enclosing
			// IData loop sees the next node.
			if (xmlReader.IsEmptyElement) { xmlReader.Read(); return data; }
			// ReadElementContentAsString returns the text and moves past the end tag. It throws
			// XmlException if the element holds child elements.
			data.Data = xmlReader.ReadElementContentAsString();
			return data;
		}

		/// <summary>
		/// when Data is set, DateOnlyXmlObjectSerializer writes the value and closes the element. Only the
		/// null branch closes it here.
		/// </summary>
		async Task IXmlSerializer<DateData>.SerializeAsync(DateData element, XmlWriter xmlWriter)
		{
			if (element.Data != null)
			{
				await this.externalSerializer4.SerializeAsync(element.Data, xmlWriter);
			}
			else
			{
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// An empty Date element gives a DateData whose Data is null.
		/// </summary>
		async Task<DateData> IXmlSerializer<DateData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new DateData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement) { xmlReader.Read(); return data; }
			// DateOnlyXmlObjectSerializer must consume the whole Date element, end tag included,
			// for the enclosing IData loop to continue correctly.
			data.Data = await this.externalSerializer4.DeserializeAsync(xmlReader);
			return data;
		}

		/// <summary>
		/// This method calls WriteEndElement only when Data is null. When Data is set, closing the
		/// Time element is left to the RFC3339Serializer instance in externalSerializer5.
		/// </summary>
		async Task IXmlSerializer<TimeData>.SerializeAsync(TimeData element, XmlWriter xmlWriter)
		{
			if (element.Data != null)
			{
				await this.externalSerializer5.SerializeAsync(element.Data, xmlWriter);
			}
			else
			{
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// An empty Time element leaves Data null. Otherwise the external serializer reads the
		/// element and must leave the reader after its end tag.
		/// </summary>
		async Task<TimeData> IXmlSerializer<TimeData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new TimeData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement) { xmlReader.Read(); return data; }
			data.Data = await this.externalSerializer5.DeserializeAsync(xmlReader);
			return data;
		}

		/// <summary>
		/// Follows the same split as TimeData, but through externalSerializer1 and its
		/// DateTimeOffset? interface. The element is closed here only in the null branch.
		/// </summary>
		async Task IXmlSerializer<MomentData>.SerializeAsync(MomentData element, XmlWriter xmlWriter)
		{
			if (element.Data != null)
			{
				await this.externalSerializer1.SerializeAsync(element.Data, xmlWriter);
			}
			else
			{
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// An empty Moment element leaves Data null. Otherwise externalSerializer1 reads the
		/// element, end tag included.
		/// </summary>
		async Task<MomentData> IXmlSerializer<MomentData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new MomentData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement) { xmlReader.Read(); return data; }
			data.Data = await this.externalSerializer1.DeserializeAsync(xmlReader);
			return data;
		}

		/// <summary>
		/// Writes the number as element text through int.ToString, so 42 becomes the text 42, and
		/// then closes the element. A null value writes an empty element, which reads back as null.
		/// </summary>
		async Task IXmlSerializer<IntegerData>.SerializeAsync(IntegerData element, XmlWriter xmlWriter)
		{
			if (element.Data != null)
			{
				// Value is safe to read here because the null case is handled by the other branch.
				xmlWriter.WriteString(element.Data.Value.ToString());
				xmlWriter.WriteEndElement();
			}
			else
			{
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Leaf reader for Integer elements. An empty element leaves Data null.
		/// </summary>
		async Task<IntegerData> IXmlSerializer<IntegerData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new IntegerData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement) { xmlReader.Read(); return data; }
			// Reads the number with ReadElementContentAsNullableInt32, the counterpart of the
			// ToString text written by SerializeAsync.
			data.Data = xmlReader.ReadElementContentAsNullableInt32();
			return data;
		}

		/// <summary>
		/// Writes the Uri's ToString form as text and closes the element. A null Uri writes an
		/// empty element, which reads back as null.
		/// </summary>
		async Task IXmlSerializer<UriData>.SerializeAsync(UriData element, XmlWriter xmlWriter)
		{
			if (null != element.Data)
			{
				// RemoveInvalidXmlCharacters runs on the ToString result, so the text read back is
				// its output rather than the original string.
				xmlWriter.WriteString(element.Data.ToString().RemoveInvalidXmlCharacters());
				xmlWriter.WriteEndElement();
			}
			else
			{
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Leaf reader for Uri elements. An empty element leaves Data null.
		/// </summary>
		async Task<UriData> IXmlSerializer<UriData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new UriData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement) { xmlReader.Read(); return data; }
			// Reads the Uri back with ReadElementContentAsUri, consuming the element and its end
			// tag.
			data.Data = xmlReader.ReadElementContentAsUri();
			return data;
		}

		/// <summary>
		/// Unlike the other IData variants, a name has child elements: Prefix, First, Middle, Last
		/// and Suffix. Each is optional and is written in that order before the element is closed.
		/// </summary>
		async Task IXmlSerializer<NameData>.SerializeAsync(NameData element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (element.Prefix != null)
			{
				xmlWriter.WriteElementString("Prefix", NAMESPACE_NS, element.Prefix.RemoveInvalidXmlCharacters());
			}

			if (element.First != null)
			{
				xmlWriter.WriteElementString("First", NAMESPACE_NS, element.First.RemoveInvalidXmlCharacters());
			}

			if (element.Middle != null)
			{
				xmlWriter.WriteElementString("Middle", NAMESPACE_NS, element.Middle.RemoveInvalidXmlCharacters());
			}

			if (element.Last != null)
			{
				xmlWriter.WriteElementString("Last", NAMESPACE_NS, element.Last.RemoveInvalidXmlCharacters());
			}

			if (element.Suffix != null)
			{
				xmlWriter.WriteElementString("Suffix", NAMESPACE_NS, element.Suffix.RemoveInvalidXmlCharacters());
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the name parts in any order. A part that is missing from the XML stays null.
		/// </summary>
		async Task<NameData> IXmlSerializer<NameData>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new NameData();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Prefix":
									{
										data.Prefix = xmlReader.ReadElementContentAsString();
										break;
									}
								case "First":
									{
										data.First = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Middle":
									{
										data.Middle = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Last":
									{
										data.Last = xmlReader.ReadElementContentAsString();
										break;
									}
								case "Suffix":
									{
										data.Suffix = xmlReader.ReadElementContentAsString();
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes Source and Attribute with a null namespace argument, unlike the rest of the
		/// document. It makes no namespace check, then closes the element its caller opened.
		/// </summary>
		async Task IXmlSerializer<Field>.SerializeAsync(Field element, XmlWriter xmlWriter)
		{
			if (element.Source != null)
			{
				// The Source child of a Field is a plain element with no namespace argument.
				xmlWriter.WriteElementString("Source", null, element.Source.RemoveInvalidXmlCharacters());
			}

			if (element.Attribute != null)
			{
				xmlWriter.WriteElementString("Attribute", null, element.Attribute.RemoveInvalidXmlCharacters());
			}

			// Closes the Field element that the caller opened in NAMESPACE_NS.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Uses the same start and empty-element handling as the other readers. The difference is
		/// that children are not filtered by namespace.
		/// </summary>
		async Task<Field> IXmlSerializer<Field>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Field();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Matches children by local name only, so a Source or Attribute element in
						// any namespace is accepted. Other elements are skipped.
						switch (xmlReader.LocalName)
						{
							case "Source":
								{
									data.Source = xmlReader.ReadElementContentAsString();
									break;
								}
							case "Attribute":
								{
									data.Attribute = xmlReader.ReadElementContentAsString();
									break;
								}
							default:
								{
									await xmlReader.SkipAsync();
									break;
								}
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes the four values through ToString with no namespace argument and makes no
		/// namespace declaration. Each value is written only when non-null.
		/// </summary>
		async Task IXmlSerializer<SelectionCriteria>.SerializeAsync(SelectionCriteria element, XmlWriter xmlWriter)
		{
			if (null != element.Client)
			{
				// Each value becomes the text of its element after RemoveInvalidXmlCharacters.
				xmlWriter.WriteElementString("Client", null, element.Client.ToString().RemoveInvalidXmlCharacters());
			}

			if (null != element.DocumentType)
			{
				xmlWriter.WriteElementString("DocumentType", null, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
			}

			if (null != element.Location)
			{
				xmlWriter.WriteElementString("Location", null, element.Location.ToString().RemoveInvalidXmlCharacters());
			}

			if (null != element.User)
			{
				xmlWriter.WriteElementString("User", null, element.User.ToString().RemoveInvalidXmlCharacters());
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the four values back as Uris in any order. A value whose element is absent stays
		/// null.
		/// </summary>
		async Task<SelectionCriteria> IXmlSerializer<SelectionCriteria>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new SelectionCriteria();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Like the Field reader, this matches children by local name without a
						// namespace test.
						switch (xmlReader.LocalName)
						{
							case "Client":
								{
									data.Client = xmlReader.ReadElementContentAsUri();
									break;
								}
							case "DocumentType":
								{
									data.DocumentType = xmlReader.ReadElementContentAsUri();
									break;
								}
							case "Location":
								{
									data.Location = xmlReader.ReadElementContentAsUri();
									break;
								}
							case "User":
								{
									data.User = xmlReader.ReadElementContentAsUri();
									break;
								}
							default:
								{
									await xmlReader.SkipAsync();
									break;
								}
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Index and IsRequired are nullable and are written only when set. IsRequired is written
		/// through bool.ToString, giving the text True or False, and is read back by
		/// ReadElementContentAsNullableBoolean.
		/// </summary>
		async Task IXmlSerializer<UserField>.SerializeAsync(UserField element, XmlWriter xmlWriter)
		{
			// the root element can define the namespace, do so unless it is already defined
			if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
			}

			if (null != element.Id)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_NS, element.Id.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Index != null)
			{
				xmlWriter.WriteElementString("Index", NAMESPACE_NS, element.Index.Value.ToString());
			}

			if (element.Label != null)
			{
				xmlWriter.WriteElementString("Label", NAMESPACE_NS, element.Label.RemoveInvalidXmlCharacters());
			}

			if (element.IsRequired != null)
			{
				// Produces True or False with a capital first letter, from bool.ToString.
				xmlWriter.WriteElementString("IsRequired", NAMESPACE_NS, element.IsRequired.Value.ToString());
			}

			if (element.Choices != null)
			{
				xmlWriter.WriteStartElement("Choices", NAMESPACE_NS);
				await this.internalSerializer20.SerializeAsync(element.Choices, xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads a UserField in any child order. Any property whose element is absent stays at its
		/// default.
		/// </summary>
		async Task<UserField> IXmlSerializer<UserField>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new UserField();
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_NS)
						{
							switch (xmlReader.LocalName)
							{
								case "Id":
									{
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									}
								case "Index":
									{
										data.Index = xmlReader.ReadElementContentAsNullableInt32();
										break;
									}
								case "Label":
									{
										data.Label = xmlReader.ReadElementContentAsString();
										break;
									}
								case "IsRequired":
									{
										// The element is named IsRequired here, whereas
										// DemographicControl uses the name Required for its flag.
										data.IsRequired = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									}
								case "Choices":
									{
										data.Choices = await this.internalSerializer20.DeserializeAsync(xmlReader);
										break;
									}
								default:
									{
										await xmlReader.SkipAsync();
										break;
									}
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}
						break;
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes and reads the content of a Data wrapper. That content is one child element whose
		/// name (Text, Date, Time, Integer, Moment, Uri or Name) records which IData class the
		/// value is, so the concrete type survives the round trip.
		/// </summary>
		private class __InternalSerializer6 : IXmlSerializer<IData>
		{
			/// <summary>
			/// Back reference used to reach the variant implementations on the outer serializer.
			/// </summary>
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer6(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// Tests the concrete type in a fixed order and opens the matching element. The called
			/// mapping writes the value and closes that inner element. A value of any other IData
			/// class writes nothing inside, leaving an empty wrapper that reads back as null.
			/// </summary>
			async Task IXmlSerializer<IData>.SerializeAsync(IData element, XmlWriter xmlWriter)
			{
				// Because is also matches subclasses, a class derived from one of these is written
				// under the first matching name. It is read back as that base class.
				if (element is TextData)
				{
					xmlWriter.WriteStartElement("Text", NAMESPACE_NS);
					await ((IXmlSerializer<TextData>)this.parent).SerializeAsync((TextData)element, xmlWriter);
				}
				else if (element is DateData)
				{
					xmlWriter.WriteStartElement("Date", NAMESPACE_NS);
					await ((IXmlSerializer<DateData>)this.parent).SerializeAsync((DateData)element, xmlWriter);
				}
				else if (element is TimeData)
				{
					xmlWriter.WriteStartElement("Time", NAMESPACE_NS);
					await ((IXmlSerializer<TimeData>)this.parent).SerializeAsync((TimeData)element, xmlWriter);
				}
				else if (element is IntegerData)
				{
					xmlWriter.WriteStartElement("Integer", NAMESPACE_NS);
					await ((IXmlSerializer<IntegerData>)this.parent).SerializeAsync((IntegerData)element, xmlWriter);
				}
				else if (element is MomentData)
				{
					xmlWriter.WriteStartElement("Moment", NAMESPACE_NS);
					await ((IXmlSerializer<MomentData>)this.parent).SerializeAsync((MomentData)element, xmlWriter);
				}
				else if (element is UriData)
				{
					xmlWriter.WriteStartElement("Uri", NAMESPACE_NS);
					await ((IXmlSerializer<UriData>)this.parent).SerializeAsync((UriData)element, xmlWriter);
				}
				else if (element is NameData)
				{
					xmlWriter.WriteStartElement("Name", NAMESPACE_NS);
					await ((IXmlSerializer<NameData>)this.parent).SerializeAsync((NameData)element, xmlWriter);
				}
				// Closes the Data wrapper opened by the caller, whether or not a type matched.
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Returns null for an empty wrapper or one with no recognized child. If the wrapper
			/// holds several typed children, each is read and the last one wins.
			/// </summary>
			async Task<IData> IXmlSerializer<IData>.DeserializeAsync(XmlReader xmlReader)
			{
				// null is the result when no recognized child is found.
				IData data = null;
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								switch (xmlReader.LocalName)
								{
									// The case name selects both the mapping that reads the
									// element and the concrete type of the result.
									case "Text":
										data = await ((IXmlSerializer<TextData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Date":
										data = await ((IXmlSerializer<DateData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Time":
										data = await ((IXmlSerializer<TimeData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Integer":
										data = await ((IXmlSerializer<IntegerData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Moment":
										data = await ((IXmlSerializer<MomentData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Uri":
										data = await ((IXmlSerializer<UriData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Name":
										data = await ((IXmlSerializer<NameData>)this.parent).DeserializeAsync(xmlReader);
										break;
									default:
										await xmlReader.SkipAsync();
										break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Performs the same mapping as __InternalSerializer6, held as a separate instance for
		/// QueryParameterFieldData.Data. The two produce identical XML.
		/// </summary>
		private class __InternalSerializer7 : IXmlSerializer<IData>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer7(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// Uses the same type checks in the same order as __InternalSerializer6, so a value is
			/// tagged identically in either context.
			/// </summary>
			async Task IXmlSerializer<IData>.SerializeAsync(IData element, XmlWriter xmlWriter)
			{
				if (element is TextData)
				{
					xmlWriter.WriteStartElement("Text", NAMESPACE_NS);
					await ((IXmlSerializer<TextData>)this.parent).SerializeAsync((TextData)element, xmlWriter);
				}
				else if (element is DateData)
				{
					xmlWriter.WriteStartElement("Date", NAMESPACE_NS);
					await ((IXmlSerializer<DateData>)this.parent).SerializeAsync((DateData)element, xmlWriter);
				}
				else if (element is TimeData)
				{
					xmlWriter.WriteStartElement("Time", NAMESPACE_NS);
					await ((IXmlSerializer<TimeData>)this.parent).SerializeAsync((TimeData)element, xmlWriter);
				}
				else if (element is IntegerData)
				{
					xmlWriter.WriteStartElement("Integer", NAMESPACE_NS);
					await ((IXmlSerializer<IntegerData>)this.parent).SerializeAsync((IntegerData)element, xmlWriter);
				}
				else if (element is MomentData)
				{
					xmlWriter.WriteStartElement("Moment", NAMESPACE_NS);
					await ((IXmlSerializer<MomentData>)this.parent).SerializeAsync((MomentData)element, xmlWriter);
				}
				else if (element is UriData)
				{
					xmlWriter.WriteStartElement("Uri", NAMESPACE_NS);
					await ((IXmlSerializer<UriData>)this.parent).SerializeAsync((UriData)element, xmlWriter);
				}
				else if (element is NameData)
				{
					xmlWriter.WriteStartElement("Name", NAMESPACE_NS);
					await ((IXmlSerializer<NameData>)this.parent).SerializeAsync((NameData)element, xmlWriter);
				}
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Returns null for an empty wrapper or unknown content. When several typed children
			/// are present, the last recognized one is kept.
			/// </summary>
			async Task<IData> IXmlSerializer<IData>.DeserializeAsync(XmlReader xmlReader)
			{
				IData data = null;
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								switch (xmlReader.LocalName)
								{
									case "Text":
										data = await ((IXmlSerializer<TextData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Date":
										data = await ((IXmlSerializer<DateData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Time":
										data = await ((IXmlSerializer<TimeData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Integer":
										data = await ((IXmlSerializer<IntegerData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Moment":
										data = await ((IXmlSerializer<MomentData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Uri":
										data = await ((IXmlSerializer<UriData>)this.parent).DeserializeAsync(xmlReader);
										break;
									case "Name":
										data = await ((IXmlSerializer<NameData>)this.parent).DeserializeAsync(xmlReader);
										break;
									default:
										await xmlReader.SkipAsync();
										break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for DemographicConfiguration.Controls. Each non-null item becomes a Control
		/// element whose children are written by the DemographicControl mapping.
		/// </summary>
		private class __InternalSerializer8 : IXmlSerializer<List<DemographicControl>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer8(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// Iterates the list in order. A null item is dropped, so a list of a, null and b is
			/// written as two Control elements and reads back with two entries.
			/// </summary>
			async Task IXmlSerializer<List<DemographicControl>>.SerializeAsync(List<DemographicControl> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					// Skipping nulls avoids opening an element that nothing would fill or close.
					if (item != null) {
						xmlWriter.WriteStartElement("Control", NAMESPACE_NS);
						await ((IXmlSerializer<DemographicControl>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				// Closes the Controls wrapper opened by the caller. With zero items this yields an
				// empty wrapper, which reads back as an empty list.
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Collects Control children in document order. Other names and elements in other
			/// namespaces are skipped, and an empty wrapper gives an empty list rather than null.
			/// </summary>
			async Task<List<DemographicControl>> IXmlSerializer<List<DemographicControl>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<DemographicControl>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Control")
								{
									// Each call leaves the reader after that Control's end tag, so
									// the loop moves straight on to the next item.
									var tmp = await ((IXmlSerializer<DemographicControl>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Handles the mixed Fields list. Only the UserField case is handled, so items of any other
		/// IDemographicField class are left out of the output.
		/// </summary>
		private class __InternalSerializer9 : IXmlSerializer<List<IDemographicField>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer9(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<IDemographicField>>.SerializeAsync(List<IDemographicField> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					// The is test also rules out null items, because is is false for null.
					if (item is UserField) {
						xmlWriter.WriteStartElement("UserField", NAMESPACE_NS);
						await ((IXmlSerializer<UserField>)this.parent).SerializeAsync((UserField)item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Reads each UserField in document order into a list typed by the interface.
			/// </summary>
			async Task<List<IDemographicField>> IXmlSerializer<List<IDemographicField>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<IDemographicField>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								// Only UserField children are recognized, so anything else under
								// Fields is skipped.
								if (xmlReader.LocalName == "UserField")
								{
									var tmp = await ((IXmlSerializer<UserField>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for Query.Columns, with each non-null Field written as a Field element.
		/// </summary>
		private class __InternalSerializer10 : IXmlSerializer<List<Field>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer10(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<Field>>.SerializeAsync(List<Field> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					// Null entries are dropped, so the list read back can be shorter than the list
					// written.
					if (item != null) {
						xmlWriter.WriteStartElement("Field", NAMESPACE_NS);
						await ((IXmlSerializer<Field>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Collects Field children in order, and an empty Columns element yields an empty list.
			/// </summary>
			async Task<List<Field>> IXmlSerializer<List<Field>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<Field>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Field")
								{
									var tmp = await ((IXmlSerializer<Field>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for Query.Filters, with each non-null FieldData written as a Filter
		/// element.
		/// </summary>
		private class __InternalSerializer11 : IXmlSerializer<List<FieldData>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer11(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<FieldData>>.SerializeAsync(List<FieldData> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// The Filter start tag is closed by the FieldData mapping, which writes
						// Field and Data inside it.
						xmlWriter.WriteStartElement("Filter", NAMESPACE_NS);
						await ((IXmlSerializer<FieldData>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Only children named Filter are collected, in document order.
			/// </summary>
			async Task<List<FieldData>> IXmlSerializer<List<FieldData>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<FieldData>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Filter")
								{
									var tmp = await ((IXmlSerializer<FieldData>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for Row.Fields. It uses the same item type as __InternalSerializer11, but
		/// items are named Item.
		/// </summary>
		private class __InternalSerializer12 : IXmlSerializer<List<FieldData>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer12(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<FieldData>>.SerializeAsync(List<FieldData> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// The element name Item is the only difference from the Filters helper.
						xmlWriter.WriteStartElement("Item", NAMESPACE_NS);
						await ((IXmlSerializer<FieldData>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<FieldData>> IXmlSerializer<List<FieldData>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<FieldData>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								// A Filter element under a Row's Fields does not match and is
								// skipped.
								if (xmlReader.LocalName == "Item")
								{
									var tmp = await ((IXmlSerializer<FieldData>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for Query.Parameters, with each non-null item written as a Parameter
		/// element.
		/// </summary>
		private class __InternalSerializer13 : IXmlSerializer<List<QueryParameterFieldData>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer13(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<QueryParameterFieldData>>.SerializeAsync(List<QueryParameterFieldData> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// The QueryParameterFieldData mapping writes Field, Data and Operator
						// inside it and closes it.
						xmlWriter.WriteStartElement("Parameter", NAMESPACE_NS);
						await ((IXmlSerializer<QueryParameterFieldData>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			/// <summary>
			/// Collects Parameter children in order, and an empty wrapper yields an empty list.
			/// </summary>
			async Task<List<QueryParameterFieldData>> IXmlSerializer<List<QueryParameterFieldData>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<QueryParameterFieldData>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Parameter")
								{
									var tmp = await ((IXmlSerializer<QueryParameterFieldData>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for SearchingConfiguration.Columns, with each non-null item written as a
		/// Column element.
		/// </summary>
		private class __InternalSerializer14 : IXmlSerializer<List<Column>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer14(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<Column>>.SerializeAsync(List<Column> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// The Column mapping fills and closes this element.
						xmlWriter.WriteStartElement("Column", NAMESPACE_NS);
						await ((IXmlSerializer<Column>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<Column>> IXmlSerializer<List<Column>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<Column>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Column")
								{
									var tmp = await ((IXmlSerializer<Column>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// List mapping for SearchingConfiguration.Criteria, with each non-null item written as a
		/// Criterion element.
		/// </summary>
		private class __InternalSerializer15 : IXmlSerializer<List<Criterion>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer15(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<Criterion>>.SerializeAsync(List<Criterion> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// The Criterion mapping writes Label, Type and Field inside it and closes
						// it.
						xmlWriter.WriteStartElement("Criterion", NAMESPACE_NS);
						await ((IXmlSerializer<Criterion>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<Criterion>> IXmlSerializer<List<Criterion>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<Criterion>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Criterion")
								{
									var tmp = await ((IXmlSerializer<Criterion>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Identical to __InternalSerializer15 and used for ReadOnlyCriteria, so both lists share
		/// one XML shape.
		/// </summary>
		private class __InternalSerializer16 : IXmlSerializer<List<Criterion>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer16(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<Criterion>>.SerializeAsync(List<Criterion> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						xmlWriter.WriteStartElement("Criterion", NAMESPACE_NS);
						await ((IXmlSerializer<Criterion>)this.parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<Criterion>> IXmlSerializer<List<Criterion>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<Criterion>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Criterion")
								{
									var tmp = await ((IXmlSerializer<Criterion>)this.parent).DeserializeAsync(xmlReader);
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Plain string list written as Choice elements that hold the text. Null strings are
		/// dropped, and each written string passes through RemoveInvalidXmlCharacters.
		/// </summary>
		private class __InternalSerializer17 : IXmlSerializer<List<string>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer17(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// WriteElementString opens and closes the Choice element in one call, so
						// no further end tag is needed per item.
						xmlWriter.WriteElementString("Choice", NAMESPACE_NS, item.RemoveInvalidXmlCharacters());
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<string>> IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<string>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Choice")
								{
									// Each Choice is read as its text, so an empty Choice element
									// adds an empty string rather than null.
									var tmp = xmlReader.ReadElementContentAsString();
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// String list for SearchingConfiguration.Sources, written as Source elements.
		/// </summary>
		private class __InternalSerializer18 : IXmlSerializer<List<string>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer18(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						// Each non-null string becomes one complete Source element.
						xmlWriter.WriteElementString("Source", NAMESPACE_NS, item.RemoveInvalidXmlCharacters());
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<string>> IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<string>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Source")
								{
									var tmp = xmlReader.ReadElementContentAsString();
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// String list for Query.Sources. It uses the same Source element shape as
		/// __InternalSerializer18.
		/// </summary>
		private class __InternalSerializer19 : IXmlSerializer<List<string>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer19(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						xmlWriter.WriteElementString("Source", NAMESPACE_NS, item.RemoveInvalidXmlCharacters());
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<string>> IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<string>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Source")
								{
									var tmp = xmlReader.ReadElementContentAsString();
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}

		/// <summary>
		/// String list for UserField.Choices. It uses the same Choice element shape as
		/// __InternalSerializer17.
		/// </summary>
		private class __InternalSerializer20 : IXmlSerializer<List<string>>
		{
			private HeaderConfigurationSerializer parent;

			public __InternalSerializer20(HeaderConfigurationSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
			{
				// the root element can define the namespace, do so unless it is already defined
				if (xmlWriter.LookupPrefix(NAMESPACE_NS) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "NS", null, NAMESPACE_NS);
				}
				foreach (var item in element)
				{
					if (item != null) {
						xmlWriter.WriteElementString("Choice", NAMESPACE_NS, item.RemoveInvalidXmlCharacters());
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<string>> IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
			{
				var data = new List<string>();
				if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) return data;

				while (true)
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_NS)
							{
								if (xmlReader.LocalName == "Choice")
								{
									var tmp = xmlReader.ReadElementContentAsString();
									data.Add(tmp);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							break;
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}
	}
}
