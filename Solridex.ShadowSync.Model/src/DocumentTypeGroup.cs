using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// Groups document types with the users of them, both held as URI lists.
    /// </summary>
    public class DocumentTypeGroup
    {
        /// <summary>
        /// The customer-facing (InControl) document type group name.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// The list of document type uris.
        /// </summary>
        public List<Uri>? DocumentTypes { get; set; }

        /// <summary>
        /// The list of user uris.
        /// </summary>
        public List<Uri>? Users { get; set; }
    }
}
