/*
 * Builds the associate details dialog in code through DialogLayout. Every field binds to a path
 * under CurrentAssociate on the view model assigned through AssociateDetailsViewModel, which also
 * becomes the DataContext. The three action buttons bind their commands by name and collapse when
 * a command is null, so one window serves callers that supply different sets of commands. OK only
 * sets IsDone, and Cancel gets no handler here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates;

/// <summary>
/// Edits the current associate; the search buttons run the view model's search-by-name and
/// search-by-id commands, which replace CurrentAssociate, and TWIMC its command that makes it a
/// "To Whom It May Concern" associate. OK marks the view model done.
/// </summary>
public class AssociateDetailsWindow : Window
{
    public AssociateDetailsWindow()
    {
        // Prefix for the nested binding paths: "Code" becomes "CurrentAssociate.Code", so each box
        // reads whatever object CurrentAssociate holds rather than one fixed associate.
        const string associate = nameof(AssociateDetailsViewModel.CurrentAssociate) + ".";
        // The command name goes in as a string, and the style loop below reads it back with
        // BindingOperations.GetBinding on CommandProperty, so Command is a binding resolved
        // against the DataContext.
        var byName = DialogLayout.CommandButton("Search by Name", nameof(AssociateDetailsViewModel.SearchByNameCommand));
        var byId = DialogLayout.CommandButton("Search by ID", nameof(AssociateDetailsViewModel.SearchByIdCommand));
        // The style loop below depends on CommandButton having already set each button's Command
        // binding. The trigger reuses that binding, so it watches the same path as the button.
        var twimc = DialogLayout.CommandButton("To Whom It May Concern", nameof(AssociateDetailsViewModel.GenerateTWIMCCommand));
        // A button shows only while the view model holds its command (Edit CC gives only search by name).
        foreach (var button in new[] { byName, byId, twimc })
            button.Style = new Style(typeof(Button)) { Triggers = { new DataTrigger { Binding = BindingOperations.GetBinding(button, Button.CommandProperty), Value = null, Setters = { new Setter(VisibilityProperty, Visibility.Collapsed) } } } };
        // The controls are passed to Fill in display order. The Primary check box binds IsPrimary
        // on the current associate and also gets CanChangePrimary, a path on the view model itself
        // rather than under CurrentAssociate.
        DialogLayout.Fill(this, "Associate Details",
            DialogLayout.Labeled("Code", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.Code))),
            DialogLayout.Labeled("First name", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.FirstName))),
            DialogLayout.Labeled("Middle name", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.MiddleName))),
            DialogLayout.Labeled("Last name", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.LastName))),
            DialogLayout.Labeled("Specialty", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.Specialty))),
            DialogLayout.Labeled("Greeting", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.Greeting))),
            DialogLayout.Labeled("Phone", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.Phone))),
            DialogLayout.Labeled("Fax", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.Fax))),
            DialogLayout.Labeled("Email", DialogLayout.BoundBox(associate + nameof(AssociateViewModel.Email))),
            DialogLayout.BoundCheck("Primary", associate + nameof(AssociateViewModel.IsPrimary), nameof(AssociateDetailsViewModel.CanChangePrimary)),
            DialogLayout.Buttons(byName, byId, twimc),
            DialogLayout.BoundText(nameof(AssociateDetailsViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => AssociateDetailsViewModel.IsDone = true, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private AssociateDetailsViewModel _AssociateDetailsViewModel;
    public AssociateDetailsViewModel AssociateDetailsViewModel
    {
        get => _AssociateDetailsViewModel;
        // Setting the view model also sets DataContext, so every binding path above resolves
        // against it; assigning null clears both.
        set { _AssociateDetailsViewModel = value; DataContext = value; }
    }
}
