using System.Windows;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Asks whether to back up the user's personal files or restore them from a backup. Either choice
/// closes the dialog with a true result; DoBackup tells which.
/// </summary>
public class MakeBackupOrRestoreDialog : Window
{
    public MakeBackupOrRestoreDialog()
    {
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        DialogLayout.Fill(this, "Personal Files",
            DialogLayout.Text("Make a backup of your personal files, or restore them from a backup?"),
            DialogLayout.Buttons(
                DialogLayout.Button("Make Backup", (s, e) => { DoBackup = true; DialogResult = true; }, isDefault: true),
                DialogLayout.Button("Restore", (s, e) => { DoBackup = false; DialogResult = true; }),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    public bool DoBackup { get; private set; }
}
