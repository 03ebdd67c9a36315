using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using Solridex.ShadowSync.Model;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
		/// Serializer for the Model namespace.
		/// </summary>
    public partial class XmlModelSerializer
    {
		/// <summary>
		/// Read an Associate from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The Associate that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.Associate> ReadAssociateAsync(XmlReader xmlReader)
        {
            // Created before any checks so that an empty element, or a stream that ends right
            // after the start tag, still returns an object, with every property left at its
            // constructor default.
            Solridex.ShadowSync.Model.Associate data = new Solridex.ShadowSync.Model.Associate();

            // IsStartElement first moves past whitespace, comments and similar non-content nodes.
            // A reader left on text or on an end tag is a caller error and throws.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // Captured before Read, because once the reader advances, IsEmptyElement describes the
            // next node instead of this one. For <Associate/> there is no end tag to consume, so
            // returning early keeps the reader just after the element.
            bool isEmptyElement = xmlReader.IsEmptyElement;

            // Read moves from the start tag onto the first child node; false means the stream
            // ended.
            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            // The loop leaves only through the EndElement case, so every branch must advance the
            // reader or the loop would spin on the same node.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Children from any other namespace are skipped whole, even if their local
                        // name matches a property.
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            // Child order does not matter, and a repeated child overwrites the
                            // earlier value because each case simply assigns.
                            switch (xmlReader.LocalName)
                            {
									                    case "Id":
										                    // The ReadElementContentAs helpers consume the
										                    // child's start tag, text and end tag and leave the
										                    // reader on the following node, which is why no
										                    // extra Read follows any case.
										                    data.@Id = xmlReader.ReadElementContentAsUri();
										                    break;
									                    case "AutoFax":
										                    data.@AutoFax = xmlReader.ReadElementContentAsNullableBoolean();
										                    break;
									                    case "BusinessName":
										                    data.@BusinessName = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Code":
										                    data.@Code = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "DeliveryType":
										                    data.@DeliveryType = xmlReader.ReadElementContentAsUri();
										                    break;
									                    case "Email":
										                    data.@Email = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Fax":
										                    data.@Fax = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Greeting":
										                    data.@Greeting = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Phone":
										                    data.@Phone = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Specialty":
										                    data.@Specialty = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Address":
										                    // Nested constructs get the reader while it is still
										                    // on their own start tag. The called reader consumes
										                    // the whole child, end tag included, before control
										                    // returns here.
										                    data.@Address = await ReadAddressConstructAsync(xmlReader);
										                    break;
									                    case "Name":
										                    data.@Name = await ReadNameConstructAsync(xmlReader);
										                    break;
									                    case "IsInformal":
										                    data.@IsInformal = xmlReader.ReadElementContentAsNullableBoolean();
										                    break;
									                    case "IsPrimary":
										                    data.@IsPrimary = xmlReader.ReadElementContentAsNullableBoolean();
										                    break;
									                    case "IsPCP":
										                    data.@IsPCP = xmlReader.ReadElementContentAsNullableBoolean();
										                    break;
									                    case "AddToDB":
										                    data.@AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
										                    break;
									                    case "AssociateTypes":
										                    // AssociateTypes holds repeated Item children in the
										                    // same namespace, each read as a Uri by the lambda.
										                    // The helper is given both the item name and
										                    // namespace so it can match each entry.
										                    data.@AssociateTypes = xmlReader.ReadElementContentAsList<System.Uri>("Item", "http://solridex.com/ShadowSync", x => x.ReadElementContentAsUri());
										                    break;
									                    case "ReferralLocation":
										                    data.@ReferralLocation = xmlReader.ReadElementContentAsUri();
										                    break;
									                    case "ReferralUser":
										                    data.@ReferralUser = xmlReader.ReadElementContentAsUri();
										                    break;
                                // Unknown child names are skipped along with their whole subtree,
                                // so extra elements in the input do not stop the read.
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
                    // The only exit from the loop. Because every child was consumed whole, this
                    // end tag closes the element the method was called on, and ReadEndElement
                    // moves past it so the caller sees the next sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    // Text, whitespace, comments and other non-element nodes between children are
                    // passed over.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

		/// <summary>
		/// Write an Associate to an XML element.
		/// </summary>
		/// <param name="data">The Associate to write.</param>
		/// <param name="xmlWriter">The xmlWriter used to write the element to.</param>
		public async Task WriteAssociateAsync(Solridex.ShadowSync.Model.Associate data, XmlWriter xmlWriter)
        {
			// Writes only the children of an Associate; the caller must already have opened the
			// enclosing element and closes it afterwards. A null property emits nothing, so
			// reading the output back leaves that property at its default.
			if (null != data.@Id) {
				xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.@Id.ToString());
			}
			if (null != data.@AutoFax) {
				// Nullable values are written with their ToString text; for example, AutoFax =
				// true becomes <AutoFax>True</AutoFax>.
				xmlWriter.WriteElementString("AutoFax", "http://solridex.com/ShadowSync", data.@AutoFax.ToString());
			}
			if (null != data.@BusinessName) {
				xmlWriter.WriteElementString("BusinessName", "http://solridex.com/ShadowSync", data.@BusinessName);
			}
			if (null != data.@Code) {
				xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.@Code);
			}
			if (null != data.@DeliveryType) {
				xmlWriter.WriteElementString("DeliveryType", "http://solridex.com/ShadowSync", data.@DeliveryType.ToString());
			}
			if (null != data.@Email) {
				xmlWriter.WriteElementString("Email", "http://solridex.com/ShadowSync", data.@Email);
			}
			if (null != data.@Fax) {
				xmlWriter.WriteElementString("Fax", "http://solridex.com/ShadowSync", data.@Fax);
			}
			if (null != data.@Greeting) {
				xmlWriter.WriteElementString("Greeting", "http://solridex.com/ShadowSync", data.@Greeting);
			}
			if (null != data.@Phone) {
				xmlWriter.WriteElementString("Phone", "http://solridex.com/ShadowSync", data.@Phone);
			}
			if (null != data.@Specialty) {
				xmlWriter.WriteElementString("Specialty", "http://solridex.com/ShadowSync", data.@Specialty);
			}
			// The order here differs from the reader's case order. That is harmless because the
			// reader dispatches on the element name, not on position.
			if (null != data.@IsPrimary) {
				xmlWriter.WriteElementString("IsPrimary", "http://solridex.com/ShadowSync", data.@IsPrimary.ToString());
			}
			if (null != data.@IsInformal) {
				xmlWriter.WriteElementString("IsInformal", "http://solridex.com/ShadowSync", data.@IsInformal.ToString());
			}
			if (null != data.@IsPCP) {
				xmlWriter.WriteElementString("IsPCP", "http://solridex.com/ShadowSync", data.@IsPCP.ToString());
			}
			if (null != data.@AddToDB) {
				xmlWriter.WriteElementString("AddToDB", "http://solridex.com/ShadowSync", data.@AddToDB.ToString());
			}
			if (null != data.@AssociateTypes) {
				// The wrapper is opened here, and the list helper writes one Item child per Uri
				// inside it.
				xmlWriter.WriteStartElement("AssociateTypes", "http://solridex.com/ShadowSync");
				xmlWriter.WriteList<System.Uri>(data.@AssociateTypes, "Item", "http://solridex.com/ShadowSync", (w, x) => w.WriteUri(x));
				xmlWriter.WriteEndElement();
			}
			if (null != data.@ReferralUser) {
				xmlWriter.WriteElementString("ReferralUser", "http://solridex.com/ShadowSync", data.@ReferralUser.ToString());
			}
			if (null != data.@ReferralLocation) {
				xmlWriter.WriteElementString("ReferralLocation", "http://solridex.com/ShadowSync", data.@ReferralLocation.ToString());
			}
			if (null != data.@Address) {
				xmlWriter.WriteStartElement("Address", "http://solridex.com/ShadowSync");
				// The Address children go inside the wrapper opened just above, mirroring how the
				// reader hands the <Address> element to ReadAddressConstructAsync.
				await WriteAddressConstructAsync(data.@Address, xmlWriter);
				xmlWriter.WriteEndElement();
			}
			if (null != data.@Name) {
				xmlWriter.WriteStartElement("Name", "http://solridex.com/ShadowSync");
				await WriteNameConstructAsync(data.@Name, xmlWriter);
				xmlWriter.WriteEndElement();
			}
			
			// Awaiting an already completed task does not yield; it only gives the method an
			// await. The method finishes synchronously unless a nested writer suspends.
			await Task.FromResult(0);
        }

		/// <summary>
		/// Read an Authentication from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The Authentication that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.Authentication> ReadAuthenticationAsync(XmlReader xmlReader)
        {
            // Follows the same read loop as ReadAssociateAsync; only the Attestation case differs
            // in shape.
            Solridex.ShadowSync.Model.Authentication data = new Solridex.ShadowSync.Model.Authentication();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
									                    case "Name":
										                    data.@Name = xmlReader.ReadElementContentAsString();
										                    break;
									                    case "Authorizer":
										                    data.@Authorizer = xmlReader.ReadElementContentAsUri();
										                    break;
									                    case "Authenticator":
										                    data.@Authenticator = xmlReader.ReadElementContentAsUri();
										                    break;
									                    case "DateSigned":
										                    // DateSigned is parsed as an Atom-style date,
										                    // matching the ToAtomDateString text that
										                    // WriteAuthenticationAsync emits.
										                    data.@DateSigned = xmlReader.ReadElementContentAsAtomDateTimeOffset();
										                    break;
									                    case "Attestation":
			                        // Attestation carries both an attribute and text content, so
			                        // it is assembled inline here instead of through a nested
			                        // reader.
			                        Solridex.ShadowSync.Model.Attestation attestation = new Solridex.ShadowSync.Model.Attestation();
										// Moving onto attributes takes the reader off the element.
										// With no attributes the reader stays on the element, and
										// the content read below runs directly.
										if (xmlReader.MoveToFirstAttribute()) {
											do {
												// Only the AttestationType attribute with no
												// namespace is used. Other attributes, including
												// namespaced ones with the same local name, are
												// ignored.
												if (String.IsNullOrEmpty(xmlReader.NamespaceURI) && xmlReader.LocalName == "AttestationType") {
													// ReadAttributeValue steps onto the attribute's
													// value node, so Value then returns the attribute's
													// text.
													if (!xmlReader.ReadAttributeValue()) {
														throw new InvalidOperationException ("Could not read type attribute");
													}
													attestation.Type = xmlReader.Value;
												}
											}
											while (xmlReader.MoveToNextAttribute ());
											// The reader must be back on the element's start tag,
											// or ReadElementContentAsString would be called on an
											// attribute node.
											if (!xmlReader.MoveToElement()) {
												throw new InvalidOperationException ();
											}
										}
			                        // Reads the element's text and consumes its end tag. Type
			                        // stays null when the attribute was absent.
			                        attestation.Content = xmlReader.ReadElementContentAsString();
			                        data.@Attestation = attestation;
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

		/// <summary>
		/// Write an Authentication to an XML element.
		/// </summary>
		/// <param name="data">The Authentication to write.</param>
		/// <param name="xmlWriter">The xmlWriter used to write the element to.</param>
		public async Task WriteAuthenticationAsync(Solridex.ShadowSync.Model.Authentication data, XmlWriter xmlWriter)
        {
			// Emits only the children; the caller owns the enclosing element. Absent properties
			// are left out entirely.
			if (null != data.Name) {
				xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name);
			}
			if (null != data.Authenticator) {
				xmlWriter.WriteElementString("Authenticator", "http://solridex.com/ShadowSync", data.Authenticator.ToString());
			}
			if (null != data.Authorizer) {
				xmlWriter.WriteElementString("Authorizer", "http://solridex.com/ShadowSync", data.Authorizer.ToString());
			}
			if (null != data.DateSigned) {
				// DateSigned is nullable, so Value is read only after the null check. It is
				// formatted as the Atom date text that the reader parses.
				xmlWriter.WriteElementString("DateSigned", "http://solridex.com/ShadowSync", data.DateSigned.Value.ToAtomDateString());
			}
			if (null != data.Attestation) {
				xmlWriter.WriteStartElement("Attestation", null);
				if (null != data.Attestation.Type) {
					// The attribute is written before any content, because XmlWriter only accepts
					// attributes directly after a start tag.
					xmlWriter.WriteAttributeString("AttestationType", data.Attestation.Type);
				}
				// The text content follows the optional attribute, giving the attribute-plus-text
				// shape that the reader takes apart.
				xmlWriter.WriteString(data.Attestation.Content);
				xmlWriter.WriteEndElement();
			}
			
			await Task.FromResult(0);
        }

		/// <summary>
		/// Read a CDAOptions from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The CDAOptions that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.CDAOptions> ReadCDAOptionsAsync(XmlReader xmlReader)
        {
            Solridex.ShadowSync.Model.CDAOptions data = new Solridex.ShadowSync.Model.CDAOptions();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
									                    case "Version":
										                    // Version and MaximumDepth use the nullable integer
										                    // helper; an absent element leaves the constructor
										                    // default in place.
										                    data.@Version = xmlReader.ReadElementContentAsNullableInt32();
										                    break;
									                    case "MaximumDepth":
										                    data.@MaximumDepth = xmlReader.ReadElementContentAsNullableInt32();
										                    break;
									                    case "AvailableSections":
										                    // Each AvailableSection child is read by
										                    // ReadCDASectionAsync through the async list helper.
										                    // That is why this case is awaited while the Uri
										                    // lists in this file are not.
										                    data.@AvailableSections = await xmlReader.ReadElementContentAsListAsync<Solridex.ShadowSync.Model.CDASection>("AvailableSection", "http://solridex.com/ShadowSync", x => ReadCDASectionAsync(x));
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

		/// <summary>
		/// Write a CDAOptions to an XML element.
		/// </summary>
		/// <param name="data">The CDAOptions to write.</param>
		/// <param name="xmlWriter">The xmlWriter used to write the element to.</param>
		public async Task WriteCDAOptionsAsync(Solridex.ShadowSync.Model.CDAOptions data, XmlWriter xmlWriter)
        {
			if (null != data.Version) {
				// Written with the integer's ToString text, which is what the reader parses back.
				xmlWriter.WriteElementString("Version", "http://solridex.com/ShadowSync", data.Version.ToString());
			}
			if (null != data.MaximumDepth) {
				xmlWriter.WriteElementString("MaximumDepth", "http://solridex.com/ShadowSync", data.MaximumDepth.ToString());
			}
			if (null != data.AvailableSections) {
				xmlWriter.WriteStartElement("AvailableSections", "http://solridex.com/ShadowSync");
				// The lambda parameters here are (item, writer), the reverse of the (writer, item)
				// order used by the synchronous WriteList callbacks.
				await xmlWriter.WriteListAsync<Solridex.ShadowSync.Model.CDASection>(data.AvailableSections, "AvailableSection", "http://solridex.com/ShadowSync", (x, w) => WriteCDASectionAsync(x, w));
				xmlWriter.WriteEndElement();
			}
			
			await Task.FromResult(0);
        }

		/// <summary>
		/// Read a Checkout from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The Checkout that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.Checkout> ReadCheckoutAsync(XmlReader xmlReader)
        {
            Solridex.ShadowSync.Model.Checkout data = new Solridex.ShadowSync.Model.Checkout();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
									                    case "LocalWorkItems":
										                    // LocalWorkItems is a list of Uri values, one per
										                    // Item child.
										                    data.@LocalWorkItems = xmlReader.ReadElementContentAsList<System.Uri>("Item", "http://solridex.com/ShadowSync", x => x.ReadElementContentAsUri());
										                    break;
									                    case "CorrectionItem":
										                    // CorrectionItem is handed to
										                    // ReadCorrectionItemAsync with the reader on its
										                    // start tag.
										                    data.@CorrectionItem = await ReadCorrectionItemAsync(xmlReader);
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

		/// <summary>
		/// Write a Checkout to an XML element.
		/// </summary>
		/// <param name="data">The Checkout to write.</param>
		/// <param name="xmlWriter">The xmlWriter used to write the element to.</param>
		public async Task WriteCheckoutAsync(Solridex.ShadowSync.Model.Checkout data, XmlWriter xmlWriter)
        {
			// Emits only children; both wrappers are opened and closed here around the nested list
			// and the CorrectionItem writer.
			if (null != data.@LocalWorkItems) {
				xmlWriter.WriteStartElement("LocalWorkItems", "http://solridex.com/ShadowSync");
				xmlWriter.WriteList<System.Uri>(data.@LocalWorkItems, "Item", "http://solridex.com/ShadowSync", (w, x) => w.WriteUri(x));
				xmlWriter.WriteEndElement();
			}
			if (null != data.@CorrectionItem) {
				xmlWriter.WriteStartElement("CorrectionItem", "http://solridex.com/ShadowSync");
				await WriteCorrectionItemAsync(data.@CorrectionItem, xmlWriter);
				xmlWriter.WriteEndElement();
			}
        }

        /// <summary>
        /// Read an object from an xml stream.
        /// </summary>
        /// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The object that was read.</returns>
        public async Task<object> DeserializeAsync(XmlReader xmlReader)
        {
            // Advances past leading nodes until a start element is found. IsStartElement skips
            // non-content nodes itself but stops on text, which ReadAsync then moves past.
            while(!xmlReader.IsStartElement())
            {
                // Running out of input before any element appears is an error, not a null result.
                if (!await xmlReader.ReadAsync()) {
                    throw new InvalidOperationException ("Failed to read from XmlReader");
                }
                // A NodeType of None after a successful read also ends the search with an error.
                if (xmlReader.NodeType == XmlNodeType.None) {
                    throw new InvalidOperationException ("Failed to read from XmlReader");
                }
            }
            if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync") {
                if (xmlReader.LocalName == "Client") {
                    return await this.ReadClientAsync(xmlReader);
                }
                throw new InvalidOperationException("Unrecognized element: " + xmlReader.LocalName + " for namespace: " + xmlReader.NamespaceURI);
            }
            throw new InvalidOperationException("Unrecognized namespace: " + xmlReader.NamespaceURI);
        }

		/// <summary>
		/// Read a DocumentType from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The DocumentType that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.DocumentType> ReadDocumentTypeAsync(XmlReader xmlReader)
        {
            // Uses the same read loop as the other readers: a start-tag check, an early return for
            // an empty element, then dispatch by child name.
            Solridex.ShadowSync.Model.DocumentType data = new Solridex.ShadowSync.Model.DocumentType();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "ShortName":
                                    // The XML name ShortName maps onto the Code property;
                                    // WriteDocumentTypeAsync uses the same pairing in reverse.
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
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

		/// <summary>
		/// Write a DocumentType to an XML element.
		/// </summary>
		/// <param name="data">The DocumentType to write.</param>
		/// <param name="xmlWriter">The xmlWriter used to write the element to.</param>
		public async Task WriteDocumentTypeAsync(Solridex.ShadowSync.Model.DocumentType data, XmlWriter xmlWriter)
        {
            // Emits only children, writing Id, then Name, then ShortName when each is present.
            if (null != data.Id)
            {
                // Concatenating with an empty string yields the Id's ToString text.
                xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", "" + data.Id);
            }
            if (null != data.Name) {
				xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name);
			}
			// Code is written under ShortName; for example, Code = "OP" becomes
			// <ShortName>OP</ShortName> and reads back into Code.
			if (null != data.Code) {
				xmlWriter.WriteElementString("ShortName", "http://solridex.com/ShadowSync", data.Code);
			}
			
			await Task.FromResult(0);
        }

		/// <summary>
		/// Read a DocumentTypeGroup from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The DocumentTypeGroup that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.DocumentTypeGroup> ReadDocumentTypeGroupAsync(XmlReader xmlReader)
        {
            Solridex.ShadowSync.Model.DocumentTypeGroup data = new Solridex.ShadowSync.Model.DocumentTypeGroup();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
                        {
                            switch (xmlReader.LocalName)
                            {
								case "Name":
									data.Name = xmlReader.ReadElementContentAsString();
									break;
								case "DocumentTypes":
									// DocumentTypes and Users are both lists of Uri values inside
									// Item children in the ShadowSync namespace.
									data.DocumentTypes = xmlReader.ReadElementContentAsList<System.Uri>("Item", "http://solridex.com/ShadowSync", x => x.ReadElementContentAsUri());
                                    break;
								case "Users":
									data.Users = xmlReader.ReadElementContentAsList<System.Uri>("Item", "http://solridex.com/ShadowSync", x => x.ReadElementContentAsUri());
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

		/// <summary>
		/// Write a DocumentTypeGroup to an XML element.
		/// </summary>
		/// <param name="data">The DocumentTypeGroup to write.</param>
		/// <param name="xmlWriter">The xmlWriter used to write the element to.</param>
		public async Task WriteDocumentTypeGroupAsync(Solridex.ShadowSync.Model.DocumentTypeGroup data, XmlWriter xmlWriter)
        {
			// Emits only children; the caller supplies the enclosing element.
			if (null != data.@Name) {
				xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.@Name);
			}
			if (null != data.@DocumentTypes) {
				xmlWriter.WriteStartElement("DocumentTypes");
				xmlWriter.WriteList<System.Uri>(data.@DocumentTypes, "Item", "http://solridex.com/ShadowSync", (w, x) => w.WriteUri(x));
				xmlWriter.WriteEndElement();
			}
			if (null != data.@Users) {
				xmlWriter.WriteStartElement("Users");
				xmlWriter.WriteList<System.Uri>(data.@Users, "Item", "http://solridex.com/ShadowSync", (w, x) => w.WriteUri(x));
				xmlWriter.WriteEndElement();
			}
			
			await Task.FromResult(0);
        }

		/// <summary>
		/// Read a Transcription from an XML element.
		/// </summary>
		/// <param name="xmlReader">The xmlReader used to read the element from.</param>
		/// <returns>The Transcription that was read.</returns>
		public async Task<Solridex.ShadowSync.Model.Transcription> ReadTranscriptionAsync(XmlReader xmlReader)
        {
            // Same loop as the other readers, but elements are dispatched first by namespace so
            // that a second namespace can contribute a child.
            Solridex.ShadowSync.Model.Transcription data = new Solridex.ShadowSync.Model.Transcription();

            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;

            if (!xmlReader.Read() || isEmptyElement) 
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
						// Two namespaces are recognized: ShadowSync for the regular fields, and
						// the LegacyUserFields namespace, which supplies only the Data element.
						switch (xmlReader.NamespaceURI)
						{
							case "http://solridex.com/ShadowSync":
                        switch (xmlReader.LocalName)
                        {
							case "Id":
								data.Id = xmlReader.ReadElementContentAsNullableInt32();
								break;
							case "DateDictated":
								data.DateDictated = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								break;
							case "AppointmentDate":
								data.AppointmentDate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								break;
							case "User":
								// User, Patient, Location, WorkType, Appends and CurrentSignature
								// each pass the reader on their start tag to a nested reader.
								// WorkType and CurrentSignature reuse ReadDocumentTypeAsync and
								// ReadAuthenticationAsync from this file.
								data.User = await ReadClientUserAsync(xmlReader);
								break;
							case "Patient":
								data.Patient = await ReadPatientAsync(xmlReader);
								break;
							case "Location":
								data.Location = await ReadLocationAsync(xmlReader);
								break;
							case "Comment":
								data.Comment = xmlReader.ReadElementContentAsString();
								break;
							case "WorkType":
								data.WorkType = await ReadDocumentTypeAsync(xmlReader);
								break;
							case "ReceiptCode":
								data.ReceiptCode = xmlReader.ReadElementContentAsString();
								break;
							case "DocumentType":
								data.DocumentType = xmlReader.ReadElementContentAsString();
								break;
                            case "Folder":
								data.Folder = xmlReader.ReadElementContentAsUri();
								break;
							case "Actions":
								// Actions and Tags are string lists read from Item children; the
								// xr lambda reads each Item's text.
								data.Actions = xmlReader.ReadElementContentAsList<string>("Item", "http://solridex.com/ShadowSync", xr => xr.ReadElementContentAsString());
								break;
							case "Tags":
								data.Tags = xmlReader.ReadElementContentAsList<string>("Item", "http://solridex.com/ShadowSync", xr => xr.ReadElementContentAsString());
								break;
							case "Authorizers":
								data.Authorizers = xmlReader.ReadElementContentAsList<System.Uri>("Item", "http://solridex.com/ShadowSync", x => x.ReadElementContentAsUri());
								break;
							case "Appends":
								data.Appends = await ReadTranscriptionAppendsAsync(xmlReader);
								break;
							case "CurrentSignature":
								data.CurrentSignature = await ReadAuthenticationAsync(xmlReader);
								break;
							case "IsStat":
								data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							case "DateArchived":
						   		data.DateArchived = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        // Ends the ShadowSync namespace case; the inner switch's breaks only leave
                        // the LocalName switch.
                        break;
							case "http://solridex.com/Transcription/LegacyUserFields":
								// The break inside the if leaves the namespace switch once Data is
								// read. Any other element in this namespace is skipped.
								if (xmlReader.LocalName == "Data") {
									data.Data = await ReadUserFieldsConstructAsync (xmlReader);
									break;
								}
								await xmlReader.SkipAsync();
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
                        // Leaves the node-type switch so the loop examines whatever node the
                        // chosen branch advanced to.
                        break;

                    // Reached once all children are consumed; this end tag closes the
                    // Transcription element itself.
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
