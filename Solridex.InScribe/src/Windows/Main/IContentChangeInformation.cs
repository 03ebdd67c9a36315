using System;
using Solridex.InScribe.Subsystems.Database.Entities;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>How the transcription content must change when a job's location or document template changes.</summary>
    internal interface IContentChangeInformation
    {
        ClientUserDocumentTemplate DocumentTemplate { get; }

        Uri OldContentFormat { get; }

        Uri NewContentFormat { get; }

        bool ShouldUpdateContentFormat { get; }

        TemplateApplyOptions TemplateApplyOptions { get; }
    }

    /// <summary>How a document template is applied to the transcription.</summary>
    [Flags]
    internal enum TemplateApplyOptions
    {
        None = 0,
    }
}
