/*
 * Records a note's Uri identifier together with an optional last update time and an optional
 * hidden flag.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class MTNoteSettings
    {
        public Uri Id { get; set; }

        public DateTimeOffset? LastUpdate { get; set; }

        public bool? IsHidden { get; set; }
    }
}
