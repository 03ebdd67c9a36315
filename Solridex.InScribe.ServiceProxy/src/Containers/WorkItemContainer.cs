using System;

using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
  /// <summary>
  /// Defines work item container.
  /// </summary>
  public class WorkItemContainer : IContainer<WorkItem>
  {
    /// <summary>
    /// Gets or sets the container Id.
    /// </summary>
    public Uri Id { get; set; }

    /// <summary>
    /// Gets or sets the work item content.
    /// </summary>
    public WorkItem Content { get; set; }

    /// <summary>
    /// Gets or sets the edit media URL.
    /// </summary>
    public Uri EditMediaURL { get; set; }

    /// <summary>
    /// Gets or sets the transcription URL.
    /// </summary>
    public Uri TranscriptionURL { get; set; }

    /// <summary>
    /// Gets or sets the dictation URL.
    /// </summary>
    public Uri DictationURL { get; set; }

    /// <summary>
    /// Gets or sets the correction dictation URL.
    /// </summary>
    public Uri CorrectionDictationURL { get; set; }

    /// <summary>
    /// Gets or sets the company-client relationship URL.
    /// </summary>
    public Uri CompanyClientRelationshipURL { get; set; }

    /// <summary>
    /// Gets or sets the QA Program URL.
    /// </summary>
    public Uri QAProgramURL { get; set; }

    /// <summary>
    /// Gets or sets the client URL.
    /// </summary>
    public Uri ClientURL { get; set; }

    /// <summary>
    /// Gets or sets the work item history URL.
    /// </summary>
    public Uri WorkItemHistoryURL { get; set; }

    /// <summary>
    /// Gets or sets the package URL.
    /// </summary>
    public Uri PackageURL { get; set; }

    /// <summary>
    /// Gets or sets the header configuration URL.
    /// </summary>
    public Uri HeaderConfigurationURL { get; set; }

    /// <summary>
    /// Gets or sets the Latent information URL.
    /// </summary>
    public Uri LatentInformationURL { get; set; }


    /// <summary>
    /// Gets or sets the STT Draft URL.
    /// </summary>
    public Uri STTDraftURL { get; set; }

    /// <summary>
    /// Gets or sets the ReprocessInstaNote Job URL.
    /// </summary>
    public Uri ReprocessInstaNoteJobURL { get; set; }


    /// <summary>
    /// Gets or sets the FilterMedicalTerms URL.
    /// </summary>
    public Uri FilterMedicalTermsURL { get; set; }

    /// <summary>
    /// Gets or sets the FilterPHITerms URL.
    /// </summary>
    public Uri FilterPHITermsURL { get; set; }
  }
}
