/*
 * Writes and reads ClientLabels, a flat set of optional string labels stored as child elements in
 * the ShadowSync namespace. SerializeAsync emits one element per non-null property in a fixed
 * order and then closes an element that the caller has already opened. DeserializeAsync accepts
 * the same children in any order, reads the text of each one, and consumes the parent's closing
 * tag. A property whose element is absent stays null, so a label that was null when written is
 * null again after it is read back.
 */
using Solridex.Core;
using System;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
	/// <summary>A serializer for the Solridex.ShadowSync.Model.ClientLabels class.</summary>
	public partial class XmlModelObjectSerializer : IXmlSerializer<ClientLabels>
	{
		/// <summary>Serializes the given object to the specified XML writer.</summary>
		async Task IXmlSerializer<ClientLabels>.SerializeAsync(ClientLabels element, XmlWriter xmlWriter)
		{
			// The namespace declaration is an attribute, so it must be written while the caller's
			// start tag is still open and before any child element. It is added only when no
			// enclosing element already binds the namespace, which stops nested objects from
			// repeating it.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}

			// A null label is left out entirely rather than written empty, so reading it back
			// gives null again. An empty string is still written as an empty element and reads
			// back as an empty string.
			if (element.Encounter != null)
			{
				// Each value passes through RemoveInvalidXmlCharacters before it reaches the
				// writer, and every label below is handled the same way.
				xmlWriter.WriteElementString("Encounter", NAMESPACE_ShadowSync, element.Encounter.RemoveInvalidXmlCharacters());
			}

			if (element.AppointmentDate != null)
			{
				xmlWriter.WriteElementString("AppointmentDate", NAMESPACE_ShadowSync, element.AppointmentDate.RemoveInvalidXmlCharacters());
			}

			if (element.Birthdate != null)
			{
				xmlWriter.WriteElementString("Birthdate", NAMESPACE_ShadowSync, element.Birthdate.RemoveInvalidXmlCharacters());
			}

			if (element.Dictator != null)
			{
				xmlWriter.WriteElementString("Dictator", NAMESPACE_ShadowSync, element.Dictator.RemoveInvalidXmlCharacters());
			}

			if (element.Gender != null)
			{
				xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());
			}

			if (element.OrderNumber != null)
			{
				xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
			}

			if (element.PatientId != null)
			{
				xmlWriter.WriteElementString("PatientId", NAMESPACE_ShadowSync, element.PatientId.RemoveInvalidXmlCharacters());
			}

			if (element.PatientName != null)
			{
				xmlWriter.WriteElementString("PatientName", NAMESPACE_ShadowSync, element.PatientName.RemoveInvalidXmlCharacters());
			}

			if (element.UserField1 != null)
			{
				xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, element.UserField1.RemoveInvalidXmlCharacters());
			}

			if (element.UserField2 != null)
			{
				xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, element.UserField2.RemoveInvalidXmlCharacters());
			}

			if (element.UserField3 != null)
			{
				xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, element.UserField3.RemoveInvalidXmlCharacters());
			}

			if (element.UserField4 != null)
			{
				xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, element.UserField4.RemoveInvalidXmlCharacters());
			}

			if (element.UserField5 != null)
			{
				xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, element.UserField5.RemoveInvalidXmlCharacters());
			}

			// This order only fixes the layout of the output. The reader matches children by name,
			// so reordering these blocks does not break a round trip.
			if (element.PatientLetter != null)
			{
				xmlWriter.WriteElementString("PatientLetter", NAMESPACE_ShadowSync, element.PatientLetter.RemoveInvalidXmlCharacters());
			}

			if (element.Patient != null)
			{
				xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, element.Patient.RemoveInvalidXmlCharacters());
			}

			if (element.Patients != null)
			{
				xmlWriter.WriteElementString("Patients", NAMESPACE_ShadowSync, element.Patients.RemoveInvalidXmlCharacters());
			}

			if (element.AccountNumber != null)
			{
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
			}

			if (element.AdmitDate != null)
			{
				xmlWriter.WriteElementString("AdmitDate", NAMESPACE_ShadowSync, element.AdmitDate.RemoveInvalidXmlCharacters());
			}

			if (element.DischargeDate != null)
			{
				xmlWriter.WriteElementString("DischargeDate", NAMESPACE_ShadowSync, element.DischargeDate.RemoveInvalidXmlCharacters());
			}

			if (element.PatientClass != null)
			{
				xmlWriter.WriteElementString("PatientClass", NAMESPACE_ShadowSync, element.PatientClass.RemoveInvalidXmlCharacters());
			}

			if (element.PatientType != null)
			{
				xmlWriter.WriteElementString("PatientType", NAMESPACE_ShadowSync, element.PatientType.RemoveInvalidXmlCharacters());
			}

			if (element.Floor != null)
			{
				xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());
			}

			if (element.Bed != null)
			{
				xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());
			}

			if (element.Orders != null)
			{
				xmlWriter.WriteElementString("Orders", NAMESPACE_ShadowSync, element.Orders.RemoveInvalidXmlCharacters());
			}

			if (element.OrdersOrderNumber != null)
			{
				xmlWriter.WriteElementString("OrdersOrderNumber", NAMESPACE_ShadowSync, element.OrdersOrderNumber.RemoveInvalidXmlCharacters());
			}

			if (element.OrderDescription != null)
			{
				xmlWriter.WriteElementString("OrderDescription", NAMESPACE_ShadowSync, element.OrderDescription.RemoveInvalidXmlCharacters());
			}

			if (element.Appointments != null)
			{
				xmlWriter.WriteElementString("Appointments", NAMESPACE_ShadowSync, element.Appointments.RemoveInvalidXmlCharacters());
			}

			if (element.Appointment != null)
			{
				xmlWriter.WriteElementString("Appointment", NAMESPACE_ShadowSync, element.Appointment.RemoveInvalidXmlCharacters());
			}

			if (element.Order != null)
			{
				xmlWriter.WriteElementString("Order", NAMESPACE_ShadowSync, element.Order.RemoveInvalidXmlCharacters());
			}

			if (element.SearchAll != null)
			{
				xmlWriter.WriteElementString("SearchAll", NAMESPACE_ShadowSync, element.SearchAll.RemoveInvalidXmlCharacters());
			}

			// The caller opens the element and this call closes it, so the caller must not write a
			// second end tag.
			xmlWriter.WriteEndElement();
		}

		/// <summary>Deserializes the specified XML reader into an object.</summary>
		async Task<ClientLabels> IXmlSerializer<ClientLabels>.DeserializeAsync(XmlReader xmlReader)
		{
			// The object is created up front so that each early return hands back an instance
			// whose missing labels are null.
			var data = new ClientLabels();

			// IsStartElement skips leading whitespace, comments and processing instructions and
			// then requires a start tag. Anything else, such as an end tag or the end of the
			// input, throws.
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}

			// This must be read before Read, which moves off the start tag. For <ClientLabels/> it
			// is true, Read steps past the tag, and an object with every label null is returned.
			var isEmptyElement = xmlReader.IsEmptyElement;

			// A false result from Read means the input ended right after the start tag, which is
			// also treated as having no children.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}

			// Each pass consumes the node the reader is on, so the loop ends either at the
			// parent's end tag or with an exception thrown by the reader.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						// A child in any other namespace is skipped even if its local name matches
						// a label, so a Bed element without the ShadowSync namespace is ignored.
						if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
						{
							switch (xmlReader.LocalName)
							{
								// ReadElementContentAsString returns a child's text and moves past
								// its end tag; a child that holds nested elements throws instead.
								// If a name appears twice, the later value replaces the earlier
								// one: <Bed>4</Bed><Bed>5</Bed> leaves Bed as "5".
								case "Encounter":
									data.Encounter = xmlReader.ReadElementContentAsString();
									break;

								case "AppointmentDate":
									data.AppointmentDate = xmlReader.ReadElementContentAsString();
									break;

								case "Birthdate":
									data.Birthdate = xmlReader.ReadElementContentAsString();
									break;

								case "Dictator":
									data.Dictator = xmlReader.ReadElementContentAsString();
									break;

								case "Gender":
									data.Gender = xmlReader.ReadElementContentAsString();
									break;

								case "OrderNumber":
									data.OrderNumber = xmlReader.ReadElementContentAsString();
									break;

								case "PatientId":
									data.PatientId = xmlReader.ReadElementContentAsString();
									break;

								case "PatientName":
									data.PatientName = xmlReader.ReadElementContentAsString();
									break;

								case "UserField1":
									data.UserField1 = xmlReader.ReadElementContentAsString();
									break;

								case "UserField2":
									data.UserField2 = xmlReader.ReadElementContentAsString();
									break;

								case "UserField3":
									data.UserField3 = xmlReader.ReadElementContentAsString();
									break;

								case "UserField4":
									data.UserField4 = xmlReader.ReadElementContentAsString();
									break;

								case "UserField5":
									data.UserField5 = xmlReader.ReadElementContentAsString();
									break;

								case "PatientLetter":
									data.PatientLetter = xmlReader.ReadElementContentAsString();
									break;

								case "Patient":
									data.Patient = xmlReader.ReadElementContentAsString();
									break;

								case "Patients":
									data.Patients = xmlReader.ReadElementContentAsString();
									break;

								case "AccountNumber":
									data.AccountNumber = xmlReader.ReadElementContentAsString();
									break;

								case "AdmitDate":
									data.AdmitDate = xmlReader.ReadElementContentAsString();
									break;

								case "DischargeDate":
									data.DischargeDate = xmlReader.ReadElementContentAsString();
									break;

								case "PatientClass":
									data.PatientClass = xmlReader.ReadElementContentAsString();
									break;

								case "PatientType":
									data.PatientType = xmlReader.ReadElementContentAsString();
									break;

								case "Floor":
									data.Floor = xmlReader.ReadElementContentAsString();
									break;

								case "Bed":
									data.Bed = xmlReader.ReadElementContentAsString();
									break;

								case "Orders":
									data.Orders = xmlReader.ReadElementContentAsString();
									break;

								case "OrdersOrderNumber":
									data.OrdersOrderNumber = xmlReader.ReadElementContentAsString();
									break;

								case "OrderDescription":
									data.OrderDescription = xmlReader.ReadElementContentAsString();
									break;

								case "Appointments":
									data.Appointments = xmlReader.ReadElementContentAsString();
									break;

								case "Appointment":
									data.Appointment = xmlReader.ReadElementContentAsString();
									break;

								case "Order":
									data.Order = xmlReader.ReadElementContentAsString();
									break;

								case "SearchAll":
									data.SearchAll = xmlReader.ReadElementContentAsString();
									break;

								// We don't know how to handle these items so we
								// skip them.

								default:
									// SkipAsync moves past the whole unknown element, including
									// its subtree, so its inner elements are never taken for
									// labels.
									await xmlReader.SkipAsync();
									break;
							}
						}
						else
						{
							await xmlReader.SkipAsync();
						}

						break;

					// Every child element is consumed whole above, so this end tag belongs to
					// ClientLabels itself. ReadEndElement moves past it, leaving the caller's
					// reader on the next node after the parent.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;

					default:
						// Text, whitespace, comments and other non-element nodes directly under
						// ClientLabels are stepped over, so stray text between labels is dropped.
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}
}
