/*
 * Records one patient order for a client. It holds identifying numbers, status and physician as
 * strings, observed and requested times, and Uri links to the patient, appointment and client.
 * ClientPatientOrderURL is derived from Id on first read and then cached.
 */
using System;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class ClientPatientOrder
    {
        private System.Uri _ClientPatientOrderURL = null;
        public System.Uri Id { get; set; }

        public string AccountNumber { get; set; }
        public string AccessionNumber { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the UTC offset with each time; null means the time was not
        /// provided.
        /// </summary>
        public System.Nullable<System.DateTimeOffset> DateObserved { get; set; }
        public System.Nullable<System.DateTimeOffset> DateRequested { get; set; }
        public System.Uri Patient { get; set; }
        public System.Uri Appointment { get; set; }
        public string Description { get; set; }
        public string ItemCode { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// OrderNumber and AccessionNumber are free strings; no format or uniqueness is checked
        /// here.
        /// </summary>
        public string OrderNumber { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string OrderStatusCode { get; set; }
        public string OrderingPhysician { get; set; }
        public System.Uri Client { get; set; }

        public System.Uri ClientPatientOrderURL
        {
            get
            {
                if (_ClientPatientOrderURL is null)
                    _ClientPatientOrderURL = Id.ToLocationUri();
                return _ClientPatientOrderURL;
            }
            set => _ClientPatientOrderURL = value;
        }

    }

}
