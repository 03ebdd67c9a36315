/*
 * Holds an email and two phone strings, the replacements named by the obsolete CompanyUser contact
 * members.
 */
namespace Solridex.ShadowSync.Model
{
    public class CompanyUserContactInfo
    {
        public string? Email { get; set; }
        public string? Phone1 { get; set; }
        public string? Phone2 { get; set; }
    }
}
