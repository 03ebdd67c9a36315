namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines the <see cref="ClientLabels"/>.
    /// </summary>
    public class ClientLabels : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientLabels"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the Encounter.
        /// </summary>
        public string Encounter { get; set; }

        /// <summary>
        /// Gets or sets the AppointmentDate.
        /// </summary>
        public string AppointmentDate { get; set; }

        /// <summary>
        /// Gets or sets the Birthdate.
        /// </summary>
        public string Birthdate { get; set; }

        /// <summary>
        /// Gets or sets the Dictator.
        /// </summary>
        public string Dictator { get; set; }

        /// <summary>
        /// Gets or sets the Gender.
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the OrderNumber.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the PatientId.
        /// </summary>
        public string PatientId { get; set; }

        /// <summary>
        /// Gets or sets the PatientName.
        /// </summary>
        public string PatientName { get; set; }

        /// <summary>
        /// Gets or sets UserField1.
        /// </summary>
        public string UserField1 { get; set; }

        /// <summary>
        /// Gets or sets UserField2.
        /// </summary>
        public string UserField2 { get; set; }

        /// <summary>
        /// Gets or sets UserField3.
        /// </summary>
        public string UserField3 { get; set; }

        /// <summary>
        /// Gets or sets UserField4.
        /// </summary>
        public string UserField4 { get; set; }

        /// <summary>
        /// Gets or sets UserField5.
        /// </summary>
        public string UserField5 { get; set; }

        /// <summary>
        /// Gets or sets the PatientLetter string.
        /// </summary>
        public string PatientLetter { get; set; }

        /// <summary>
        /// Gets or sets the Patient.
        /// </summary>
        public string Patient { get; set; }

        /// <summary>
        /// Gets or sets the Patients.
        /// </summary>
        public string Patients { get; set; }

        /// <summary>
        /// Gets or sets the AccountNumber.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the AdmitDate.
        /// </summary>
        public string AdmitDate { get; set; }

        /// <summary>
        /// Gets or sets the DischargeDate.
        /// </summary>
        public string DischargeDate { get; set; }

        /// <summary>
        /// Gets or sets the PatientClass.
        /// </summary>
        public string PatientClass { get; set; }

        /// <summary>
        /// Gets or sets the PatientType.
        /// </summary>
        public string PatientType { get; set; }

        /// <summary>
        /// Gets or sets the Floor.
        /// </summary>
        public string Floor { get; set; }

        /// <summary>
        /// Gets or sets the Bed.
        /// </summary>
        public string Bed { get; set; }

        /// <summary>
        /// Gets or sets the Orders.
        /// </summary>
        public string Orders { get; set; }

        /// <summary>
        /// Gets or sets the OrdersOrderNumber.
        /// </summary>
        public string OrdersOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the OrderDescription.
        /// </summary>
        public string OrderDescription { get; set; }

        /// <summary>
        /// Gets or sets the Appointments.
        /// </summary>
        public string Appointments { get; set; }

        /// <summary>
        /// Gets or sets the Appointment.
        /// </summary>
        public string Appointment { get; set; }

        /// <summary>
        /// Gets or sets the Order.
        /// </summary>
        public string Order { get; set; }
    }
}
