using System;

using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
  /// <summary>
  /// Defines Transcription Tag container.
  /// </summary>
  public class TranscriptionTagContainer : IContainer<TranscriptionTag>
  {
    /// <summary>
    /// Gets or sets the container Id.
    /// </summary>
    public Uri Id { get; set; }

    /// <summary>
    /// Gets or sets the transcription tag content.
    /// </summary>
    public TranscriptionTag Content { get; set; }
  }
}
