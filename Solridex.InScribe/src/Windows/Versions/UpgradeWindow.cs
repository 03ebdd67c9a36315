using System.Windows;

namespace Solridex.InScribe.Windows.Versions;

/// <summary>
/// Tells of a newer version before sign-in. Upgrade runs the view model's UpgradeCommand;
/// Continue and Exit set Result and mark the view model done. A required upgrade offers neither
/// Continue nor hiding available upgrades.
/// </summary>
public class UpgradeWindow : Window
{
    public UpgradeWindow(UpgradeViewModel upgradeViewModel, bool isUpgradeRequired)
    {
        DataContext = upgradeViewModel;
        var upgrade = DialogLayout.CommandButton("Upgrade", nameof(UpgradeViewModel.UpgradeCommand), isDefault: true);
        var proceed = DialogLayout.Button("Continue", (s, e) => Done(upgradeViewModel, VersionCheckResult.Continue));
        var hide = DialogLayout.BoundCheck("Hide available upgrades", nameof(UpgradeViewModel.HideAvailableUpgrades));
        proceed.Visibility = hide.Visibility = isUpgradeRequired ? Visibility.Collapsed : Visibility.Visible;
        DialogLayout.Fill(this, "InScribe Upgrade",
            DialogLayout.BoundText(nameof(UpgradeViewModel.UpgradeMessage)),
            DialogLayout.Labeled("Current version", DialogLayout.BoundText(nameof(UpgradeViewModel.CurrentVersion))),
            DialogLayout.Labeled("Latest version", DialogLayout.BoundText(nameof(UpgradeViewModel.LatestVersion))),
            hide,
            DialogLayout.Buttons(upgrade, proceed, DialogLayout.Button("Exit", (s, e) => Done(upgradeViewModel, VersionCheckResult.Exit))));
    }

    private static void Done(UpgradeViewModel upgradeViewModel, VersionCheckResult result)
    {
        upgradeViewModel.Result = result;
        upgradeViewModel.IsDone = true;
    }
}
