/*
 * A plain record of one associate of a client, with settable properties and no checks; related
 * resources are held as addresses. AssociateURL is the only computed member: on its first read it
 * takes the value of Id, and it keeps that value until it is set.
 */
using System;
using System.Collections.Generic;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    /// <summary>
    /// One associate (a person or a business) of a client, with name and address held flat; its
    /// types, delivery type and referral links are identifiers.
    /// </summary>
    public class ClientAssociate
    {
        /// <summary>
        /// Backing cache for AssociateURL; null means it has not yet been taken from Id, so the
        /// next read takes it again.
        /// </summary>
        private System.Uri _AssociateURL = null;
        public System.Uri Id { get; set; }

        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string FullName { get; set; }
        public string Greeting { get; set; }
        public string Specialty { get; set; }
        public System.Nullable<bool> AutoFax { get; set; }
        public string Code { get; set; }
        public System.Uri DeliveryType { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Phone { get; set; }
        public string BusinessName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public System.Uri ReferralLocation { get; set; }
        public System.Uri ReferralUser { get; set; }
        public System.Nullable<bool> IsInformal { get; set; }
        public System.Nullable<bool> AddAssociate { get; set; }
        public System.Nullable<bool> IsPCPForPatient { get; set; }
        public System.Collections.Generic.List<System.Uri> AssociateTypes { get; set; }
        public System.Uri Client { get; set; }

        /// <summary>
        /// Once a value is cached, later changes to Id do not reach it, while setting this property
        /// to null makes the next read take Id again. While Id is null the read gives null and
        /// nothing is cached, so the address appears on the first read after Id is given.
        /// </summary>
        public System.Uri AssociateURL
        {
            get
            {
                // Built once from Id and then cached, so set Id first.
                if (_AssociateURL is null)
                    _AssociateURL = Id.ToLocationUri();
                return _AssociateURL;
            }
            set => _AssociateURL = value;
        }

    }

}
