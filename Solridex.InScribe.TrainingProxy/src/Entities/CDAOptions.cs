/*
 * Carries CDA option values under a resource Id: a version number, a maximum depth and the list of
 * available CDASection entries. CDAOptionsURL is derived from Id when first read and then cached.
 */
using System;
using System.Collections.Generic;

using Solridex.InScribe.TrainingProxy.Extensions;


namespace Solridex.InScribe.TrainingProxy.Entities
{
    public class CDAOptions
    {
        private System.Uri _CDAOptionsURL = null;

        public System.Uri Id { get; set; }
        public System.Nullable<int> Version { get; set; }
        public System.Nullable<int> MaximumDepth { get; set; }

        /// <summary>
        /// Stays null until assigned; nothing here creates an empty list.
        /// </summary>
        public System.Collections.Generic.List<CDASection> AvailableSections { get; set; }

        public System.Uri CDAOptionsURL
        {
            get
            {
                if (_CDAOptionsURL is null)
                    _CDAOptionsURL = Id.ToLocationUri();
                return _CDAOptionsURL;
            }
            set => _CDAOptionsURL = value;
        }

    }

}
