using Solridex.ShadowSync.Model;
using System;
using System.Reflection.Metadata;
using System.Text.Json.Serialization;
using System.Web;
using System.Xml.Serialization;

namespace Solridex.InScribe.Subsystems.ConnectionSettings.Entities
{
    /// <summary>
    /// Every member is nullable, so an entry can exist with only some fields set, such as a name
    /// without an address.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Nothing in this class checks the format of Id or that it is unique among servers.
        /// </summary>
        public string? Id { get; set; }
        /// <summary>
        /// The friendly name of the server.
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// The server URI.
        /// </summary>
        public Uri? Address { get; set; }
        /// <summary>
        /// The date/time that the last connection (login) request was sent.
        /// </summary>
        public DateTimeOffset? LastConnection { get; set; }
        /// <summary>
        /// An integer query sorting priority (such that the to-top-most items of the sort have the lowest values).
        /// </summary>
        public int? SortPriority { get; set; }
    }
}
