/*
 * Describes a document service job with Uri references to client, user, document type, location
 * and artifact, plus a receipt code, a client-review flag, a comment and tag Uris.
 */
namespace Solridex.ShadowSync.Model
{
    public class DocumentServiceJob
    {
        public Uri? Id { get; set; }
        public Uri? Client { get; set; }
        public Uri? User { get; set; }
        public Uri? DocumentType { get; set; }
        public Uri? Location { get; set; }
        public Uri? Artifact { get; set; }
        public string? ReceiptCode { get; set; }
        public bool? IsMarkedForClientReview { get; set; }
        public string? Comment { get; set; }
        public List<Uri>? Tags { get; set; }
    }
}
