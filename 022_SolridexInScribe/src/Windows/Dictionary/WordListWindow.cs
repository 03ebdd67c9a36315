using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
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
            WordList(),
            DialogLayout.Buttons(
                DialogLayout.CommandButton("Add", nameof(ViewModels.WordListViewModel.AddWordCommand)),
                DialogLayout.CommandButton("Edit", nameof(ViewModels.WordListViewModel.EditWordCommand)),
                DialogLayout.CommandButton("Delete", nameof(ViewModels.WordListViewModel.DeleteWordCommand)),
                DialogLayout.Button("OK", (s, e) => { WordListViewModel.Result = true; WordListViewModel.IsDone = true; }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private static ListBox WordList()
    {
        var words = new ListBox { Height = 240, Margin = new Thickness(0, 0, 0, 4) };
        words.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ViewModels.WordListViewModel.Words)));
        words.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(ViewModels.WordListViewModel.SelectedWord)));
        return words;
    }

    private WordListViewModel _WordListViewModel;
    public WordListViewModel WordListViewModel
    {
        get => _WordListViewModel;
        set { _WordListViewModel = value; DataContext = value; }
    }
}
