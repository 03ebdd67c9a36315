namespace Solridex.ShadowSync.Model
{
    /// <summary>
    /// Every member is nullable, so an instance can serve both as a full record and as a partial
    /// search pattern.
    /// </summary>
    public class Appointment
    {
        public DateTimeOffset? Date { get; set; }
        public Patient? Patient { get; set; }
        public string? Description { get; set; }
        public UserFieldsConstruct? Data { get; set; }
        public Location? Location { get; set; }
        public bool? HasDictation { get; set; }
        public Resource? Resource { get; set; }

        /// <summary>
        /// <b>Used for InSync legacy purposes. This is not expected to return a value.</b>
        /// </summary>
        [Obsolete("Used for InSync legacy purposes. This is not expected to return a value.")]
        public string? AccountNumber { get; set; }
    }
}
