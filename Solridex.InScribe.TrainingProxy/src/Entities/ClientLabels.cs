/*
 * Holds a client's display labels as one string per field: patient, appointment, order and visit
 * fields, plus five user fields. These sit under a resource Id with a link to the client.
 * ClientLabelsURL is computed from Id on first read and stored. Later reads return it unchanged
 * unless it is set again.
 */
using System;


using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class ClientLabels
    {
        private System.Uri _ClientLabelsURL = null;
        public System.Uri Id { get; set; }
        public string Encounter { get; set; }
        public string AppointmentDate { get; set; }
        public string Birthdate { get; set; }
        public string Dictator { get; set; }
        public string Gender { get; set; }
        public string OrderNumber { get; set; }
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        /// <summary>
        /// UserField1 to UserField5 hold label strings here. Properties with the same names hold
        /// data values on ClientPatientOrder and ClientPatientVisit.
        /// </summary>
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string PatientLetter { get; set; }
        /// <summary>
        /// The singular and plural forms are separate properties, so each can hold its own text or
        /// be left null on its own.
        /// </summary>
        public string Patient { get; set; }
        public string Patients { get; set; }
        public string AccountNumber { get; set; }
        public string AdmitDate { get; set; }
        public string DischargeDate { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }
        public string Floor { get; set; }
        public string Bed { get; set; }
        public string Orders { get; set; }
        public string OrdersOrderNumber { get; set; }
        public string OrderDescription { get; set; }
        public string Appointments { get; set; }
        public string Appointment { get; set; }
        public string Order { get; set; }

        public System.Uri Client { get; set; }

        public System.Uri ClientLabelsURL
        {
            get
            {
                if (_ClientLabelsURL is null)
                    _ClientLabelsURL = Id.ToLocationUri();
                return _ClientLabelsURL;
            }
            set => _ClientLabelsURL = value;
        }

    }

}
