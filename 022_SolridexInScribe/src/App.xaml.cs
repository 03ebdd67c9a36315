using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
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
        private static readonly string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solridex", "InScribe 6");

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            await InitializeSubsystemsAsync();
            MainWindow = new MainWindow(this);
            // The settings are loaded once the window listens to them, so it is handed the first
            // settings through ISettingsSubsystemSink.SettingsLoadedAsync like every later load.
            await SettingsSubsystem.InitializeAsync(Path.Combine(dataFolder, "Settings.xml"));
            MainWindow.Show();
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
            await ConnectionSettingsSubsystem.InitializeAsync(Path.Combine(dataFolder, "ConnectionSettings.xml"), Path.Combine(AppContext.BaseDirectory, "ConnectionSettings.xml"));
            if (ConnectionSettingsSubsystem.InstallationTrackingIdentifier == null)
            {
                ConnectionSettingsSubsystem.InstallationTrackingIdentifier = Guid.NewGuid().ToString();
                await ConnectionSettingsSubsystem.SaveAsync();
            }
            // The language chosen in the options (kept with the connection settings) applies from
            // the next start; until one is chosen, the closest to the user's own.
            LocalizationSubsystem.SetLanguage(ConnectionSettingsSubsystem.LocalizedLanguage ?? LocalizationSubsystem.FindClosestLanguage(CultureInfo.CurrentUICulture), Resources);
            await AnalyticsSubsystem.InitializeAsync(ConnectionSettingsSubsystem.InstallationTrackingIdentifier);
            StorageSubsystem.Initialize(Path.Combine(dataFolder, "Storage"));
            BackupSubsystem.Initialize(Path.Combine(dataFolder, "Backup"));
            AutoTextSubsystem.Initialize(Path.Combine(dataFolder, "AutoText"));
            await DictionarySubsystem.InitializeAsync(Path.Combine(AppContext.BaseDirectory, "Dictionary"), Path.Combine(dataFolder, "Dictionary"));
            TrainingSubsystem.Initialize(Path.Combine(dataFolder, "Training"), SessionSubsystem, ConnectionSettingsSubsystem);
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
        /// No support-ticket service can be reached from this program, so no ticket is filed and
        /// the ticket number is missing (null), which the callers handle.
        /// </summary>
        public Task<int?> SubmitTicketAsync(string email, string phone, string comments, CompanyUser companyUser, Session currentSession, CancellationToken cancellationToken)
        {
            return Task.FromResult<int?>(null);
        }
    }
}
