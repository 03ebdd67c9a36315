using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    /// <summary>
    /// What a header configuration asks for once a template is inserted: whether it searches for
    /// the header (patient) and for artifacts.
    /// </summary>
    public class HeaderConfigurationData
    {
        public Uri Id { get; set; }

        public bool HeaderSearching { get; set; }

        public bool ArtifactSearching { get; set; }
    }
}
