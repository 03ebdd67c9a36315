// Stand-in for Telerik's licensing entry point (Telerik.Licensing). It checks no key and makes
// none: a registered key is not kept or looked at.
namespace Telerik.Licensing
{
    public static class TelerikLicensing
    {
        public static void Register(string licenseKey)
        {
        }
    }
}
