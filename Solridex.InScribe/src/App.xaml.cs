using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using Microsoft.Win32;
using Solridex.InScribe.Messages;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.Activity;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Authentication;
using Solridex.InScribe.Windows.Main;
using Ticket = Solridex.ShadowSync.Model.Ticket;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;

namespace Solridex.InScribe
{
    /// <summary>
    /// The program's start: creates the shared subsystems once, hands them to the main window
    /// through IMainWindowSink and opens it.
    /// </summary>
    public partial class App : Application, IMainWindowSink
    {
        public App()
        {
            ApplicationState = new ApplicationState(this);
        }

        public JobSubsystem JobSubsystem { get; } = new JobSubsystem();
        public SettingsSubsystem SettingsSubsystem { get; } = new SettingsSubsystem();
        public DatabaseSubsystem DatabaseSubsystem { get; } = new DatabaseSubsystem();
        public SessionSubsystem SessionSubsystem { get; } = new SessionSubsystem();
        public StorageSubsystem StorageSubsystem { get; } = new StorageSubsystem();
        public ActionSubsystem ActionSubsystem { get; } = new ActionSubsystem();
        public OperationSubsystem OperationSubsystem { get; } = new OperationSubsystem();
        public AutoTextSubsystem AutoTextSubsystem { get; } = new AutoTextSubsystem();
        public ReportingSubsystem ReportingSubsystem { get; } = new ReportingSubsystem();
        public DictionarySubsystem DictionarySubsystem { get; } = new DictionarySubsystem();
        public BackupSubsystem BackupSubsystem { get; } = new BackupSubsystem();
        public LocalizationSubsystem LocalizationSubsystem { get; } = new LocalizationSubsystem();
        public ShortcutSubsystem ShortcutSubsystem { get; } = new ShortcutSubsystem();
        public HotKeySubsystem HotKeySubsystem { get; } = new HotKeySubsystem();
        public TrainingSubsystem TrainingSubsystem { get; } = new TrainingSubsystem();
        public ConnectionSettingsSubsystem ConnectionSettingsSubsystem { get; } = new ConnectionSettingsSubsystem();
        public CachingSubsystem CachingSubsystem { get; } = new CachingSubsystem();
        public TransferSubsystem TransferSubsystem { get; } = new TransferSubsystem();
        public AnalyticsSubsystem AnalyticsSubsystem { get; } = new AnalyticsSubsystem();
        public AudioPlayerSubsystem AudioPlayerSubsystem { get; } = new AudioPlayerSubsystem();
        public ActivitySubsystem ActivitySubsystem { get; } = new ActivitySubsystem();
        public FootPedalSubsystem FootPedalSubsystem { get; } = new FootPedalSubsystem();

        public string ApplicationVersion { get; } = typeof(App).Assembly.GetName().Version?.ToString();

        public ApplicationState ApplicationState { get; }

        public Timer Uptime { get; } = new Timer();

        /// <summary>
        /// The per-user folder the subsystems keep their files in (the trace log uses it too);
        /// installed defaults stand beside the executable.
        /// </summary>
        internal static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solridex", "InScribe 6");

