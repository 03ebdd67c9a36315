/*
 * Pairs a header configuration Uri with separate grid column and sort settings for the patient,
 * artifact and order grids.
 */
using System;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class HeaderConfigurationSettings
    {
        public Uri HeaderConfiguration { get; set; }

        public DataGridSettings PatientDataGridSettings { get; set; }

        public DataGridSettings ArtifactDataGridSettings { get; set; }

        public DataGridSettings OrderDataGridSettings { get; set; }
    }
}
