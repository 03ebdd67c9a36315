/*
 * Handles the part of the main window that takes the shared subsystems from the host sink,
 * registers the window as their listener, and runs the steps that start a session. Most subsystem
 * properties use one setter pattern: unregister from the old instance, store the new one, then
 * register with it. Some setters also fill or empty a UI container, or push a proxy. The session
 * steps resolve the company user and its settings before any timer starts, then pick a first job
 * inside a tracked operation. The file also hosts the single-instance shortcut and template
 * windows, template insertion, ticket submission and the training wizard handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Authentication;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Data;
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
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Training;
using Microsoft.Web.WebView2.Core;
using Telerik.Windows.Controls;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.TrainingProxy.Entities;
using HtmlAgilityPack;
using Solridex.DataFlow;
using Solridex.Model.HeaderConfiguration;
using System.Text.Encodings.Web;
using System.Threading.Tasks.Dataflow;
using System.Net.NetworkInformation;
using System.IO.Compression;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using ClientUserDictationTemplate = Solridex.InScribe.Subsystems.Database.Entities.ClientUserDictationTemplate;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>
        /// Keeps at most one shortcut list window open through the shortcutKeyListWindow field.
        /// Only the call that created the window waits for it to finish and then saves. That save
        /// converts the view model passed to that call, not any view model swapped in later.
        /// </summary>
        private async Task ShowShortcutKeyListAsync(ShortcutKeyListViewModel shortcutKeyListViewModel, CancellationToken cancellationToken)
        {
            const string methodName = nameof(ShowShortcutKeyListAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                // A window is already open, so it is reused: its view model is replaced, it is
                // restored from minimized, shown and activated. This call then returns at once and
                // saves nothing.
                if (shortcutKeyListWindow != null)
                {
                    shortcutKeyListWindow.ShortcutKeyListViewModel = shortcutKeyListViewModel;
                    shortcutKeyListWindow.WindowState = WindowState.Normal;
                    shortcutKeyListWindow.Show();
                    shortcutKeyListWindow.Activate();
                    return;
                }

                var window = new ShortcutKeyListWindow
                {
                    ShortcutKeyListViewModel = shortcutKeyListViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language,
                };

                window.CreateShortcuts();

                // The field is set before Show and before the await. A call that comes in while
                // this one waits therefore finds the window and reuses it instead of opening a
                // second one.
                shortcutKeyListWindow = window;
                try
                {
                    window.Show();
                    try
                    {
                        // The inner finally closes the window even when the wait is canceled or
                        // throws. A cancellation then leaves this block, so the settings update
                        // and save below are skipped.
                        await window.WhenDataContextIsDoneAsync(cancellationToken);
                    }
                    finally
                    {
                        window.Close();
                    }

                    // Shortcut settings are rebuilt from the view model only after the window
                    // reports done. The in-memory settings are updated first and then written with
                    // SaveAsync.
                    var shortcutSettingsEntity = ModelFactory.CreateShortcutSettingsEntity(shortcutKeyListViewModel.ShortcutSettings);

                    SettingsSubsystem.Update(shortcutSettingsEntity);

                    await SettingsSubsystem.SaveAsync();
                }
                finally
                {
                    // The field is cleared in a finally so that the next call builds a fresh
                    // window even if the wait or the save threw.
                    shortcutKeyListWindow = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Each prerequisite must be present before any timer starts: the company user for the
        /// session identity, its cached settings, and the user settings with defaults. If any of
        /// them is missing, the method logs a message and returns with no timer reset. After that
        /// the pool count is refreshed, the timers are reset, and two tick handlers run once
        /// straight away.
        /// </summary>
        private async Task ActivateSessionTimersAsync(Session session, CancellationToken cancellationToken)
        {
            const string methodName = nameof(ActivateSessionTimersAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

            try
            {

                var identity = session.Identity;
                if (!DatabaseSubsystem.TryGetCompanyUser(identity, out var companyUser))
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Activate Session Timer Failed company user is null");
                    return;
                }

                var companyUserSettingsEntity = await CachingSubsystem.GetCompanyUserSettingsAsync(companyUser, cancellationToken);
                if (companyUserSettingsEntity == null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Activate Session Timer Failed company user settings is null");
                    return;
                }

                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                if (userSettings == null)
                {
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Activate Session Timer Failed user settings is null");
                    return;
                }

                // The transcriptionist pool count is fetched only for users whose company settings
                // allow viewing the pool. The fetch uses the proxy that is current at this moment.
                if (companyUserSettingsEntity.CanViewPool)
                {
                    var proxy = GetProxy();
                    await RefreshTranscriptionistPoolCountAsync(proxy, session);
                }                
                
                // The refresh-token timer is reset only for OAuth session tokens. Other token
                // types never get it.
                if (session.Token is OAuthSessionToken)
                {
                    ResetRefreshTokenTimer();
                }

                // The save and download timers take their intervals from settings: the save timer
                // from the user settings, the download timer from both the user and the company
                // user settings. The feedback, remove and recent timers take no arguments.
                ResetSaveJobTimer(userSettings);
                ResetDownloadJobsTimer(userSettings, companyUserSettingsEntity);
                ResetFeedbackCountTimer();
                ResetRemoveJobsTimer();
                ResetRecentJobTimer();

                // Run tasks with an async immediate tick
                await RemoveJobsTimerTickAsync();
                // The two immediate ticks run one after the other. An exception from the
                // remove-jobs tick stops the feedback-count tick from running.
                await FeedbackCountTimerTickAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Wraps the choice of a first job in an operation so that progress text shows while it
        /// runs. The operation's status text reports which case happened. Completing the operation
        /// is tried whatever the outcome, and any failure there is only logged.
        /// </summary>
        private async Task ActivateJobForSessionAsync(Session session, CancellationToken cancellationToken)
        {
            const string methodName = nameof(ActivateJobForSessionAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                var startJobOperation = new Subsystems.Operation.Operation
                {
                    Description = "Selecting Job...",
                };

                // If the operation cannot be started, the method logs a warning and returns. No
                // job is activated and no completion is tried.
                try
                {
                    await OperationSubsystem.StartOperationAsync(startJobOperation, cancellationToken);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Complete Session Failed to start the operation: {0}", ex);
                    return;
                }

                traceSource.TraceEvent(TraceEventType.Start, 0, "ActivateJob");
                try
                {

                    Job? firstJob = null;
                    // In training mode, the first selected training lesson is preferred. A null or
                    // empty result leaves firstJob null, so the loaded-job fallback below applies.
                    if (session.IsTrainingMode)
                    {
                        var jobs = await SelectTrainingLessonsAsync(cancellationToken);
                        if ((jobs != null) && (jobs.Count > 0))
                        {
                            firstJob = jobs.FirstOrDefault();
                        }
                    }

                    var loadedJobs = JobSubsystem.GetLoadedJobs();
                    // Loaded jobs are checked only when no lesson was chosen. For example,
                    // training mode with two lessons picks the first lesson; a normal session with
                    // no loaded jobs leaves null and reports "Session Started."
                    firstJob ??= loadedJobs.FirstOrDefault();

                    if (firstJob != null)
                    {
                        await JobSubsystem.ActivateJobAsync(firstJob, cancellationToken);

                        OperationSubsystem.UpdateOperationStatus(startJobOperation, "Job Selected.");
                    }
                    else
                    {
                        OperationSubsystem.UpdateOperationStatus(startJobOperation, "Session Started.");
                    }
                }
                catch (OperationCanceledException)
                {
                    // On cancellation the status text is left unchanged, unlike the general
                    // failure path. The method still goes on to complete the operation.
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Job Activation Cancelled.");
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Job Activation Exception: {0}", ex);

                    OperationSubsystem.UpdateOperationStatus(startJobOperation, "Job Selection Failed.");
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0, "ActivateJob");
                }
                // Completion runs after the activation block whatever its outcome, including
                // cancellation. Its exceptions are logged and swallowed, so this method does not
                // throw from this step.
                try
                {
                    await OperationSubsystem.CompleteOperationAsync(startJobOperation);
                }
                catch(Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Complete session failed to complete the operation: {0}", ex);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Copies each shared subsystem from the sink through the property setters. Where a setter
        /// does more than store the value, the assignment also registers this window as a listener,
        /// fills a container, or sets the proxy.
        /// </summary>
        private void InitializeGlobalSubsystems(IMainWindowSink sink)
        {
            const string methodName = nameof(InitializeGlobalSubsystems);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                JobSubsystem = sink.JobSubsystem;
                DatabaseSubsystem = sink.DatabaseSubsystem;
                SessionSubsystem = sink.SessionSubsystem;
                StorageSubsystem = sink.StorageSubsystem;
                ActionSubsystem = sink.ActionSubsystem;
                OperationSubsystem = sink.OperationSubsystem;
                AutoTextSubsystem = sink.AutoTextSubsystem;
                ReportingSubsystem = sink.ReportingSubsystem;
                DictionarySubsystem = sink.DictionarySubsystem;
                BackupSubsystem = sink.BackupSubsystem;
                LocalizationSubsystem = sink.LocalizationSubsystem;
                SettingsSubsystem = sink.SettingsSubsystem;
                ShortcutSubsystem = sink.ShortcutSubsystem;
                HotKeySubsystem = sink.HotKeySubsystem;
                TrainingSubsystem = sink.TrainingSubsystem;
                ConnectionSettingsSubsystem = sink.ConnectionSettingsSubsystem;
                CachingSubsystem = sink.CachingSubsystem;
                TransferSubsystem = sink.TransferSubsystem;
                AnalyticsSubsystem = sink.AnalyticsSubsystem;
                AudioPlayerSubsystem = sink.AudioPlayerSubsystem;
                ActivitySubsystem = sink.ActivitySubsystem;
                FootPedalSubsystem = sink.FootPedalSubsystem;
                // These two delegates back AskUserToChangePasswordAsync and SubmitTicketAsync.
                // Both methods invoke them directly, so this initialization must run before either
                // method is called.
                _AskUserToChangePasswordAsyncFunc = sink.AskUserToChangePasswordAsync;
                _SubmitTicketAsyncFunc = sink.SubmitTicketAsync;

                ApplicationVersion = sink.ApplicationVersion;
                ApplicationState = sink.ApplicationState;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The jump subsystem is built here for this window from jumpCanvas, rather than taken from
        /// the sink. Its setter registers the listener and fills the container.
        /// </summary>
        private void InitializeLocalSubsystems()
        {
            const string methodName = nameof(InitializeLocalSubsystems);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                JumpSubsystem = new JumpSubsystem(this, jumpCanvas);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Assigning the same instance again does nothing. A new instance takes the listener
        /// registration away from the old one and is placed in _JumpSubsystemContainer; assigning
        /// null unregisters the old instance and empties the container.
        /// </summary>
        public JumpSubsystem JumpSubsystem
        {
            get => _JumpSubsystem;
            private set
            {
                if (ReferenceEquals(value, _JumpSubsystem))
                {
                    return;
                }

                if (_JumpSubsystem != null)
                {
                    _JumpSubsystem.RemoveListener(this);
                }

                _JumpSubsystem = value;

                if (value != null)
                {
                    value.AddListener(this);
                    _JumpSubsystemContainer.Fill(value);
                }
                else
                {
                    _JumpSubsystemContainer.Empty();
                }
            }
        }

        /// <summary>
        /// Moves the listener registration from the previous job subsystem to the new one. The
        /// window receives job events only through this registration.
        /// </summary>
        public JobSubsystem JobSubsystem
        {
            get => _JobSubsystem;
            private set
            {
                if (ReferenceEquals(value, _JobSubsystem))
                {
                    return;
                }

                if (_JobSubsystem != null)
                {
                    _JobSubsystem.RemoveListener(this);
                }

                _JobSubsystem = value;

                if (value != null)
                {
                    _JobSubsystem.AddListener(this);
                }
            }
        }

        /// <summary>
        /// This setter is public, unlike the other subsystem setters, so code outside the window
        /// can swap the transfer subsystem. The listener moves with the swap.
        /// </summary>
        public TransferSubsystem TransferSubsystem
        {
            get => _TransferSubsystem;
            set
            {
                if (ReferenceEquals(value, _TransferSubsystem))
                {
                    return;
                }

                if (_TransferSubsystem != null)
                {
                    _TransferSubsystem.RemoveListener(this);
                }

                _TransferSubsystem = value;

                if (value != null)
                {
                    _TransferSubsystem.AddListener(this);
                }
            }
        }

        /// <summary>
        /// Same listener swap. Settings change notifications reach the window only while it is
        /// registered with the current instance.
        /// </summary>
        public SettingsSubsystem SettingsSubsystem
        {
            get => _SettingsSubsystem;
            private set
            {
                if (ReferenceEquals(value, _SettingsSubsystem))
                {
                    return;
                }

                if (_SettingsSubsystem != null)
                {
                    _SettingsSubsystem.RemoveListener(this);
                }

                _SettingsSubsystem = value;

                if (value != null)
                {
                    _SettingsSubsystem.AddListener(this);
                }
            }
        }

        /// <summary>
        /// A plain auto-property, so assigning it registers no listener.
        /// </summary>
        public DatabaseSubsystem DatabaseSubsystem { get; private set; }

        /// <summary>
        /// Same listener swap for session events. Null drops the old registration and adds none.
        /// </summary>
        public SessionSubsystem SessionSubsystem
        {
            get => _SessionSubsystem;
            private set
            {
                if (ReferenceEquals(value, _SessionSubsystem))
                {
                    return;
                }

                if (_SessionSubsystem != null)
                {
                    _SessionSubsystem.RemoveListener(this);
                }

                _SessionSubsystem = value;

                if (value != null)
                {
                    _SessionSubsystem.AddListener(this);
                }
            }
        }

        /// <summary>
        /// Like the other plain auto-properties here, this one only stores the reference and
        /// registers no listener.
        /// </summary>
        public StorageSubsystem StorageSubsystem { get; private set; }

        public ActionSubsystem ActionSubsystem { get; private set; }

        public ShortcutSubsystem ShortcutSubsystem { get; private set; }

        /// <summary>
        /// Same listener swap, so foot pedal events reach this window only from the current
        /// instance.
        /// </summary>
        public FootPedalSubsystem FootPedalSubsystem
        {
            get => _FootPedalSubsystem;
            private set
            {
                if (ReferenceEquals(value, _FootPedalSubsystem))
                {
                    return;
                }

                if (_FootPedalSubsystem != null)
                {
                    _FootPedalSubsystem.RemoveListener(this);
                }

                _FootPedalSubsystem = value;

                if (value != null)
                {
                    _FootPedalSubsystem.AddListener(this);
                }
            }
        }

        /// <summary>
        /// Besides moving the listener, it places the operation subsystem in
        /// _OperationSubsystemContainer. Assigning null empties that container.
        /// </summary>
        public OperationSubsystem OperationSubsystem
        {
            get => _OperationSubsystem;
            private set
            {
                if (ReferenceEquals(value, _OperationSubsystem))
                {
                    return;
                }

                if (_OperationSubsystem != null)
                {
                    _OperationSubsystem.RemoveListener(this);
                }

                _OperationSubsystem = value;

                if (value != null)
                {
                    value.AddListener(this);
                    _OperationSubsystemContainer.Fill(value);
                }
                else
                {
                    _OperationSubsystemContainer.Empty();
                }
            }
        }

        public AutoTextSubsystem AutoTextSubsystem { get; private set; }

        public ReportingSubsystem ReportingSubsystem { get; private set; }

        public DictionarySubsystem DictionarySubsystem { get; private set; }

        public BackupSubsystem BackupSubsystem { get; private set; }

        public LocalizationSubsystem LocalizationSubsystem { get; private set; }

        public HotKeySubsystem HotKeySubsystem { get; private set; }

        public TrainingSubsystem TrainingSubsystem { get; private set; }

        /// <summary>
        /// Besides the listener swap, it keeps the window's proxy in step with the connection
        /// settings. Null clears the proxy and returns before any registration.
        /// </summary>
        public ConnectionSettingsSubsystem ConnectionSettingsSubsystem
        {
            get => _ConnectionSettingsSubsystem;
            private set
            {
                if (ReferenceEquals(value, _ConnectionSettingsSubsystem))
                {
                    return;
                }

                if (_ConnectionSettingsSubsystem != null)
                {
                    _ConnectionSettingsSubsystem.RemoveListener(this);
                }

                _ConnectionSettingsSubsystem = value;

                if (_ConnectionSettingsSubsystem == null)
                {
                    SetProxy(null);
                    return;
                }

                _ConnectionSettingsSubsystem.AddListener(this);

                // The new subsystem's current proxy is read after registering as a listener and is
                // then pushed through SetProxy.
                var proxy = _ConnectionSettingsSubsystem.GetProxy();
                SetProxy(proxy);
            }
        }

        public CachingSubsystem CachingSubsystem { get; private set; }

        public AnalyticsSubsystem AnalyticsSubsystem { get; private set; }

        /// <summary>
        /// Same listener swap, plus _AudioPlayerSubsystemContainer is filled with the new instance
        /// or emptied when null.
        /// </summary>
        public AudioPlayerSubsystem AudioPlayerSubsystem
        {
            get => _AudioPlayerSubsystem;
            private set
            {
                if (ReferenceEquals(value, _AudioPlayerSubsystem))
                {
                    return;
                }

                if (_AudioPlayerSubsystem != null)
                {
                    _AudioPlayerSubsystem.RemoveListener(this);
                }

                _AudioPlayerSubsystem = value;

                if (value != null)
                {
                    _AudioPlayerSubsystem.AddListener(this);
                    _AudioPlayerSubsystemContainer.Fill(value);
                }
                else
                {
                    _AudioPlayerSubsystemContainer.Empty();
                }
            }
        }

        public ActivitySubsystem ActivitySubsystem { get; private set; }

        /// <summary>
        /// Forwards every argument unchanged to the delegate taken from the sink in
        /// InitializeGlobalSubsystems.
        /// </summary>
        public Task<string?> AskUserToChangePasswordAsync(string userName, string companyCode, SecureString currentPassword, bool isExpired, bool isTrainingMode, PasswordComplexitySettingsViewModel passwordComplexitySettings, CancellationToken cancellationToken)
        {
            return _AskUserToChangePasswordAsyncFunc.Invoke(userName, companyCode, currentPassword, isExpired, isTrainingMode, passwordComplexitySettings, cancellationToken);
        }

        /// <summary>
        /// Forwards to the sink's delegate. The returned ticket number is what the submit command
        /// shows in its messages.
        /// </summary>
        public Task<int?> SubmitTicketAsync(string email, string phone, string comments, CompanyUser companyUser, Session currentSession, CancellationToken cancellationToken)
        {
            return _SubmitTicketAsyncFunc.Invoke(email, phone, comments, companyUser, currentSession, cancellationToken);
        }

        /// <summary>
        /// Copied from the sink during global initialization. These setters are public, so other
        /// code can overwrite the values.
        /// </summary>
        public string ApplicationVersion { get; set; }
        public ApplicationState ApplicationState { get; set; }

        /// <summary>
        /// Keeps at most one template list window, like the shortcut list. A reuse here keeps the
        /// existing view model and only restores a minimized window. The saved window state is
        /// applied before showing and captured again when the view model reports done, then saved.
        /// </summary>
        public async Task ShowDictationTemplatesAsync(TemplateListViewModel templateListViewModel, DictationTemplateSettings currentDicationTemplateSettings, CancellationToken cancellationToken)
        {
            const string methodName = nameof(ShowDictationTemplatesAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {

                // The window is restored only if minimized, then shown and activated. The
                // arguments of this call are ignored and it saves nothing.
                if (templateListWindow != null)
                {
                    if (templateListWindow.WindowState == WindowState.Minimized)
                        templateListWindow.WindowState = WindowState.Normal;
                    templateListWindow.Show();
                    templateListWindow.Activate();
                    return;
                }

                var window = new TemplateListWindow
                {
                    TemplateListViewModel = templateListViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language,
                };

                // The window layout is applied from the saved template settings before the window
                // becomes visible.
                window.SetWindowState(currentDicationTemplateSettings);

                templateListWindow = window;
                try
                {
                    // This new settings object is filled only if the wait finishes normally. A
                    // cancellation leaves the block before the update, so nothing is saved.
                    var newDicationTemplateSettings = new DictationTemplateSettings();
                    window.Show();
                    try
                    {
                        // The window listens to job events only while it is open. The listener is
                        // removed in a finally before the window closes.
                        JobSubsystem.AddListener(window);
                        try
                        {
                            await templateListViewModel.WaitUntilDoneAsync(cancellationToken);
                            // The window state is captured before the outer finally closes the
                            // window, so the values come from the still-open window.
                            window.UpdateWindowState(newDicationTemplateSettings);
                        }
                        finally
                        {
                            JobSubsystem.RemoveListener(window);
                        }
                    }
                    finally
                    {
                        window.Close();
                    }

                    // The in-memory settings are updated first, then written to storage with
                    // SaveAsync.
                    SettingsSubsystem.Update(newDicationTemplateSettings);

                    await SettingsSubsystem.SaveAsync();
                }
                finally
                {
                    templateListWindow = null;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Downloads the template content through the proxy and inserts it into the editor. When
        /// bracketed fields are processed, it visits the current field and may jump to the next
        /// one. MT notes from the template are attached to the job and shown whether or not any
        /// content was inserted.
        /// </summary>
        private async Task InsertDictationTemplateAsync(ClientUserDictationTemplate templateEntity, Job currentJob, IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            const string methodName = nameof(InsertDictationTemplateAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // The setting is nullable, so GetValueOrDefault makes an unset value count as
                // false and fields are not processed.
                var processTemplateBracketFields = userSettings.ProcessBracketedFieldsAfterInsertingDictationTemplate.GetValueOrDefault();


                var contentMedia = await proxy.GetDictationTemplateContentAsync(templateEntity.EditMediaURL, session.Token, cancellationToken);

                // A null response or a null content string skips insertion. The MT notes step
                // below still runs.
                if (contentMedia != null && contentMedia.ContentString != null)
                {
                    // The content string is encoded to UTF-8 bytes so that the editor can read it
                    // as a stream. The matching UTF-8 encoding is passed along with it.
                    var byteArray = Encoding.UTF8.GetBytes(contentMedia.ContentString);
                    using (var stream = new MemoryStream(byteArray))
                    {
                        await editorControl.InsertTemplateAsync(stream, new UTF8Encoding(true), processTemplateBracketFields);
                        if (processTemplateBracketFields)
                        {
                            // Only a current field that is not a DictationTemplateField is
                            // visited. The fill behavior falls back to Prompt when the user
                            // setting is unset.
                            var currentField = editorControl.GetCurrentField();
                            if (currentField != null && currentField is not DictationTemplateField)
                            {
                                FieldVisitor fieldVisitor = new FieldVisitor(userSettings.AutomaticallyFillTemplateFields.GetValueOrDefault(FieldReplacementBehavior.Prompt), this, editorControl);
                                // The visitor's result decides the next step: the caret moves to
                                // the next field only when ApplyVisitorAsync returns true.
                                if (await currentField.ApplyVisitorAsync(fieldVisitor, cancellationToken))
                                {
                                    await JumpToNextFieldAsync(cancellationToken);
                                }
                            }
                        }
                    }
                }
                // Notes are attached only when the template has non-empty MT notes. They replace
                // the job's MTNotesEntry and are then shown.
                if (!string.IsNullOrEmpty(templateEntity.MTNotes))
                {
                    currentJob.MTNotesEntry = ModelFactory.CreateMTNotesEntry(templateEntity);
                    await ShowMTNotesAsync(currentJob.MTNotesEntry, false, false, cancellationToken);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }

        /// <summary>
        /// Builds a command whose execution runs the local async submit function; the command
        /// parameter is ignored. The view model shows it is sending for the whole run. Success
        /// shows the ticket number with the support phone and marks the view model done. Any
        /// failure is logged and shown in a message box, and the dialog stays open.
        /// </summary>
        private ICommand CreateSubmitTicketCommand(TicketViewModel ticketViewModel, Session session, CompanyUser companyUser, Subsystems.Operation.Operation operation, CancellationToken cancellationToken)
        {

            async Task submitTicketFunction()
            {
                ticketViewModel.IsSending = true;
                ticketViewModel.StatusMessage = "Submitting Ticket...";
                const string methodName = nameof(submitTicketFunction);
                traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
                try
                {
                    // The support number is looked up before the ticket is submitted. A failure in
                    // that lookup therefore also keeps the ticket from being sent.
                    var supportNumber = await GetSupportPhoneNumber(session, cancellationToken);                    
                    var ticketId = await SubmitTicketAsync(ticketViewModel.Email, ticketViewModel.Phone, ticketViewModel.Comments, companyUser, session, cancellationToken);
                    ticketViewModel.StatusMessage = $"Ticket {ticketId} Created.";
                    MessageBox.Show($"Ticket {ticketId} was created. To check on the status of your ticket please call support at: {supportNumber}.", "Ticket Created", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Result and IsDone are set only on success. The failure path leaves them
                    // unchanged.
                    ticketViewModel.Result = true;
                    ticketViewModel.IsDone = true;

                }
                catch (Exception e)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", methodName, e);
                    MessageBox.Show("Unable to submit ticket.", "Submit Ticket Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    traceSource.TraceEvent(TraceEventType.Stop, 0);
                    // IsSending is reset in the finally, so the send state is cleared after both
                    // success and failure.
                    ticketViewModel.IsSending = false;
                }
            }
            return new ActionCommand(i => submitTicketFunction());
        }

        /// <summary>
        /// Starts from the support number in the settings. If a company is found for the session
        /// identity, a non-empty HelpDeskPhone from the cached company support information replaces
        /// it. For example, a company with an empty HelpDeskPhone keeps the settings number.
        /// </summary>
        private async Task<string> GetSupportPhoneNumber(Session session, CancellationToken cancellationToken)
        {
            var supportNumber = SettingsSubsystem.GetSupportPhoneNumber();
            if (DatabaseSubsystem.TryGetCompanyForCompanyUser(session.Identity, out var company))
            {
                var companySupportInformation = await CachingSubsystem.GetCompanySupportInformationAsync(company, cancellationToken);
                supportNumber =  !string.IsNullOrEmpty(companySupportInformation?.HelpDeskPhone) ? companySupportInformation.HelpDeskPhone : supportNumber;
            }

            return supportNumber;
        }

        /// <summary>
        /// Sets IsSelected to the same value on every lesson of the program.
        /// </summary>
        private void SetOrUnsetAllLessons(TrainingProgramViewModel programViewModel, bool setChecked)
        {
            foreach (var lesson in programViewModel.TrainingLessons)
            {
                lesson.IsSelected = setChecked;
            }
        }

        /// <summary>
        /// Gets the training proxy, refreshes the programs, then maps them into a new collection
        /// that replaces the old one as a whole. Cancellation clears the status message and other
        /// errors set one. Nothing is rethrown to the caller.
        /// </summary>
        private async Task OnRefreshTrainingProgramsAsync(TrainingWizardViewModel trainingWizardViewModel, TrainingWizardPage page)
        {
            const string methodName = nameof(OnRefreshTrainingProgramsAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                var trainingProxy = TrainingSubsystem.GetProxy();
                await TrainingSubsystem.RefreshProgramsAsync();
                var programs = trainingProxy.GetPrograms().Select(i => ViewModelFactory.CreateTrainingProgramViewModel(i));
                trainingWizardViewModel.TrainingPrograms = new ObservableCollection<TrainingProgramViewModel>(programs);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", methodName);
                trainingWizardViewModel.StatusMessage = null;

            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", methodName, ex);
                trainingWizardViewModel.StatusMessage = "Unable to refresh training programs.";

            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Works synchronously and returns a completed task. It opens the website address through
        /// the shell: the company user's SoftwareURL is preferred, and the settings address is the
        /// fallback.
        /// </summary>
        private Task OnInstallTrainingPrograms(TrainingWizardViewModel trainingWizardViewModel, TrainingWizardPage page)
        {
            const string methodName = nameof(OnInstallTrainingPrograms);
            traceSource.TraceEvent(TraceEventType.Start, 0, methodName);
            try
            {
                Uri? inScribeWebsiteAddress = null;

                var session = SessionSubsystem.GetCurrentSession();

                if (DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out var companyUserSettings))
                {
                    inScribeWebsiteAddress = companyUserSettings.SoftwareURL;
                }

                // The fallback also covers company user settings that exist but have no
                // SoftwareURL.
                inScribeWebsiteAddress ??= SettingsSubsystem.GetInScribeWebsiteAddress();

                // The address is launched only if its scheme exactly matches one of the allowed
                // protocols.
                if (AllowedWebsiteSchemes.allowedUriProtocol.Any(i => i.Equals(inScribeWebsiteAddress.Scheme)))
                {
                    Process.Start(new ProcessStartInfo(inScribeWebsiteAddress.ToString()) { UseShellExecute = true });
                }
                else
                {
                    // The exception is raised inside the try block, so the general catch below
                    // logs it and sets the failure status message.
                    throw new InvalidOperationException("Unapproved Uri Protocol attempted to launch.");
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was canceled.", methodName);
                trainingWizardViewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Error in {0}: {1}", methodName, ex);
                trainingWizardViewModel.StatusMessage = "Unable to install training programs.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
            // Every error is handled above, so callers always receive a completed task.
            return Task.FromResult(0);
        }
    }
}
