/*
 * Maps a foot pedal button identifier to a nullable FootPedalAction value.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class FootPedalDeviceButtonMapping
    {
        public string ButtonId { get; set; }

        public FootPedalAction? Action { get; set; }
    }
}
