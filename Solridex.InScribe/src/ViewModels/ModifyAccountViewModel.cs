using System.Net.Mail;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The modify-account dialog: the user's names, email and phones, the email verification state,
/// and the modify/resend commands the caller enables from AreInputsValid and the fields.
/// </summary>
public class ModifyAccountViewModel : ObservableViewModel, ICanBeDone
{
  private string _FirstName;
  public string FirstName { get => _FirstName; set => Set(ref _FirstName, value); }

  private string _MiddleName;
  public string MiddleName { get => _MiddleName; set => Set(ref _MiddleName, value); }

  private string _LastName;
  public string LastName { get => _LastName; set => Set(ref _LastName, value); }

  private string _Email;
  public string Email { get => _Email; set => Set(ref _Email, value); }

  private string _Phone1;
  public string Phone1 { get => _Phone1; set => Set(ref _Phone1, value); }

  private string _Phone2;
  public string Phone2 { get => _Phone2; set => Set(ref _Phone2, value); }

  private bool _IsEmailVerified;
  public bool IsEmailVerified { get => _IsEmailVerified; set => Set(ref _IsEmailVerified, value); }

  private bool _CanResendEmail;
  public bool CanResendEmail { get => _CanResendEmail; set => Set(ref _CanResendEmail, value); }

  private bool? _IsModifyingAccount;
  public bool? IsModifyingAccount { get => _IsModifyingAccount; set => Set(ref _IsModifyingAccount, value); }

  private ICommand _ModifyAccountCommand;
  public ICommand ModifyAccountCommand { get => _ModifyAccountCommand; set => Set(ref _ModifyAccountCommand, value); }

  private ICommand _ResendVerification;
  public ICommand ResendVerification { get => _ResendVerification; set => Set(ref _ResendVerification, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }

  /// <summary>
  /// First and last name must be entered; the email may be left blank, but when given it must be
  /// a single well-formed address (e.g. "ann@example.com", not "ann@" or "a, b@example.com").
  /// </summary>
  public bool AreInputsValid()
  {
    if (string.IsNullOrWhiteSpace(FirstName) || string.IsNullOrWhiteSpace(LastName))
      return false;

    var email = Email?.Trim();
    if (string.IsNullOrEmpty(email))
      return true;

    return MailAddress.TryCreate(email, out var address) && address.Address == email;
  }
}
