using System.Windows.Input;

using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication.CommandMediators;

/// <summary>
/// Provides <see cref="ICommandMediator"/> implementation for deciding whether
/// the change password command can execute.
/// </summary>
internal class CanChangePasswordCommandMediator : ICommandMediator
{
  public CanChangePasswordCommandMediator(ChangePasswordWindow changePasswordWindow)
  {
    this.changePasswordWindow = changePasswordWindow;
  }

  /// <summary>
  /// Handles command execution request.
  /// </summary>
  /// <param name="e">A <see cref="CanExecuteRoutedEventArgs"/> that contains
  /// the event data.</param>
  public void OnCanExecute(CanExecuteRoutedEventArgs e)
  {
    // Each check below sets CanExecute to false and returns at the first failure, so the command
    // is enabled only when every check passes.
    var changePasswordViewModel = changePasswordWindow.ChangePasswordViewModel;

    if (changePasswordViewModel == null || changePasswordViewModel.ChangePasswordCommand == null)
    {
      e.CanExecute = false;
      return;
    }

    // User name and company code count as empty when they hold only whitespace.
    if (string.IsNullOrWhiteSpace(changePasswordViewModel.UserName))
    {
      e.CanExecute = false;
      return;
    }

    if (string.IsNullOrWhiteSpace(changePasswordViewModel.CompanyCode))
    {
      e.CanExecute = false;
      return;
    }

    // Password fields are checked by length only, so a whitespace-only password counts as filled.
    // Null is treated as length 0.
    if (0 == (changePasswordViewModel.CurrentPassword?.Length ?? 0))
    {
      e.CanExecute = false;
      return;
    }

    if (0 == (changePasswordViewModel.VerifyPassword?.Length ?? 0))
    {
      e.CanExecute = false;
      return;
    }

    if (0 == (changePasswordViewModel.NewPassword?.Length ?? 0))
    {
      e.CanExecute = false;
      return;
    }

    // This keeps the command disabled while a change is already running, so it cannot be started
    // twice.
    if (changePasswordViewModel.IsChangingPassword == true)
    {
      e.CanExecute = false;
      return;
    }

    e.CanExecute = true;
  }

  #region Fields

  /// <summary>
  /// Defines the ChangePasswordWindow object to work with as model.
  /// </summary>
  private readonly ChangePasswordWindow changePasswordWindow;

  #endregion
}
