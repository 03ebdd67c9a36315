/*
 * Describes a dictation template keyed by code and scoped by client, document type, location and
 * user Uris. It also holds a content type, notes, a dismiss flag, and visible and non-visible
 * character counts for both the template and the content.
 */
namespace Solridex.ShadowSync.Model
{
    public class DictationTemplateInfo
    {
        public string? Code { get; set; }
        public Uri? Client { get; set; }
        public Uri? DocumentType { get; set; }
        public Uri? Location { get; set; }
        public Uri? User { get; set; }
        public Uri? ContentType { get; set; }
        public string? MTNotes { get; set; }
        public bool? CanDismiss { get; set; }
        public int? TemplateVisibleCharacters { get; set; }
        public int? TemplateNonVisibleCharacters { get; set; }
        public int? VisibleCharacters { get; set; }
        public int? NonVisibleCharacters { get; set; }
    }
}
