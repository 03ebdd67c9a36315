/*
 * Pairs a Uri identifier with a display name, and either may be null.
 */
namespace Solridex.ShadowSync.Model
{
    public class AdditionalAuthenticator
    {
        public Uri? Id { get; set; }
        public string? Name { get; set; }
    }
}
