/*
 * Checks that a request's application parameters name a known platform, an application accepted
 * for that platform, a version and a workstation. The checks run in that order and stop at the
 * first problem, returning false with a message for the caller. Success returns true with a null
 * message. Platform and application are matched as exact, case-sensitive strings, so "android" is
 * rejected. The lists of allowed names are joined into text only for those messages; acceptance
 * itself depends on the case labels.
 */
using System.Linq;

namespace Solridex.ShadowSync.OAuth2;

public static class IShadowSyncApplicationParametersExtensions
{
    /// <summary>
    /// Called by each token validator after its own OAuth checks. errorMessage is assigned on every
    /// path and is null only when true is returned.
    /// </summary>
    public static bool IsApplicationValid(this IShadowSyncApplicationParameters parameters,
        out string errorMessage)
    {
        // Aggregate joins the items with ", ": ["iOS", "Android", "Windows"] becomes "iOS,
        // Android, Windows". Aggregate without a seed throws on an empty list, which
        // ValidPlatforms never is because it always holds three entries.
        string validPlatforms = ShadowSyncPlatforms.ValidPlatforms
            .Aggregate((i, j) => (i + ", " + j));
        // Platform?.ToString() turns a missing platform into null, which reaches the null case
        // instead of throwing.
        switch (parameters.Platform?.ToString())
        {
            case (string)ShadowSyncPlatforms.Android:
                // Built before the inner switch and used only in the failure messages; the same
                // pattern repeats for the other two platforms.
                string validAndroidApps = ShadowSyncApplications.Android.ValidApplications
                    .Aggregate((i, j) => (i + ", " + j));
                switch (parameters.Application?.ToString())
                {
                    case "eScription One":
                    case "GMT Mobile":
                    case "Athreon Mobile":
                    case "PMC iMobile":
                    case "SRS Tx":
                        break;
                    // A missing application gets its own message, separate from the message for an
                    // unrecognized one.
                    case null:
                        errorMessage = $"Android application is not specified. Valid applications are {validAndroidApps}";
                        return false;
                    default:
                        errorMessage = $"Invalid {ShadowSyncPlatforms.Android} application: {parameters.Application}.  Valid applications are {validAndroidApps}";
                        return false;
                }
                // This break leaves only the outer switch, so an accepted application continues to
                // the version and workstation checks below.
                break;

            case (string)ShadowSyncPlatforms.iOS:
                string validiOSApps = ShadowSyncApplications.IOS.ValidApplications
                    .Aggregate((i, j) => (i + ", " + j));
                switch (parameters.Application?.ToString())
                {
                    case "eScription One":
                    case "GMT Mobile":
                    case "Athreon":
                    case "PMC iMobile":
                    case "SRS Tx Mobile":
                        break;
                    case null:
                        errorMessage = $"iOS application is not specified. Valid applications are {validiOSApps}";
                        return false;
                    default:
                        errorMessage = $"Invalid {ShadowSyncPlatforms.iOS} application: {parameters.Application}.  Valid applications are {validiOSApps}";
                        return false;
                }
                break;

            case (string)ShadowSyncPlatforms.Windows:
                string validWindowsApps = ShadowSyncApplications.Windows.ValidApplications
                    .Aggregate((i, j) => (i + ", " + j));
                switch (parameters.Application?.ToString())
                {
                    case "InScribe":
                    case "InSync":
                    case "InTouch":
                        break;
                    case null:
                        errorMessage = $"Windows application is not specified. Valid applications are {validWindowsApps}";
                        return false;
                    default:
                        errorMessage = $"Invalid {ShadowSyncPlatforms.Windows} application: {parameters.Application}. Valid applications are {validWindowsApps}";
                        return false;
                }
                break;
            case null:
                errorMessage = $"Platform is not specified. Valid platforms are {validPlatforms}";
                return false;
            default:
                errorMessage = $"Invalid Platform: {parameters.Platform}. Valid platforms are {validPlatforms}";
                return false;
        }

        // IsNullOrEmpty rejects null and empty values, but a version made only of spaces passes.
        if (string.IsNullOrEmpty(parameters.ApplicationVersion))
        {
            errorMessage = "Application Version is not specified.";
            return false;
        }

        if (string.IsNullOrEmpty(parameters.Workstation))
        {
            errorMessage = "Workstation is not specified.";
            return false;
        }

        errorMessage = null;
        return true;
    }
}
