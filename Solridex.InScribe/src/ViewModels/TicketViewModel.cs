using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The submit-ticket dialog: the contact details and comments sent with the ticket, the sending
/// state and status line, and whether a ticket was submitted (Result).
/// </summary>
public class TicketViewModel : ObservableViewModel, ICanBeDone
{
  private string _Email;
  public string Email { get => _Email; set => Set(ref _Email, value); }

  private string _Phone;
  public string Phone { get => _Phone; set => Set(ref _Phone, value); }

  private string _Comments;
  public string Comments { get => _Comments; set => Set(ref _Comments, value); }

  private bool _IsSending;
  public bool IsSending { get => _IsSending; set => Set(ref _IsSending, value); }

  private string _StatusMessage;
  public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }

  private ICommand _SubmitTicketCommand;
  public ICommand SubmitTicketCommand { get => _SubmitTicketCommand; set => Set(ref _SubmitTicketCommand, value); }

  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
