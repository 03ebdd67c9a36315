/*
 * Holds one signature entry: a Uri id, integer client, dictation and signer ids, and a sign order.
 */
namespace Solridex.ShadowSync.Model
{
    public class DictationSignatureInfo
    {
        public Uri? Id { get; set; }
        public int? ClientId { get; set; }
        public int? DictationId { get; set; }
        public int? SignedByUserId { get; set; }
        public int? SignOrder { get; set; }
    }
}
