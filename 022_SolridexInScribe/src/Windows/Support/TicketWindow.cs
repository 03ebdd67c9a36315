using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The support ticket form: Submit runs the view model's SubmitTicketCommand, which sets Result,
/// StatusMessage and IsDone; Close just closes.
/// </summary>
public class TicketWindow : Window
{
    public TicketWindow()
    {
        var comments = DialogLayout.BoundBox(nameof(ViewModels.TicketViewModel.Comments));
        comments.AcceptsReturn = true;
        comments.TextWrapping = TextWrapping.Wrap;
        comments.Height = 120;
        var submit = DialogLayout.Button("Submit", null, isDefault: true);
        submit.SetBinding(Button.CommandProperty, new Binding(nameof(ViewModels.TicketViewModel.SubmitTicketCommand)));
        DialogLayout.Fill(this, "Submit Ticket",
            DialogLayout.Labeled("Email", DialogLayout.BoundBox(nameof(ViewModels.TicketViewModel.Email))),
            DialogLayout.Labeled("Phone", DialogLayout.BoundBox(nameof(ViewModels.TicketViewModel.Phone))),
            DialogLayout.Labeled("Comments", comments),
            DialogLayout.BoundText(nameof(ViewModels.TicketViewModel.StatusMessage)),
            DialogLayout.Buttons(submit, DialogLayout.Button("Close", null, isCancel: true)));
    }

    private TicketViewModel _TicketViewModel;
    public TicketViewModel TicketViewModel
    {
        get => _TicketViewModel;
        set { _TicketViewModel = value; DataContext = value; }
    }
}
