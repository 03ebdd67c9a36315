using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Lets the user pick a template field's value from its choices (several when allowed) or type
/// another one. OK writes the picked values, joined with the connector ("a, b and c"), into
/// CurrentField and marks the view model done; Cancel clears CurrentField.
/// </summary>
public class FieldListDetailsWindow : Window
{
    private readonly ListBox choices = new ListBox { Height = 200, Margin = new Thickness(0, 0, 0, 4) };
    private readonly TextBox other = new TextBox { Margin = new Thickness(0, 0, 0, 4) };
    private readonly UIElement otherRow;

    public FieldListDetailsWindow()
    {
        otherRow = DialogLayout.Labeled("Other", other);
        DialogLayout.Fill(this, "Fill Field",
            DialogLayout.BoundText(nameof(ViewModels.FieldListDetailsViewModel.Caption)),
            choices,
            otherRow,
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => Accept(), isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => FieldListDetailsViewModel.CurrentField = null, isCancel: true)));
        choices.MouseDoubleClick += (s, e) => { if (!FieldListDetailsViewModel.CanSelectMultiple) Accept(); };
    }

    private FieldListDetailsViewModel _FieldListDetailsViewModel;
    public FieldListDetailsViewModel FieldListDetailsViewModel
    {
        get => _FieldListDetailsViewModel;
        set
        {
            _FieldListDetailsViewModel = value;
            DataContext = value;
            choices.SelectionMode = value.CanSelectMultiple ? SelectionMode.Multiple : SelectionMode.Single;
            choices.ItemsSource = value.AvailableSelections;
            otherRow.Visibility = value.CanUseOther ? Visibility.Visible : Visibility.Collapsed;
            foreach (var selection in value.CurrentSelections ?? Enumerable.Empty<string>())
            {
                if (value.AvailableSelections?.Contains(selection) == true)
                    choices.SelectedItems.Add(selection);
            }
        }
    }

    private void Accept()
    {
        var viewModel = FieldListDetailsViewModel;
        // Picked values keep the order of the choice list; typed text comes last.
        var picked = viewModel.AvailableSelections.Where(choices.SelectedItems.Contains).ToList();
        if (viewModel.CanUseOther && !string.IsNullOrWhiteSpace(other.Text))
            picked.Add(other.Text.Trim());
        viewModel.CurrentSelections = new(picked);
        viewModel.CurrentField ??= new FieldViewModel();
        viewModel.CurrentField.Value = Join(picked, viewModel.Connector);
        viewModel.IsDone = true;
    }

    private static string Join(List<string> values, string connector)
    {
        if (values.Count < 2 || string.IsNullOrEmpty(connector))
            return string.Join(", ", values);
        return string.Join(", ", values.Take(values.Count - 1)) + " " + connector.Trim() + " " + values[values.Count - 1];
    }
}
