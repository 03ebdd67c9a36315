/*
 * Carries the first three fields of ClientSupportInformation under the same names.
 */
namespace Solridex.ShadowSync.Model
{
    public class CompanySupportInformation
    {
        public string? LicenseDescription { get; set; }
        public string? SystemName { get; set; }
        public string? HelpDeskPhone { get; set; }

    }
}
