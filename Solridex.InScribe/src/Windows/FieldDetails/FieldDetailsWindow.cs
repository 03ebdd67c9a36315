using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Asks for a template field's text. OK keeps the typed value in CurrentField and marks the view
/// model done; Cancel clears CurrentField.
/// </summary>
public class FieldDetailsWindow : Window
{
    public FieldDetailsWindow()
    {
        var value = DialogLayout.BoundBox(nameof(ViewModels.FieldDetailsViewModel.CurrentField) + "." + nameof(FieldViewModel.Value));
        DialogLayout.Fill(this, "Fill Field",
            DialogLayout.BoundText(nameof(ViewModels.FieldDetailsViewModel.Caption)),
            value,
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => FieldDetailsViewModel.IsDone = true, isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => FieldDetailsViewModel.CurrentField = null, isCancel: true)));
        Loaded += (s, e) => value.Focus();
    }

    private FieldDetailsViewModel _FieldDetailsViewModel;
    public FieldDetailsViewModel FieldDetailsViewModel
    {
        get => _FieldDetailsViewModel;
        set { _FieldDetailsViewModel = value; DataContext = value; }
    }
}
