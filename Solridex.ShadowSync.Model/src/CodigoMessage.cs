namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// A coding message in a worksheet thread; ParentId links a reply to its parent message.
    /// </summary>
    public class CodigoMessage
    {
        ///<summary>
        /// The unique identifier of the message.
        ///</summary>
        public Uri? Id { get; set; }

        ///<summary>
        /// The parent message id.
        ///</summary>
        public Uri? ParentId { get; set; }

        /// <summary>
        /// Obsolete with error set to true, so any use stops the build; SendingUser replaces it.
        /// </summary>
        [Obsolete("Use Sending User instead", true)]
        public Uri? UserId { get; set; }

        /// <summary>
        /// The timestamp of the message.
        /// </summary>
        public DateTimeOffset? MessageDate { get; set; }

        ///<summary>
        /// The message content.
        ///</summary>
        public string? MessageText { get; set; }

        ///<summary>
        /// The message type.
        ///</summary>
        public string? MessageType { get; set; }

        /// <summary>
        /// Any use is a build error; VisitId and AccountNumber carry the visit link instead.
        /// </summary>
        [Obsolete("Use Visit Fields instead", true)]
        public PatientVisit? PatientVisit { get; set; }

        /// <summary>
        /// Any use is a build error; PatientCode and PatientFullName carry the patient instead.
        /// </summary>
        [Obsolete("Use Patient Fields insted", true)]
        public Patient? Patient { get; set; }

        /// <summary>
        /// Any use is a build error; RecipientList holds user or group ids as strings instead of
        /// URIs.
        /// </summary>
        [Obsolete("Use Recipient List instead", true)]
        public List<Uri>? Recipients { get; set; }

        ///<summary>
        /// An array of quick responses.
        ///</summary>
        public List<string>? QuickResponses { get; set; }

        /// <summary>
        /// The newly added Sender Field
        /// </summary>
        public string? SendingUser { get; set; }

        /// <summary>
        /// The visit id to crate a relationship to the visit
        /// using this to bypass the artifacts relationship
        /// </summary>
        public string? VisitId { get; set; }

        /// <summary>
        /// The account number to crate a relationship to the visit
        /// using this to bypass the artifacts relationship
        /// </summary>
        public string? AccountNumber { get; set; }

        /// <summary>
        /// The patient code to create a relationship to the patient
        /// using this to bypass the artifacts relationship
        /// </summary>
        public string? PatientCode { get; set; }

        /// <summary>
        /// The full name of the patient to be used on the visit patient
        /// using this to bypass the artifacts relationship
        /// </summary>
        public string? PatientFullName { get; set; }

        /// <summary>
        /// The appointment date of the visit 
        /// using this to bypass the artifacts relationship
        /// </summary>
        public DateTimeOffset? AppointmentDate { get; set; }

        /// <summary>
        /// The list of recipients userIds or groupids
        /// </summary>
        public List<string>? RecipientList { get; set; }

        /// <summary>
        /// Department Code
        /// </summary>
        public string? DepartmentCode { get; set; }

        /// <summary>
        /// Location Code
        /// </summary>
        public string? LocationCode { get; set; }

        /// <summary>
        /// Is Processed
        /// </summary>
        public bool? IsProcessed { get; set; }

        /// <summary>
        /// The list of recipient acknowledgments
        /// </summary>
        public List<CodigoReceiptAcknowledgment>? RecipientAcknowledgments { get; set; }

        /// <summary>
        /// Attached Document Id
        /// </summary>
        public Uri? WorksheetId { get; set; }

        /// <summary>
        /// Message Type as the sender sees it
        /// </summary>
        public string? WorksheetType { get; set; }


        /// <summary>
        /// Is the User part of the RecipientList or Acknowledged
        /// </summary>
        public bool? IsOutgoingMessage { get; set; }

    }
}
