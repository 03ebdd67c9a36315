using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.InScribe.Windows.Authentication.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication;

/// <summary>
/// Asks for the new password twice (and the current one when the caller has none). OK is enabled
/// by CanChangePasswordCommandMediator and closes the window with DialogResult true when both
/// entries match and ChangeAsync succeeds; otherwise the window stays open.
/// </summary>
public class ChangePasswordWindow : Window
{
  private static readonly RoutedCommand ChangePassword = new RoutedCommand(nameof(ChangePassword), typeof(ChangePasswordWindow));

  public ChangePasswordWindow()
  {
    Title = "Change Password";
    SizeToContent = SizeToContent.WidthAndHeight;
    var mediator = new CanChangePasswordCommandMediator(this);
    CommandBindings.Add(new CommandBinding(ChangePassword, OnChangePassword, (s, e) => mediator.OnCanExecute(e)));

    var currentPassword = new PasswordBox { Width = 240 };
    currentPassword.PasswordChanged += (s, e) => { if (ChangePasswordViewModel != null) ChangePasswordViewModel.CurrentPassword = currentPassword.SecurePassword; };
    currentPasswordPanel = new StackPanel { Children = { new Label { Content = "Current password" }, currentPassword } };
    var newPassword = new PasswordBox { Width = 240 };
    var verifyPassword = new PasswordBox { Width = 240 };
    newPassword.PasswordChanged += (s, e) => { if (ChangePasswordViewModel != null) ChangePasswordViewModel.NewPassword = newPassword.SecurePassword; };
    verifyPassword.PasswordChanged += (s, e) => { if (ChangePasswordViewModel != null) ChangePasswordViewModel.VerifyPassword = verifyPassword.SecurePassword; };
    Content = new StackPanel
    {
      Margin = new Thickness(8),
      Children =
      {
        currentPasswordPanel,
        new Label { Content = "New password" }, newPassword,
        new Label { Content = "Verify new password" }, verifyPassword,
        new Button { Content = "OK", IsDefault = true, Command = ChangePassword, Margin = new Thickness(0, 8, 0, 0) },
      }
    };
  }

  /// <summary>Asks for the current password when the caller does not hand it on.</summary>
  private readonly StackPanel currentPasswordPanel;

  private ChangePasswordViewModel _ChangePasswordViewModel;
  public ChangePasswordViewModel ChangePasswordViewModel
  {
    get => _ChangePasswordViewModel;
    set
    {
      _ChangePasswordViewModel = value;
      DataContext = value;
      if (value != null) value.ChangePasswordCommand = ChangePassword;
      currentPasswordPanel.Visibility = value?.CurrentPassword == null ? Visibility.Visible : Visibility.Collapsed;
    }
  }

  private async void OnChangePassword(object sender, ExecutedRoutedEventArgs e)
  {
    var viewModel = ChangePasswordViewModel;
    if (new NetworkCredential(string.Empty, viewModel.NewPassword).Password != new NetworkCredential(string.Empty, viewModel.VerifyPassword).Password)
    {
      MessageBox.Show(this, "The new passwords do not match.", Title);
      return;
    }
    viewModel.IsChangingPassword = true;
    try
    {
      if (!await ChangeAsync(viewModel)) return;
    }
    finally
    {
      viewModel.IsChangingPassword = false;
    }
    DialogResult = true;
  }

  /// <summary>
  /// Makes the confirmed change before the window closes; false keeps the window open. Here the
  /// caller makes the change with the password the window gives back.
  /// </summary>
  protected virtual Task<bool> ChangeAsync(ChangePasswordViewModel viewModel) => Task.FromResult(true);
}
