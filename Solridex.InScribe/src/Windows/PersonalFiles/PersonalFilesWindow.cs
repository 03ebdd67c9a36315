/*
 * Builds the personal files dialog in code: a grid of backup sets, a status line and Add, Restore
 * and Delete buttons. All of these are bound by property name to the PersonalFilesViewModel, which
 * the setter below makes the DataContext, so they show nothing until it is assigned. Close ends
 * the caller's wait by marking that view model done.
 */
using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.PersonalFiles;

/// <summary>
/// The personal files dialog: the named backups, which Add, Restore and Delete work on through the
/// view model's commands; Close marks the view model done.
/// </summary>
public class PersonalFilesWindow : Window
{
    public PersonalFilesWindow()
    {
        // The grid lists BackupSets in Name and File columns and writes the chosen row to
        // SelectedBackupSet.
        DialogLayout.Fill(this, "Personal Files",
            DialogLayout.Text("Your personal files (shortcuts, auto text and dictionaries) are kept with your user settings."),
            DialogLayout.Labeled("Backups", DialogLayout.BoundGrid(nameof(PersonalFilesViewModel.BackupSets), nameof(PersonalFilesViewModel.SelectedBackupSet),
                ("Name", nameof(BackupSetViewModel.Name)), ("File", nameof(BackupSetViewModel.FilePath)))),
            DialogLayout.BoundText(nameof(PersonalFilesViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.CommandButton("Add", nameof(PersonalFilesViewModel.AddBackupCommand)),
                DialogLayout.CommandButton("Restore", nameof(PersonalFilesViewModel.RestoreBackupCommand)),
                DialogLayout.CommandButton("Delete", nameof(PersonalFilesViewModel.DeleteBackupCommand)),
                DialogLayout.Button("Close", (s, e) => PersonalFilesViewModel.IsDone = true, isDefault: true, isCancel: true)));
    }

    private PersonalFilesViewModel _PersonalFilesViewModel;
    public PersonalFilesViewModel PersonalFilesViewModel
    {
        get => _PersonalFilesViewModel;
        // The Close handler reads the view model through this property, so it must be assigned
        // here rather than through DataContext alone.
        set { _PersonalFilesViewModel = value; DataContext = value; }
    }
}
