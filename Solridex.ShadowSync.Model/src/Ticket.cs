/*
 * Describes a support ticket. The user, application, assignee, submitter, priority and status are
 * held as Uris. Caller contact details and the message are plain strings, the open and close times
 * are optional, and a transcription id can be attached.
 */
using System;

namespace Solridex.ShadowSync.Model
{
    public class Ticket
    {
        /// <summary>
        /// Nullable, so a ticket that has not been stored yet has no number.
        /// </summary>
        public int? Number { get; set; }
        public Uri User { get; set; }
        public Uri Application { get; set; }
        public Uri Assignee { get; set; }
        public string Caller { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public string Message { get; set; }
        public DateTimeOffset? DateOpened { get; set; }
        /// <summary>
        /// Left null while the ticket is open, and not checked against DateOpened.
        /// </summary>
        public DateTimeOffset? DateClosed { get; set; }
        public Uri Submitter { get; set; }
        public Uri Priority { get; set; }
        public Uri Status { get; set; }
        public int? TranscriptionID { get; set; }
    } 

    /// <summary>
    /// Holds only the attachment's name and no content.
    /// </summary>
    public class TicketAttachment
    {
        public string Name { get; set; }
    }
}
