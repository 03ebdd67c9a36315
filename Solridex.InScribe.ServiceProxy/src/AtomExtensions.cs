namespace Solridex.InScribe.ServiceProxy
{
    using Solridex.Atom;
    using System;
    using System.Linq;

    /// <summary>
    /// Each helper returns the first matching link in list order, so when a document has
    /// duplicates, the later ones are ignored.
    /// </summary>
    public static class AtomExtensions
    {
        /// <summary>
        /// This routine gets the first related link that matches the title.
        /// </summary>
        public static bool TryGetRelatedLink(this Document item, string title, out Link link)
        {
            // The rel and title are compared ordinally and case-sensitively, so the title must
            // match exactly.
            link = item.Links.FirstOrDefault(i => i.Rel == "related" && i.Title == title);
            return link != null;
        }

        /// <summary>
        /// This routine gets the alternate link.
        /// </summary>
        public static bool TryGetAlternateLink(this Document item, out Link link)
        {
            link = item.Links.FirstOrDefault(i => i.Rel == "alternate");
            return link != null;
        }

        /// <summary>
        /// This routine gets the edit-media link.
        /// </summary>
        public static bool TryGetEditMediaLink(this Document item, out Link link)
        {
            link = item.Links.FirstOrDefault(i => i.Rel == "edit-media");
            return link != null;
        }

        /// <summary>
        /// This routine gets the edit-media link based upon the media-type.
        /// </summary>
        public static bool TryGetEditMediaLink(this Document item, string mediaType, out Link link)
        {
            // The media type is compared without regard to case. The rel must still match
            // "edit-media" exactly.
            link = item.Links.FirstOrDefault(i => i.Rel == "edit-media" && String.Equals(i.MediaType, mediaType, StringComparison.InvariantCultureIgnoreCase));
            return link != null;
        }
    }
}
