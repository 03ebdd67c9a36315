using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Navigation;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Authentication;
using LoginWindowStrings = Solridex.InScribe.Subsystems.Localization.Entities.LoginWindow;

namespace Solridex.InScribe.Windows.Login;

/// <summary>
/// The login window: the server, a remembered sign-in, user name, password and company, the two
/// check boxes, and below them the web sign-in page in a frame, shown while a web sign-in runs.
/// Login and Web sign-in run the view model's commands; the caller closes the window by marking the
/// view model done. Cancel closes it without a session.
/// </summary>
public class LoginWindow : Window
{
    public LoginWindow(LoginWindowStrings strings)
    {
        var servers = new ComboBox { DisplayMemberPath = nameof(ServerViewModel.Name), Margin = new Thickness(0, 0, 0, 4) };
        servers.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(LoginViewModel.Servers)));
        servers.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(LoginViewModel.SelectedServer)));
        var credentials = new ComboBox { DisplayMemberPath = nameof(LoginCredentialsViewModel.DisplayName), Margin = new Thickness(0, 0, 0, 4) };
        credentials.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(LoginViewModel.LoginCredentials)));
        credentials.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(LoginViewModel.SelectedLoginCredentials)));
        var password = new PasswordBox { Margin = new Thickness(0, 0, 0, 4) };
        password.PasswordChanged += (s, e) => LoginViewModel.Password = password.SecurePassword;

        var frame = new Frame { Content = WebLoginPage, NavigationUIVisibility = NavigationUIVisibility.Hidden, Width = 560, Height = 420 };
        frame.SetBinding(VisibilityProperty, new Binding(nameof(LoginViewModel.IsWebSignIn)) { Converter = new BooleanToVisibilityConverter() });
        var login = DialogLayout.CommandButton(strings.LoginButton, nameof(LoginViewModel.LoginCommand), isDefault: true);
        var signIn = DialogLayout.CommandButton("Web sign-in", nameof(LoginViewModel.WebSignInCommand));

        DialogLayout.Fill(this, strings.Title,
            DialogLayout.Text(strings.SignInLabel),
            DialogLayout.Labeled("Server", servers),
            DialogLayout.Labeled("Remembered sign-ins", credentials),
            DialogLayout.Labeled(strings.UserNameLabel, DialogLayout.BoundBox(nameof(LoginViewModel.UserName))),
            DialogLayout.Labeled(strings.PasswordLabel, password),
            DialogLayout.Labeled(strings.CompanyLabel, DialogLayout.BoundBox(nameof(LoginViewModel.CompanyCode))),
            DialogLayout.BoundCheck(strings.DownloadDictationsOnLoginCheckbox, nameof(LoginViewModel.DownloadDictationsOnLogin)),
            DialogLayout.BoundCheck(strings.TrainingModeCheckbox, nameof(LoginViewModel.IsTrainingMode)),
            frame,
            DialogLayout.BoundText(nameof(LoginViewModel.StatusMessage)),
            DialogLayout.Buttons(login, signIn, DialogLayout.Button(strings.CancelButton, null, isCancel: true)));
    }

    /// <summary>The page the web sign-in runs in (the channel worker of IProxy.OAuthLoginAsync).</summary>
    public WebLoginPage WebLoginPage { get; } = new WebLoginPage();

    private LoginViewModel _LoginViewModel;
    public LoginViewModel LoginViewModel
    {
        get => _LoginViewModel;
        set { _LoginViewModel = value; DataContext = value; }
    }
}
