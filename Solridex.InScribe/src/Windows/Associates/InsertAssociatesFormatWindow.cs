/*
 * Builds the format picker in code: a loop makes one button per format from pairs of property
 * names. Each button's Command binds to that format's command and its Content to the description
 * text. Nothing here closes the window or sets Result; both are left to the bound commands.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Solridex.InScribe.Windows.Associates;

/// <summary>
/// Lists the associate insert formats, each with its description; a format's button runs the
/// command the caller put on the view model, which sets Result.
/// </summary>
public class InsertAssociatesFormatWindow : Window
{
    public InsertAssociatesFormatWindow()
    {
        var panel = new StackPanel();
        // Each pair is (command property, description property). Adding a format means adding both
        // properties to the view model and one pair here, placed where its button should appear.
        foreach (var (command, description) in new[]
        {
            (nameof(InsertAssociatesFormatViewModel.BasicFormat), nameof(InsertAssociatesFormatViewModel.BasicFormatDescription)),
            (nameof(InsertAssociatesFormatViewModel.LastFormat), nameof(InsertAssociatesFormatViewModel.LastNameFormatDescription)),
            (nameof(InsertAssociatesFormatViewModel.FullFormat), nameof(InsertAssociatesFormatViewModel.FullNameFormatDescription)),
            (nameof(InsertAssociatesFormatViewModel.LetterFormat), nameof(InsertAssociatesFormatViewModel.LetterFormatDescription)),
            (nameof(InsertAssociatesFormatViewModel.PrefixAddressFormat), nameof(InsertAssociatesFormatViewModel.PrefixAddressFormatDescription)),
        })
        {
            var button = new Button { HorizontalContentAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 0, 0, 4), Padding = new Thickness(4) };
            button.SetBinding(Button.CommandProperty, new Binding(command));
            // ContentProperty is the window's inherited ContentControl.ContentProperty, the same
            // dependency property Button uses, so the description becomes the button's text.
            button.SetBinding(ContentProperty, new Binding(description));
            panel.Children.Add(button);
        }
        var cancel = DialogLayout.CommandButton("Cancel", nameof(InsertAssociatesFormatViewModel.Cancel), isCancel: true);
        DialogLayout.Fill(this, "Insert Associates", DialogLayout.Text("Choose the format to insert the associates in:"), panel, DialogLayout.Buttons(cancel));
    }

    private InsertAssociatesFormatViewModel _InsertAssociatesFormatViewModel;
    public InsertAssociatesFormatViewModel InsertAssociatesFormatViewModel
    {
        get => _InsertAssociatesFormatViewModel;
        // Also becomes the DataContext, so each button's command and content paths resolve against
        // this view model.
        set { _InsertAssociatesFormatViewModel = value; DataContext = value; }
    }
}
