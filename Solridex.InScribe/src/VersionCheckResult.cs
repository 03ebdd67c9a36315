/*
 * Outcomes of a version check: none, upgrade, continue or exit.
 */
namespace Solridex.InScribe
{
    public enum VersionCheckResult
    {
        None,
        Upgrade,
        Continue,
        Exit
    }
}
