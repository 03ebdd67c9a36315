using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The options screen's change-password dialog: the change-password window for the session's user
/// and the company's complexity rules. A confirmed new password goes to the service at the user's
/// password address (through the program's proxy) and is stored in the user settings passed in,
/// with today as its last-changed date.
/// </summary>
public class ChangePasswordDialog : Authentication.ChangePasswordWindow
{
    private readonly Session session;

    public ChangePasswordDialog(User userSettings, Session session, CompanyPasswordComplexitySettings companyPasswordComplexitySettings)
    {
        this.session = session;
        ChangePasswordViewModel = new Authentication.ChangePasswordViewModel
        {
            UserName = session.UserName,
            CompanyCode = session.CompanyCode,
            IsTrainingMode = session.IsTrainingMode,
            PasswordComplexitySettings = companyPasswordComplexitySettings == null ? null : ViewModelFactory.CreatePasswordComplexitySettingsViewModel(companyPasswordComplexitySettings),
        };
        Closed += (s, e) =>
        {
            if (DialogResult == true && ChangePasswordViewModel.NewPassword != null)
            {
                userSettings.Password = new NetworkCredential(string.Empty, ChangePasswordViewModel.NewPassword).Password;
                userSettings.PasswordLastChangedDate = DateTime.Now;
            }
        };
    }

    /// <summary>
    /// A change the service refuses is told, and the dialog stays open.
    /// </summary>
    protected override async Task<bool> ChangeAsync(Authentication.ChangePasswordViewModel viewModel)
    {
        try
        {
            var proxy = ((Main.IMainWindowSink)Application.Current).ConnectionSettingsSubsystem.GetProxy();
            var companyUser = await proxy.GetCompanyUserAsync(session.Identity, session.Token, CancellationToken.None);
            await proxy.ChangePasswordAsync(companyUser.PasswordURL, session.Token, viewModel.NewPassword, Encoding.UTF8, CancellationToken.None);
            return true;
        }
        catch (Exception ex)
        {
            InScribeLoggerFactory.GetLogger(GetType().FullName).TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Password change failed: {0}", ex);
            MessageBox.Show(this, "The password could not be changed.", Title);
            return false;
        }
    }
}
