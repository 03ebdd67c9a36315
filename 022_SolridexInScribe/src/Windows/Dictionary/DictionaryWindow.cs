using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The custom dictionaries dialog: OK sets the view model's Result and marks it done; Cancel
/// closes it with Result left false.
/// </summary>
public class DictionaryWindow : Window
{
    public DictionaryWindow()
    {
        DialogLayout.Fill(this, "Dictionaries",
            DialogLayout.Text("Use the selected custom dictionaries?"),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => { DictionaryViewModel.Result = true; DictionaryViewModel.IsDone = true; }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private DictionaryViewModel _DictionaryViewModel;
    public DictionaryViewModel DictionaryViewModel
    {
        get => _DictionaryViewModel;
        set { _DictionaryViewModel = value; DataContext = value; }
    }
}
