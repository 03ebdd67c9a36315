using System;
using System.Net;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The options screen's change-password dialog: the change-password window for the session's user
/// and the company's complexity rules. A confirmed new password is stored in the user settings
/// passed in, with today as its last-changed date.
/// </summary>
public class ChangePasswordDialog : Authentication.ChangePasswordWindow
{
    public ChangePasswordDialog(User userSettings, Session session, CompanyPasswordComplexitySettings companyPasswordComplexitySettings)
    {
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
}
