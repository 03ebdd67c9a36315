using System;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// A change of the job's author: the author before and after, and how the transcription content
    /// must change for the new author's document template.
    /// </summary>
    internal class AuthorChangeInformation : IContentChangeInformation
    {
        public Uri OldAuthor { get; set; }

        public Uri NewAuthor { get; set; }

        public ClientUserDocumentTemplate DocumentTemplate { get; set; }

        public Uri OldContentFormat { get; set; }

        public Uri NewContentFormat { get; set; }

        public bool ShouldUpdateContentFormat { get; set; }

        public TemplateApplyOptions TemplateApplyOptions { get; set; }
    }
}
