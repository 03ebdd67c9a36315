/*
 * Mutable record of one patient order, holding account, accession and order numbers, two optional
 * dates, free-text and user fields, and Uri links to the patient and appointment. It has no logic
 * of its own.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    public class ClientPatientOrder
        : IEntity
    {
        public Uri Id { get; set; }

        /// <summary>
        /// The null! initializer leaves each of these properties null after construction while
        /// silencing nullable-reference warnings, so code reading them must still handle null until
        /// a value is assigned.
        /// </summary>
        public string AccountNumber { get; set; } = null!;

        public string AccessionNumber { get; set; } = null!;

        public DateTimeOffset? DateObserved { get; set; } = null!;

        public DateTimeOffset? DateRequested { get; set; } = null!;

        public Uri Patient { get; set; } = null!;

        public Uri Appointment { get; set; } = null!;

        public string Description { get; set; } = null!;

        public string ItemCode { get; set; } = null!;

        public string Notes { get; set; } = null!;

        public string OrderNumber { get; set; } = null!;

        public string UserField1 { get; set; } = null!;

        public string UserField2 { get; set; } = null!;

        public string UserField3 { get; set; } = null!;

        public string UserField4 { get; set; } = null!;

        public string UserField5 { get; set; } = null!;

        public string OrderStatusCode { get; set; } = null!;

        public string OrderingPhysician { get; set; } = null!;
    }
}
