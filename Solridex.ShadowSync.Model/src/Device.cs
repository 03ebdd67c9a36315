/*
 * Describes a device by identifier and type id, with configuration and dictation log flags and a
 * root DeviceFolder that can nest further folders.
 */
namespace Solridex.ShadowSync.Model
{
    public class Device
    {
        public string? Identifier { get; set; }

        public bool? IsConfigured { get; set; }

        public bool? PrintsDictationLog { get; set; }

        public DeviceFolder? RootFolder { get; set; }

        public bool? ShowsDictationLog { get; set; }

        public int? TypeId { get; set; }
    }
}
