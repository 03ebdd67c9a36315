/*
 * The contract the main window depends on: the application subsystems as read-only properties, two
 * user-facing async operations, and version, state and uptime information. The window can reach
 * all of these through one object, so the implementation chooses which subsystem instances it
 * hands to the window.
 */
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Activity;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.Backup;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Database;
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

using System.Security;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Windows.Main
{
    public interface IMainWindowSink
    {
        /// <summary>
        /// All properties here are getter-only, so the window can read subsystems but cannot
        /// replace them through this interface.
        /// </summary>
        JobSubsystem JobSubsystem { get; }

        SettingsSubsystem SettingsSubsystem { get; }

        DatabaseSubsystem DatabaseSubsystem { get; }

        SessionSubsystem SessionSubsystem { get; }

        StorageSubsystem StorageSubsystem { get; }

        ActionSubsystem ActionSubsystem { get; }

        OperationSubsystem OperationSubsystem { get; }

        AutoTextSubsystem AutoTextSubsystem { get; }

        ReportingSubsystem ReportingSubsystem { get; }

        DictionarySubsystem DictionarySubsystem { get; }

        BackupSubsystem BackupSubsystem { get; }

        LocalizationSubsystem LocalizationSubsystem { get; }

        ShortcutSubsystem ShortcutSubsystem { get; }

        HotKeySubsystem HotKeySubsystem { get; }

        TrainingSubsystem TrainingSubsystem { get; }

        ConnectionSettingsSubsystem ConnectionSettingsSubsystem { get; }
        
        CachingSubsystem CachingSubsystem { get; }

        TransferSubsystem TransferSubsystem { get; }

        AnalyticsSubsystem AnalyticsSubsystem { get; }
        
        AudioPlayerSubsystem AudioPlayerSubsystem { get; }
        
        ActivitySubsystem ActivitySubsystem { get; }

        FootPedalSubsystem FootPedalSubsystem { get; }

        /// <summary>
        /// Takes the current password as a SecureString but returns a plain string. The expiry and
        /// training flags and the complexity settings are passed along with a token that can cancel
        /// the request.
        /// </summary>
        Task<string> AskUserToChangePasswordAsync(string userName, string companyCode, SecureString currentPassword, bool isExpired, bool isTrainingMode, PasswordComplexitySettingsViewModel passwordComplexitySettings, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a nullable int, so the submission can complete without producing a number.
        /// </summary>
        Task<int?> SubmitTicketAsync(string email, string phone, string comments, CompanyUser companyUser, Subsystems.Session.Session currentSession, CancellationToken cancellationToken);

        string ApplicationVersion { get; }

        ApplicationState ApplicationState { get; }

        /// <summary>
        /// Timer is qualified because System.Threading, which is also imported, has its own Timer
        /// type, so a bare name would be ambiguous.
        /// </summary>
        Subsystems.Analytics.Timer Uptime { get; }
    }
}
