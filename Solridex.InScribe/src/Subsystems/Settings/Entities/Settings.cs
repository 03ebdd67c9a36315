/*
 * Top-level settings container holding one InScribeUser, an obsolete per-user dictionary,
 * configured foot pedals keyed by string, and transcriptionist feedback views keyed by Uri. None
 * of these are initialized, so all start null.
 */
using System;
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class Settings
    {

        [Obsolete("Per-user settings are no longer supported.")]
        public Dictionary<string, User> Users { get; set; }

        public User InScribeUser { get; set; }

        public Dictionary<string, FootPedalSettings> ConfiguredFootPedals { get; set; }

        public Dictionary<Uri, TranscriptionistFeedbackView> TranscriptionistFeedbackViews { get; set; }
    }
}
