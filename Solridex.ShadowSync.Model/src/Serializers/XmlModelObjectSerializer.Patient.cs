/*
 * Writes and reads a Patient whose children sit in two XML namespaces: most fields are in
 * ShadowSync, and the Data block is in UserFields. Plain strings are written and read directly.
 * Name, Address, Location and Data go through this class's other serializers, and Birthdate and
 * AppointmentDate go through externalSerializer3. For each nested value, this code opens the child
 * element and the delegate fills and closes it. Reading dispatches first on namespace and then on
 * local name, so child order does not matter and unknown nodes are skipped.
 */
using Solridex.Core;
using System;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
	/// <summary>A serializer for the Solridex.ShadowSync.Model.Patient class.</summary>
	public partial class XmlModelObjectSerializer : IXmlSerializer<Patient>
	{
		/// <summary>Serializes the given object to the specified XML writer.</summary>
		async Task IXmlSerializer<Patient>.SerializeAsync(Patient element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}

			// Both declarations go on the caller's open start tag, before any child element. Each
			// one is skipped when an enclosing element already binds that namespace.
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}

			// default(Uri) is null, so this is a null check; the Id is written in its ToString
			// form.
			if (element.Id != default(Uri))
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Code != null)
			{
				xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
			}

			if (element.Name != null)
			{
				// Only the start tag is written here. The NameConstruct serializer writes the
				// content and the matching end tag, following the pattern of the serializers in
				// this class, which end with WriteEndElement.
				xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);

				await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
			}

			if (element.Birthdate != null)
			{
				xmlWriter.WriteStartElement("Birthdate", NAMESPACE_ShadowSync);

				// Birthdate and AppointmentDate both use externalSerializer3, for writing and for
				// reading, so any change to its format affects both elements.
				await externalSerializer3.SerializeAsync(element.Birthdate, xmlWriter);
			}

			if (element.Gender != null)
			{
				xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());
			}

			if (element.HomePhone != null)
			{
				xmlWriter.WriteElementString("HomePhone", NAMESPACE_ShadowSync, element.HomePhone.RemoveInvalidXmlCharacters());
			}

			if (element.WorkPhone != null)
			{
				xmlWriter.WriteElementString("WorkPhone", NAMESPACE_ShadowSync, element.WorkPhone.RemoveInvalidXmlCharacters());
			}

			if (element.Company != null)
			{
				xmlWriter.WriteElementString("Company", NAMESPACE_ShadowSync, element.Company.RemoveInvalidXmlCharacters());
			}

			if (element.AppointmentDate != null)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);

				await externalSerializer3.SerializeAsync(element.AppointmentDate, xmlWriter);
			}

			if (element.Address != null)
			{
				xmlWriter.WriteStartElement("Address", NAMESPACE_ShadowSync);

				await ((IXmlSerializer<AddressConstruct>)this).SerializeAsync(element.Address, xmlWriter);
			}

			if (element.Location != null)
			{
				xmlWriter.WriteStartElement("Location", NAMESPACE_ShadowSync);

				await ((IXmlSerializer<Location>)this).SerializeAsync(element.Location, xmlWriter);
			}

			if (element.Data != null)
			{
				// Data is the only child in the UserFields namespace, and the reader below looks
				// for it only under that namespace's case.
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);

				await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}

			if (element.AddToDB != null)
			{
				// AddToDB is written with Boolean.ToString as "True" or "False". The reading side
				// uses ReadElementContentAsNullableBoolean and must accept that form for the value
				// to round-trip.
				xmlWriter.WriteElementString("AddToDB", NAMESPACE_ShadowSync, element.AddToDB.Value.ToString());
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>Deserializes the specified XML reader into an object.</summary>
		async Task<Patient> IXmlSerializer<Patient>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Patient();

			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}

			// This is read before Read moves off the start tag; for <Patient/>, a Patient with
			// default fields is returned.
			var isEmptyElement = xmlReader.IsEmptyElement;

			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// Case labels in a string switch must be constants, so
						// NAMESPACE_ShadowSync and NAMESPACE_UserFields must remain const for this
						// code to compile.
						switch (xmlReader.NamespaceURI)
						{
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "Id":
										data.Id = xmlReader.ReadElementContentAsUri();
										break;

									case "Code":
										data.Code = xmlReader.ReadElementContentAsString();
										break;

									case "Name":
										data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
										break;

									case "Birthdate":
										data.Birthdate = await externalSerializer3.DeserializeAsync(xmlReader);
										break;

									case "Gender":
										data.Gender = xmlReader.ReadElementContentAsString();
										break;

									case "HomePhone":
										data.HomePhone = xmlReader.ReadElementContentAsString();
										break;

									case "WorkPhone":
										data.WorkPhone = xmlReader.ReadElementContentAsString();
										break;

									case "Company":
										data.Company = xmlReader.ReadElementContentAsString();
										break;

									case "AppointmentDate":
										data.AppointmentDate = await externalSerializer3.DeserializeAsync(xmlReader);
										break;

									case "Address":
										data.Address = await ((IXmlSerializer<AddressConstruct>)this).DeserializeAsync(xmlReader);
										break;

									case "Location":
										data.Location = await ((IXmlSerializer<Location>)this).DeserializeAsync(xmlReader);
										break;

									case "AddToDB":
										data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
										break;

									// We don't know how to handle these items so we
									// skip them.

									default:
										await xmlReader.SkipAsync();
										break;
								}

								break;

							// A Data element in the ShadowSync namespace does not reach this case;
							// it falls into the default of the inner switch above and is skipped.
							case NAMESPACE_UserFields:
								switch (xmlReader.LocalName)
								{
									case "Data":
										data.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
										break;

									// We don't know how to handle these items so we
									// skip them.

									default:
										await xmlReader.SkipAsync();
										break;
								}

								break;

							// We don't know how to handle these items so we
							// skip them.

							default:
								await xmlReader.SkipAsync();
								break;
						}

						break;

					// Every child is consumed whole by the branches above, so this end tag is
					// Patient's own. ReadEndElement moves past it before the result is returned.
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
