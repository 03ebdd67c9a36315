/*
 * Implements the main window's callbacks for the editor, foot pedal, hot key, job-save and jump
 * subsystems, turning device, key and editor events into view-model commands and status messages.
 * Most handlers write Start and Stop trace events around their body, log exceptions and post a
 * short status line through the operation subsystem instead of letting errors escape. Foot pedal
 * handling shares one field, pedalPressedCancellationTokenSource: PressedButton creates it and
 * starts a polling loop that repeats rewind or fast-forward, and ReleasedButton or the next press
 * cancels it. SaveJobToDiskAsync gathers editor, activity and playback state into the job, then
 * persists the job and database and refreshes the available-jobs list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

using Solridex.BenchmarkKb;
using Solridex.Editor.Common;
using Solridex.Editor.Common.CDA;
using Solridex.Editor.Common.VoiceCursor;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.Activity;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main.FieldVisitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;

using HtmlAgilityPack;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow :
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
    #region IEditor Sink
    /// <summary>
    /// Logs the full exception, posts a status line and then shows a modal warning box, so this
    /// call blocks until the user dismisses it; the box's result is discarded.
    /// </summary>
    public void OnException(IEditor sender, Exception exception)
    {
        traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Editor Exception: {0}", exception);
        OperationSubsystem.UpdateStatus("Editor Error has occurred.");
        _ = MessageBox.Show("An editor error has occurred.", "Editor Error", MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    public void OnSpellCheck(IEditor editor)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(OnSpellCheck));
        try
        {
            // The spell check is queued on the dispatcher rather than awaited, so this method
            // returns at once and its Stop trace is written before the check finishes; errors from
            // the check are caught inside the lambda because the outer try has already exited.
            _ = Dispatcher.InvokeAsync(async () =>
            {
                try
                {
                    await SpellcheckFactory.SpellCheckAsync(editorControl, this);
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in OnSpellCheck: {0}", exc);
                    OperationSubsystem.UpdateStatus("Unable to Execute Spellcheck.");
                }
            });
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// A double-click on a voice cursor fragment moves audio playback to that fragment; any failure
    /// becomes a status message rather than an exception.
    /// </summary>
    public void OnVoiceCursorFragmentDoubleClick(IEditor? sender, VoiceCursorFragment voiceCursorFragment)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(OnVoiceCursorFragmentDoubleClick));
        try
        {
            MovePlaybackToCursor(voiceCursorFragment);
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in OnVoiceCursorFragmentDoubleClick: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Move Playback To Cursor.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// The body is empty, so clicking a CDA section title causes no action in this window.
    /// </summary>
    public void OnCdaSectionTitleClick(IEditor sender, CDASection section, TimeSpan? sectionStartTime, TimeSpan? sectionEndTime)
    {
    }
    #endregion

    #region IFootPedalSubsystemSink
    /// <summary>
    /// Only a device whose configured entry has null DeviceButtonMappings is treated as new; for it
    /// a view model is built and UnconfiguredDeviceConnectedAsync is queued on the dispatcher,
    /// while devices that already have mappings pass through with no action.
    /// </summary>
    public void DeviceConnected(Device device)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(DeviceConnected));
        try
        {
            // Check if we've seen this device before
            if (SettingsSubsystem.GetConfiguredFootPedal(device.Id).DeviceButtonMappings is null)
            {
                CancellationTokenSource cts = new();
                CancellationToken cancellationToken = cts.Token;
                FootPedalViewModel footPedal = ViewModelFactory.CreateFootPedalViewModel(device);
                // InvokeAsync only queues the async work, so DeviceConnected returns once the work
                // is scheduled, not when it completes.
                _ = Dispatcher.InvokeAsync(() =>
                {
                    return UnconfiguredDeviceConnectedAsync(footPedal, cancellationToken);
                });
            }
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in DeviceConnected: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Connect Foot Pedal.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// Disconnection only posts a status message; a running release-wait loop is not touched here
    /// and ends only when its token is cancelled or the button lookup fails.
    /// </summary>
    public void DeviceDisconnected(Device device)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(DeviceDisconnected));
        try
        {
            OperationSubsystem.UpdateStatus("FootPedal Disconnected.");
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in DeviceDisconnected: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Disconnect Foot Pedal.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// Guards run in order: ignore when the app is inactive and global pedals are off, when media
    /// controls are unavailable, or while a pedal is being configured. Play acts as a toggle or as
    /// hold-to-play depending on UseToggleForFootPedalPlay; Rewind and Forward run once now and
    /// then repeat while held.
    /// </summary>
    public void PressedButton(Device device, string button)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(PressedButton));
        try
        {
            // For example, app inactive with UseGlobalFootPedals false returns here; app inactive
            // with it true continues, as does any press while the app is active.
            if (!ApplicationState.IsActive && !MainWindowViewModel.UseGlobalFootPedals)
            {
                // We don't always want to use the global foot pedals
                return;
            }

            if (!AudioPlayerSubsystem.CanUseMediaControls)
            {
                // Job not available to use media controls
                return;
            }

            if (FootPedalSubsystem.IsConfiguringFootPedal)
            {
                // Don't execute any foot pedal actions while config in progress
                return;
            }

            // The previous press's source is cancelled and replaced before the mapping check, so
            // even a press of an unmapped button stops any running repeat loop, and at most one
            // loop is tied to the field.
            CancellationTokenSource cts = new();
            if (pedalPressedCancellationTokenSource is not null)
            {
                pedalPressedCancellationTokenSource.Cancel();
                pedalPressedCancellationTokenSource = null;
            }
            pedalPressedCancellationTokenSource = cts;

            // GetConfiguredFootPedalAction may give no action; the negated type pattern both
            // rejects that case and binds the action for the switch.
            if (SettingsSubsystem.GetConfiguredFootPedalAction(device.Id, button) is not FootPedalAction action)
            {
                // Button has not been configured, ignore it
                return;
            }

            ICommand command;
            bool waitForRelease;
            switch (action)
            {
                // This guarded case is tested before the plain Play case, so in toggle mode a
                // Playing state sends Pause and any other state sends Play, with no release wait.
                case FootPedalAction.Play when
                    MainWindowViewModel.UseToggleForFootPedalPlay:
                    {
                        command = AudioPlayerSubsystem.GetPlaybackState() is Solridex.Audio.MediaPlayerState.Playing
                        ? MainWindowViewModel.Pause
                        : MainWindowViewModel.Play;
                        waitForRelease = false;
                        break;
                    }
                // Without toggle mode Play is hold-to-play: it starts here and ReleasedButton
                // sends Pause.
                case FootPedalAction.Play:
                    {
                        waitForRelease = true;
                        command = MainWindowViewModel.Play;
                        break;
                    }
                case FootPedalAction.Rewind:
                    {
                        waitForRelease = true;
                        command = MainWindowViewModel.Rewind;
                        break;
                    }
                case FootPedalAction.Forward:
                    {
                        waitForRelease = true;
                        command = MainWindowViewModel.FastForward;
                        break;
                    }
                // Any other configured action returns without executing a command.
                default:
                    return;
            }

            // Execute the command
            command.Execute(null);
            
            // Should we wait for the button to be released before commanding stop?
            if (waitForRelease)
            {
                // Ensure UI thread
                _ = Dispatcher.InvokeAsync(() =>
                {
                    // The lambda captures this press's own cts token, so the loop stops when this
                    // source is cancelled even though the field may already hold a newer one.
                    return WaitForButtonReleaseAsync(device, button, cts.Token);
                });
            }
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in PressedButton: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Execute Foot Pedal Command.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// Polls every 250 ms until the token is cancelled, re-reading the mapping on each tick, so a
    /// remapped or cleared button changes or ends the repeat. Rewind and Forward run again on each
    /// tick; Play only keeps the loop alive. For example, Rewind held about 1.1 s runs once from
    /// PressedButton plus at 250, 500, 750 and 1000 ms.
    /// </summary>
    private async Task WaitForButtonReleaseAsync(Device device, string button, CancellationToken cancellationToken)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(WaitForButtonReleaseAsync));
        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Task.Delay with the token throws when cancelled, and the explicit check also
                // covers cancellation that lands just as the delay completes, so no command runs
                // after release.
                await Task.Delay(250, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                // A button with no mapping ends the loop without running anything further.
                if (SettingsSubsystem.GetConfiguredFootPedalAction(device.Id, button)
                    is not FootPedalAction action)
                {
                    // Button not mapped
                    break;
                }

                switch (action)
                {
                    case FootPedalAction.Play:
                        {
                            break;
                        }
                    case FootPedalAction.Rewind:
                        {
                            MainWindowViewModel.Rewind.Execute(null);
                            break;
                        }
                    case FootPedalAction.Forward:
                        {
                            MainWindowViewModel.FastForward.Execute(null);
                            break;
                        }
                    default:
                        break;
                }
                // Button is still pressed
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exc)
        {
            // Cancellation is the normal exit on release and is swallowed by the catch above; only
            // other exceptions reach this log and status line.
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in WaitForButtonReleaseAsync: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Execute Foot Pedal Command.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// Unlike PressedButton, this only skips while configuring, so a release always stops the
    /// repeat loop even when the app is inactive or media controls are unavailable.
    /// </summary>
    public void ReleasedButton(Device device, string button)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(ReleasedButton));
        try
        {
            if (FootPedalSubsystem.IsConfiguringFootPedal)
            {
                // Don't execute any foot pedal actions while config in progress
                return;
            }

            // Cancelling before the mapping check means a release of any button, mapped or not,
            // ends the current loop.
            if (pedalPressedCancellationTokenSource is not null)
            {
                pedalPressedCancellationTokenSource.Cancel();
                pedalPressedCancellationTokenSource = null;
            }

            if (SettingsSubsystem.GetConfiguredFootPedalAction(device.Id, button) is not FootPedalAction action)
            {
                // Button has not been configured, ignore it
                return;
            }

            // Only hold-to-play pauses on release; in toggle mode releasing Play does nothing, and
            // releasing Rewind or Forward only stops their repeat loop.
            if (action is FootPedalAction.Play &&
                            !MainWindowViewModel.UseToggleForFootPedalPlay)
            {
                MainWindowViewModel.Pause.Execute(null);
            }
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in ReleasedButton: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Execute Foot Pedal Command.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }
    /// <summary>
    /// The catch covers a failure in the status update itself; it logs that and tries the same
    /// status message once more.
    /// </summary>
    public void DeviceEnumerationError(Exception exc)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(DeviceEnumerationError));
        try
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "DeviceEnumerationError: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Update Devices.");
        }
        catch (Exception localExc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in DeviceEnumerationError: {0}", localExc);
            OperationSubsystem.UpdateStatus("Unable to Update Devices.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }
    /// <summary>
    /// Logs the device error and posts a status message, with the same single retry of the status
    /// line if that first update throws.
    /// </summary>
    public void DeviceError(Device device, Exception exc)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(DeviceError));
        try
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "DeviceError: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Connect Device.");
        }
        catch (Exception localExc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in DeviceError: {0}", localExc);
            OperationSubsystem.UpdateStatus("Unable to Connect Device.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }
    #endregion

    #region IHotKeySubsystemSink
    /// <summary>
    /// Only the gesture's Key is matched, so modifiers are not examined and keys outside F1 to F12
    /// are ignored. This method has no catch of its own, so exceptions reach the caller, which for
    /// hot keys is OnHotKey.
    /// </summary>
    public void SendKey(KeyGesture keyGesture)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(SendKey));
        try
        {
            FunctionKeysViewModel functionKeys = MainWindowViewModel.FunctionKeys;
            ActionViewModel action;
            switch (keyGesture.Key)
            {
                case Key.F1: action = functionKeys.F1; break;
                case Key.F2: action = functionKeys.F2; break;
                case Key.F3: action = functionKeys.F3; break;
                case Key.F4: action = functionKeys.F4; break;
                case Key.F5: action = functionKeys.F5; break;
                case Key.F6: action = functionKeys.F6; break;
                case Key.F7: action = functionKeys.F7; break;
                case Key.F8: action = functionKeys.F8; break;
                case Key.F9: action = functionKeys.F9; break;
                case Key.F10: action = functionKeys.F10; break;
                case Key.F11: action = functionKeys.F11; break;
                case Key.F12: action = functionKeys.F12; break;
                default: return;
            }

            // Skips actions not marked as valid hot keys and those with no command, since the type
            // test is false for null.
            if (!action.IsValidHotKey || action.Command is not ICommand)
            {
                return;
            }


            // CanExecute is always checked first, so a disabled command is a no-op; a
            // RoutedCommand is given this window as its target so it can find command bindings,
            // while other commands run through their own delegate.
            ICommand command = action.Command;
            // We always want to respect CanExecute state for HotKeys.

            if (command is RoutedCommand routedCommand)
            {
                // If this is a RoutedCommand, execute it with a valid IInputElement.
                if (routedCommand.CanExecute(null, this))
                    routedCommand.Execute(null, this);
            }
            else if (command.CanExecute(null))
            {
                // Otherwise, just execute its associated delegate.
                command.Execute(null);
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// Wraps SendKey so any failure becomes a logged error and status message instead of escaping
    /// to the hot key subsystem.
    /// </summary>
    void IHotKeySubsystemSink.OnHotKey(KeyGesture keyGesture)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, "OnHotKey: {0}", keyGesture.Key);
        try
        {
            SendKey(keyGesture);
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in OnHotKey: {0}", exc);
            OperationSubsystem.UpdateStatus("Unable to Execute Hot Key.");
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    /// <summary>
    /// Gives the hot key subsystem the window's Win32 source; the as cast yields null if the window
    /// has no presentation source yet, or if it is not an HwndSource.
    /// </summary>
    HwndSource IHotKeySubsystemSink.hwndSource => PresentationSource.FromVisual(this) as HwndSource;

    /// <summary>
    /// Hot key failures are only logged as warnings; no status message is shown.
    /// </summary>
    void IHotKeySubsystemSink.OnHotKeyFailed()
    {
        traceSource.TraceEvent(TraceEventType.Warning, (int)LogEvent.UIEvent, "OnHotKeyFailed");
    }

    /// <summary>
    /// The key's display string is included in the warning so the failed registration can be
    /// identified.
    /// </summary>
    void IHotKeySubsystemSink.OnRegisterHotKeyFailed(KeyGesture key)
    {
        traceSource.TraceEvent(TraceEventType.Warning, (int)LogEvent.UIEvent, "OnRegisterHotKeyFailed: {0}", key.DisplayString);
    }

    /// <summary>
    /// Unlike the register case, the key is not included in this warning.
    /// </summary>
    void IHotKeySubsystemSink.OnUnregisterHotKeyFailed(KeyGesture key)
    {
        traceSource.TraceEvent(TraceEventType.Warning, (int)LogEvent.UIEvent, "OnUnregisterHotKeyFailed");
    }
    #endregion

    #region IJobSubsystemSink
    /// <summary>
    /// Returns quietly after logging if the job is being uploaded or is no longer held by the job
    /// subsystem, but throws when the header configuration is missing. There is no catch, so that
    /// and any later failure reach the caller. Steps run in order: QA ratings, editor flags,
    /// activity times, playback flags, choice validation, header settings, document, storage, list
    /// refresh, database save.
    /// </summary>
    private async Task SaveJobToDiskAsync(Job job)
    {
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(SaveJobToDiskAsync));
        try
        {
            if (TransferSubsystem.IsUploadingJob(job))
            {
                traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Attempted to save job while being transferred.");
                return;
            }

            if (!JobSubsystem.ContainsJob(job))
            {
                traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Attempted to save job that is no longer available.");
                return;
            }

            if (!DatabaseSubsystem.TryGetHeaderConfigurationContainer(job.HeaderConfiguration, out HeaderConfigurationContainer headerConfigurationContainer))
            {
                traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Unable to retrieve header configuration");
                throw new InvalidOperationException("Missing Header Configuration");
            }

            // Update Job Settings
            // Need to do this so that if the job is presently playing audio
            // The loss of time played won't be lost should the app or browser be shutdown
            // without first stopping the audio playback (and changing job state)
            // An app/browser crash would perform no other operation to update these values
            // before the form was potentially left in an inaccurate state.
            SyncQARatings(job);

            // IsModified is sticky: a dirty editor sets it to true, while a clean editor keeps
            // whatever value the job already had.
            job.HasTranscription = editorControl.HasVisibleContent;
            job.IsModified = editorControl.IsDirty ? true : job.IsModified;

            // When no stats are returned, a new default instance is used, so the job's three time
            // values are overwritten with its defaults.
            ActivityTimerStats activityTimerStats = ActivitySubsystem.GetActivityTimerStats() ?? new();
            job.InitialIdleTime = activityTimerStats.InitialIdleTime;
            job.TotalIdleTime = activityTimerStats.TotalIdleTime;
            job.TotalActiveTime = activityTimerStats.TotalActiveTime;

            traceSource.TraceEvent(TraceEventType.Information, (int)LogEvent.DataExchange, "Activity Updated for {0}", job.LocalId);
            traceSource.TraceEvent(TraceEventType.Information, (int)LogEvent.DataExchange, "Active Time: {0} for {1}", job.TotalActiveTime, job.LocalId);
            traceSource.TraceEvent(TraceEventType.Information, (int)LogEvent.DataExchange, "Initial Idle Time: {0} for {1}", job.InitialIdleTime, job.LocalId);
            traceSource.TraceEvent(TraceEventType.Information, (int)LogEvent.DataExchange, "Total Idle Time: {0} for {1}", job.TotalIdleTime, job.LocalId);

            // A one-millisecond margin used by both playback checks below.
            TimeSpan threshold = TimeSpan.FromMilliseconds(1);
            // True stays true; otherwise a missing or zero length gives null (unknown), and a max
            // position above 1 ms gives true. For example, with length 30 s, a max position of 0.5
            // ms gives false and 2 ms gives true; a stored false can become null if the length is
            // zero.
            job.AudioPlayed = job.AudioPlayed switch
            {
                // If we know the audio has been played for this job,
                // don't bother checking if we know otherwise
                true => true,
                _ => job.DictationLength.GetValueOrDefault(TimeSpan.Zero) switch
                {
                    // If the dictation has no length, we don't know if playback occurred
                    TimeSpan z when z == TimeSpan.Zero => null,
                    _ => job.DictationMaxPlaybackPosition.GetValueOrDefault(TimeSpan.Zero) switch
                    {
                        TimeSpan x when x > threshold => true,
                        _ => false
                    }
                }
            };
            // Fully played means the max position is within 1 ms of the end. For example, with
            // length 60 s, 59.9995 s is at least 59.999 s and gives true, while 59.5 s gives
            // false; reading Length.Value is reached only when the default-filled length is
            // nonzero, so a value is present.
            job.AudioPlayedFully = job.AudioPlayedFully switch
            {
                // If we know the audio has been played for this job,
                // don't bother checking if we know otherwise
                true => true,
                _ => job.DictationLength.GetValueOrDefault(TimeSpan.Zero) switch
                {
                    // If the dictation has no length, we don't know if playback occurred
                    TimeSpan z when z == TimeSpan.Zero => null,
                    _ => job.DictationMaxPlaybackPosition.GetValueOrDefault(TimeSpan.Zero) switch
                    {
                        TimeSpan x when x >= job.DictationLength.Value - threshold => true,
                        _ => false
                    }
                }
            };
            
            // The visitor is applied only to demographic controls that have at least one choice;
            // the bool each call returns is discarded.
            ChoiceValidationFieldVisitor fieldVisitor = new(job);
            foreach (DemographicControl control in headerConfigurationContainer.Model.Demographics.Controls.Where(i => i.Choices is not null && i.Choices.Count > 0))
            {
                _ = control.Field.ApplyVisitor<bool, DemographicControl>(fieldVisitor, control);
            }

            // Save Header Configuration Settings
            SaveHeaderConfigurationSettings(headerConfigurationContainer);

            // Save editor data to job
            using MemoryStream memoryStream = new();
            // The document is written as UTF-8 with a byte order mark, and the stream must be
            // rewound before the job reads it, or LoadDocumentAsync would start at the end.
            await editorControl.SaveDocumentAsync(memoryStream, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true));

            // Reset memory stream so editor can read if necessary
            _ = memoryStream.Seek(0, SeekOrigin.Begin);

            // The job now holds the serialized editor content, so later storage and database saves
            // include it.
            await job.LoadDocumentAsync(memoryStream);

            // Throws if there is no current session, after the document has already been loaded
            // into the job but before anything is stored.
            Session session = SessionSubsystem.GetCurrentSession()
                    ?? throw new InvalidOperationException("Attempt to save job to disk without an active session");

            // Save Job to Database
            if (CanKeepJobLocal(job))
            {
                // The job is written to local storage only when CanKeepJobLocal allows it; the
                // list refresh and database save below run either way.
                await StorageSubsystem.SaveJobForSessionAsync(job, session);
            }

            foreach (AvailableJobViewModel x in MainWindowViewModel.AvailableJobs)
            {
                // Each available-job view model is refreshed so the list reflects the state just
                // saved, before the database is saved.
                ViewModelFactory.RefreshAvailableJobViewModel(x, JobSubsystem, DatabaseSubsystem, TransferSubsystem, TrainingSubsystem,
                    MainWindowViewModel.ShowDocumentTypesByDescription);
            }
            // Save Database
            await DatabaseSubsystem.SaveAsync();
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }

    #endregion
    #region IJumpSubsystemSink
    /// <summary>
    /// Scrolls the specified job into view in the available jobs list.
    /// </summary>
    /// <param name="job">Job to scroll into view</param>
    public void ScrollAvailableJobIntoView(Job job)
    {
        // Matches by LocalId; a null job or one not in the list does nothing, and errors are only
        // logged, with no status message.
        traceSource.TraceEvent(TraceEventType.Start, (int)LogEvent.UIEvent, nameof(ScrollAvailableJobIntoView));
        try
        {
            if (job is not null)
            {
                AvailableJobViewModel? localJob = MainWindowViewModel.AvailableJobs.FirstOrDefault(i => i.LocalId == job.LocalId);
                if (localJob is not null)
                {
                    jobsDataGridControl.ScrollIntoView(localJob);
                }
            }
        }
        catch (Exception exc)
        {
            traceSource.TraceEvent(TraceEventType.Error, (int)LogEvent.Error, "Exception in ScrollAvailableJobIntoView: {0}", exc);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, (int)LogEvent.UIEvent);
        }
    }
    #endregion
}
