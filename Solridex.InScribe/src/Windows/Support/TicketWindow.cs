using System.Windows;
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
        var submit = DialogLayout.CommandButton("Submit", nameof(ViewModels.TicketViewModel.SubmitTicketCommand), isDefault: true);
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
