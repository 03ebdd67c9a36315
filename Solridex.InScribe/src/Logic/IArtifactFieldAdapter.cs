/*
 * A read-only view of an artifact's fields: description, account, dates, bed and location data,
 * order number and five user fields.
 */
using System;

namespace Solridex.InScribe.Logic
{
    public interface IArtifactFieldAdapter
    {
        string Description { get; }

        string AccountNumber { get; }
        /// <summary>
        /// Dates are DateTimeOffset?, so a missing date is null and a present one keeps its offset.
        /// </summary>
        DateTimeOffset? AdmitDate { get; }

        DateTimeOffset? DischargeDate { get; }

        string Bed { get; }

        string Floor { get; }

        string PatientLocation { get; }

        /// <summary>
        /// Location is a Uri, unlike the text PatientLocation above.
        /// </summary>
        Uri Location { get; }
        DateTimeOffset? AppointmentDate { get; }

        string OrderNumber { get; }

        string UserField1 { get; }

        string UserField2 { get; }

        string UserField3 { get; }

        string UserField4 { get; }

        string UserField5 { get; }
    }
}
