/*
 * Runs the Options dialog and the personal-files commands (explore, back up, restore) for the main
 * window. The options command loads the cached company and user entities in sequence, overlays
 * company-level values onto the local user settings, and shows the dialog. If the dialog is
 * accepted, it copies the edited values back, checks any new Benchmark credentials, saves
 * connection and user settings, reapplies them to the window and restarts the timers. The backup
 * and restore commands work on the single default backup file, ask for confirmation, and run with
 * progress. Every command reports its outcome through an operation status, but each handles
 * cancellation and failure differently.
 */
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Options;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns;
using Nuance.Him.Environment.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using TextBlock = System.Windows.Controls.TextBlock;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using Company = Solridex.InScribe.Subsystems.Database.Entities.Company;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow : IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
{
    #region InScribe Commands

    /// <summary>
    /// Status is set to completed or cancelled depending on the dialog result. An
    /// OperationCanceledException is rethrown without any status update, while other exceptions set
    /// a failed status before being rethrown to the caller.
    /// </summary>
    private async Task OnShowOptionsAsync(Subsystems.Session.Session session, Subsystems.Operation.Operation operation)
    {
        // The session token cancels the loading, the dialog and the saves when the session ends.
        // The separate options source covers work tied to this one dialog.
        CancellationToken sessionCancellationToken = GetSessionCancellationToken();
        // This source is cancelled only after the accept or cancel branch finishes normally. An
        // exception skips that call.
        CancellationTokenSource optionsCancellationTokenSource = new();
        CancellationToken optionsCancellationToken = optionsCancellationTokenSource.Token;

        try
        {
            // Make sure we have access to our backend services.
            GetProxy();

            // These lookups must run in this order, because each one needs the entity returned by
            // the one before it (user, then company, then company-wide password rules, and user,
            // then user settings).
            CompanyUser companyUserEntity = await CachingSubsystem.GetCompanyUserAsync(sessionCancellationToken);
            Company companyEntity = await CachingSubsystem.GetCompanyAsync(companyUserEntity, sessionCancellationToken);
            CompanyPasswordComplexitySettings companyPasswordComplexitySettingsEntity = await CachingSubsystem.GetCompanyPasswordComplexitySettingsAsync(companyEntity, sessionCancellationToken);
            CompanyUserSettings companyUserSettingsEntity = await CachingSubsystem.GetCompanyUserSettingsAsync(companyUserEntity, sessionCancellationToken);
            List<Solridex.FootPedals.Device> footPedals = FootPedalSubsystem.FootPedals;

            // The settings object returned here is edited in place and is the same object that is
            // later saved and applied to the window.
            Subsystems.Settings.Entities.User currentUserSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

            // NOTE: Modify current user settings based on the current session's DB entities and apply them to the settings' view model array into which the settings dialog is poured
            // Benchmark Site ID
            currentUserSettings.BenchmarkSiteID = companyUserSettingsEntity.BenchmarkKBSiteID;
            // Benchmark Site Key
            currentUserSettings.BenchmarkSiteKey = companyUserSettingsEntity.BenchmarkKBSiteKey;
            // Benchmark Endpoint Address
            currentUserSettings.BenchmarkEndpointAddress = companyUserSettingsEntity.BenchmarkKBApiURL;
            // Can Highlight Medical Words
            currentUserSettings.CanHighlightMedicalWords = companyUserSettingsEntity.CanAccessHighlightMedicalTerms;
            // Can Highlight PHI Words
            currentUserSettings.CanHighlightPHIWords = companyUserSettingsEntity.CanAccessHighlightPHITerms;
            // CompanyUserSetting.CanHighlightMedicalWords == true && User.MedicalTermsHighlightColor == null
            if (companyUserSettingsEntity.CanAccessHighlightMedicalTerms)
            {
                // The compound assignment only fills a color that is still null. A color the user
                // already chose is kept, and an unset one gets the default stored under the
                // "Medical" key.
                currentUserSettings.MedicalTermsHighlightColor ??= HighlightTermTypes.HighlightColor["Medical"];
            }
            // CompanyUserSetting.CanHighlightPHIWords == true && User.PHITermsHighlightColor == null
            if (companyUserSettingsEntity.CanAccessHighlightPHITerms)
            {
                // Same rule as above, using the default stored under the "PHI" key.
                currentUserSettings.PHITermsHighlightColor ??= HighlightTermTypes.HighlightColor["PHI"];
            }

            // The linked token is cancelled when either the session ends or the options source is
            // cancelled at the end of a normal run. Work started by the view model with it
            // therefore stops once this command has finished.
            CancellationToken optionsDialogCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(sessionCancellationToken, optionsCancellationToken).Token;
            OptionsViewModel viewModel = CreateOptionsViewModel(session, currentUserSettings, companyUserSettingsEntity.CanCheckForNewDictations, MainWindowViewModel.EnableSpellcheckAsYouType.GetValueOrDefault(), companyPasswordComplexitySettingsEntity, footPedals, optionsDialogCancellationToken);

            // The result is a nullable bool. Only true applies the changes, and both false and
            // null take the cancelled branch.
            bool? optionsResult = await AskForOptionsAsync(viewModel, sessionCancellationToken);
            if (optionsResult == true)
            {
                UserSettingsViewModel userSettingsViewModel = viewModel.User;
                string userSettingsViewModelBenchmarkUserName = userSettingsViewModel.BenchmarkUserName;
                // With no Benchmark user name, the stored password is cleared. Otherwise the
                // existing password is kept for now and may be replaced in the block below.
                currentUserSettings.BenchmarkPassword = string.IsNullOrEmpty(userSettingsViewModelBenchmarkUserName)
                ? null
                : currentUserSettings.BenchmarkPassword;


                // Credentials are checked only when the user has no site license and has entered a
                // user name. With a site license the password is left as set just above.
                if (!userSettingsViewModel.HasBenchmarkSiteLicense && !string.IsNullOrEmpty(userSettingsViewModelBenchmarkUserName))
                {
                    // New credentials supplied.
                    Uri benchmarkEndpointAddress = currentUserSettings.BenchmarkEndpointAddress
                                                      ?? SettingsSubsystem.GetBenchmarkEndpointAddress();

                    // A newly typed password takes precedence over the one already on record.
                    SecureString benchmarkPassword = userSettingsViewModel.NewBenchmarkPassword
                                                     ?? userSettingsViewModel.CurrentBenchmarkPassword;

                    // Validate credentials
                    if (!await AreBenchmarkCredentialsValidAsync(userSettingsViewModelBenchmarkUserName, benchmarkPassword, benchmarkEndpointAddress, optionsCancellationToken))
                    {
                        // The flag set here keeps the invalid-credentials message from being shown
                        // again for this same view model.
                        if (userSettingsViewModel.IsBenchmarkValidationDone != true)
                        {
                            userSettingsViewModel.IsBenchmarkValidationDone = true;
                            MessageBox.Show(LocalizationSubsystem.Current.OptionsWindow.InvalidBenchmarkCredentials,
                                LocalizationSubsystem.Current.OptionsWindow.InvalidBenchmarkCredentialsLabel,
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
                        }
                        // A failed check stores a null password. The user name is still saved
                        // further down, so the invalid pair is not kept as a whole.
                        benchmarkPassword = null;
                    }
                    currentUserSettings.BenchmarkPassword = benchmarkPassword;
                }

                // The old value must be read before it is overwritten below, otherwise the new
                // value would be compared with itself. For example, old true and new false or null
                // means != true holds, so the widths reset; old false never resets.
                bool wasResizeOnFocusEnabled = currentUserSettings.ResizeListPanelsOnFocus == true;
                if (wasResizeOnFocusEnabled && userSettingsViewModel.ResizeListPanelsOnFocus != true)
                {
                    ResetListPanelWidthsToDefault();
                }

                // Set the new settings
                currentUserSettings.AutoCheckForNewDictations = userSettingsViewModel.AutoCheckForNewDictations;
                currentUserSettings.AutoCheckForNewDictationsDuration = userSettingsViewModel.AutoCheckForNewDictationsDuration;
                currentUserSettings.AutomaticallyFillTemplateFields = userSettingsViewModel.AutomaticallyFillTemplateFields;
                currentUserSettings.AutoSaveJob = userSettingsViewModel.AutoSaveJob;
                currentUserSettings.AutoSaveJobDuration = userSettingsViewModel.AutoSaveJobDuration;
                // Each nested settings object follows the same rule: a null view-model value stays
                // null, and anything else is converted to an entity through ModelFactory.
                currentUserSettings.AutoTextSettings = userSettingsViewModel.AutoTextSettings == null ? null : ModelFactory.CreateAutoTextSettingsEntity(userSettingsViewModel.AutoTextSettings);
                currentUserSettings.BenchmarkUserName = userSettingsViewModel.BenchmarkUserName;
                currentUserSettings.UseOrdersTab = userSettingsViewModel.UseOrdersTab;
                currentUserSettings.DisplayJavaScriptErrors = userSettingsViewModel.DisplayJavaScriptErrors;
                currentUserSettings.MedicalTermsHighlightColor = userSettingsViewModel.MedicalTermsHighlightColor;
                currentUserSettings.PHITermsHighlightColor = userSettingsViewModel.PHITermsHighlightColor;
                currentUserSettings.FunctionKeyAssignments = userSettingsViewModel.FunctionKeyAssignments == null ? null : ModelFactory.CreateFunctionKeyAssignmentsEntity(userSettingsViewModel.FunctionKeyAssignments);
                currentUserSettings.GetDocumentTemplateOnLocationChange = userSettingsViewModel.GetDocumentTemplateOnLocationChange;
                currentUserSettings.ProcessBracketedFieldsAfterInsertingDictationTemplate = userSettingsViewModel.ProcessBracketedFieldsAfterInsertingDictationTemplate;
                currentUserSettings.Id = userSettingsViewModel.Id;
                // Each list item is mapped one by one, and a null list stays null.
                currentUserSettings.MTNotesSettings = userSettingsViewModel.MTNotesSettings == null ? null : userSettingsViewModel.MTNotesSettings.Select(i => ModelFactory.CreateMTNoteSettingsViewModel(i)).ToList();
                currentUserSettings.PlaybackSettings = userSettingsViewModel.PlaybackSettings == null ? null : ModelFactory.CreatePlaybackSettingsEntity(userSettingsViewModel.PlaybackSettings);
                currentUserSettings.PlaybackSettingsForAuthors = userSettingsViewModel.PlaybackSettingsForAuthors == null ? null : userSettingsViewModel.PlaybackSettingsForAuthors.Select(i => ModelFactory.CreateAuthorPlaybackSettingsEntity(i)).ToList();
                currentUserSettings.ProblemListSettings = userSettingsViewModel.ProblemListSettings == null ? null : ModelFactory.CreateProblemListSettingsEntity(userSettingsViewModel.ProblemListSettings);
                currentUserSettings.PromptSettings = userSettingsViewModel.PromptSettings == null ? null : ModelFactory.CreatePromptSettingsEntity(userSettingsViewModel.PromptSettings);
                currentUserSettings.QAFeedbackSettings = userSettingsViewModel.QAFeedbackSettings == null ? null : ModelFactory.CreateQAFeedbackSettingsEntity(userSettingsViewModel.QAFeedbackSettings);
                currentUserSettings.SearchSettings = userSettingsViewModel.SearchSettings == null ? null : ModelFactory.CreateSearchSettingsEntity(userSettingsViewModel.SearchSettings);
                currentUserSettings.ShortcutSettings = userSettingsViewModel.ShortcutSettings == null ? null : ModelFactory.CreateShortcutSettingsEntity(userSettingsViewModel.ShortcutSettings);
                currentUserSettings.ShowCharacterCountOnComplete = userSettingsViewModel.ShowCharacterCountOnComplete;
                currentUserSettings.ShowDocumentTypesByDescription = userSettingsViewModel.ShowDocumentTypesByDescription;
                currentUserSettings.ResizeListPanelsOnFocus = userSettingsViewModel.ResizeListPanelsOnFocus;
                currentUserSettings.HidePoolCount = userSettingsViewModel.HidePoolCount;
                currentUserSettings.SpellcheckSettings = userSettingsViewModel.SpellcheckSettings == null ? null : ModelFactory.CreateSpellcheckSettingsEntity(userSettingsViewModel.SpellcheckSettings);
                currentUserSettings.ToolBarConfiguration = userSettingsViewModel.ToolBarConfiguration == null ? null : ModelFactory.CreateToolbarConfigurationEntity(userSettingsViewModel.ToolBarConfiguration);
                currentUserSettings.UseGlobalFunctionKeys = userSettingsViewModel.UseGlobalFunctionKeys;
                currentUserSettings.UseGlobalFootPedals = userSettingsViewModel.UseGlobalFootPedals;
                currentUserSettings.UseToggleForFootPedalPlay = userSettingsViewModel.UseToggleForFootPedalPlay;
                currentUserSettings.WindowConfiguration = userSettingsViewModel.WindowConfiguration == null ? null : ModelFactory.CreateWindowConfigurationEntity(userSettingsViewModel.WindowConfiguration);
                currentUserSettings.AssociateSettings = userSettingsViewModel.AssociateSettings == null ? null : ModelFactory.CreateAssociateSettingsEntity(userSettingsViewModel.AssociateSettings);
                currentUserSettings.PriorTranscriptionsSettings = userSettingsViewModel.PriorTranscriptionsSettings == null ? null : ModelFactory.CreatePriorTranscriptionsSettingsEntity(userSettingsViewModel.PriorTranscriptionsSettings);
                currentUserSettings.PreviewTranscriptionSettings = userSettingsViewModel.PreviewTranscriptionSettings == null ? null : ModelFactory.CreatePreviewTranscriptionSettingsEntity(userSettingsViewModel.PreviewTranscriptionSettings);
                currentUserSettings.DicationTemplateSettings = userSettingsViewModel.DictationTemplateSettings == null ? null : ModelFactory.CreateDictationTemplateSettingsEntity(userSettingsViewModel.DictationTemplateSettings);
                currentUserSettings.UseMSecTimestamp = userSettingsViewModel.UseMSecTimestamp;
                currentUserSettings.ShowRibbonShortcuts = userSettingsViewModel.ShowRibbonShortcuts;

                // Colors are pushed to the editor only for term types the company allows. If the
                // user cleared a color, the editor falls back to the default for that type.
                if (companyUserSettingsEntity.CanAccessHighlightMedicalTerms)
                    editorControl.SetHighlighterColor("Medical", currentUserSettings.MedicalTermsHighlightColor ?? HighlightTermTypes.HighlightColor["Medical"]); // Apply highlighting colors.
                if (companyUserSettingsEntity.CanAccessHighlightPHITerms)
                    editorControl.SetHighlighterColor("PHI", currentUserSettings.PHITermsHighlightColor ?? HighlightTermTypes.HighlightColor["PHI"]); // Apply highlighting colors.

                // A null answer for downloading on login is stored as false.
                ConnectionSettingsSubsystem.DownloadDictationsOnLogin = viewModel.DownloadDictationsOnLogin == true;
                ConnectionSettingsSubsystem.HideAvailableUpgrades = viewModel.HideAvailableUpgrades;
                ConnectionSettingsSubsystem.LocalizedLanguage = viewModel.LocalizedLanguage;

                // Both saves are awaited in turn. A failure in either one lands in the general
                // catch, which sets the failed status and rethrows.
                await ConnectionSettingsSubsystem.SaveAsync();
                await SettingsSubsystem.SaveAsync();

                // Per-author playback values are saved only when the flag is exactly true.
                if (viewModel.User.PlaybackSettings.RememberVolumeAndRateByAuthor == true)
                    await SavePlaybackSettingsAsync();
                // The window is updated from the same object that was just saved, so what is shown
                // matches what is stored.
                await ApplyUserSettingsToWindowAsync(currentUserSettings, false, false, sessionCancellationToken); // false = don't include toolbar settings, don't include spellcheck settings (we've just saved settings)

                // Both timers are rebuilt from the new settings so changed durations take effect
                // now. The download timer also receives the company user settings.
                ResetSaveJobTimer(currentUserSettings);
                ResetDownloadJobsTimer(currentUserSettings, companyUserSettingsEntity);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.UpdateOptionsCompleted);
            }
            else
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.UpdateOptionsCancelled);
            }
            // Cancelling here also cancels the linked dialog token created above.
            optionsCancellationTokenSource.Cancel();
        }
        catch (OperationCanceledException)
        {
            // Session or Window was closed while showing the Options dialog window or saving settings.
            throw;
        }
        catch (Exception ex)
        {
            // The failed status is set first and the exception is rethrown, so the caller still
            // sees the failure.
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.UpdateOptionsFailed);

            throw;
        }
    }

    /// <summary>
    /// The work runs synchronously and returns a completed task. Because the method is not async,
    /// an exception reaches the caller directly instead of as a faulted task.
    /// </summary>
    private Task OnExplorePersonalFilesAsync(Subsystems.Session.Session session)
    {
        try
        {
            string folderPath = StorageSubsystem.GetFolderPathForSession(session);
            // The folder is opened through the shell only when this check passes. Otherwise
            // nothing happens and no status is reported.
            if (folderPath.IsValidDirectoryPath())
                StartProcessWithUseShellExecute(folderPath);

            return Task.CompletedTask;
        }
        catch (Exception ex)
        {
            // Unlike the other commands, this status text is a fixed string and not a localized
            // one.
            OperationSubsystem.UpdateStatus("Unable to Explore Personal Files.");

            throw;
        }
    }

    /// <summary>
    /// Every backup writes to the same default path. Cancellation and other failures are both
    /// logged and turned into a status, and neither is rethrown.
    /// </summary>
    private async Task OnBackupPersonalFilesAsync(Subsystems.Session.Session session, Subsystems.Operation.Operation operation)
    {
        CancellationToken sessionCancellationToken = GetSessionCancellationToken();

        try
        {
            string backupFullPath = BackupSubsystem.GetDefaultBackupName();
            // Short-circuit evaluation means the overwrite prompt appears only when a backup file
            // already exists. Answering No takes the cancelled branch, and a missing file goes
            // straight to the backup.
            if (!File.Exists(backupFullPath) || MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesOverwrite, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesOverwriteCaption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The window instance and the session token are passed along, so closing the
                // session aborts the backup with an OperationCanceledException.
                await BackupWithProgressAsync(backupFullPath, this, sessionCancellationToken);

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupComplete);
                // The completion message is shown only after the status is updated, and it blocks
                // until it is dismissed.
                MessageBox.Show(this, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupComplete);
            }
            else
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupCancelled);
            }
        }
        catch (OperationCanceledException)
        {
            // Session or Window was closed while backup was running.
            traceSource.TraceEvent(TraceEventType.Warning, 0, "BackupPersonalFiles cancelled");
            // Cancellation is reported as a cancelled backup and is not rethrown.
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupCancelled);
        }
        catch (Exception ex)
        {
            // The exception is logged with its details, and after the failed status is set it is
            // not rethrown.
            traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in InScribeCommands_BackupPersonalFiles_Executed: {0}", ex);
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupFailed);
        }
    }

    /// <summary>
    /// Restore reads the same default backup file that backup writes. Cancellation is reported and
    /// not rethrown, while other failures set a failed status and are rethrown without being
    /// logged.
    /// </summary>
    private async Task OnRestorePersonalFilesAsync(Subsystems.Session.Session session, Subsystems.Operation.Operation operation)
    {
        CancellationToken sessionCancellationToken = GetSessionCancellationToken();

        try
        {
            string backupFullPath = BackupSubsystem.GetDefaultBackupName();

            // With no backup file there is nothing to confirm. The method shows an error and
            // returns without updating the operation status.
            if (!File.Exists(backupFullPath))
            {
                MessageBox.Show(this, "There was no backup to be restored.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Only an explicit Yes starts the restore. Any other answer reports it as cancelled.
            if (MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestore, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreCaption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The session token lets closing the session stop the restore partway through,
                // which lands in the cancellation catch below.
                await RestoreWithProgressAsync(backupFullPath, this, sessionCancellationToken);

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreComplete);
                MessageBox.Show(this, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreComplete);
            }
            else
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreCancelled);
            }
        }
        catch (OperationCanceledException)
        {
            // Session or Window was closed while restore was running.
            traceSource.TraceEvent(TraceEventType.Warning, 0, "RestorePersonalFiles cancelled");
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreCancelled);
        }
        catch (Exception ex)
        {
            // Unlike backup, a failed restore is rethrown after its status is set.
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreFailed);

            throw;
        }
    }

    #endregion InScribe Commands
}
