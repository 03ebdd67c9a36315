/*
 * Describes an InTouch user: identity, name, client and dictation codes, an emulation id, the
 * InTouch DID, review PIN and greeting, and an optional location.
 */
using System;

namespace Solridex.ShadowSync.Model
{
    public class InTouchUser
    {
        public Uri Id { get; set; }
        public NameConstruct Name { get; set; }
        public string ClientCode { get; set; }
        public string DictationId { get; set; }
        public string UserName { get; set; }
        public int? DictationEmulationId { get; set; }
        public string InTouchDID { get; set; }
        /// <summary>
        /// Stored as a nullable int, so any leading zeros typed in a PIN are not kept.
        /// </summary>
        public int? InTouchReviewPIN { get; set; }
        public string InTouchId { get; set; }
        /// <summary>
        /// UserId is the only number here that is not nullable, so a user with no id set reads as
        /// 0, not null.
        /// </summary>
        public int UserId { get; set; }
        public int? LocationId { get; set; }
        public string InTouchGreeting { get; set; }
    }
}
