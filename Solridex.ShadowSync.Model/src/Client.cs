/*
 * Describes a client with both a Uri Id and a separate integer ClientId, plus a code, name, active
 * flag, address, an hours count and a greeting string.
 */
namespace Solridex.ShadowSync.Model
{
    public class Client
    {
        public Uri? Id { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
        public bool? IsActive { get; set; }
        public AddressConstruct? Address { get; set; }
        public int? ClientId { get; set; }
        public int? InTouchSuspendedAutoUploadHours { get; set; }
        public string? InTouchGreeting { get; set; }
    }
}
