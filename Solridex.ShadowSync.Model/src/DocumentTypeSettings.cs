/*
 * Per-document-type options: a preferred transcription format Uri and flags for an additional
 * signature, updating fields on apply, GenAI and scribing.
 */
namespace Solridex.ShadowSync.Model
{
    public class DocumentTypeSettings
    {
        public Uri? PreferredTranscriptionFormat { get; set; }
        public bool? RequiresAdditionalSignature { get; set; }
        public bool? UpdateAllArtifactFieldsOnApply { get; set; }
        public bool? IsGenAIEnabled { get; set; }
        public bool? IsScribingEnabled { get; set; }
    }
}
