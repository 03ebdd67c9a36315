/*
 * Holds a patient visit for a client. It has appointment, admit and discharge times, and physician
 * names and bed, floor, room and facility as strings. It also has Uri links to the visit type,
 * patient, location, associates and client. PatientVisitURL is derived from Id the first time it
 * is read and is cached in _PatientVisitURL after that.
 */
using System;
using System.Collections.Generic;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class ClientPatientVisit
    {
        private System.Uri _PatientVisitURL = null;
        public System.Uri Id { get; set; }

        /// <summary>
        /// AppointmentDate, AdmitDate and DischargeDate can each be null on their own. No ordering
        /// between AdmitDate and DischargeDate is enforced.
        /// </summary>
        public System.Nullable<System.DateTimeOffset> AppointmentDate { get; set; }
        public string Description { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string OrderNumber { get; set; }
        public string AccountNumber { get; set; }
        public System.Nullable<System.DateTimeOffset> AdmitDate { get; set; }
        public System.Nullable<System.DateTimeOffset> DischargeDate { get; set; }
        public string AdmittingPhysician { get; set; }
        public string AttendingPhysician { get; set; }
        public string ConsultingPhysician { get; set; }
        public string ReferringPhysician { get; set; }
        public string PrimaryCarePhysician { get; set; }
        public string Bed { get; set; }
        public string Floor { get; set; }
        public string Facility { get; set; }
        public string Room { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }
        public string PatientLocation { get; set; }
        public string AppointmentStatusID { get; set; }
        public string AppointmentClientCode { get; set; }

        public System.Uri Type { get; set; }
        public System.Uri Patient { get; set; }
        public System.Uri Location { get; set; }
        /// <summary>
        /// AssociatesURL is a plain settable Uri here. Unlike Author.AssociatesURL, it is not
        /// derived from Id.
        /// </summary>
        public System.Uri AssociatesURL { get; set; }
        public System.Uri Client { get; set; }

        /// <summary>
        /// A list of Uris of the users linked as scheduling resources; it stays null until
        /// assigned.
        /// </summary>
        public System.Collections.Generic.List<System.Uri> SchedulingResourceUsers { get; set; }

        public System.Uri PatientVisitURL
        {
            get
            {
                if (_PatientVisitURL is null)
                    _PatientVisitURL = Id.ToLocationUri();
                return _PatientVisitURL;
            }
            set => _PatientVisitURL = value;
        }

    }

}
