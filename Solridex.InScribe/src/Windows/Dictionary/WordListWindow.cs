using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The dictionary word list dialog: Add, Edit and Delete run the view model's commands on the
/// words; OK sets the view model's Result and marks it done; Cancel closes it with Result left
/// false.
/// </summary>
public class WordListWindow : Window
{
    public WordListWindow()
    {
        DialogLayout.Fill(this, "Word List",
            DialogLayout.Text("Save the changes made to the dictionary word list?"),
            DialogLayout.BoundList(nameof(ViewModels.WordListViewModel.Words), nameof(ViewModels.WordListViewModel.SelectedWord), 240),
            DialogLayout.Buttons(
                DialogLayout.CommandButton("Add", nameof(ViewModels.WordListViewModel.AddWordCommand)),
                DialogLayout.CommandButton("Edit", nameof(ViewModels.WordListViewModel.EditWordCommand)),
                DialogLayout.CommandButton("Delete", nameof(ViewModels.WordListViewModel.DeleteWordCommand)),
                DialogLayout.Button("OK", (s, e) => { WordListViewModel.Result = true; WordListViewModel.IsDone = true; }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private WordListViewModel _WordListViewModel;
    public WordListViewModel WordListViewModel
    {
        get => _WordListViewModel;
        set { _WordListViewModel = value; DataContext = value; }
    }
}
