/*
 * Pairs a foot pedal identifier with its button mappings. There is no constructor, so
 * DeviceButtonMappings stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class FootPedalSettings
    {
        public string Id { get; set; }

        public List<FootPedalDeviceButtonMapping> DeviceButtonMappings { get; set; }
    }
}
