/*
 * Describes a patient: Uri id, code, structured name, birthdate, gender, phones, appointment date,
 * company, address, home Location and user-defined data.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Patient
	{
		public Uri Id { get; set; }
		public string Code { get; set; }
		public NameConstruct Name { get; set; }
		public DateTimeOffset? Birthdate { get; set; }
		public string Gender { get; set; }
		public string HomePhone { get; set; }
		public string WorkPhone { get; set; }
		public DateTimeOffset? AppointmentDate { get; set; }
		public string Company { get; set; }    
		public AddressConstruct Address { get; set; }    
		/// <summary>
		/// Holds a full Location object, not a Uri, so the location's formatting rules travel with
		/// the patient.
		/// </summary>
		public Location Location { get; set; }
		public UserFieldsConstruct Data { get; set; }
        /// <summary>
        /// A nullable flag, so a request can leave it unset instead of choosing true or false.
        /// </summary>
        public bool? AddToDB { get; set; }
    }
}
