/*
 * A plain record of one patient of a client, with settable properties and no checks; its location
 * is a nested Location record, and related resources such as the problem list and associates are
 * held as addresses. PatientURL is the only computed member: on its first read it takes the value
 * of Id and holds it until it is set.
 */
using System;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    /// <summary>
    /// One patient of a client, with name, address and user fields held flat; the location is a
    /// nested record, the client and related resources are identifiers.
    /// </summary>
    public class ClientPatient
    {
        /// <summary>
        /// Backing cache for PatientURL; null stands for not yet taken from Id.
        /// </summary>
        private System.Uri _PatientURL = null;
        public System.Uri Id { get; set; }

        public string Code { get; set; }
        public string Gender { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public System.Nullable<System.DateTimeOffset> Birthdate { get; set; }
        public System.Nullable<System.DateTimeOffset> AppointmentDate { get; set; }
        public System.Nullable<System.DateTimeOffset> AdmitDate { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string OrderNumber { get; set; }
        public Location Location { get; set; }
        public System.Nullable<bool> AddToDB { get; set; }
        public System.Uri ProblemListURL { get; set; }
        public System.Uri AssociatesURL { get; set; }
        public System.Uri PrimaryAssociateURL { get; set; }
        public System.Uri Client { get; set; }

        /// <summary>
        /// A cached value does not follow later changes to Id, and assigning null clears it so the
        /// next read takes Id again. While Id is null the read gives null and nothing is cached, so
        /// the address shows up once Id is given.
        /// </summary>
        public System.Uri PatientURL
        {
            get
            {
                // Built once from Id and then cached, so set Id first.
                if (_PatientURL is null)
                    _PatientURL = Id.ToLocationUri();
                return _PatientURL;
            }
            set => _PatientURL = value;
        }

    }

}
