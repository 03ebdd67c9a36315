/*
 * Stores label strings for the parts of an address for one client, under a resource Id and with a
 * Uri link to that client. AddressConfigurationURL is derived from Id on its first read and
 * cached. A set replaces the cached value. Setting it to null makes the next read derive it again
 * from the current Id.
 */
using System;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class AddressConfiguration
    {
        private System.Uri _AddressConfigurationURL = null;

        public System.Uri Id { get; set; }

        public System.Uri Client { get; set; }
        public string Address1Label { get; set; }
        public string Address2Label { get; set; }
        public string Address3Label { get; set; }
        public string CityLabel { get; set; }
        public string StateLabel { get; set; }
        public string ZipLabel { get; set; }
        public string CompanyLabel { get; set; }
        public string CountryLabel { get; set; }

        public System.Uri AddressConfigurationURL
        {
            get
            {
                // The value is computed only when the cache is empty, so changing Id after the
                // first read does not change the URL.
                if (_AddressConfigurationURL is null)
                    _AddressConfigurationURL = Id.ToLocationUri();
                return _AddressConfigurationURL;
            }
            set => _AddressConfigurationURL = value;
        }

    }

}
