/*
 * Keeps the main window's background work on timers and builds the shortcut-list and
 * associate-picker helpers. Each timer is created by an Initialize method that wires its Tick
 * handler, and is given an interval and started by a matching Reset method, so Initialize must run
 * first. One timer renews the OAuth token before it expires, one drops loaded jobs that the server
 * no longer lists, and one autosaves the current job. The token and job-removal ticks stop their
 * own timer on entry and restart it in finally, so a slow network call never overlaps the next
 * tick. The shortcut code turns settings into commands and a printable report, and mirrors
 * settings into the open shortcutKeyListWindow.
 */
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Shortcuts;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Action;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.XmlSerializers;
using Solridex.InScribe.Subsystems;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns;
using HtmlAgilityPack;
using Nuance.Him;
using Nuance.Him.Environment.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : 
        RibbonWindow, 
        IAudioPlayerSubsystemSink, 
        IConnectionSettingsSubsystemSink, 
        IEditorSink, 
        IAutoTextListener, 
        IFootPedalSubsystemSink, 
        IHotKeySubsystemSink, 
        IJobSubsystemSink, 
        IJumpSubsystemSink, 
        IOperationSubsystemSink, 
        ISessionSubsystemSink, 
        ISettingsSubsystemSink, 
        ITransferSubsystemSink
    {
        /// <summary>
        /// Renews the session token when it is close to expiry, then writes the new token back onto
        /// the session. Training-mode sessions, sessions without a refresh token and tokens that
        /// are not OAuthSessionToken are skipped. Any exception is logged and reported through the
        /// status bar instead of being rethrown. The method can therefore be awaited from the
        /// timer's lambda without an outer handler.
        /// </summary>
        private async Task RefreshTokenTimerTickAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshTokenTimerTickAsync");

            try
            {
                // Stopping first keeps the exchange below from being started twice while it
                // awaits. The finally block restarts the timer on every path, including each early
                // return.
                refreshTokenTimer.Stop();

                var cancellationToken = GetSessionCancellationToken();
                var session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshTokenTimerTickAsync Failed, currentSession is null");
                    return;
                }

                // Training sessions are skipped without a trace entry, unlike the other skip
                // cases.
                if (session.IsTrainingMode)
                {
                    return;
                }

                // Only an OAuthSessionToken carries a refresh token. Any other token type is
                // logged and left unchanged.
                if (session.Token is not OAuthSessionToken sessionToken)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshTokenTimerTickAsync Failed, session is null");
                    return;
                }

                var refreshToken = sessionToken.RefreshToken;
                if (refreshToken == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshTokenTimerTickAsync Failed, refreshToken is null");
                    return;
                }

                // Refreshes only when expiry falls inside the refreshExpirationInterval window.
                // For example, with a 5-minute window and a token that expires in 10 minutes,
                // now+5 is still before expiry, so nothing happens. With 3 minutes left, the
                // exchange runs.
                if (DateTimeOffset.Now.Add(refreshExpirationInterval) < sessionToken.ExpirationDate)
                {
                    return;
                }

                var proxy = GetProxy();
                var clientId = SettingsSubsystem.OAuthClientId;
                var machineName = ConnectionSettingsSubsystem.WorkstationName;
                var trackingId = ConnectionSettingsSubsystem.InstallationTrackingIdentifier;
                var version = ApplicationVersion;
                // Awaiting with ConfigureAwait(true) resumes on the captured context, so the
                // session update and the timer restart in finally run there as well.
                var workstation = await WorkstationSecurity.CreateWorkstationParametersAsync(trackingId, traceSource).ConfigureAwait(true);
                // The exchange uses the session cancellation token. A cancelled or failed exchange
                // throws, is caught below, and leaves the old token on the session until a later
                // tick succeeds.
                var newToken = await proxy.ExchangeRefreshTokenAsync(clientId, refreshToken, version, machineName, workstation, cancellationToken);
                session.Token = newToken;
            }
            catch (Exception ex)
            {
                // Cancellation also lands here, because only the general Exception is caught.
                OperationSubsystem.UpdateStatus("Unable to Update Token");
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(RefreshTokenTimerTickAsync)}: {ex}");
            }
            finally
            {
                refreshTokenTimer.Start();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Creates the timer and joins its tick to RefreshTokenTimerTickAsync. The interval is set
        /// and the timer started only in ResetRefreshTokenTimer.
        /// </summary>
        private void InitializeRefreshTokenTimer()
        {
            refreshTokenTimer = new();
            // RefreshTokenTimerTickAsync catches its own exceptions, so awaiting it in this async
            // lambda does not raise into the dispatcher.
            refreshTokenTimer.Tick += async (sender, e) => await RefreshTokenTimerTickAsync();
        }

        /// <summary>
        /// Restarts the countdown from the full refreshTokenInterval, so the next tick is a whole
        /// interval after this call. It needs the timer created by InitializeRefreshTokenTimer.
        /// </summary>
        private void ResetRefreshTokenTimer()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ResetRefreshTokenTimer");

            try
            {
                // Reset the Refresh Token Timer:
                refreshTokenTimer.Stop();
                refreshTokenTimer.Interval = refreshTokenInterval;
                refreshTokenTimer.Start();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Creates the job-removal timer and wires removeJobTimer_Tick to it. The interval is set
        /// and the timer started only in ResetRemoveJobsTimer.
        /// </summary>
        private void InitializeJobTimer()
        {
            removeJobsTimer = new();
            removeJobsTimer.Tick += removeJobTimer_Tick;
        }

        /// <summary>
        /// Reconciles loaded jobs against the server. It fetches the company user's work items and
        /// picks every loaded job that has a RemoteId, is absent from that list, and fails a second
        /// per-item check. It then removes those jobs inside one Operation, deactivating the
        /// current job first. The outer try has only a finally, so a failure while fetching or
        /// verifying propagates to removeJobTimer_Tick, after the timer has been restarted.
        /// </summary>
        private async Task RemoveJobsTimerTickAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RemoveJobsTimerTickAsync));

            try
            {
                //singleton
                removeJobsTimer.Stop();

                var serverWorkItems = default(IEnumerable<WorkItemContainer>);
                var cancellationToken = GetSessionCancellationToken();
                var proxy = GetProxy();
                var session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    return;
                }

                // A session without a matching company user has no WorkItemsURL to query, so the
                // tick ends quietly.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
                {
                    return;
                }

                var inscribeUser = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // A null setting counts as false, so by default only removal of the current job
                // shows a message.
                bool promptForUnselectedJobRemoval = inscribeUser.PromptSettings.UnselectedJobRemovedFromPool ?? false;
                serverWorkItems = await proxy.GetCompanyUserWorkItems(companyUser.WorkItemsURL, session.Token, cancellationToken).ConfigureAwait(true);

                var removedJobs = new List<Job>();
                var loadedJobs = JobSubsystem.GetLoadedJobs();
                foreach (var job in loadedJobs)
                {
                    //always keep new jobs
                    if (job.RemoteId == null)
                    {
                        continue;
                    }

                    // Each loaded job is checked against the whole server list. With 20 jobs and
                    // 200 items, that is up to 4000 id comparisons.
                    if (serverWorkItems.Any(i => i.Id == job.RemoteId))
                    {
                        continue;
                    }

                    // Make sure we really need to remove the item by issuing a single GET request for that item.
                    bool verifiedExists = await proxy.VerifyWorkItemExistsAsync(job.EditMediaURL, session.Token, cancellationToken).ConfigureAwait(true);
                    if (verifiedExists)
                    {
                        // Found it so we don't need to remove it.
                        continue;
                    }

                    removedJobs.Add(job);
                }

                // With nothing to remove, no Operation is started and the status is left alone.
                if (removedJobs.Count() < 1)
                {
                    return;
                }

                var op = new Operation() { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerOperation };
                var operationSubsystem = OperationSubsystem;
                try
                {
                    // If the operation cannot start, no job is touched. Because finally restarts
                    // the timer, the same jobs are examined again on the next tick.
                    await operationSubsystem.StartOperationAsync(op, cancellationToken);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RemoveJobs failed to start the operation: {0}", ex);
                    return;
                }

                try
                {
                    foreach (var job in removedJobs)
                    {
                        var isCurrentJob = false;
                        // Compares by instance identity, not by id. The current job is deactivated
                        // before removal so the editor no longer holds it.
                        if (ReferenceEquals(JobSubsystem.GetCurrentJob(), job))
                        {
                            isCurrentJob = true;
                            await JobSubsystem.DeactivateJobAsync(cancellationToken);
                        }

                        // The message box is modal, so each shown message pauses the loop until
                        // the user dismisses it.
                        if (isCurrentJob || promptForUnselectedJobRemoval)
                        {
                            MessageBox.Show(
                                string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerJobRemovedMessage, job.TranscriptionID),
                                LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerJobRemovedCaption,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning);
                        }

                        // Removal happens before archiving. Jobs for which CanKeepJobLocal is
                        // false are removed without an archive copy.
                        await JobSubsystem.RemoveJobAsync(job, cancellationToken);
                        if (CanKeepJobLocal(job))
                        {
                            await StorageSubsystem.ArchiveActiveJobAsync(job, session).ConfigureAwait(true);
                        }
                    }

                    // This is reached only if every job was processed. An exception midway skips
                    // the rest of the list, and those jobs are left for the next tick.
                    OperationSubsystem.UpdateOperationStatus(op, LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerCompleted);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is only traced. The operation's status is not updated, but the
                    // operation is still completed below.
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RemoveJobsTimerTick cancelled.");
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RemoveJob Failed: {0}", ex);
                    OperationSubsystem.UpdateOperationStatus(op, LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerJobRemovedFailed);
                }

                try
                {
                    // Runs after success, failure or cancellation alike, so the Operation opened
                    // above is always closed once it has started.
                    await operationSubsystem.CompleteOperationAsync(op);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "RemoveJob failed to complete the operation: {0}", ex);
                }
            }
            finally
            {
                //singleton
                removeJobsTimer.Start();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The timer's async void handler. It awaits the tick so that exceptions the tick lets
        /// through, such as a failed work-item fetch, are logged and shown as status here rather
        /// than escaping to the dispatcher.
        /// </summary>
        private async void removeJobTimer_Tick(object sender, EventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "removeJobTimer_Tick");

            try
            {
                await RemoveJobsTimerTickAsync();
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in removeJobTimer_Tick: {0}", ex);
                OperationSubsystem.UpdateStatus("Unable to Remove Job.");
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses a fixed one-minute interval. Stop and Start restart the countdown, so the first
        /// check runs one full minute after this call.
        /// </summary>
        private void ResetRemoveJobsTimer()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ResetRemoveJobsTimer");

            try
            {
                // Restart the timer so that things change needing new intervals can be easily resolved:
                removeJobsTimer.Stop();
                removeJobsTimer.Interval = TimeSpan.FromMinutes(1);
                removeJobsTimer.Start();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Creates the autosave timer and wires saveJobTimer_Tick. ResetSaveJobTimer decides
        /// whether it runs.
        /// </summary>
        private void InitializeSaveJobTimer()
        {
            saveJobTimer = new();
            saveJobTimer.Tick += saveJobTimer_Tick;
        }

        /// <summary>
        /// Always stops the timer, then restarts it only when AutoSaveJob is true and the duration
        /// is nonzero. A null AutoSaveJob counts as false, so autosave stays off. A null or zero
        /// duration also leaves it off. A 5-minute duration makes the timer tick every 5 minutes.
        /// </summary>
        private void ResetSaveJobTimer(Subsystems.Settings.Entities.User user)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ResetSaveJobTimer");

            try
            {
                // Attempt to auto save job:
                saveJobTimer.Stop();
                if (user.AutoSaveJob.GetValueOrDefault())
                {
                    if (user.AutoSaveJobDuration.GetValueOrDefault(TimeSpan.Zero) != TimeSpan.Zero)
                    {
                        saveJobTimer.Interval = user.AutoSaveJobDuration.GetValueOrDefault();
                        saveJobTimer.Start();
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Autosave tick. Unlike the other two timers, it leaves the timer running and instead
        /// skips the tick while another operation is busy. It saves only when there is a session
        /// and a current job that is not done. Otherwise the operation is opened and closed with no
        /// status change.
        /// </summary>
        private async void saveJobTimer_Tick(object sender, EventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "saveJobTimer_Tick");

            try
            {
                // Don't save if the user is busy:
                if (OperationSubsystem.IsBusy)
                {
                    return;
                }

                // Uses the job cancellation token rather than the session one, so cancelling the
                // job cancels starting this operation.
                var cancellationToken = GetJobCancellationToken();
                var op = new Operation() { Description = "Auto saving..." };
                try
                {
                    await OperationSubsystem.StartOperationAsync(op, cancellationToken);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Autosave operation could not start: {0}", ex);
                    return;
                }

                try
                {
                    // attempt to autosave...
                    var session = SessionSubsystem.GetCurrentSession();
                    var job = JobSubsystem.GetCurrentJob();
                    if ((session != null) && (job != null) && !job.IsDone)
                    {
                        await SaveJobToDiskAsync(job).ConfigureAwait(true);
                        OperationSubsystem.UpdateOperationStatus(op, "Autosaved.");
                    }
                }
                catch
                {
                    OperationSubsystem.UpdateOperationStatus(op, "Unable to autosave job.");
                }

                try
                {
                    await OperationSubsystem.CompleteOperationAsync(op);
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Autosave operation could not be completed: {0}", ex);
                    return;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in saveJobTimer_Tick: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Chooses an associate from the benchmark or the client results, depending on
        /// UseBenchmarkSearchResult. A null or empty list returns null unless showEmptyAssociates
        /// is set. A single result is returned directly unless showSingleAssociates is set. Any
        /// other case opens the search dialog. For example, one result with showSingleAssociates
        /// false returns that result without a window. After the dialog, the window's layout is
        /// saved to user settings before the selection is read.
        /// </summary>
        public async Task<AssociateViewModel> AskForAssociateAsync(
            AssociateSearchViewModel associateSearchViewModel,
            bool showSingleAssociates,
            bool showEmptyAssociates,
            Window owner,
            CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForAssociateAsync");

            try
            {
                // Get the associate:
                ObservableCollection<AssociateViewModel> searchResults;
                if (associateSearchViewModel.UseBenchmarkSearchResult)
                {
                    searchResults = associateSearchViewModel.BenchmarkSearchResults;
                }
                else
                {
                    searchResults = associateSearchViewModel.PagedClientSearchResults;
                }

                if ((searchResults == null) || (searchResults.Count == 0))
                {
                    if (!showEmptyAssociates)
                    {
                        return null;
                    }
                }
                else if (searchResults.Count == 1)
                {
                    if (!showSingleAssociates)
                    {
                        return searchResults.FirstOrDefault();
                    }
                }

                // The dialog is centred on the given owner and inherits this window's Language for
                // localized formatting.
                var window = new AssociateSearchWindow
                {
                    AssociateSearchViewModel = associateSearchViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // Restores the user's saved layout for the search window before it is shown.
                window.SetWindowState(user.AssociateSearchSettings);

                await window.ShowDialogAsync(associateSearchViewModel, cancellationToken);

                // A fresh settings object is filled from the closed window's state and merged into
                // user settings.
                var settings = new AssociateSearchSettings();
                window.UpdateWindowState(settings);
                SettingsSubsystem.Update(settings);
                await SettingsSubsystem.SaveAsync();  // Wait for save because we will remove the window and lose our settings data.

                if (associateSearchViewModel.UseBenchmarkSearchResult)
                {
                    // Benchmark use is counted only when the dialog was shown, because the earlier
                    // shortcut returns skip this line.
                    AnalyticsSubsystem.TrackFeatureUse(FeatureEventKeys.BenchmarkKBApplyAssociate);
                    return associateSearchViewModel.SelectedBenchmarkSearchResult;
                }

                return associateSearchViewModel.SelectedClientSearchResult;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Builds the printable shortcut report from what the window is currently displaying. It
        /// walks the logical tree and includes only visible, expanded expanders, and within each
        /// only the visible shortcut controls, in tree order. A collapsed group is left out
        /// entirely, even if its shortcuts are visible.
        /// </summary>
        private List<ShortcutGroupEntity> CreateShortcutReportEntities(ShortcutKeyListWindow shortcutWindow)
        {
            var keyConverter = new KeyGestureToStringConverter();
            var shortcut = new List<ShortcutGroupEntity>();
            foreach (var expander in shortcutWindow.GetLogicalChildrenOfType<ShortcutExpanderControl>().Where(i => i.Visibility == Visibility.Visible && i.IsExpanded))
            {
                var shortcutGroup = new ShortcutGroupEntity
                {
                    Display = expander.Header?.ToString(),
                    Shortcuts = new List<ShortcutEntity>()
                };
                shortcut.Add(shortcutGroup);

                foreach (var shortcutControl in expander.GetLogicalChildrenOfType<ShortcutControl>().Where(i => i.Visibility == Visibility.Visible))
                {
                    var shortcutEntity = new ShortcutEntity
                    {
                        Display = shortcutControl.DisplayText,
                        Key = keyConverter.Convert(shortcutControl.Key, null, null, System.Globalization.CultureInfo.CurrentCulture)?.ToString(),
                        IsSelected = shortcutControl.IsSelected.GetValueOrDefault()
                    };
                    shortcutGroup.Shortcuts.Add(shortcutEntity);
                }
            }

            return shortcut;
        }

        /// <summary>
        /// Creates the shortcut-list view model and binds its commands to DataFlow sources.
        /// Commands that take settingsFlow receive the non-null ShortcutSettings. The text-size
        /// commands also take a flow filtered on FontSize. Source.Fill runs only after every
        /// command is created, so all flows are attached before the view model is supplied.
        /// </summary>
        private ShortcutKeyListViewModel CreateShortcutKeyListViewModel(
            Solridex.InScribe.Subsystems.Settings.Entities.User userSettings)
        {
            var result = new ShortcutKeyListViewModel
            {
                ShortcutSettings = ViewModelFactory.CreateShortcutSettingsViewModel(userSettings.ShortcutSettings, ActionSubsystem),
                Filter = null,
            };

            var source = new Source<ShortcutKeyListViewModel>();
            var settingsFlow = source.PropertyNotNull(nameof(ShortcutKeyListViewModel.ShortcutSettings), mwvm => mwvm.ShortcutSettings);
            // The increase flow's filter admits only a double FontSize below
            // ShortcutFactory.MAX_FONT_SIZE.
            var increaseTextSizeFlow = settingsFlow.FilterProperty(
                nameof(ShortcutSettingsViewModel.FontSize),
                i => i.FontSize,
                j => j is double && j < ShortcutFactory.MAX_FONT_SIZE);
            // The decrease flow's filter mirrors the increase flow, admitting only a double
            // FontSize above ShortcutFactory.MIN_FONT_SIZE.
            var decreaseTextSizeFlow = settingsFlow.FilterProperty(
                nameof(ShortcutSettingsViewModel.FontSize),
                i => i.FontSize,
                j => j is double && j > ShortcutFactory.MIN_FONT_SIZE);

            result.CollapseAll = CommandFactory.Create(source, settingsFlow, (vmShortcuts, vmSettings) =>
            {
                SetShortcutCategoriesExpanded(vmShortcuts, vmSettings, false);
            });

            result.ExpandAll = CommandFactory.Create(source, settingsFlow, (vmShortcuts, vmSettings) =>
            {
                SetShortcutCategoriesExpanded(vmShortcuts, vmSettings, true);
            });

            result.Print = CommandFactory.Create(source, vmShortcuts =>
            {
                // The lambda reads the shortcutKeyListWindow field when the command runs, not when
                // it is created, so it prints whichever window is open at that moment.
                PrintShortcutKeyList(shortcutKeyListWindow, vmShortcuts);
            });

            result.ResetFavorites = CommandFactory.Create(source, settingsFlow, (vmShortcuts, vmSettings) =>
            {
                ResetShortcutFavorites(vmShortcuts, vmSettings);
            });

            result.DecreaseTextSize = CommandFactory.Create(source, settingsFlow, decreaseTextSizeFlow, (vmShortcuts, vmSettings, textSize) =>
            {
                DecreaseShortcutTextSize(vmShortcuts, vmSettings, textSize);
            });

            result.IncreaseTextSize = CommandFactory.Create(source, settingsFlow, increaseTextSizeFlow, (vmShortcuts, vmSettings, textSize) =>
            {
                IncreaseShortcutTextSize(vmShortcuts, vmSettings, textSize);
            });

            result.ResetTextSize = CommandFactory.Create(source, settingsFlow, (vmShortcuts, vmSettings) =>
            {
                ResetShortcutTextSize(vmShortcuts, vmSettings);
            });

            result.ClearFilter = CommandFactory.Create(source, vmShortcuts =>
            {
                ClearShortcutFilter(vmShortcuts);
            });

            source.Fill(result);

            return result;
        }

        /// <summary>
        /// Pushes changed shortcut settings into the open shortcut list window, one property at a
        /// time. It does nothing when no window is open or its settings are null. A new
        /// ShortcutSettingsViewModel property is not mirrored until a matching assignment is added
        /// here.
        /// </summary>
        private void UpdateShortcutKeyListWindow(
            ShortcutSettingsViewModel shortcutSettingsViewModel)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "UpdateShortcutKeyListWindow");

            try
            {
                var vm = shortcutKeyListWindow?.ShortcutKeyListViewModel.ShortcutSettings;
                if (vm != null)
                {
                    vm.EditingSectionExpanded = shortcutSettingsViewModel.EditingSectionExpanded;
                    vm.FormattingSectionExpanded = shortcutSettingsViewModel.FormattingSectionExpanded;
                    vm.JumpSectionExpanded = shortcutSettingsViewModel.JumpSectionExpanded;
                    vm.PlaybackSectionExpanded = shortcutSettingsViewModel.PlaybackSectionExpanded;
                    vm.NavigationSectionExpanded = shortcutSettingsViewModel.NavigationSectionExpanded;
                    vm.ShortcutType = shortcutSettingsViewModel.ShortcutType;
                    vm.ShowFavorites = shortcutSettingsViewModel.ShowFavorites;
                    vm.FontSize = shortcutSettingsViewModel.FontSize;
                    vm.DisableShortcutsforRepoolAndInvalidate = shortcutSettingsViewModel.DisableShortcutsforRepoolAndInvalidate;
                    vm.AllShortcuts = shortcutSettingsViewModel.AllShortcuts;
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
