/*
 * Holds four independently settable URIs for client, document type, location and user; any of them
 * may be null.
 */
using System;

namespace Solridex.Model.HeaderConfiguration
{
    public class SelectionCriteria
    {
        public Uri Client { get; set; }
        public Uri DocumentType { get; set; }
        public Uri Location { get; set; }
        public Uri User { get; set; }
    }
}
