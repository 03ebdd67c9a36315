using System;

using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
  /// <summary>
  /// Defines Transcription Preview container.
  /// </summary>
  public class TranscriptionPreviewContainer : IContainer
  {
    /// <summary>
    /// Gets or sets the container Id.
    /// </summary>
    public Uri Id { get; set; }

    /// <summary>
    /// Gets or sets the TranscriptionPreview URL.
    /// </summary>
    public Uri TranscriptionPreviewURL { get; set; }

    /// <summary>
    /// Gets or sets the TranscriptionPreview Content URL.
    /// </summary>
    public Uri TranscriptionPreviewContentURL { get; set; }

    /// <summary>
    /// Gets or sets the TranscriptionPreview Counts URL.
    /// </summary>
    public Uri TranscriptionPreviewCountsURL { get; set; }

    /// <summary>
    /// Gets or sets the content of the TranscriptionPreview's Content as a String.
    /// </summary>
    public string TranscriptionPreviewContentString { get; set; }
  }
}
