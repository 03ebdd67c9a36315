/*
 * Holds client-facing support and branding values: a license description, system name, help desk
 * phone, email and URL, three logo values, company contact details, several help and product URLs,
 * and mobile instructions. Every member is a string, including the URLs, so nothing here parses or
 * checks them as Uri values.
 */
namespace Solridex.ShadowSync.Model
{
    public class ClientSupportInformation
    {
        public string? LicenseDescription { get; set; }
        public string? SystemName { get; set; }
        public string? HelpDeskPhone { get; set; }
        public string? HelpDeskEMail { get; set; }
        public string? InQuiryLogo { get; set; }
        public string? InSyncLogo { get; set; }
        public string? InScribeLogo { get; set; }
        public string? HelpDeskURL { get; set; }
        public string? CompanyEmail { get; set; }
        public string? CompanyURL { get; set; }
        public string? InQuiryURL { get; set; }
        public string? InQuiryHelpURL { get; set; }
        public string? InSyncHelpURL { get; set; }
        public string? InScribeHelpURL { get; set; }
        public string? WelcomeURL { get; set; }
        public string? SoftwareURL { get; set; }
        public string? MobileInstructions { get; set; }

    }
}
