/*
 * Mutable record of one patient visit. It holds appointment, admit and discharge dates, physician
 * names, placement fields such as bed, room and facility, and five generic user fields. It also
 * has Uri links to the visit type, patient, location and associates. No property is validated or
 * derived from another.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientPatientVisit
		: IEntity
	{
		public Uri Id{ get; set; }
        
        /// <summary>
        /// The dates are nullable, so null means no value was supplied rather than some default
        /// date.
        /// </summary>
        public DateTimeOffset? AppointmentDate{ get; set; }
		
		public string Description{ get; set; }
						
		public string UserField1{ get; set; }
		
		public string UserField2{ get; set; }
		
		public string UserField3{ get; set; }
		
		public string UserField4{ get; set; }
		
		public string UserField5{ get; set; }
		
		public string OrderNumber{ get; set; }
		
		public string AccountNumber{ get; set; }
		
		public DateTimeOffset? AdmitDate{ get; set; }
		
		public DateTimeOffset? DischargeDate{ get; set; }
		
		public string AdmittingPhysician{ get; set; }
		
		public string AttendingPhysician{ get; set; }
		
		public string ConsultingPhysician{ get; set; }
		
		public string ReferringPhysician{ get; set; }
		
		public string PrimaryCarePhysician{ get; set; }
		
		public string Bed{ get; set; }
		
		public string Floor{ get; set; }
		
		public string Facility{ get; set; }
		
		public string Room{ get; set; }
		
		public string PatientClass{ get; set; }
		
		public string PatientType{ get; set; }
		
		public string PatientLocation{ get; set; }
		
		/// <summary>
		/// Status and client code are kept as raw strings and are not parsed here.
		/// </summary>
		public string AppointmentStatusID{ get; set; }
		
		public string AppointmentClientCode{ get; set; }				

		public Uri Type{ get; set; }
		
		public Uri Patient{ get; set; }
		
		public Uri Location{ get; set; }
		
		public Uri AssociatesURL{ get; set; }	
	}
}
