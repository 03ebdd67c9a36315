/*
 * Describes one associate type that belongs to a client, with its name, a client code string and
 * Uri links to itself and to the owning client. ClientAssociateTypeURL is derived from Id on first
 * read and kept afterwards.
 */
using System;


using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class ClientAssociateType
    {
        private System.Uri _ClientAssociateTypeURL = null;
        public string ClientCode { get; set; }
        public string Name { get; set; }

        public System.Uri Id { get; set; }
        public System.Uri Client { get; set; }

        public System.Uri ClientAssociateTypeURL
        {
            get
            {
                if (_ClientAssociateTypeURL is null)
                    _ClientAssociateTypeURL = Id.ToLocationUri();
                return _ClientAssociateTypeURL;
            }
            set => _ClientAssociateTypeURL = value;
        }

    }
}
