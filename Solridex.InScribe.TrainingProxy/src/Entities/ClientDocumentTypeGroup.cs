/*
 * Groups document types and authors under a name for one client, and stores the members as lists
 * of resource Uris rather than loaded objects. ClientDocumentTypeGroupURL is built from Id on
 * first read and cached.
 */
using System;
using System.Collections.Generic;


using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class ClientDocumentTypeGroup
    {
        private System.Uri _ClientDocumentTypeGroupURL = null;
        public System.Uri Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Both lists are null until assigned, and duplicate Uris are not filtered here.
        /// </summary>
        public System.Collections.Generic.List<System.Uri> DocumentTypes { get; set; }
        public System.Collections.Generic.List<System.Uri> Authors { get; set; }

        public System.Uri Client { get; set; }

        public System.Uri ClientDocumentTypeGroupURL
        {
            get
            {
                if (_ClientDocumentTypeGroupURL is null)
                    _ClientDocumentTypeGroupURL = Id.ToLocationUri();
                return _ClientDocumentTypeGroupURL;
            }
            set => _ClientDocumentTypeGroupURL = value;
        }

    }

}
