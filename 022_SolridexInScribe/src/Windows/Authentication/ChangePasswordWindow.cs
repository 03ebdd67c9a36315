using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.InScribe.Windows.Authentication.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication;

/// <summary>
/// Asks for the new password twice. OK is enabled by CanChangePasswordCommandMediator and closes
/// the window with DialogResult true when both entries match; a mismatch is reported and the
/// window stays open.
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

    var newPassword = new PasswordBox { Width = 240 };
    var verifyPassword = new PasswordBox { Width = 240 };
    newPassword.PasswordChanged += (s, e) => { if (ChangePasswordViewModel != null) ChangePasswordViewModel.NewPassword = newPassword.SecurePassword; };
    verifyPassword.PasswordChanged += (s, e) => { if (ChangePasswordViewModel != null) ChangePasswordViewModel.VerifyPassword = verifyPassword.SecurePassword; };
    Content = new StackPanel
    {
      Margin = new Thickness(8),
      Children =
      {
        new Label { Content = "New password" }, newPassword,
        new Label { Content = "Verify new password" }, verifyPassword,
        new Button { Content = "OK", IsDefault = true, Command = ChangePassword, Margin = new Thickness(0, 8, 0, 0) },
      }
    };
  }

  private ChangePasswordViewModel _ChangePasswordViewModel;
  public ChangePasswordViewModel ChangePasswordViewModel
  {
    get => _ChangePasswordViewModel;
    set
    {
      _ChangePasswordViewModel = value;
      DataContext = value;
      if (value != null) value.ChangePasswordCommand = ChangePassword;
    }
  }

  private void OnChangePassword(object sender, ExecutedRoutedEventArgs e)
  {
    var viewModel = ChangePasswordViewModel;
    if (new NetworkCredential(string.Empty, viewModel.NewPassword).Password != new NetworkCredential(string.Empty, viewModel.VerifyPassword).Password)
    {
      MessageBox.Show(this, "The new passwords do not match.", Title);
      return;
    }
    DialogResult = true;
  }
}