        /// <summary>
        /// The program's start. Started by the browser with the web sign-in's callback address, it
        /// hands the address to the instance that waits for it and ends before App makes a
        /// subsystem: each opens the trace log, which the waiting instance holds open.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (SettingsSubsystem.GetAddress(nameof(SettingsSubsystem.OAuthRedirectAddress)) is Uri redirectAddress && args.Length == 1
                && Uri.TryCreate(args[0], UriKind.Absolute, out var callbackAddress)
                && string.Equals(callbackAddress.GetLeftPart(UriPartial.Path), redirectAddress.GetLeftPart(UriPartial.Path), StringComparison.OrdinalIgnoreCase))
            {
                HandOnSignInCallbackAsync(callbackAddress).GetAwaiter().GetResult();
                return;
            }
            var app = new App();
            app.InitializeComponent();
            app.Run();
        }

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            RegisterSignInCallbackScheme();
            await InitializeSubsystemsAsync();
            MainWindow = new MainWindow(this);
            // The settings are loaded once the window listens to them, so it is handed the first
            // settings through ISettingsSubsystemSink.SettingsLoadedAsync like every later load.
            await SettingsSubsystem.InitializeAsync(Path.Combine(DataFolder, "Settings.xml"));
            MainWindow.Show();
        }

        /// <summary>
        /// WebLoginPage waits on the message pipe named by the sign-in's authorization id, which
        /// comes back as the callback's state.
        /// </summary>
        private static async Task HandOnSignInCallbackAsync(Uri callbackAddress)
        {
            try
            {
                using var sender = new MessageSender();
                sender.Initialize(HttpUtility.ParseQueryString(callbackAddress.Query)["state"]);
                using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(30));
                await sender.SendMessageAsync(callbackAddress.AbsoluteUri, timeout.Token);
            }
            catch (Exception ex)
            {
                // Not to the trace log, which the waiting instance holds open.
                Trace.TraceError("No sign-in took the callback: {0}", ex);
            }
        }

        /// <summary>
        /// The web sign-in redirects to an address of the program's own scheme; registered for the
        /// user, it starts this program with that address.
        /// </summary>
        private void RegisterSignInCallbackScheme()
        {
            var scheme = SettingsSubsystem.OAuthRedirectAddress?.Scheme;
            if (scheme == null || scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps)
            {
                return;
            }
            using var key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + scheme);
            key.SetValue(string.Empty, "URL:InScribe sign-in");
            key.SetValue("URL Protocol", string.Empty);
            using var command = key.CreateSubKey(@"shell\open\command");
            command.SetValue(string.Empty, $"\"{Environment.ProcessPath}\" \"%1\"");
        }

        /// <summary>
        /// Initializes the shared subsystems, each after the ones it is given, with their files under
        /// the per-user data folder. The settings follow in OnStartup.
        /// </summary>
        private async Task InitializeSubsystemsAsync()
        {
            LocalizationSubsystem.Initialize();
            ActionSubsystem.Initialize();
            ActivitySubsystem.Initialize();
            FootPedalSubsystem.Initialize();
            await ConnectionSettingsSubsystem.InitializeAsync(Path.Combine(DataFolder, "ConnectionSettings.xml"), Path.Combine(AppContext.BaseDirectory, "ConnectionSettings.xml"));
            if (ConnectionSettingsSubsystem.InstallationTrackingIdentifier == null)
            {
                ConnectionSettingsSubsystem.InstallationTrackingIdentifier = Guid.NewGuid().ToString();
                await ConnectionSettingsSubsystem.SaveAsync();
            }
            // The language chosen in the options (kept with the connection settings) applies from
            // the next start; until one is chosen, the closest to the user's own.
            LocalizationSubsystem.SetLanguage(ConnectionSettingsSubsystem.LocalizedLanguage ?? LocalizationSubsystem.FindClosestLanguage(CultureInfo.CurrentUICulture), Resources);
            await AnalyticsSubsystem.InitializeAsync(ConnectionSettingsSubsystem.InstallationTrackingIdentifier);
            StorageSubsystem.Initialize(Path.Combine(DataFolder, "Storage"));
            BackupSubsystem.Initialize(Path.Combine(DataFolder, "Backup"));
            AutoTextSubsystem.Initialize(Path.Combine(DataFolder, "AutoText"));
            await DictionarySubsystem.InitializeAsync(Path.Combine(AppContext.BaseDirectory, "Dictionary"), Path.Combine(DataFolder, "Dictionary"));
            TrainingSubsystem.Initialize(Path.Combine(DataFolder, "Training"), SessionSubsystem, ConnectionSettingsSubsystem);
            TransferSubsystem.Initialize(ConnectionSettingsSubsystem, SessionSubsystem, DatabaseSubsystem, StorageSubsystem);
            CachingSubsystem.Initialize(ConnectionSettingsSubsystem, SessionSubsystem, DatabaseSubsystem, AnalyticsSubsystem);
            AudioPlayerSubsystem.Initialize(AnalyticsSubsystem);
        }

        /// <summary>
        /// Shows the change-password window; gives the new password the user confirmed, or null
        /// when the window is closed without a change (or the token is cancelled).
        /// </summary>
        public Task<string> AskUserToChangePasswordAsync(string userName, string companyCode, SecureString currentPassword, bool isExpired, bool isTrainingMode, PasswordComplexitySettingsViewModel passwordComplexitySettings, CancellationToken cancellationToken)
        {
            var viewModel = new ChangePasswordViewModel
            {
                UserName = userName,
                CompanyCode = companyCode,
                CurrentPassword = currentPassword,
                IsExpired = isExpired,
                IsTrainingMode = isTrainingMode,
                PasswordComplexitySettings = passwordComplexitySettings,
            };
            var window = new ChangePasswordWindow { Owner = MainWindow, ChangePasswordViewModel = viewModel };

            using (cancellationToken.Register(window.Close))
            {
                var changed = window.ShowDialog() == true && viewModel.NewPassword != null;
                return Task.FromResult(changed ? new System.Net.NetworkCredential(string.Empty, viewModel.NewPassword).Password : null);
            }
        }

        /// <summary>
        /// Files the ticket at the user's tickets address and gives its number; the training proxy
        /// files none, so there it is null, which the callers handle.
        /// </summary>
        public async Task<int?> SubmitTicketAsync(string email, string phone, string comments, CompanyUser companyUser, Session currentSession, CancellationToken cancellationToken)
        {
            var ticket = new Ticket { User = companyUser.Id, Application = Programs.InScribeUri, EmailAddress = email, PhoneNumber = phone, Message = comments };
            var container = await ConnectionSettingsSubsystem.GetProxy().CreateCompanyUserTicketAsync(ticket, companyUser.TicketsURL, currentSession.Token, cancellationToken);
            return container?.Content?.Number;
        }
    }
}
