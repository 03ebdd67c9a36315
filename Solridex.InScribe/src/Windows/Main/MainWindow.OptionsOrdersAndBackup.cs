/*
 * Builds the options view model whose commands call into the subsystems, rebuilds the orders grid
 * and the orders list item template from a header configuration's search columns, and runs backup
 * and restore behind a progress window. CreateOptionsViewModel turns actions and foot pedal
 * assignments into view models and creates each command as a closure over its parameters, so the
 * commands keep using the same user entity, session and cancellation token after it returns.
 * BuildOrders clears both orders views before building either one, so a configuration without
 * columns leaves both empty. Backup and restore each pair an inner method, which collects auto
 * text and dictionary locations for the backup subsystem, with an outer method that races the work
 * against the progress window and turns a cancel request into cancellation of the work.
 */
namespace Solridex.InScribe.Windows.Main
{
    using Solridex.InScribe;
    using Solridex.InScribe.Extensions;
    using Solridex.InScribe.Subsystems;
    using Solridex.InScribe.Subsystems.Action.Entities;
    using Solridex.InScribe.Subsystems.AudioPlayer;
    using Solridex.InScribe.Subsystems.ConnectionSettings;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using Solridex.InScribe.Subsystems.Dictionary.Entities;
    using Solridex.InScribe.Subsystems.Job;
    using Solridex.InScribe.Subsystems.Jump;
    using Solridex.InScribe.Subsystems.Localization.Entities;
    using Solridex.InScribe.Subsystems.Operation;
    using Solridex.InScribe.Subsystems.Settings;
    using Solridex.InScribe.Subsystems.Settings.Entities;
    using Solridex.InScribe.Subsystems.Session;
    using Solridex.InScribe.ViewModels;
    using Solridex.InScribe.Windows.Main.FieldVisitors;
    using Solridex.InScribe.Windows.Options;
    using Solridex.InScribe.Windows.Visitors;
    using Solridex.ShadowSync.Model;
    using Solridex.InScribe.Windows;
    using Solridex.FootPedals;
    using Solridex.InScribe.Subsystems.FootPedal;
    using Solridex.InScribe.Subsystems.Transfer;
    using Solridex.InScribe.Subsystems.HotKeys;
    using Solridex.Model.HeaderConfiguration.Searching;
    using Solridex.InScribe.Subsystems.Settings;
    using Solridex.WpfPatterns.AttachedProperties;
    using Solridex.Editor.Common;
    using Microsoft.Win32;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using Window = System.Windows.Window;

    using LanguageViewModel = Solridex.InScribe.LanguageViewModel;
    using Solridex.Editor.TelerikEx;

    using System;
    using System.Threading.Tasks.Dataflow;
    using Device = Solridex.FootPedals.Device;
    using PatientOrder = Solridex.InScribe.Subsystems.Job.PatientOrder;


