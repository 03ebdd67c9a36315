/*
 * Carries only an optional email address for a client user.
 */
namespace Solridex.ShadowSync.Model
{
    public class ClientUserContactInfo
    {
        public string? Email { get; set; }
    }
}
