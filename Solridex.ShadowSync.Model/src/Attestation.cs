/*
 * Holds attestation content and its type, both as free-form strings.
 */
namespace Solridex.ShadowSync.Model
{
    public class Attestation
    {
        public string? Content { get; set; }
        public string? Type { get; set; }
    }
}
