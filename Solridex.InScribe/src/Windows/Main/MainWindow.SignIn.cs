/*
 * Sign-in runs once, after the main window loads. ShowLoginAsync builds the login window, and its
 * commands run OnLoginAsync, which rejects overlapping tries and turns failures into status text
 * in the window. SignInAsync sets the proxy and then, outside training mode, checks the version,
 * gets a token by password (LoginAsync) or through the web page, and offers a password change.
 * After that, in order, it locks the session, loads the user's database and sets the session.
 * MainWindow_Loaded then starts the session timers, runs the optional downloads, activates a job
 * and, through RememberSignInAsync, records the sign-in. ConnectionSettingsSubsystem holds the
 * options chosen in the window and saves them after the window closes, after the version dialog
 * and after sign-in is remembered.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.ServiceProxy.Exceptions;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Authentication;
using Solridex.InScribe.Windows.Login;
using Solridex.InScribe.Windows.Versions;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        #region Sign-in

        /// <summary>
        /// Once the window has loaded the login window opens. With a started session the window
        /// activates its timers and first job, then remembers the sign-in; without one (Cancel, or
        /// the version check's Upgrade or Exit) the program closes.
        /// </summary>
        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised more than once, so the handler detaches itself and the login
            // window opens only once.
            Loaded -= MainWindow_Loaded;
            // No session exists yet, so the application-wide token is used instead of a session
            // token.
            var cancellationToken = AppCancellationToken;
            try
            {
                var loginViewModel = await ShowLoginAsync(cancellationToken);
                var session = loginViewModel.Session;
                // A null session means the window closed without a sign-in, whether by Cancel or
                // by an Upgrade or Exit answer in the version check.
                if (session == null)
                {
                    Close();
                    return;
                }
                await ActivateSessionTimersAsync(session, cancellationToken);
                if (ConnectionSettingsSubsystem.DownloadDictationsOnLogin)
                {
                    try
                    {
                        await DoDownloadsAsync(session, cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        // A failed download is logged as a warning and does not stop sign-in.
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Download on login failed: {0}", ex);
                    }
                }
                await ActivateJobForSessionAsync(session, cancellationToken);
                // The sign-in is remembered only after the job has been activated. If any step
                // above throws, the exception is logged, the sign-in is not remembered and the
                // window is not closed.
                await RememberSignInAsync(loginViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(MainWindow_Loaded), ex);
            }
        }

        /// <summary>
        /// Shows the login window with the known servers and the remembered sign-ins, most recent
        /// first, and keeps its placement when it closes.
        /// </summary>
        private async Task<LoginViewModel> ShowLoginAsync(CancellationToken cancellationToken)
        {
            // SelectedServer is the server with the latest LastConnection, or null when no server
            // is configured.
            var servers = ConnectionSettingsSubsystem.GetServers().Select(ViewModelFactory.CreateServerViewModel).ToList();
            var viewModel = new LoginViewModel
            {
                Servers = new ObservableCollection<ServerViewModel>(servers),
                SelectedServer = servers.OrderByDescending(i => i.LastConnection).FirstOrDefault(),
                LoginCredentials = new ObservableCollection<LoginCredentialsViewModel>(ConnectionSettingsSubsystem.GetLoginCredentials()
                    .Where(i => i.LastLogin.HasValue).OrderByDescending(i => i.LastLogin).Select(ViewModelFactory.CreateLoginCredentialsViewModel)),
                DownloadDictationsOnLogin = ConnectionSettingsSubsystem.DownloadDictationsOnLogin,
                IsTrainingMode = ConnectionSettingsSubsystem.IsTrainingMode,
            };
            // Only credentials with a LastLogin are listed, newest first, so the one used most
            // recently is preselected.
            viewModel.SelectedLoginCredentials = viewModel.LoginCredentials.FirstOrDefault();

            var window = new LoginWindow(LocalizationSubsystem.Current.LoginWindow) { Owner = this, LoginViewModel = viewModel, Language = Language };
            // The saved placement is used when one exists; otherwise the window gets default
            // settings.
            window.SetWindowState(ConnectionSettingsSubsystem.GetLoginWindowSettings() ?? new LoginWindowSettings());
            viewModel.LoginCommand = new ActionCommand(async _ => await OnLoginAsync(viewModel, window, null, cancellationToken));
            // Both commands run OnLoginAsync; only the web one passes the window's WebLoginPage,
            // which selects the web sign-in.
            viewModel.WebSignInCommand = new ActionCommand(async _ => await OnLoginAsync(viewModel, window, window.WebLoginPage, cancellationToken));

            await window.ShowDialogAsync(viewModel, cancellationToken);
            // The placement is read after the window has closed and saved together with the
            // options that SignInAsync wrote into the settings.
            ConnectionSettingsSubsystem.Update(window.GetWindowstate<LoginWindowSettings>());
            await ConnectionSettingsSubsystem.SaveAsync();
            return viewModel;
        }

        /// <summary>
        /// Runs one sign-in from the login window (the web sign-in when a page is given). A failed
        /// sign-in is told in the window, which stays open for another try.
        /// </summary>
        private async Task OnLoginAsync(LoginViewModel viewModel, Window owner, WebLoginPage webLoginPage, CancellationToken cancellationToken)
        {
            // A click while a sign-in is running, or with no server selected, is ignored.
            if (viewModel.IsSigningIn || viewModel.SelectedServer == null)
            {
                return;
            }
            viewModel.IsSigningIn = true;
            viewModel.StatusMessage = "Signing in...";
            try
            {
                if (webLoginPage != null)
                {
                    // The page navigates only once its browser has loaded, so the frame is shown first.
                    webLoginPage.WebLoginViewModel = new WebLoginViewModel();
                    viewModel.IsWebSignIn = true;
                    // Yielding at ApplicationIdle lets the dispatcher finish layout and rendering
                    // of the shown frame before the sign-in continues.
                    await Dispatcher.Yield(DispatcherPriority.ApplicationIdle);
                }
                viewModel.Session = await SignInAsync(viewModel, owner, webLoginPage, cancellationToken);
                // With no session the window stays open and says the sign-in was cancelled.
                viewModel.StatusMessage = viewModel.Session == null ? "Sign-in cancelled." : null;
                // The |= never resets IsDone: the version check may already have set it to true
                // while returning a null session.
                viewModel.IsDone |= viewModel.Session != null;
            }
            catch (HttpRequestException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Only a 401 answer gets this message; any other HTTP failure falls through to the
                // general catch below.
                viewModel.StatusMessage = "The user name, password or company is not correct.";
            }
            catch (AccountLockedException ex)
            {
                MessageBox.Show(owner, ex.Message, LocalizationSubsystem.Current.LoginWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                viewModel.StatusMessage = ex.Message;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(OnLoginAsync), ex);
                viewModel.StatusMessage = $"Unable to sign in: {ex.Message}";
            }
            finally
            {
                // Both flags are cleared whatever the outcome, so the window leaves the web frame
                // and accepts another try.
                viewModel.IsWebSignIn = false;
                viewModel.IsSigningIn = false;
            }
        }

        /// <summary>
        /// Signs in and starts the session, in the order the subsystems need: the proxy first
        /// (TrainingSubsystem and CachingSubsystem use it while the session starts), then the
        /// session with its lock and its user's database. Null when the user stops the sign-in.
        /// </summary>
        private async Task<Session> SignInAsync(LoginViewModel viewModel, Window owner, WebLoginPage webLoginPage, CancellationToken cancellationToken)
        {
            // The view model keeps only the server's id; the full entry with its address and name
            // comes from the settings.
            var server = ConnectionSettingsSubsystem.GetServer(viewModel.SelectedServer.Id);
            ConnectionSettingsSubsystem.IsTrainingMode = viewModel.IsTrainingMode;
            ConnectionSettingsSubsystem.DownloadDictationsOnLogin = viewModel.DownloadDictationsOnLogin;
            // The machine name is used only when no workstation name has been stored yet.
            ConnectionSettingsSubsystem.WorkstationName ??= Environment.MachineName;

            Session session;
            CompanyUserContainer companyUser = null;
            if (viewModel.IsTrainingMode)
            {
                // Training mode uses a training proxy and builds the session locally, with a new
                // GUID in "N" form (32 hex digits, no hyphens) as the token value, a user id of 0
                // and the training flag set. No version check, network sign-in or password change
                // happens.
                ConnectionSettingsSubsystem.SetProxy(new TrainingProxy.TrainingProxy());
                var identity = TrainingModelUriFactory.GetCompanyUserId();
                session = new Session(new SolridexSessionToken(identity, Guid.NewGuid().ToString("N")), identity, viewModel.CompanyCode, viewModel.UserName, 0, true, server.Name);
            }
            else
            {
                var proxy = new InScribeServiceProxy(server.Address);
                // The proxy is set before anything else, so the subsystems that start with the
                // session use it.
                ConnectionSettingsSubsystem.SetProxy(proxy);
                // Upgrade and Exit end the program: the login window closes without a session.
                if (await CheckVersionAsync(proxy, owner, cancellationToken) != VersionCheckResult.Continue)
                {
                    // Marking the window done with a null session is what MainWindow_Loaded treats
                    // as the signal to close the program.
                    viewModel.IsDone = true;
                    return null;
                }

                // The workstation parameters are built once and sent with either kind of sign-in.
                var workstationParameters = await WorkstationSecurity.CreateWorkstationParametersAsync(ConnectionSettingsSubsystem.InstallationTrackingIdentifier, traceSource);
                var token = webLoginPage == null
                    ? await LoginAsync(proxy, viewModel, workstationParameters, cancellationToken)
                    : await proxy.OAuthLoginAsync(SettingsSubsystem.OAuthClientId, SettingsSubsystem.OAuthRedirectAddress, ApplicationVersion, ConnectionSettingsSubsystem.WorkstationName, viewModel.UserName, workstationParameters, webLoginPage, cancellationToken);
                if (token == null)
                {
                    // A null token comes back when the user does not change an expired password;
                    // OnLoginAsync then reports the sign-in as cancelled.
                    return null;
                }
                companyUser = await proxy.GetCompanyUserAsync(token.UserURL, token, cancellationToken);

                // A web sign-in names the user and company on the service's page, not in the window;
                // the password change offered below shows them.
                viewModel.UserName = companyUser.Content.UserName ?? viewModel.UserName;
                if (webLoginPage != null)
                {
                    // Only the web sign-in needs the company looked up, since the password sign-in
                    // has the company code typed in the window.
                    viewModel.CompanyCode = (await proxy.GetCompanyAsync(companyUser.CompanyURL, token, cancellationToken)).Content.Code;
                }
                // The password change is offered with the new token before the session exists, so
                // the session is built from the name and company shown there.
                await OfferPasswordChangeAsync(proxy, token, companyUser, viewModel, owner, cancellationToken);
                // A missing UserId becomes 0.
                session = new Session(token, companyUser.Id, viewModel.CompanyCode, viewModel.UserName, companyUser.Content.UserId.GetValueOrDefault(), false, server.Name);
            }

            if (!SessionSubsystem.TryExclusiveLock(session))
            {
                // The exception reaches the general catch in OnLoginAsync, which shows its message
                // as the status.
                throw new InvalidOperationException("The user is signed in already on this workstation.");
            }
            // The user's database is the file Database.enc in the Database folder under
            // App.DataFolder, opened for this session.
            await DatabaseSubsystem.InitializeAsync(Path.Combine(App.DataFolder, "Database"), "Database.enc", session);
            // The service's answer goes in after the user's database has loaded.
            if (companyUser != null)
            {
                DatabaseSubsystem.Update(companyUser);
            }
            if (!await SessionSubsystem.SetSessionAsync(session))
            {
                // The session is disposed before the error is thrown, since it will not be
                // returned to anyone.
                session.Dispose();
                throw new InvalidOperationException("The session did not start.");
            }
            return session;
        }

        /// <summary>
        /// Signs in with the password. An expired password is changed on the way: the user is asked
        /// for a new one, which signs in with the old. Null when the user does not change it.
        /// </summary>
        private async Task<ISessionToken> LoginAsync(IProxy proxy, LoginViewModel viewModel, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            var workstation = ConnectionSettingsSubsystem.WorkstationName;
            try
            {
                // The IPv4 address is null when no workstation parameters were built.
                return await proxy.LoginAsync(viewModel.CompanyCode, viewModel.UserName, viewModel.Password, workstation, ApplicationVersion, workstationParameters?.IPv4Address, workstationParameters, cancellationToken);
            }
            catch (PasswordExpiredException ex)
            {
                // The complexity rules are passed to the dialog only when the service sent them
                // with the expired-password answer.
                var passwordComplexitySettings = ex.PasswordComplexitySettings == null ? null : ViewModelFactory.CreatePasswordComplexitySettingsViewModel(ex.PasswordComplexitySettings);
                var newPassword = await AskUserToChangePasswordAsync(viewModel.UserName, viewModel.CompanyCode, viewModel.Password, true, false, passwordComplexitySettings, cancellationToken);
                if (newPassword == null)
                {
                    return null;
                }
                // NetworkCredential turns the new password string into a SecureString. The old
                // password is sent along with it so the service can check it during the change.
                return await proxy.LoginWithNewPasswordAsync(viewModel.CompanyCode, viewModel.UserName, viewModel.Password, new NetworkCredential(string.Empty, newPassword).SecurePassword, workstation, ApplicationVersion, workstationParameters?.IPv4Address, workstationParameters, cancellationToken);
            }
        }

        /// <summary>
        /// A password that expires within GetPasswordExpireDaysPrompt days may be changed now.
        /// </summary>
        private async Task OfferPasswordChangeAsync(IProxy proxy, ISessionToken token, CompanyUserContainer companyUser, LoginViewModel viewModel, Window owner, CancellationToken cancellationToken)
        {
            var daysLeft = companyUser.Content.PasswordDaysLeft;
            // A null PasswordDaysLeft never prompts. With a prompt limit of 14, 10 days left asks
            // the user and 20 does not; any answer other than Yes skips the change.
            if (daysLeft == null || daysLeft > ConnectionSettingsSubsystem.GetPasswordExpireDaysPrompt()
                || MessageBox.Show(owner, $"Your password expires in {daysLeft} days. Do you want to change it now?", "Change Password", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            var newPassword = await AskUserToChangePasswordAsync(viewModel.UserName, viewModel.CompanyCode, viewModel.Password, false, false, null, cancellationToken);
            if (newPassword != null)
            {
                // A cancelled dialog leaves the password as it is, and the sign-in goes on either
                // way.
                await proxy.ChangePasswordAsync(companyUser.PasswordURL, token, new NetworkCredential(string.Empty, newPassword).SecurePassword, Encoding.UTF8, cancellationToken);
            }
        }

        /// <summary>
        /// Asks the service about this version before sign-in. An available upgrade is shown
        /// unless the user hid them; a required one lets the sign-in go no further.
        /// </summary>
        private async Task<VersionCheckResult> CheckVersionAsync(IProxy proxy, Window owner, CancellationToken cancellationToken)
        {
            var version = await proxy.GetProgramVersionAsync(Programs.InScribe, ApplicationVersion, cancellationToken);
            var isUpgradeRequired = version?.Content?.IsUpgradeRequired == true;
            // The dialog is skipped when no upgrade is required and either none is available or
            // available ones are hidden; a required upgrade is shown even when hidden.
            if (!isUpgradeRequired && (version?.Content?.IsUpgradeAvailable != true || ConnectionSettingsSubsystem.HideAvailableUpgrades))
            {
                return VersionCheckResult.Continue;
            }

            // Each lookup runs only when the previous answer carries its address, so a missing URL
            // leaves LatestVersion null instead of failing.
            var program = version.ProgramURL == null ? null : await proxy.GetProgramAsync(version.ProgramURL, cancellationToken);
            var latest = program?.LastestVersionURL == null ? null : await proxy.GetProgramVersionAsync(program.LastestVersionURL, cancellationToken);
            // The upgrade address prefers the latest version's download, then this version's
            // download, then the InScribe website.
            var viewModel = new UpgradeViewModel
            {
                CurrentVersion = ApplicationVersion,
                LatestVersion = latest?.Content?.VersionNumber,
                HideAvailableUpgrades = ConnectionSettingsSubsystem.HideAvailableUpgrades,
                UpgradeMessage = isUpgradeRequired ? "This version of InScribe must be upgraded before you can sign in." : "A new version of InScribe is available.",
                UpgradeURL = latest?.DownloadURL ?? version.DownloadURL ?? SettingsSubsystem.GetInScribeWebsiteAddress(),
            };
            viewModel.UpgradeCommand = new ActionCommand(_ =>
            {
                // UseShellExecute is set so that the address opens in the system's default handler
                // instead of being run as a program.
                Process.Start(new ProcessStartInfo(viewModel.UpgradeURL.ToString()) { UseShellExecute = true });
                viewModel.Result = VersionCheckResult.Upgrade;
                viewModel.IsDone = true;
            });
            await new UpgradeWindow(viewModel, isUpgradeRequired) { Owner = owner, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language }
                .ShowDialogAsync(viewModel, cancellationToken);

            // The hide choice is saved whatever the dialog's result.
            ConnectionSettingsSubsystem.HideAvailableUpgrades = viewModel.HideAvailableUpgrades;
            await ConnectionSettingsSubsystem.SaveAsync();
            // Closing the window answers as Continue would, unless the upgrade is required.
            return viewModel.Result == VersionCheckResult.None && !isUpgradeRequired ? VersionCheckResult.Continue : viewModel.Result;
        }

        /// <summary>
        /// Remembers the sign-in (found again by its user, company and server) and when the server
        /// was last connected to.
        /// </summary>
        private async Task RememberSignInAsync(LoginViewModel viewModel)
        {
            // The server entry is fetched again by id, so the stored entry is the one stamped with
            // the connection time.
            var server = ConnectionSettingsSubsystem.GetServer(viewModel.SelectedServer.Id);
            server.LastConnection = DateTimeOffset.Now;
            // A remembered sign-in matches on user name and company code without regard to case;
            // when none matches, a new credential is created for this server.
            var credential = ConnectionSettingsSubsystem.GetLoginCredentials(server.Id).FirstOrDefault(i =>
                    string.Equals(i.UserName, viewModel.UserName, StringComparison.OrdinalIgnoreCase) && string.Equals(i.CompanyCode, viewModel.CompanyCode, StringComparison.OrdinalIgnoreCase))
                ?? ModelFactory.CreateLoginCredential(viewModel.UserName, viewModel.CompanyCode, DateTime.Now, server.Id);
            // LastLogin set to now is what makes ShowLoginAsync list this sign-in first the next
            // time.
            credential.LastLogin = DateTimeOffset.Now;
            ConnectionSettingsSubsystem.Update(credential);
            ConnectionSettingsSubsystem.Update(server);
            await ConnectionSettingsSubsystem.SaveAsync();
        }

        #endregion
    }
}
