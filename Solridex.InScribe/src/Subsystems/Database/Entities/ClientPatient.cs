/*
 * Holds one patient's identity, name parts, phones, dates, address, user fields, order number,
 * location and related links. They are plain settable properties with no behaviour or validation,
 * so any of them may be null and values are kept exactly as assigned.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	/// <summary>
	/// Patient record as the database serializer writes it and DatabaseSubsystem.Update(PatientContainer) fills it.
	/// </summary>
	public class ClientPatient
		: IEntity
	{
		public Uri Id{ get; set; }

		public string Code{ get; set; }

		public string Gender{ get; set; }

		public string FullName{ get; set; }

		public string FirstName{ get; set; }

		public string MiddleName{ get; set; }

		public string LastName{ get; set; }

		public string Prefix{ get; set; }

		public string Suffix{ get; set; }

		public string HomePhone{ get; set; }

		public string WorkPhone{ get; set; }

		/// <summary>
		/// Birthdate and AppointmentDate are nullable and carry an offset from UTC; null means the
		/// date is not known.
		/// </summary>
		public DateTimeOffset? Birthdate{ get; set; }

		public DateTimeOffset? AppointmentDate{ get; set; }

		public string Company{ get; set; }

		public string Address1{ get; set; }

		public string Address2{ get; set; }

		public string Address3{ get; set; }

		public string City{ get; set; }

		public string State{ get; set; }

		public string ZipCode{ get; set; }

		public string Country{ get; set; }

		public string UserField1{ get; set; }

		public string UserField2{ get; set; }

		public string UserField3{ get; set; }

		public string UserField4{ get; set; }

		public string UserField5{ get; set; }

		public string OrderNumber{ get; set; }

		/// <summary>
		/// Location holds a whole ClientLocation object, not a link or a code like the Uri members
		/// below.
		/// </summary>
		public ClientLocation Location{ get; set; }

		/// <summary>
		/// Nullable, so this flag has three states: true, false and not set.
		/// </summary>
		public bool? AddToDB{ get; set; }

		public Uri ProblemListURL{ get; set; }

		public Uri AssociatesURL{ get; set; }

		public Uri PrimaryAssociateURL{ get; set; }
	}
}