    /// <summary>Interaction logic for MainWindow.xaml.</summary>
    public partial class MainWindow : IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IJumpSubsystemSink, IJobSubsystemSink, ISessionSubsystemSink, IHotKeySubsystemSink, IOperationSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>Creates an options view model for this window.</summary>
        /// <returns>The options view model created.</returns>
        private OptionsViewModel CreateOptionsViewModel(Session session, User userSettings, bool canCheckForDictations, bool enableSpellCheckAsYouType, CompanyPasswordComplexitySettings? companyPasswordSettingsEntity, List<Device> footPedals, CancellationToken optionActionsCancellationToken)
        {
            // The Start event here and the Stop event in the finally block bracket the whole
            // build, so the trace is closed even when building throws.
            this.traceSource.TraceEvent(TraceEventType.Start, 0, nameof(this.CreateOptionsViewModel));
            try
            {
                // This Select is lazy and is wrapped again below, so it runs only when the
                // FootPedals collection is created from it; by then the Actions list, including
                // its unassigned entry, is already complete.
                var footPedalViewModels = footPedals.Select(i => ViewModelFactory.CreateFootPedalViewModel(i));
                var userSettingsViewModel = ViewModelFactory.CreateUserSettingsViewModel(userSettings, this.ActionSubsystem);
                // Spellcheck-as-you-type and ribbon shortcuts are copied from the main window view
                // model rather than taken from the user entity, so the dialog starts from the
                // window's live values.
                userSettingsViewModel.SpellcheckSettings.SpellcheckAsYouType = this.MainWindowViewModel.EnableSpellcheckAsYouType;
                userSettingsViewModel.ShowRibbonShortcuts = this.MainWindowViewModel.ShowRibbonShortcuts;
                // When dictation checks are unavailable, auto-check is forced off in the view
                // model, so the dialog cannot show it as enabled.
                if (!canCheckForDictations)
                {
                    userSettingsViewModel.AutoCheckForNewDictations = false;
                }
                // Sorted by group and then by label, this list is the one pool of choices that
                // every pedal slot and the options view model share.
                List<ActionViewModel> Actions = this.ActionSubsystem.GetAllActions()
                    .OrderBy(i => i.Group)
                    .ThenBy(i => i.Label)
                    .Select(i => new ActionViewModel { Id = i.Id, Label = i.Label, Group = i.Group, FullLabel = i.FullLabel })
                    .ToList();
                // Kept at index 0 ahead of the sorted actions. When GetAction returns null for a
                // slot, the lookup below searches this list for an entry whose Id is null.
                Actions.Insert(0, this.ActionSubsystem.UnassignedAction);
                // For each pedal slot, the stored action id is resolved through the action
                // subsystem, and the result is mapped to the matching instance in Actions instead
                // of a new object, so each slot's value is one of the items the view model offers.
                footPedalViewModels = footPedalViewModels.Select(i =>
                {
                    var markHighlightedTextAction = this.ActionSubsystem.GetAction(i.MarkHighlightedTextActionId);
                    var state2Action = this.ActionSubsystem.GetAction(i.State2ActionId);
                    var state1Action = this.ActionSubsystem.GetAction(i.State1ActionId);
                    var soundOffAction = this.ActionSubsystem.GetAction(i.SoundOffActionId);
                    var repeatLastThreeWordsAction = this.ActionSubsystem.GetAction(i.RepeatThreeWordsActionId);
                    var previousWordAction = this.ActionSubsystem.GetAction(i.PreviousWordActionId);
                    var pauseResumeAction = this.ActionSubsystem.GetAction(i.PauseResumeActionId);
                    var nextWordAction = this.ActionSubsystem.GetAction(i.NextWordActionId);
                    var back1SecAction = this.ActionSubsystem.GetAction(i.Backup1SecondActionId);
                    var rewindAction = this.ActionSubsystem.GetAction(i.RewindActionId);
                    var playAction = this.ActionSubsystem.GetAction(i.PlayActionId);
                    var fastForwardAction = this.ActionSubsystem.GetAction(i.FastForwardActionId);
                    var forward1SecAction = this.ActionSubsystem.GetAction(i.Forward1SecondActionId);
                    var transcriptionIndicatorAction = this.ActionSubsystem.GetAction(i.TranscriptionIndicatorActionId);
                    var holdHighlightVoiceCommandsAction = this.ActionSubsystem.GetAction(i.HoldHighlightedVoiceCommandsActionId);
                    var holdVoiceCommandsAction = this.ActionSubsystem.GetAction(i.HoldVoiceCommandsActionId);
                    var holdBackspaceAction = this.ActionSubsystem.GetAction(i.HoldBackspaceActionId);
                    var holdDeleteAction = this.ActionSubsystem.GetAction(i.HoldDeleteActionId);
                    var holdSpaceAction = this.ActionSubsystem.GetAction(i.HoldSpaceActionId);
                    var endDictationAction = this.ActionSubsystem.GetAction(i.EndDictationActionId);
                    var backspaceAction = this.ActionSubsystem.GetAction(i.BackspaceActionId);
                    var deleteAction = this.ActionSubsystem.GetAction(i.DeleteActionId);
                    // First throws InvalidOperationException when no entry in Actions has the
                    // searched Id. For example, a slot whose id resolves to an action with Id X
                    // takes the Actions entry with Id X, and a slot that resolves to null takes
                    // the entry whose Id is null.
                    return new FootPedalViewModel
                    {
                        Id = i.Id,
                        Name = i.Name,
                        MarkHighlightedTextAction = Actions.First(a => a.Id == (markHighlightedTextAction != null ? markHighlightedTextAction.Id : null)),
                        State2Action = Actions.First(a => a.Id == (state2Action != null ? state2Action.Id : null)),
                        State1Action = Actions.First(a => a.Id == (state1Action != null ? state1Action.Id : null)),
                        SoundOffAction = Actions.First(a => a.Id == (soundOffAction != null ? soundOffAction.Id : null)),
                        RepeatLastThreeWordsAction = Actions.First(a => a.Id == (repeatLastThreeWordsAction != null ? repeatLastThreeWordsAction.Id : null)),
                        PreviousWordAction = Actions.First(a => a.Id == (previousWordAction != null ? previousWordAction.Id : null)),
                        PauseResumeAction = Actions.First(a => a.Id == (pauseResumeAction != null ? pauseResumeAction.Id : null)),
                        NextWordAction = Actions.First(a => a.Id == (nextWordAction != null ? nextWordAction.Id : null)),
                        Back1SecAction = Actions.First(a => a.Id == (back1SecAction != null ? back1SecAction.Id : null)),
                        RewindAction = Actions.First(a => a.Id == (rewindAction != null ? rewindAction.Id : null)),
                        PlayAction = Actions.First(a => a.Id == (playAction != null ? playAction.Id : null)),
                        FastForwardAction = Actions.First(a => a.Id == (fastForwardAction != null ? fastForwardAction.Id : null)),
                        Forward1SecAction = Actions.First(a => a.Id == (forward1SecAction != null ? forward1SecAction.Id : null)),
                        TranscriptionIndicatorAction = Actions.First(a => a.Id == (transcriptionIndicatorAction != null ? transcriptionIndicatorAction.Id : null)),
                        HoldHighlightVoiceCommandsAction = Actions.First(a => a.Id == (holdHighlightVoiceCommandsAction != null ? holdHighlightVoiceCommandsAction.Id : null)),
                        HoldVoiceCommandsAction = Actions.First(a => a.Id == (holdVoiceCommandsAction != null ? holdVoiceCommandsAction.Id : null)),
                        HoldBackspaceAction = Actions.First(a => a.Id == (holdBackspaceAction != null ? holdBackspaceAction.Id : null)),
                        HoldDeleteAction = Actions.First(a => a.Id == (holdDeleteAction != null ? holdDeleteAction.Id : null)),
                        HoldSpaceAction = Actions.First(a => a.Id == (holdSpaceAction != null ? holdSpaceAction.Id : null)),
                        EndDictationAction = Actions.First(a => a.Id == (endDictationAction != null ? endDictationAction.Id : null)),
                        BackspaceAction = Actions.First(a => a.Id == (backspaceAction != null ? backspaceAction.Id : null)),
                        ForwardDeleteAction = Actions.First(a => a.Id == (deleteAction != null ? deleteAction.Id : null)),
                        IsHoldEnabled = i.IsHoldEnabled
                    };
                });

                // Creating the FootPedals collection enumerates the lazy projection once, so the
                // pedal view models are built here. DownloadDictationsOnLogin and
                // HideAvailableUpgrades are read from the connection settings subsystem when the
                // view model is created.
                var viewModel = new OptionsViewModel
                {
                    User = userSettingsViewModel,
                    Actions = new ObservableCollection<ActionViewModel>(Actions),
                    DownloadDictationsOnLogin = ConnectionSettingsSubsystem.DownloadDictationsOnLogin,
                    HideAvailableUpgrades = ConnectionSettingsSubsystem.HideAvailableUpgrades,
                    CurrentSession = this.SessionSubsystem.GetCurrentSession(),
                    LocalizedLanguage = this.ConnectionSettingsSubsystem.LocalizedLanguage,
                    LocalizedLanguages = new ObservableCollection<LanguageViewModel>(this.LocalizationSubsystem.GetSupportedLanguages()),
                    CanCheckForNewDictations = canCheckForDictations,
                    FootPedals = new ObservableCollection<FootPedalViewModel>(footPedalViewModels)
                };

                // This closes over userSettings, session, the password settings and the options
                // token, so it works on the same user entity each time the command runs. The
                // linked token source is disposed when the function ends.
                async Task changePasswordFunction()
                {
                    using var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(optionActionsCancellationToken);
                    var cancellationToken = cancellationTokenSource.Token;

                    // With no known last-change date, the date is fetched from the server when the
                    // connection check succeeds. When the check fails, the message box is shown
                    // and the code falls through to the local fallback below.
                    if (userSettings.PasswordLastChangedDate == null)
                    {
                        if (await this.CheckConnectionAsync(cancellationToken))
                        {
                            var user = await this.SettingsSubsystem.GetOrCreateUserAsync(userSettings.UserName, cancellationToken);
                            userSettings.PasswordLastChangedDate = user.PasswordLastChangedDate;
                        }
                        else
                        {
                            MessageBox.Show(this, "Unable to come into compliance with the 180 day password requirement due to a communication error. Please check your internet connection and try again.", "Unable to Connect");
                        }
                    }

                    // This is reached when the check failed or the server returned no date, and it
                    // derives a date from the user's password so the dialog always receives a
                    // non-null PasswordLastChangedDate.
                    if (userSettings.PasswordLastChangedDate == null)
                    {
                        var inconsistentPassword = InScribePassword.EncryptNew(userSettings.Password);
                        // The negation places the date CalculateLeftover days before now. For
                        // example, a leftover of 30 gives diff = -30, and AddDays(-30) gives the
                        // date 30 days back.
                        var diff = -InScribePassword.CalculateLeftover(inconsistentPassword, DateTime.Now);
                        var fromInconsistentDate = DateTime.Now.AddDays(diff);
                        userSettings.PasswordLastChangedDate = fromInconsistentDate;
                    }

                    // ShowDialog blocks until the dialog closes. The view model then takes the
                    // password of the settings subsystem's current user, whether or not the dialog
                    // changed it.
                    new ChangePasswordDialog(userSettings, session, companyPasswordSettingsEntity).ShowDialog();

                    var currentUser = this.SettingsSubsystem.GetCurrentUser();
                    userSettingsViewModel.Password = currentUser.Password;
                }

                // The async lambda awaits the local function, so steps after an await inside it
                // continue on the UI context after the command's Execute call has already
                // returned.
                viewModel.ChangePasswordCommand = new ActionCommand(async _ => await changePasswordFunction());

                viewModel.ModifyAccountCommand = new ActionCommand(_ =>
                {
                    // The tool is started with the user name, logon server and password as quoted
                    // arguments plus the modifyuser flag. Its working directory is set to the
                    // tool's own folder, and it is launched through the shell.
                    var registrationAssistantExecutablePath = this.SettingsSubsystem.RegistrationAssistantExecutablePath;
                    var directoryPath = Path.GetDirectoryName(registrationAssistantExecutablePath);
                    var args = $"/username=\"{userSettings.UserName}\" /logonserver=\"{userSettings.LogonServer}\" /password=\"{userSettings.Password}\" /modifyuser=\"true\"";
                    Process.Start(new ProcessStartInfo(registrationAssistantExecutablePath, args)
                    {
                        WorkingDirectory = directoryPath,
                        UseShellExecute = true
                    });
                });
                // The account tool is an outside program: when it is missing or will not start, the
                // options stay open and say so.
                var startAccountToolCommand = viewModel.ModifyAccountCommand;
                // The command built above is captured and wrapped in a try/catch. Any exception it
                // throws is traced at Error level and shown as the localized ModifyAccountFailed
                // status message, and the command stays usable.
                viewModel.ModifyAccountCommand = new ActionCommand(parameter =>
                {
                    try
                    {
                        startAccountToolCommand.Execute(parameter);
                    }
                    catch (Exception ex)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to start the account tool: {0}", ex);
                        viewModel.StatusMessage = this.LocalizationSubsystem.Current.MainWindow.CommandBindings.ModifyAccountFailed;
                    }
                });

                // The reset runs against the settings subsystem's device list; the FootPedals view
                // models already built into this options view model are not rebuilt here.
                void resetShortcutsFunction() => this.SettingsSubsystem.FootPedalDevices.ForEach(f => this.SettingsSubsystem.ResetFootPedalActions(f));
                viewModel.ResetShortcutsCommand = new ActionCommand(_ => resetShortcutsFunction());

                void resetSpellcheckSettingsFunction() => this.SpellCheckSubsystem.ResetSpellcheckSettingsToDefault();
                viewModel.ResetSpellcheckSettingsCommand = new ActionCommand(_ => resetSpellcheckSettingsFunction());

                async Task customDictionariesFunction()
                {
                    // The token is linked to both the application token and the options token, so
                    // the merge is cancelled if either of them is cancelled.
                    using var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(this.AppCancellationToken, optionActionsCancellationToken);
                    var cancellationToken = cancellationTokenSource.Token;

                    var progressViewModel = new ProgressViewModel
                    {
                        Caption = "Please Wait",
                        Message = "Please wait while InScribe converts your Custom Dictionaries to a single Custom Dictionary file.",
                        CanCancel = false
                    };
                    // The progress window cannot be cancelled here (CanCancel is false and the
                    // token is None), so it closes only after the merge completes and IsDone is
                    // set.
                    var progressCancellationToken = CancellationToken.None;
                    var progressTask = AskForProgressAsync(progressViewModel, this, progressCancellationToken);
                    await this.SpellCheckSubsystem.MergeCustomDictionariesAsync(cancellationToken);
                    progressViewModel.IsDone = true;
                    await progressTask;
                }

                viewModel.CustomDictionariesCommand = new ActionCommand(async _ => await customDictionariesFunction());

                void removeSaveFoldersFunction() => this.SettingsSubsystem.ClearCommonDirectories();
                viewModel.RemoveSaveFoldersCommand = new ActionCommand(_ => removeSaveFoldersFunction());

                // Asks whether to back up or restore. A result other than true from that dialog,
                // or from the file dialog that follows, ends the command without doing anything.
                async Task personalFilesFunction()
                {
                    var makeBackupOrRestoreDialog = new MakeBackupOrRestoreDialog();
                    var makeBackupOrRestoreDialogResult = makeBackupOrRestoreDialog.ShowDialog();
                    if (makeBackupOrRestoreDialogResult == true)
                    {
                        if (makeBackupOrRestoreDialog.DoBackup)
                        {
                            var saveFileDialog = new SaveFileDialog();
                            const string DialogFilter = "Encrypted InScribe user backup (*.ius)|*.ius|All files (*.*)|*.*";
                            // The status decides the suggested file name and pairs it with a
                            // status message. For Current and OutOfDate, the name is the
                            // last-write time of the previous backup file, formatted as four
                            // digits of year, two of month and two of day, followed by .ius. For
                            // Empty and Unknown, it is the fixed default name.
                            var status = GetInScribeBackupStatus();

                            const string Empty = "Your backup status is not yet known.";
                            const string Current = "Your backup is current.";
                            const string OutOfDate = "Your backup is out-of-date. We recommend you make a new backup.";
                            const string Unknown = "We cannot determine the status of your backup.";

                            var (fileName, message) = status switch
                            {
                                 InScribeBackupStatus.Empty =>
                                    ("inscribebackup.ius", Empty),
                                 InScribeBackupStatus.Current =>
                                    (File.GetLastWriteTime(this.BackupSubsystem.LastBackupFile).ToString("yyyyMMdd") + ".ius", Current),
                                 InScribeBackupStatus.OutOfDate =>
                                    (File.GetLastWriteTime(this.BackupSubsystem.LastBackupFile).ToString("yyyyMMdd") + ".ius", OutOfDate),
                                 InScribeBackupStatus.Unknown =>
                                    ("inscribebackup.ius", Unknown),
                            };

                            saveFileDialog.FileName = fileName;
                            saveFileDialog.Filter = DialogFilter;
                            saveFileDialog.Title = "Save Backup As";
                            // ShowDialog returns a nullable bool, and only true starts the backup,
                            // so Cancel or closing the dialog does nothing.
                            var saveFileDialogResult = saveFileDialog.ShowDialog(this);
                            if (saveFileDialogResult == true)
                            {
                                var filename = saveFileDialog.FileName;
                                // CancellationToken.None passes no outside token, so this backup
                                // can be stopped only through the progress window's cancel
                                // request.
                                await this.BackupWithProgressAsync(filename, this, CancellationToken.None);
                            }
                        }
                        else
                        {
                            // The restore branch uses the same .ius filter and shows an open
                            // dialog instead of a save dialog.
                            var openFileDialog = new OpenFileDialog();
                            const string DialogFilter = "Encrypted InScribe user backup (*.ius)|*.ius|All files (*.*)|*.*";
                            openFileDialog.Filter = DialogFilter;
                            openFileDialog.Title = "Restore From Backup";
                            var openFileDialogResult = openFileDialog.ShowDialog(this);
                            if (openFileDialogResult == true)
                            {
                                var filename = openFileDialog.FileName;
                                // As with backup, only the progress window can cancel the restore,
                                // because no outside token is passed.
                                await this.RestoreWithProgressAsync(filename, this, CancellationToken.None);
                            }
                        }
                    }
                }

                viewModel.PersonalFilesCommand = new ActionCommand(async _ => await personalFilesFunction());

                // Installing the foot pedal device info is left entirely to the foot pedal
                // subsystem.
                void configureFootPedalFunction() => this.FootPedalSubsystem.InstallFootPedalDeviceInfo();
                viewModel.ConfigureFootPedalCommand = new ActionCommand(_ => configureFootPedalFunction());

                void openBenchmarkKBWebsiteFunction()
                {
                    const string BenchmarkKbAddress = "https://kbhelp.example/hc/en-us/articles/115008571148-Changing-your-BenchmarkOnline-password";
                    // With UseShellExecute set, the page opens in the system's default handler for
                    // web addresses; the editor is focused again afterwards.
                    Process.Start(new ProcessStartInfo(BenchmarkKbAddress)
                    {
                        UseShellExecute = true
                    });
                    this.FocusBackToEditor();
                }
                viewModel.OpenBenchmarkKBWebsiteCommand = new ActionCommand(_ => openBenchmarkKBWebsiteFunction());

                // The closure reads the username and raw password from the view model when the
                // command runs, so it sends what the user has entered at that moment.
                void benchmarkKBCredentialsUpdatedFunction() => this.SettingsSubsystem.UpdateBenchmarkKBCredentials(viewModel.BenchmarkKBUsername, viewModel.BenchmarkKBRawPassword);
                viewModel.BenchmarkKBCredentialsUpdatedCommand = new ActionCommand(_ => benchmarkKBCredentialsUpdatedFunction());

                // The flag comes from the window's own UserSettingsViewModel, not from the
                // userSettingsViewModel created in this method. Value is read directly from
                // RetrieveRecalledJobs.
                void getRecalledJobsFunction() => this.SettingsSubsystem.RestoreRecalledJobs(this.UserSettingsViewModel.RetrieveRecalledJobs.Value);
                viewModel.GetRecalledJobsCommand = new ActionCommand(_ => getRecalledJobsFunction());

                // Export and import are delegated to window-level handlers and use no state from
                // this method.
                viewModel.ExportShortcutsCommand = new ActionCommand(_ => OnExportShortcutsCommand());
                viewModel.ImportShortcutsCommand = new ActionCommand(_ => OnImportShortcutsCommand());

                return viewModel;
            }
            finally
            {
                // This Stop event pairs with the Start event at the top and is also written when
                // building throws.
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Builds the orders grid and panel anew from the artifact search columns of the header
        /// configuration of the job being activated; they list the job's orders.
        /// </summary>
        private void BuildOrders(Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer headerConfigurationContainer)
        {
            // Both views are cleared first, so the previous job's columns and template never
            // remain, even when the code returns early below.
            this.DestructOrdersGrid();
            this.DestructOrdersPanel();
            // A null Model, a null ArtifactSearching or null Columns each end the method with the
            // grid and panel both left empty.
            var searching = headerConfigurationContainer.Model?.ArtifactSearching;
            if (searching?.Columns == null)
            {
                return;
            }
            // The saved grid layout is looked up per header configuration by the container's Id,
            // with defaults filled in, so each configuration keeps its own column state.
            var headerConfigurationSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().GetHeaderConfigurationSettings(headerConfigurationContainer.Id);
            this.BuildOrdersGrid(searching, headerConfigurationSettings.OrderDataGridSettings, this.MainWindowViewModel.Labels, this.MainWindowViewModel.LocalizedStrings);
            this.BuildOrdersPanel(searching, this.MainWindowViewModel.Labels, this.MainWindowViewModel.LocalizedStrings);
        }

        /// <summary>Builds the orders grid.</summary>
        /// <param name="searchConfiguration">The search configuration used to build the orders grid.</param>
        /// <param name="dataGridSettings">The data grid settings used to restore the state of the orders grid.</param>
        /// <param name="clientLabels">The client labels used in the labels.</param>
        /// <param name="localizedStrings">The localized strings used in the labels.</param>
        private void BuildOrdersGrid(SearchingConfiguration searchConfiguration, DataGridSettings dataGridSettings, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            // Three visitors read each column's field: one for the header label (falling back on
            // the column's own label), one for the data binding and one for the tag text.
            var visitor = new InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            var bindingDataFieldVisitor = new OrderBindingDataFieldVisitor();
            var gridTagFieldVisitor = new OrderGridTagFieldVisitor();
            // Columns is not null-checked here; BuildOrders returns before this call when it is
            // null.
            foreach (var column in searchConfiguration.Columns)
            {
                var label = column.Field.ApplyVisitor(visitor, column.Label);
                var binding = column.Field.ApplyVisitor(bindingDataFieldVisitor);
                // Fields whose visitor gives no binding get no grid column, so the grid can have
                // fewer columns than the configuration.
                if (binding != null)
                {
                    var newColumn = new DataGridTextColumn
                    {
                        IsReadOnly = true,
                        Binding = binding,
                        Header = label };
                    // The tag text from the third visitor is attached to the column through the
                    // Tag attached property.
                    Solridex.WpfPatterns.AttachedProperties.Tag.SetText(newColumn, column.Field.ApplyVisitor(gridTagFieldVisitor));
                    this.OrdersGrid.Columns.Add(newColumn);
                }
            }
            // This runs after every column has been added, so the saved settings are applied to
            // the full set of columns.
            this.OrdersGrid.RestoreDataGridSettings(dataGridSettings);
        }

        /// <summary>Destructs the orders grid.</summary>
        private void DestructOrdersGrid()
        {
            this.OrdersGrid.Columns.Clear();
        }

        /// <summary>Builds the orders panel.</summary>
        /// <param name="configuration">The search configuration used to build the panel.</param>
        /// <param name="clientLabels">The client labels used in the labels.</param>
        /// <param name="localizedStrings">The localized strings used in the labels.</param>
        private void BuildOrdersPanel(SearchingConfiguration configuration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            // This builds a factory tree for the list item template rather than live controls. It
            // is a Grid with an auto-width label column and a star-width value column.
            FrameworkElementFactory gridTreeNode = new FrameworkElementFactory(typeof(Grid), null);

            gridTreeNode.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
            gridTreeNode.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Colors.Transparent));
            gridTreeNode.SetValue(MarginProperty, new Thickness(0, 0, 0, 0));

