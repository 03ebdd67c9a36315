/*
 * Holds what the change-password window edits. The window's PasswordBoxes assign the SecureString
 * passwords on every change, and its OK handler compares NewPassword with VerifyPassword. If
 * CurrentPassword is already set when the view model reaches the window, the current-password
 * field is hidden.
 */
using System.Security;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Authentication;

/// <summary>
/// What the change-password window edits: the account, the current password and the new one
/// typed twice.
/// </summary>
public class ChangePasswordViewModel : ObservableViewModel
{
  private string _UserName;
  public string UserName { get => _UserName; set => Set(ref _UserName, value); }
  private string _CompanyCode;
  public string CompanyCode { get => _CompanyCode; set => Set(ref _CompanyCode, value); }
  private SecureString _CurrentPassword;
  public SecureString CurrentPassword { get => _CurrentPassword; set => Set(ref _CurrentPassword, value); }
  private SecureString _NewPassword;
  public SecureString NewPassword { get => _NewPassword; set => Set(ref _NewPassword, value); }
  private SecureString _VerifyPassword;
  public SecureString VerifyPassword { get => _VerifyPassword; set => Set(ref _VerifyPassword, value); }
  private bool _IsExpired;
  public bool IsExpired { get => _IsExpired; set => Set(ref _IsExpired, value); }
  private bool _IsTrainingMode;
  public bool IsTrainingMode { get => _IsTrainingMode; set => Set(ref _IsTrainingMode, value); }
  private PasswordComplexitySettingsViewModel _PasswordComplexitySettings;
  public PasswordComplexitySettingsViewModel PasswordComplexitySettings { get => _PasswordComplexitySettings; set => Set(ref _PasswordComplexitySettings, value); }
  private bool? _IsChangingPassword;
  /// <summary>
  /// Nullable: null at first, then set true by the window's OK handler while the change runs and
  /// false in its finally block.
  /// </summary>
  public bool? IsChangingPassword { get => _IsChangingPassword; set => Set(ref _IsChangingPassword, value); }
  private ICommand _ChangePasswordCommand;
  /// <summary>
  /// The window overwrites this with its own routed command whenever a non-null view model is
  /// assigned to it.
  /// </summary>
  public ICommand ChangePasswordCommand { get => _ChangePasswordCommand; set => Set(ref _ChangePasswordCommand, value); }
}
