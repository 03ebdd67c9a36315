using System.Windows;

namespace Solridex.InScribe.Windows.PersonalFiles;

/// <summary>
/// The personal files dialog; Close marks the view model done.
/// </summary>
public class PersonalFilesWindow : Window
{
    public PersonalFilesWindow()
    {
        DialogLayout.Fill(this, "Personal Files",
            DialogLayout.Text("Your personal files (shortcuts, auto text and dictionaries) are kept with your user settings."),
            DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => PersonalFilesViewModel.IsDone = true, isDefault: true, isCancel: true)));
    }

    private PersonalFilesViewModel _PersonalFilesViewModel;
    public PersonalFilesViewModel PersonalFilesViewModel
    {
        get => _PersonalFilesViewModel;
        set { _PersonalFilesViewModel = value; DataContext = value; }
    }
}
