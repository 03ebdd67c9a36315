/*
 * Carries a region string and a token string, and each may be null.
 */
namespace Solridex.ShadowSync.Model
{
    public class AzureSpeechToken
    {
        public string? Region { get; set; }
        public string? Token { get; set; }
    }
}