            var column1TreeNode = new FrameworkElementFactory(typeof(ColumnDefinition));
            column1TreeNode.SetValue(ColumnDefinition.WidthProperty, GridLength.Auto);
            gridTreeNode.AppendChild(column1TreeNode);
            var column2TreeNode = new FrameworkElementFactory(typeof(ColumnDefinition));
            column2TreeNode.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Star));
            gridTreeNode.AppendChild(column2TreeNode);

            // Returning here leaves ItemTemplate as DestructOrdersPanel set it, which is null when
            // this is called from BuildOrders.
            if (configuration.Columns == null)
            {
                return;
            }

            var visitor = new InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            var bindingDataFieldVisitor = new OrderBindingDataFieldVisitor();
            int row = 0;

            // Two RowDefinitions are added for every configuration column, including columns
            // skipped below, but row advances only for bound fields. For example, with three
            // columns where the second has no binding, there are six RowDefinitions, and the label
            // and text box pairs sit in rows 0 and 1.
            foreach (var column in configuration.Columns)
            {
                var row1TreeNode = new FrameworkElementFactory(typeof(RowDefinition));
                gridTreeNode.AppendChild(row1TreeNode);

                var row2TreeNode = new FrameworkElementFactory(typeof(RowDefinition));
                gridTreeNode.AppendChild(row2TreeNode);

                var field = column.Field;
                var binding = field.ApplyVisitor(bindingDataFieldVisitor);
                if (binding != null)
                {
                    // The label goes in column 0 and the read-only bound text box in column 1 of
                    // the same row. The label is also used as the text box's tooltip.
                    string label = field.ApplyVisitor(visitor, column.Label);
                    FrameworkElementFactory labelTreeNode = new FrameworkElementFactory(typeof(Label), null);
                    labelTreeNode.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
                    labelTreeNode.SetValue(ContentProperty, label);
                    labelTreeNode.SetValue(Grid.RowProperty, row);
                    labelTreeNode.SetValue(Grid.ColumnProperty, 0);
                    labelTreeNode.SetValue(MarginProperty, new Thickness(2, 2, 2, 0));
                    gridTreeNode.AppendChild(labelTreeNode);

                    FrameworkElementFactory textBoxTreeNode = new FrameworkElementFactory(typeof(TextBox));
                    // The binding from the visitor is applied to each generated TextBox's Text,
                    // and it resolves against the PatientOrder item the template renders.
                    textBoxTreeNode.SetBinding(TextBox.TextProperty, binding);
                    textBoxTreeNode.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                    textBoxTreeNode.SetValue(TextBox.IsReadOnlyProperty, true);
                    textBoxTreeNode.SetValue(BackgroundProperty, SystemColors.ControlLightBrush);
                    textBoxTreeNode.SetValue(Grid.RowProperty, row);
                    textBoxTreeNode.SetValue(Grid.ColumnProperty, 1);
                    textBoxTreeNode.SetValue(MarginProperty, new Thickness(2, 2, 2, 0));
                    textBoxTreeNode.SetValue(ToolTipProperty, label);
                    gridTreeNode.AppendChild(textBoxTreeNode);

                    row++;
                }
            }

            // Assigning this template makes every item in the orders list box render with the
            // generated label and value rows.
            DataTemplate listItemDataTemplate = new DataTemplate
            {
                DataType = typeof(PatientOrder),
                VisualTree = gridTreeNode
            };
            this.OrdersListBox.ItemTemplate = listItemDataTemplate;
        }

        /// <summary>Destructs the orders panel.</summary>
        private void DestructOrdersPanel()
        {
            // The jump target is cleared together with the template, so nothing points into the
            // previous job's panel.
            this.ordersPanelJumpTarget = null;
            this.OrdersListBox.ItemTemplate = null;
        }

        /// <summary>Performs the backup process.</summary>
        /// <param name="backupFilename">The backup filename.</param>
        /// <param name="cancellationToken">
        /// The cancellation token used to abort the backup process before it's complete.
        /// </param>
        private async Task BackupAsync(string backupFilename, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, nameof(this.BackupAsync));
            try
            {
                // Backup collects the auto text directory and the path of every dictionary file.
                // Restore, by contrast, passes the user dictionary directory.
                var autoTextDirectoryPath = this.AutoTextSubsystem.GetAutoTextDirectory();

                var dictionaryFiles = await this.DictionarySubsystem.GetAllDictionaryFilesAsync(cancellationToken);
                var customWordsDictionaryFilePaths = dictionaryFiles.Select(d => d.FilePath).ToList();

                // Cancellation is passed through to the backup subsystem, and this method only
                // traces around the call.
                await this.BackupSubsystem.BackupAsync(backupFilename, autoTextDirectoryPath, customWordsDictionaryFilePaths, cancellationToken);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>Performs the backup process with progress.</summary>
        /// <param name="backupFileName">The backup filename.</param>
        /// <param name="owner">The owner window for the progress window.</param>
        /// <param name="cancellationToken">
        /// The cancellation token used to abort the backup process before it's complete.
        /// </param>
        private async Task BackupWithProgressAsync(string backupFileName, Window owner, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, nameof(this.BackupWithProgressAsync));
            try
            {
                // There are two token sources: one is given to the progress window, and the other,
                // linked with the caller's token, controls the backup work.
                var progressCancellationTokenSource = new CancellationTokenSource();
                var progressCancellationToken = progressCancellationTokenSource.Token;

                var processCancellationTokenSource = new CancellationTokenSource();
                var processCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(processCancellationTokenSource.Token, cancellationToken).Token;

                var progressViewModel = new ProgressViewModel
                {
                    Caption = "Please Wait",
                    Message = "Please wait while InScribe backs up your personal files.",
                    CanCancel = true
                };
                var progressTask = this.AskForProgressAsync(progressViewModel, owner, progressCancellationToken);

                var backupTask = this.BackupAsync(backupFileName, processCancellationToken);
                // If the backup finishes first, IsDone closes the window and awaiting backupTask
                // rethrows any failure from the backup.
                if (await Task.WhenAny(backupTask, progressTask) == backupTask)
                {
                    progressViewModel.IsDone = true;
                    await backupTask;
                }
                else
                {
                    // This branch means the progress window ended first. The work is cancelled
                    // only when the user asked for it; otherwise the backup is still awaited to
                    // its end.
                    if (progressViewModel.IsCancelRequested)
                    {
                        processCancellationTokenSource.Cancel();
                    }
                    // Both tasks are awaited, so the window is closed and any exception from the
                    // backup, including one caused by cancellation, reaches the caller.
                    await progressTask;
                    await backupTask;
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>Performs the restore process.</summary>
        /// <param name="backupFilename">The backup filename.</param>
        /// <param name="cancellationToken">
        /// The cancellation token used to abort the restore process before it's complete.
        /// </param>
        private async Task RestoreAsync(string backupFilename, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, nameof(this.RestoreAsync));
            try
            {
                var autoTextDirectoryPath = this.AutoTextSubsystem.GetAutoTextDirectory();
                // Restore takes the user dictionary directory as its target rather than a list of
                // files, because the files are recreated from the backup.
                var customWordsDictionaryDirectory = this.DictionarySubsystem.GetUserDictionaryDirectory();

                // The same cancellation token is passed to the backup subsystem's restore, with
                // tracing around the call.
                await this.BackupSubsystem.RestoreAsync(backupFilename, autoTextDirectoryPath, customWordsDictionaryDirectory, cancellationToken);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>Performs the restore process with progress.</summary>
        /// <param name="backupFileName">The backup filename.</param>
        /// <param name="owner">The owner window for the progress window.</param>
        /// <param name="cancellationToken">
        /// The cancellation token used to abort the restore process before it's complete.
        /// </param>
        private async Task RestoreWithProgressAsync(string backupFileName, Window owner, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, nameof(this.RestoreWithProgressAsync));
            try
            {
                // This follows BackupWithProgressAsync step for step; only the message and the
                // inner call differ.
                var progressCancellationTokenSource = new CancellationTokenSource();
                var progressCancellationToken = progressCancellationTokenSource.Token;

                var processCancellationTokenSource = new CancellationTokenSource();
                var processCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(processCancellationTokenSource.Token, cancellationToken).Token;

                var progressViewModel = new ProgressViewModel
                {
                    Caption = "Please Wait",
                    Message = "Please wait while InScribe restores your personal files.",
                    CanCancel = true
                };
                var progressTask = this.AskForProgressAsync(progressViewModel, owner, progressCancellationToken);

                // Despite its name, backupTask holds the restore task here.
                var backupTask = this.RestoreAsync(backupFileName, processCancellationToken);
                // If the restore finishes first, IsDone closes the window and awaiting the task
                // rethrows any restore failure.
                if (await Task.WhenAny(backupTask, progressTask) == backupTask)
                {
                    progressViewModel.IsDone = true;
                    await backupTask;
                }
                else
                {
                    // The window ended first, so the restore is cancelled only if the user asked
                    // for it.
                    if (progressViewModel.IsCancelRequested)
                    {
                        processCancellationTokenSource.Cancel();
                    }
                    // Both tasks are awaited so the window is closed and any exception from the
                    // restore, including one caused by cancellation, reaches the caller.
                    await progressTask;
                    await backupTask;
                }
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
