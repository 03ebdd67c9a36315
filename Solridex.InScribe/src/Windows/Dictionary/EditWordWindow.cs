using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Edits one word. OK marks the view model done; the caller reads Word back whatever closed the
/// window, so any other close (Cancel, the close box) leaves no word.
/// </summary>
public class EditWordWindow : Window
{
    public EditWordWindow()
    {
        DialogLayout.Fill(this, "Edit Word",
            DialogLayout.BoundBox(nameof(ViewModels.EditWordViewModel.Word)),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => EditWordViewModel.IsDone = true, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
        Closed += (s, e) => { if (DialogResult != true) EditWordViewModel.Word = null; };
    }

    private EditWordViewModel _EditWordViewModel;
    public EditWordViewModel EditWordViewModel
    {
        get => _EditWordViewModel;
        set { _EditWordViewModel = value; DataContext = value; }
    }
}
