/*
 * Mirrors DictationTemplateInfo field for field, except that a Description string takes the place
 * of Code.
 */
namespace Solridex.ShadowSync.Model
{
    public class DocumentTemplateInfo
    {
        /// <summary>
        /// The template description
        /// </summary>
        public string? Description { get; set; }

        public Uri? Client { get; set; }

        public Uri? DocumentType { get; set; }

        public Uri? Location { get; set; }

        public Uri? User { get; set; }

        public Uri? ContentType { get; set; }

        /// <summary>
        /// Marked Up Notes
        /// </summary>
        public string? MTNotes { get; set; }

        public bool? CanDismiss { get; set; }

        /// <summary>
        /// The template counts and the plain counts form two separate visible and non-visible
        /// pairs, and nothing here derives one pair from the other.
        /// </summary>
        public int? TemplateVisibleCharacters { get; set; }

        public int? TemplateNonVisibleCharacters { get; set; }

        public int? VisibleCharacters { get; set; }

        public int? NonVisibleCharacters { get; set; }
    }
}
