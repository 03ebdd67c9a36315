using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The custom dictionaries dialog: Edit Words runs the view model's command on the dictionary
/// chosen; OK sets the view model's Result and marks it done; Cancel closes it with Result left
/// false.
/// </summary>
public class DictionaryWindow : Window
{
    public DictionaryWindow()
    {
        DialogLayout.Fill(this, "Dictionaries",
            DialogLayout.Text("Use the selected custom dictionaries?"),
            DialogLayout.BoundGrid(nameof(ViewModels.DictionaryViewModel.Dictionaries), nameof(ViewModels.DictionaryViewModel.SelectedDictionary),
                ("Name", nameof(DictionaryFileViewModel.Name)), ("File", nameof(DictionaryFileViewModel.FilePath))),
            DialogLayout.Buttons(
                DialogLayout.CommandButton("Edit Words", nameof(ViewModels.DictionaryViewModel.EditWordsCommand)),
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
