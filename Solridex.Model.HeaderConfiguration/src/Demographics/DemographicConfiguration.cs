/*
 * Holds the demographic controls to present; the older Fields list is obsolete in favour of
 * Controls, and either list may be null until set.
 */
using Solridex.Model.HeaderConfiguration.Demographics;
using System;
using System.Collections.Generic;

namespace Solridex.Model.HeaderConfiguration.Demographics
{
    public class DemographicConfiguration
    {
        public List<DemographicControl> Controls { get; set; }

        [Obsolete("This property has been replaced by the Controls property and will be removed in the next version")]
        public List<IDemographicField> Fields { get; set; }
    }
}
