/*
 * Converts model objects to and from XML child elements. It has a writer for password-complexity
 * settings, plus paired readers and writers for patients, patient letters, patient orders and
 * patient visits. Each writer emits only the members that are set, as children of an element the
 * caller has already opened, and leaves opening and closing that element to the caller. Each
 * reader starts on the enclosing start element, consumes it with all its children and its end tag,
 * and fills a fresh object from the children it recognises, skipping the rest. Patient nests name,
 * address, location and user-field objects through other read and write methods of this partial
 * class.
 */
using System;
using System.Threading.Tasks;
using System.Xml;

using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers;

public partial class XmlModelSerializer
{
	/// <summary>
	/// Writes one child element per set value in the ShadowSync namespace, in a fixed order, and
	/// nothing for an unset value; the caller writes the enclosing start and end tags. Numbers and
	/// booleans go through ToString, so a true flag is written as True.
	/// </summary>
	public async Task WritePasswordComplexitySettingsAsync(PasswordComplexitySettings data, XmlWriter xmlWriter)
	{
		// An unset value leaves no element at all rather than an empty one; with MinimumLength 8
		// and everything else unset, the output is a single MinimumLength element holding 8.
		if (data.MinimumLength.HasValue)
			xmlWriter.WriteElementString("MinimumLength", "http://solridex.com/ShadowSync", data.MinimumLength.Value.ToString());

		if (data.HistoryCount.HasValue)
			xmlWriter.WriteElementString("HistoryCount", "http://solridex.com/ShadowSync", data.HistoryCount.Value.ToString());

		if (data.PatternLength.HasValue)
			xmlWriter.WriteElementString("PatternLength", "http://solridex.com/ShadowSync", data.PatternLength.Value.ToString());

		if (data.IsCaseSensitive.HasValue)
			xmlWriter.WriteElementString("IsCaseSensitive", "http://solridex.com/ShadowSync", data.IsCaseSensitive.Value.ToString());

		if (data.RequireUpperCase.HasValue)
			xmlWriter.WriteElementString("RequireUpperCase", "http://solridex.com/ShadowSync", data.RequireUpperCase.Value.ToString());

		if (data.RequireLowerCase.HasValue)
			xmlWriter.WriteElementString("RequireLowerCase", "http://solridex.com/ShadowSync", data.RequireLowerCase.Value.ToString());

		if (data.RequireNumerical.HasValue)
			xmlWriter.WriteElementString("RequireNumerical", "http://solridex.com/ShadowSync", data.RequireNumerical.Value.ToString());

		if (data.RequireSpecial.HasValue)
			xmlWriter.WriteElementString("RequireSpecial", "http://solridex.com/ShadowSync", data.RequireSpecial.Value.ToString());

		if (data.UsernamePatternLength.HasValue)
			xmlWriter.WriteElementString("UsernamePatternLength", "http://solridex.com/ShadowSync", data.UsernamePatternLength.Value.ToString());

		// Awaits a task that is already complete, so the method does all its work synchronously
		// and returns a completed task.
		await Task.FromResult(0);
	}
	/// <summary>
	/// Reads a Patient from the element the reader is on and accepts children in any order; a child
	/// that appears twice overwrites the earlier value, and a missing child leaves that member as
	/// the constructor set it.
	/// </summary>
	public async Task<Patient> ReadPatientAsync(XmlReader xmlReader)
	{
		Patient data = new();

		// IsStartElement moves past whitespace or comments to the next content node and fails here
		// unless that node is a start tag, so the caller must position the reader at or just
		// before the Patient element.
		if (xmlReader.IsStartElement() is false)
			throw new InvalidOperationException();

		// The empty flag has to be taken before Read, because after Read the reader stands on the
		// next node and the flag would describe that node instead.
		var isEmptyElement = xmlReader.IsEmptyElement;
		// Read moves from the Patient start tag onto its first child node, or past the tag
		// entirely when it is self-closing.
		var hasRead = xmlReader.Read();

		// A self-closing tag has no end tag to consume, so the defaults are returned with the
		// reader already past the element.
		if (hasRead is false || isEmptyElement)
			return data;

		// Each pass handles the node under the reader and must leave the reader on a later node;
		// every branch consumes something, either a whole child element, a non-element node or the
		// closing tag.
		while (true)
			switch (xmlReader.NodeType)
			{
				// A child element is dispatched first by namespace and then by local name; the
				// ReadElementContent calls consume the whole child including its end tag, which
				// lets the loop continue without an extra Read.
				case XmlNodeType.Element:
					switch (xmlReader.NamespaceURI)
					{
						// Every branch of this inner switch, its default included, ends in
						// continue, so control never reaches the user-fields namespace case below.
						case "http://solridex.com/ShadowSync":
							switch (xmlReader.LocalName)
							{
								#region Default

								// Unrecognised names in the ShadowSync namespace are skipped
								// together with their descendants instead of failing the read.
								default:
									await xmlReader.SkipAsync();
									continue;

								#endregion
								// The nested reader is called with the reader still on the child's
								// start tag; the loop relies on it to leave the reader after that
								// child's end tag, the same contract this method keeps.
								case "Address":
									data.Address = await ReadAddressConstructAsync(xmlReader);
									continue;
								case "AddToDB":
									data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
									continue;
								case "AppointmentDate":
									data.AppointmentDate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
									continue;
								case "Birthdate":
									data.Birthdate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
									continue;
								case "Code":
									data.Code = xmlReader.ReadElementContentAsString();
									continue;
								case "Company":
									data.Company = xmlReader.ReadElementContentAsString();
									continue;
								case "Gender":
									data.Gender = xmlReader.ReadElementContentAsString();
									continue;
								case "HomePhone":
									data.HomePhone = xmlReader.ReadElementContentAsString();
									continue;
								case "Id":
									// Id is read as a URI, matching the writer, which writes the
									// ToString text of the Id.
									data.Id = xmlReader.ReadElementContentAsUri();
									continue;
								case "Location":
									data.Location = await ReadLocationAsync(xmlReader);
									continue;
								case "Name":
									data.Name = await ReadNameConstructAsync(xmlReader);
									continue;
								case "WorkPhone":
									data.WorkPhone = xmlReader.ReadElementContentAsString();
									continue;
							}
						// Only Data is recognised in the user-fields namespace; it holds the
						// nested user-field object, which the writer puts under this namespace
						// rather than the ShadowSync one.
						case "http://solridex.com/Transcription/LegacyUserFields":
							switch (xmlReader.LocalName)
							{
								case "Data":
									data.Data = await ReadUserFieldsConstructAsync(xmlReader);
									continue;
							}
							// Any other element in the user-fields namespace is skipped with its
							// subtree.
							await xmlReader.SkipAsync();
							continue;
					}
					// Elements in any other namespace are skipped, so a same-named element under a
					// different namespace is never taken as a Patient member.
					await xmlReader.SkipAsync();
					continue;

				// The first end tag reached at this level is the Patient's own, since every child
				// element was consumed whole; reading it leaves the reader on the node after the
				// Patient.
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;

				// Text, whitespace, comments and other non-element nodes directly under Patient
				// are skipped; break only leaves the switch, and the loop goes round again.
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	/// <summary>
	/// Writes the set Patient members as children in the order Id, Code, Name, Birthdate, Gender,
	/// phones, AppointmentDate, Company, Address, Location, Data, AddToDB; the reader matches by
	/// name, so it does not depend on this order.
	/// </summary>
	public async Task WritePatientAsync(Patient data, XmlWriter xmlWriter)
	{
		// Comparing with a typed null uses the Uri inequality operator as a null test; a null Id
		// writes nothing, and a set one is written as its ToString text passed through
		// RemoveInvalidXmlCharacters, like every string value here.
		if ((Uri)null != data.Id)
			xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());

		if (data.Code is not null)
			xmlWriter.WriteElementString("Code", "http://solridex.com/ShadowSync", data.Code.RemoveInvalidXmlCharacters());

		// Composite members get a wrapper element written here, and the nested writer fills in its
		// children, so the nested writer must emit children only; this mirrors the reader, which
		// hands the wrapper's start tag to the nested reader.
		if (data.Name is not null)
		{
			xmlWriter.WriteStartElement("Name", "http://solridex.com/ShadowSync");
			await WriteNameConstructAsync(data.Name, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		// Dates are written with ToAtomDateString, the counterpart of the
		// ReadElementContentAsAtomDateTimeOffset call that reads them back.
		if (data.Birthdate.HasValue)
			xmlWriter.WriteElementString("Birthdate", "http://solridex.com/ShadowSync", data.Birthdate.Value.ToAtomDateString());

		if (data.Gender is not null)
			xmlWriter.WriteElementString("Gender", "http://solridex.com/ShadowSync", data.Gender.RemoveInvalidXmlCharacters());

		if (data.HomePhone is not null)
			xmlWriter.WriteElementString("HomePhone", "http://solridex.com/ShadowSync", data.HomePhone.RemoveInvalidXmlCharacters());

		if (data.WorkPhone is not null)
			xmlWriter.WriteElementString("WorkPhone", "http://solridex.com/ShadowSync", data.WorkPhone.RemoveInvalidXmlCharacters());

		if (data.AppointmentDate.HasValue)
			xmlWriter.WriteElementString("AppointmentDate", "http://solridex.com/ShadowSync", data.AppointmentDate.Value.ToAtomDateString());

		if (data.Company is not null)
			xmlWriter.WriteElementString("Company", "http://solridex.com/ShadowSync", data.Company.RemoveInvalidXmlCharacters());

		if (data.Address is not null)
		{
			xmlWriter.WriteStartElement("Address", "http://solridex.com/ShadowSync");
			await WriteAddressConstructAsync(data.Address, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		if (data.Location is not null)
		{
			xmlWriter.WriteStartElement("Location", "http://solridex.com/ShadowSync");
			await WriteLocationAsync(data.Location, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		// Data is the only member written in the user-fields namespace, and that is where
		// ReadPatientAsync looks for it; under the ShadowSync namespace the reader has no Data
		// case and would skip it.
		if (data.Data is not null)
		{
			xmlWriter.WriteStartElement("Data", "http://solridex.com/Transcription/LegacyUserFields");
			await WriteUserFieldsConstructAsync(data.Data, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		// AddToDB is written as the boolean's ToString text, True or False, without passing
		// through RemoveInvalidXmlCharacters.
		if (data.AddToDB.HasValue)
			xmlWriter.WriteElementString("AddToDB", "http://solridex.com/ShadowSync", data.AddToDB.Value.ToString());
	}
	/// <summary>
	/// Reads a PatientLetter with the same reader contract as ReadPatientAsync: on entry the reader
	/// is on or before the start tag, and on return it is past the matching end tag or past the
	/// self-closing tag.
	/// </summary>
	public async Task<PatientLetter> ReadPatientLetterAsync(XmlReader xmlReader)
	{
		PatientLetter data = new();

		if (xmlReader.IsStartElement() is false)
			throw new InvalidOperationException();

		var isEmptyElement = xmlReader.IsEmptyElement;
		var hasRead = xmlReader.Read();

		if (hasRead is false || isEmptyElement)
			return data;

		while (true)
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
					// Only the ShadowSync namespace is recognised; an element from any other
					// namespace misses this test and falls to the skip after the switch.
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
						switch (xmlReader.LocalName)
						{
							#region Default

							default:
								await xmlReader.SkipAsync();
								continue;

							#endregion
							case "DocumentType":
								data.DocumentType = xmlReader.ReadElementContentAsUri();
								continue;
							case "Id":
								data.Id = xmlReader.ReadElementContentAsUri();
								continue;
							case "Name":
								data.Name = xmlReader.ReadElementContentAsString();
								continue;
						}
					// Reached only for elements outside the ShadowSync namespace, because every
					// case inside the switch continues.
					await xmlReader.SkipAsync();
					continue;

				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;

				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	/// <summary>
	/// Writes Id, Name and DocumentType when set; DocumentType is a URI and is written from its
	/// ToString text, like Id.
	/// </summary>
	public async Task WritePatientLetterAsync(PatientLetter data, XmlWriter xmlWriter)
	{
		if ((Uri)null != data.Id)
			xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());

		if (data.Name is not null)
			xmlWriter.WriteElementString("Name", "http://solridex.com/ShadowSync", data.Name.RemoveInvalidXmlCharacters());

		if ((Uri)null != data.DocumentType)
			xmlWriter.WriteElementString("DocumentType", "http://solridex.com/ShadowSync", data.DocumentType.ToString().RemoveInvalidXmlCharacters());

		// As in the other writers with no nested calls, the await is on a completed task and adds
		// no asynchronous step.
		await Task.FromResult(0);
	}
	/// <summary>
	/// Reads a PatientOrder the same way as ReadPatientLetterAsync; Patient and Appointment are
	/// read as single URI values, not as nested objects like the Address or Location of a Patient.
	/// </summary>
	public async Task<PatientOrder> ReadPatientOrderAsync(XmlReader xmlReader)
	{
		PatientOrder data = new();

		if (xmlReader.IsStartElement() is false)
			throw new InvalidOperationException();

		var isEmptyElement = xmlReader.IsEmptyElement;
		var hasRead = xmlReader.Read();

		if (hasRead is false || isEmptyElement)
			return data;

		while (true)
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
						switch (xmlReader.LocalName)
						{
							#region Default

							default:
								await xmlReader.SkipAsync();
								continue;

							#endregion
							// Example: for an order element holding AccessionNumber A7 followed by
							// an unknown Extra element, the first pass sets AccessionNumber and
							// leaves the reader on Extra, the second pass skips Extra, and the
							// third pass meets the order's end tag and returns.
							case "AccessionNumber":
								data.AccessionNumber = xmlReader.ReadElementContentAsString();
								continue;
							case "AccountNumber":
								data.AccountNumber = xmlReader.ReadElementContentAsString();
								continue;
							case "Appointment":
								data.Appointment = xmlReader.ReadElementContentAsUri();
								continue;
							case "DateObserved":
								data.DateObserved = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							case "DateRequested":
								data.DateRequested = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							case "Description":
								data.Description = xmlReader.ReadElementContentAsString();
								continue;
							case "Id":
								data.Id = xmlReader.ReadElementContentAsUri();
								continue;
							case "ItemCode":
								data.ItemCode = xmlReader.ReadElementContentAsString();
								continue;
							case "Notes":
								data.Notes = xmlReader.ReadElementContentAsString();
								continue;
							case "OrderingPhysician":
								data.OrderingPhysician = xmlReader.ReadElementContentAsString();
								continue;
							case "OrderNumber":
								data.OrderNumber = xmlReader.ReadElementContentAsString();
								continue;
							case "OrderStatusCode":
								data.OrderStatusCode = xmlReader.ReadElementContentAsString();
								continue;
							case "Patient":
								data.Patient = xmlReader.ReadElementContentAsUri();
								continue;
							case "UserField1":
								data.UserField1 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField2":
								data.UserField2 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField3":
								data.UserField3 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField4":
								data.UserField4 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField5":
								data.UserField5 = xmlReader.ReadElementContentAsString();
								continue;
						}
					await xmlReader.SkipAsync();
					continue;

				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;

				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	/// <summary>
	/// Writes the set PatientOrder members in a fixed order: URIs first, then identifiers, dates,
	/// descriptive text and user fields, with OrderingPhysician last; absent members produce no
	/// element.
	/// </summary>
	public async Task WritePatientOrderAsync(PatientOrder data, XmlWriter xmlWriter)
	{
		if ((Uri)null != data.Id)
			xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());

		if ((Uri)null != data.Patient)
			xmlWriter.WriteElementString("Patient", "http://solridex.com/ShadowSync", data.Patient.ToString().RemoveInvalidXmlCharacters());

		if ((Uri)null != data.Appointment)
			xmlWriter.WriteElementString("Appointment", "http://solridex.com/ShadowSync", data.Appointment.ToString().RemoveInvalidXmlCharacters());

		if (data.AccountNumber is not null)
			xmlWriter.WriteElementString("AccountNumber", "http://solridex.com/ShadowSync", data.AccountNumber.RemoveInvalidXmlCharacters());

		if (data.OrderNumber is not null)
			xmlWriter.WriteElementString("OrderNumber", "http://solridex.com/ShadowSync", data.OrderNumber.RemoveInvalidXmlCharacters());

		if (data.AccessionNumber is not null)
			xmlWriter.WriteElementString("AccessionNumber", "http://solridex.com/ShadowSync", data.AccessionNumber.RemoveInvalidXmlCharacters());

		if (data.OrderStatusCode is not null)
			xmlWriter.WriteElementString("OrderStatusCode", "http://solridex.com/ShadowSync", data.OrderStatusCode.RemoveInvalidXmlCharacters());

		if (data.DateObserved.HasValue)
			xmlWriter.WriteElementString("DateObserved", "http://solridex.com/ShadowSync", data.DateObserved.Value.ToAtomDateString());

		if (data.DateRequested.HasValue)
			xmlWriter.WriteElementString("DateRequested", "http://solridex.com/ShadowSync", data.DateRequested.Value.ToAtomDateString());

		if (data.ItemCode is not null)
			xmlWriter.WriteElementString("ItemCode", "http://solridex.com/ShadowSync", data.ItemCode.RemoveInvalidXmlCharacters());

		if (data.Description is not null)
			xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync", data.Description.RemoveInvalidXmlCharacters());

		if (data.Notes is not null)
			xmlWriter.WriteElementString("Notes", "http://solridex.com/ShadowSync", data.Notes.RemoveInvalidXmlCharacters());

		if (data.UserField1 is not null)
			xmlWriter.WriteElementString("UserField1", "http://solridex.com/ShadowSync", data.UserField1.RemoveInvalidXmlCharacters());

		if (data.UserField2 is not null)
			xmlWriter.WriteElementString("UserField2", "http://solridex.com/ShadowSync", data.UserField2.RemoveInvalidXmlCharacters());

		if (data.UserField3 is not null)
			xmlWriter.WriteElementString("UserField3", "http://solridex.com/ShadowSync", data.UserField3.RemoveInvalidXmlCharacters());

		if (data.UserField4 is not null)
			xmlWriter.WriteElementString("UserField4", "http://solridex.com/ShadowSync", data.UserField4.RemoveInvalidXmlCharacters());

		if (data.UserField5 is not null)
			xmlWriter.WriteElementString("UserField5", "http://solridex.com/ShadowSync", data.UserField5.RemoveInvalidXmlCharacters());

		if (data.OrderingPhysician is not null)
			xmlWriter.WriteElementString("OrderingPhysician", "http://solridex.com/ShadowSync", data.OrderingPhysician.RemoveInvalidXmlCharacters());

		await Task.FromResult(0);
	}
	/// <summary>
	/// Reads a PatientVisit like the other flat readers; Location, Type, Patient and
	/// ScheduleResource are URI values here, and Location in particular is a single URI element,
	/// not the nested object that ReadPatientAsync reads through ReadLocationAsync.
	/// </summary>
	public async Task<PatientVisit> ReadPatientVisitAsync(XmlReader xmlReader)
	{
		PatientVisit data = new();

		if (xmlReader.IsStartElement() is false)
			throw new InvalidOperationException();

		var isEmptyElement = xmlReader.IsEmptyElement;
		var hasRead = xmlReader.Read();

		if (hasRead is false || isEmptyElement)
			return data;

		while (true)
			switch (xmlReader.NodeType)
			{
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == "http://solridex.com/ShadowSync")
						switch (xmlReader.LocalName)
						{
							#region Default

							default:
								await xmlReader.SkipAsync();
								continue;

							#endregion
							case "AccountNumber":
								data.AccountNumber = xmlReader.ReadElementContentAsString();
								continue;
							case "AdmitDate":
								data.AdmitDate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							case "AdmittingPhysician":
								data.AdmittingPhysician = xmlReader.ReadElementContentAsString();
								continue;
							case "AppointmentClientCode":
								data.AppointmentClientCode = xmlReader.ReadElementContentAsString();
								continue;
							case "AppointmentDate":
								data.AppointmentDate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							case "AppointmentStatusID":
								data.AppointmentStatusID = xmlReader.ReadElementContentAsString();
								continue;
							case "AttendingPhysician":
								data.AttendingPhysician = xmlReader.ReadElementContentAsString();
								continue;
							case "Bed":
								data.Bed = xmlReader.ReadElementContentAsString();
								continue;
							case "ConsultingPhysician":
								data.ConsultingPhysician = xmlReader.ReadElementContentAsString();
								continue;
							case "Description":
								data.Description = xmlReader.ReadElementContentAsString();
								continue;
							case "DictationCount":
								// Counts are read as nullable integers, and the writer emits only
								// counts that have a value, so a count that was unset when written
								// stays as the constructor set it when read back.
								data.DictationCount = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "DischargeDate":
								data.DischargeDate = xmlReader.ReadElementContentAsAtomDateTimeOffset();
								continue;
							case "Facility":
								data.Facility = xmlReader.ReadElementContentAsString();
								continue;
							case "Floor":
								data.Floor = xmlReader.ReadElementContentAsString();
								continue;
							case "Id":
								data.Id = xmlReader.ReadElementContentAsUri();
								continue;
							case "Location":
								data.Location = xmlReader.ReadElementContentAsUri();
								continue;
							case "OrderNumber":
								data.OrderNumber = xmlReader.ReadElementContentAsString();
								continue;
							case "Patient":
								data.Patient = xmlReader.ReadElementContentAsUri();
								continue;
							case "PatientClass":
								data.PatientClass = xmlReader.ReadElementContentAsString();
								continue;
							case "PatientLocation":
								data.PatientLocation = xmlReader.ReadElementContentAsString();
								continue;
							case "PatientType":
								data.PatientType = xmlReader.ReadElementContentAsString();
								continue;
							case "PrimaryCarePhysician":
								data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
								continue;
							case "ReferringPhysician":
								data.ReferringPhysician = xmlReader.ReadElementContentAsString();
								continue;
							case "Room":
								data.Room = xmlReader.ReadElementContentAsString();
								continue;
							case "ScheduleResource":
								data.ScheduleResource = xmlReader.ReadElementContentAsUri();
								continue;
							case "TranscriptionCount":
								data.TranscriptionCount = xmlReader.ReadElementContentAsNullableInt32();
								continue;
							case "Type":
								data.Type = xmlReader.ReadElementContentAsUri();
								continue;
							case "UserField1":
								data.UserField1 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField2":
								data.UserField2 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField3":
								data.UserField3 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField4":
								data.UserField4 = xmlReader.ReadElementContentAsString();
								continue;
							case "UserField5":
								data.UserField5 = xmlReader.ReadElementContentAsString();
								continue;
						}
					await xmlReader.SkipAsync();
					continue;

				// Consumes the visit's own end tag; every child was read whole, so no inner end
				// tag can arrive here.
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;

				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	/// <summary>
	/// Writes the set PatientVisit members in a fixed order that differs from the reader's case
	/// order; since the reader matches by name, reordering either side does not affect reading back
	/// what was written.
	/// </summary>
	public async Task WritePatientVisitAsync(PatientVisit data, XmlWriter xmlWriter)
	{
		if ((Uri)null != data.Id)
			xmlWriter.WriteElementString("Id", "http://solridex.com/ShadowSync", data.Id.ToString().RemoveInvalidXmlCharacters());

		if ((Uri)null != data.Type)
			xmlWriter.WriteElementString("Type", "http://solridex.com/ShadowSync", data.Type.ToString().RemoveInvalidXmlCharacters());

		if ((Uri)null != data.Location)
			xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", data.Location.ToString().RemoveInvalidXmlCharacters());

		if ((Uri)null != data.Patient)
			xmlWriter.WriteElementString("Patient", "http://solridex.com/ShadowSync", data.Patient.ToString().RemoveInvalidXmlCharacters());

		if (data.AppointmentDate.HasValue)
			xmlWriter.WriteElementString("AppointmentDate", "http://solridex.com/ShadowSync", data.AppointmentDate.Value.ToAtomDateString());

		if (data.Description is not null)
			xmlWriter.WriteElementString("Description", "http://solridex.com/ShadowSync", data.Description.RemoveInvalidXmlCharacters());

		if (data.OrderNumber is not null)
			xmlWriter.WriteElementString("OrderNumber", "http://solridex.com/ShadowSync", data.OrderNumber.RemoveInvalidXmlCharacters());

		if (data.UserField1 is not null)
			xmlWriter.WriteElementString("UserField1", "http://solridex.com/ShadowSync", data.UserField1.RemoveInvalidXmlCharacters());

		if (data.UserField2 is not null)
			xmlWriter.WriteElementString("UserField2", "http://solridex.com/ShadowSync", data.UserField2.RemoveInvalidXmlCharacters());

		if (data.UserField3 is not null)
			xmlWriter.WriteElementString("UserField3", "http://solridex.com/ShadowSync", data.UserField3.RemoveInvalidXmlCharacters());

		if (data.UserField4 is not null)
			xmlWriter.WriteElementString("UserField4", "http://solridex.com/ShadowSync", data.UserField4.RemoveInvalidXmlCharacters());

		if (data.UserField5 is not null)
			xmlWriter.WriteElementString("UserField5", "http://solridex.com/ShadowSync", data.UserField5.RemoveInvalidXmlCharacters());

		if (data.AdmitDate.HasValue)
			xmlWriter.WriteElementString("AdmitDate", "http://solridex.com/ShadowSync", data.AdmitDate.Value.ToAtomDateString());

		if (data.DischargeDate.HasValue)
			xmlWriter.WriteElementString("DischargeDate", "http://solridex.com/ShadowSync", data.DischargeDate.Value.ToAtomDateString());

		if (data.AccountNumber is not null)
			xmlWriter.WriteElementString("AccountNumber", "http://solridex.com/ShadowSync", data.AccountNumber.RemoveInvalidXmlCharacters());

		if (data.Room is not null)
			xmlWriter.WriteElementString("Room", "http://solridex.com/ShadowSync", data.Room.RemoveInvalidXmlCharacters());

		if (data.Bed is not null)
			xmlWriter.WriteElementString("Bed", "http://solridex.com/ShadowSync", data.Bed.RemoveInvalidXmlCharacters());

		if (data.Floor is not null)
			xmlWriter.WriteElementString("Floor", "http://solridex.com/ShadowSync", data.Floor.RemoveInvalidXmlCharacters());

		if (data.Facility is not null)
			xmlWriter.WriteElementString("Facility", "http://solridex.com/ShadowSync", data.Facility.RemoveInvalidXmlCharacters());

		if (data.PatientLocation is not null)
			xmlWriter.WriteElementString("PatientLocation", "http://solridex.com/ShadowSync", data.PatientLocation.RemoveInvalidXmlCharacters());

		if (data.PatientClass is not null)
			xmlWriter.WriteElementString("PatientClass", "http://solridex.com/ShadowSync", data.PatientClass.RemoveInvalidXmlCharacters());

		if (data.PatientType is not null)
			xmlWriter.WriteElementString("PatientType", "http://solridex.com/ShadowSync", data.PatientType.RemoveInvalidXmlCharacters());

		if (data.ReferringPhysician is not null)
			xmlWriter.WriteElementString("ReferringPhysician", "http://solridex.com/ShadowSync", data.ReferringPhysician.RemoveInvalidXmlCharacters());

		if (data.AttendingPhysician is not null)
			xmlWriter.WriteElementString("AttendingPhysician", "http://solridex.com/ShadowSync", data.AttendingPhysician.RemoveInvalidXmlCharacters());

		if (data.ConsultingPhysician is not null)
			xmlWriter.WriteElementString("ConsultingPhysician", "http://solridex.com/ShadowSync", data.ConsultingPhysician.RemoveInvalidXmlCharacters());

		if (data.AdmittingPhysician is not null)
			xmlWriter.WriteElementString("AdmittingPhysician", "http://solridex.com/ShadowSync", data.AdmittingPhysician.RemoveInvalidXmlCharacters());

		if (data.PrimaryCarePhysician is not null)
			xmlWriter.WriteElementString("PrimaryCarePhysician", "http://solridex.com/ShadowSync", data.PrimaryCarePhysician.RemoveInvalidXmlCharacters());

		if (data.AppointmentStatusID is not null)
			xmlWriter.WriteElementString("AppointmentStatusID", "http://solridex.com/ShadowSync", data.AppointmentStatusID.RemoveInvalidXmlCharacters());

		if (data.AppointmentClientCode is not null)
			xmlWriter.WriteElementString("AppointmentClientCode", "http://solridex.com/ShadowSync", data.AppointmentClientCode.RemoveInvalidXmlCharacters());

		// Counts are written with ToString and without RemoveInvalidXmlCharacters, the same as the
		// numbers in the settings writer.
		if (data.DictationCount.HasValue)
			xmlWriter.WriteElementString("DictationCount", "http://solridex.com/ShadowSync", data.DictationCount.Value.ToString());

		if (data.TranscriptionCount.HasValue)
			xmlWriter.WriteElementString("TranscriptionCount", "http://solridex.com/ShadowSync", data.TranscriptionCount.Value.ToString());

		// ScheduleResource is written last, after the counts, and like the other URI members it is
		// omitted when null.
		if ((Uri)null != data.ScheduleResource)
			xmlWriter.WriteElementString("ScheduleResource", "http://solridex.com/ShadowSync", data.ScheduleResource.ToString().RemoveInvalidXmlCharacters());

		// The await is on a completed task, so the whole visit is written synchronously before the
		// returned task completes.
		await Task.FromResult(0);
	}
}
