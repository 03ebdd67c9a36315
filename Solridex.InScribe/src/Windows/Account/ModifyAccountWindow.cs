/*
 * Builds the account form in code and binds each field to ModifyAccountViewModel through
 * DataContext, which the view model setter assigns. Save checks AreInputsValid on every click and
 * runs ModifyAccountCommand only when it passes. Resend Verification is enabled by CanResendEmail.
 * Close only sets IsDone.
 */
using System.Windows;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Edits the MT's account details. Save runs the view model's ModifyAccountCommand (enabled once
/// the inputs are valid); Resend runs ResendVerification; Close marks the view model done.
/// </summary>
public class ModifyAccountWindow : Window
{
    public ModifyAccountWindow()
    {
        // The check runs on each click. Invalid input shows a message box and returns early, so
        // the command never runs from this button with inputs that fail AreInputsValid.
        var save = DialogLayout.Button("Save", (s, e) =>
        {
            if (!ModifyAccountViewModel.AreInputsValid())
            {
                MessageBox.Show(this, "Enter a first and last name, and a valid email address if any.", Title);
                return;
            }
            // The ?. skips the call when no command was assigned, and Save then does nothing.
            ModifyAccountViewModel.ModifyAccountCommand?.Execute(null);
        }, isDefault: true);
        var resend = DialogLayout.CommandButton("Resend Verification", nameof(ViewModels.ModifyAccountViewModel.ResendVerification));
        // The IsEnabled binding resolves against DataContext, so it only takes effect once
        // ModifyAccountViewModel is assigned.
        resend.SetBinding(IsEnabledProperty, new Binding(nameof(ViewModels.ModifyAccountViewModel.CanResendEmail)));

        DialogLayout.Fill(this, "Modify Account",
            DialogLayout.Labeled("First name", DialogLayout.BoundBox(nameof(ViewModels.ModifyAccountViewModel.FirstName))),
            DialogLayout.Labeled("Middle name", DialogLayout.BoundBox(nameof(ViewModels.ModifyAccountViewModel.MiddleName))),
            DialogLayout.Labeled("Last name", DialogLayout.BoundBox(nameof(ViewModels.ModifyAccountViewModel.LastName))),
            DialogLayout.Labeled("Email", DialogLayout.BoundBox(nameof(ViewModels.ModifyAccountViewModel.Email))),
            DialogLayout.BoundCheck("Email verified", nameof(ViewModels.ModifyAccountViewModel.IsEmailVerified), isReadOnly: true),
            DialogLayout.Labeled("Phone 1", DialogLayout.BoundBox(nameof(ViewModels.ModifyAccountViewModel.Phone1))),
            DialogLayout.Labeled("Phone 2", DialogLayout.BoundBox(nameof(ViewModels.ModifyAccountViewModel.Phone2))),
            DialogLayout.Buttons(resend, save, DialogLayout.Button("Close", (s, e) => ModifyAccountViewModel.IsDone = true, isCancel: true)));
    }

    private ModifyAccountViewModel _ModifyAccountViewModel;
    public ModifyAccountViewModel ModifyAccountViewModel
    {
        get => _ModifyAccountViewModel;
        // Setting the view model also sets DataContext. Every binding built in the constructor
        // resolves against it, and the click handlers read this property without a null check, so
        // it must be assigned before the window is used.
        set { _ModifyAccountViewModel = value; DataContext = value; }
    }
}
