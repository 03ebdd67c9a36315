using System;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// A change of the job's document type: the type and header configuration before and after,
    /// whether the artifacts must be searched again for the new configuration, and how the
    /// transcription content must change for the new document template.
    /// </summary>
    internal class DocumentTypeChangeInformation : IContentChangeInformation
    {
        public Uri OldDocumentType { get; set; }

        public Uri NewDocumentType { get; set; }

        public HeaderConfigurationContainer OldHeaderConfiguration { get; set; }

        public HeaderConfigurationContainer NewHeaderConfiguration { get; set; }

        public bool SearchForNewArtifacts { get; set; }

        public ClientUserDocumentTemplate DocumentTemplate { get; set; }

        public Uri OldContentFormat { get; set; }

        public Uri NewContentFormat { get; set; }

        public bool ShouldUpdateContentFormat { get; set; }

        public TemplateApplyOptions TemplateApplyOptions { get; set; }
    }
}
