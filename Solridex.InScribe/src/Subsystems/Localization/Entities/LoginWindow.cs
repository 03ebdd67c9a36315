namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Represents the localized strings for the login window.
    /// Includes the title, buttons, and labels used in the login screen.
    /// </summary>
    public class LoginWindow
    {
        /// <summary>
        /// The title of the login window.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The sign-in label displayed on the login window.
        /// </summary>
        public string SignInLabel { get; set; }

        /// <summary>
        /// The username label displayed on the login window.
        /// </summary>
        public string UserNameLabel { get; set; }

        /// <summary>
        /// The password label displayed on the login window.
        /// </summary>
        public string PasswordLabel { get; set; }

        /// <summary>
        /// The company label displayed on the login window.
        /// </summary>
        public string CompanyLabel { get; set; }

        /// <summary>
        /// The login button text displayed on the login window.
        /// </summary>
        public string LoginButton { get; set; }

        /// <summary>
        /// The cancel button text displayed on the login window.
        /// </summary>
        public string CancelButton { get; set; }

        /// <summary>
        /// Checkbox option to download dictations on login.
        /// </summary>
        public string DownloadDictationsOnLoginCheckbox { get; set; }

        /// <summary>
        /// Checkbox option to enable training mode.
        /// </summary>
        public string TrainingModeCheckbox { get; set; }
    }
}
