using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Login;

/// <summary>
/// What the login window edits: the server, the account typed or picked from the remembered
/// sign-ins, the two check boxes, and the sign-in's progress. The caller sets the commands and,
/// once the session has started, Session and IsDone.
/// </summary>
public class LoginViewModel : ObservableViewModel, ICanBeDone
{
  private ObservableCollection<ServerViewModel> _Servers;
  public ObservableCollection<ServerViewModel> Servers { get => _Servers; set => Set(ref _Servers, value); }
  private ServerViewModel _SelectedServer;
  public ServerViewModel SelectedServer { get => _SelectedServer; set => Set(ref _SelectedServer, value); }
  private ObservableCollection<LoginCredentialsViewModel> _LoginCredentials;
  public ObservableCollection<LoginCredentialsViewModel> LoginCredentials { get => _LoginCredentials; set => Set(ref _LoginCredentials, value); }

  private LoginCredentialsViewModel _SelectedLoginCredentials;
  /// <summary>
  /// Picking a remembered sign-in fills in its user name, company and server.
  /// </summary>
  public LoginCredentialsViewModel SelectedLoginCredentials
  {
    get => _SelectedLoginCredentials;
    set
    {
      if (!Set(ref _SelectedLoginCredentials, value) || value == null) return;
      UserName = value.UserName;
      CompanyCode = value.CompanyCode;
      SelectedServer = Servers?.FirstOrDefault(i => i.Id == value.ServerId) ?? SelectedServer;
    }
  }

  private string _UserName;
  public string UserName { get => _UserName; set => Set(ref _UserName, value); }
  private SecureString _Password;
  public SecureString Password { get => _Password; set => Set(ref _Password, value); }
  private string _CompanyCode;
  public string CompanyCode { get => _CompanyCode; set => Set(ref _CompanyCode, value); }
  private bool _DownloadDictationsOnLogin;
  public bool DownloadDictationsOnLogin { get => _DownloadDictationsOnLogin; set => Set(ref _DownloadDictationsOnLogin, value); }
  private bool _IsTrainingMode;
  public bool IsTrainingMode { get => _IsTrainingMode; set => Set(ref _IsTrainingMode, value); }
  /// <summary>True while the web sign-in page is shown.</summary>
  private bool _IsWebSignIn;
  public bool IsWebSignIn { get => _IsWebSignIn; set => Set(ref _IsWebSignIn, value); }
  private bool _IsSigningIn;
  public bool IsSigningIn { get => _IsSigningIn; set => Set(ref _IsSigningIn, value); }
  private string _StatusMessage;
  public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }
  private ICommand _LoginCommand;
  public ICommand LoginCommand { get => _LoginCommand; set => Set(ref _LoginCommand, value); }
  private ICommand _WebSignInCommand;
  public ICommand WebSignInCommand { get => _WebSignInCommand; set => Set(ref _WebSignInCommand, value); }
  /// <summary>The started session; null when the window is done without one (the program ends).</summary>
  private Session _Session;
  public Session Session { get => _Session; set => Set(ref _Session, value); }
  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
