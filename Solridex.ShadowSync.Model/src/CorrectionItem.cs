/*
 * Links a client Uri to two integer transcription ids, the original and the correction.
 */
namespace Solridex.ShadowSync.Model
{
    public class CorrectionItem
    {
        public Uri? Client { get; set; }
        public int? OriginalTranscriptionID { get; set; }
        public int? CorrectionTranscriptionID { get; set; }
    }
}
