using System;

using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
  /// <summary>
  /// Defines Transcription Report Entry container.
  /// </summary>
  public class TranscriptionReportEntryContainer : IContainer<TranscriptionReportEntry>
  {
    /// <summary>
    /// Gets or sets the container Id.
    /// </summary>
    public Uri Id { get; set; }

    /// <summary>
    /// Gets or sets the transcription report entry content.
    /// </summary>
    public TranscriptionReportEntry Content { get; set; }
  }
}
