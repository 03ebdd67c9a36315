/*
 * Toggles highlighting of PHI terms in the editor and builds the window's ICommand objects by
 * wrapping async handlers in shared runners. OnHighlightPHITerms fetches the term list from a
 * remote service on first use and caches it on the job. It saves the editor draft as RTF, posts it
 * through the service proxy, and polls for the word list. It then loads the words into the editor
 * highlighter under the "PHI" key and flips the view model's highlighted flag. The CreateCommand
 * overloads pair data-flow producers with a handler, route each run through a runner that logs and
 * contains exceptions, and register the command with ActionSubsystem by id.
 */
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Exceptions;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Text;
using System.Threading.Tasks;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow
    : RibbonWindow
    , IAudioPlayerSubsystemSink
    , IConnectionSettingsSubsystemSink
    , IEditorSink
    , IAutoTextListener
    , IFootPedalSubsystemSink
    , IHotKeySubsystemSink
    , IJobSubsystemSink
    , IJumpSubsystemSink
    , IOperationSubsystemSink
    , ISessionSubsystemSink
    , ISettingsSubsystemSink
    , ITransferSubsystemSink
{
    #region Methods

    /// <summary>
    /// Each parameter carries a ProducerBinding naming the subsystem property it is bound to. Each
    /// call switches PHI highlighting on or off. Turning it on with no cached terms needs a service
    /// round trip and polling. Turning it off, or turning it on with terms already cached in
    /// job.HighlightTerms, only reloads the cached words into the highlighter. On success the
    /// IsPHITermsHighlighted flag is inverted. Every early exit after the busy flags are set first
    /// restores IsReprocessing and IsHighlightPHIWordsEnabled, so the button does not stay
    /// disabled.
    /// </summary>
    private async Task OnHighlightPHITerms([ProducerBinding(typeof(SessionSubsystem), nameof(SessionSubsystem.Session))] Session session,
                                           [ProducerBinding(typeof(JobSubsystem), nameof(JobSubsystem.Job))] Job job,
                                           [ProducerBinding(typeof(OperationSubsystem), nameof(OperationSubsystem.Operation))] Operation operation)
    {
        traceSource.TraceEvent(TraceEventType.Information, 0, "Filter PHI terms: invoked");

        // The feature needs both the view-model permission and a service URL on the job. If either
        // is missing, nothing is changed, not even the busy flags.
        if (this.MainWindowViewModel.CanHighlightPHIWords == false || job.FilterPHITermsURL == null)
        {
            traceSource.TraceEvent(TraceEventType.Information, 0, "Filter PHI terms: User not allowed to use highlight PHI terms feature.");
            return;
        }


        // Disables the command and marks the view model busy while the request runs. Each later
        // return path must undo both settings.
        this.MainWindowViewModel.IsHighlightPHIWordsEnabled = false;
        this.MainWindowViewModel.IsReprocessing = true;
        var highlightTermType = "PHI";
        // Creates an empty "PHI" entry on first use so that the indexer reads below cannot throw
        // KeyNotFoundException. The emptiness test further down treats this entry the same as a
        // missing list.
        if (!job.HighlightTerms.ContainsKey(highlightTermType))
        {
            job.HighlightTerms[highlightTermType] = new List<string>();
        }
        // The fetch is only attempted when highlighting is currently off. IsPHITermsHighlighted is
        // nullable, so a null value fails this == false test and skips the fetch. The toggle at
        // the end also leaves null as null.
        if (this.MainWindowViewModel.IsPHITermsHighlighted == false)
        {
            var highlightTerms = job.HighlightTerms[highlightTermType];
            // A cached non-empty list is reused, so only the first enable per job calls the
            // service. Later toggles go straight to reloading the words.
            if (highlightTerms == null || highlightTerms.Count <= 0)
            {
                string draftContent;
                // The editor writes the whole document as RTF into memory, and the draft sent to
                // the service is that RTF text, not plain text.
                using (var stream = new MemoryStream())
                {
                    // UTF8Encoding(true) writes a byte-order mark. StreamReader detects the mark
                    // and strips it from draftContent.
                    await editorControl.SaveDocumentAsync(stream, ContentFormat.RTF, new UTF8Encoding(true));
                    // Saving leaves the stream position at its end. Without rewinding, ReadToEnd
                    // would return an empty string and the method would take the empty-draft exit
                    // below.
                    stream.Seek(0, SeekOrigin.Begin);
                    using (var reader = new StreamReader(stream))
                    {
                        draftContent = reader.ReadToEnd();
                    }
                }
                // An empty or whitespace-only draft has nothing to scan. This path restores the
                // busy flags and returns without calling the service and without toggling
                // IsPHITermsHighlighted.
                if (string.IsNullOrWhiteSpace(draftContent))
                {
                    this.MainWindowViewModel.IsMedicalTermsHighlighted = false;
                    this.MainWindowViewModel.IsReprocessing = false;
                    this.MainWindowViewModel.IsHighlightPHIWordsEnabled = true;
                    return;
                }

                // The request carries the job's client together with the full RTF draft.
                var instaNoteHighlightTermsInfo = new InstaNoteHighlightTermsInfo
                {
                    Client = job.Client,
                    DraftContent = draftContent
                };

                traceSource.TraceEvent(TraceEventType.Information, 0, "Filter PHI terms: Sending request to ServiceBusAPI API.");

                // Everything inside this try, both the post and the polling calls, shares one
                // catch. A failure or cancellation at any point ends in the same restored-flags
                // exit.
                try
                {
                    var proxy = GetProxy();
                    // The job cancellation token is passed to both the post and every poll, so
                    // cancelling the job aborts either step. The resulting exception lands in the
                    // catch below.
                    var cancellationToken = GetJobCancellationToken();
                    var reprocessResult = await proxy.PostFilterPHITermsAsync(job.FilterPHITermsURL, instaNoteHighlightTermsInfo, session.Token, cancellationToken);
                    traceSource.TraceEvent(TraceEventType.Information, 0, "Filter PHI terms: API response received.");

                    // A null post result skips polling entirely without an error status. The flow
                    // then falls through with the still-empty "PHI" list, and the flag is toggled
                    // on with no words highlighted.
                    if (reprocessResult != null)
                    {

                        HighlightWordsContainer result = null;
                        // VOICE_CURSOR_REFRESH_RATE serves as the maximum number of polling
                        // attempts.
                        int retryCount = VOICE_CURSOR_REFRESH_RATE;

                        // Polls the PHITermsURL returned by the post until a container arrives or
                        // the attempts run out. For example, if the second attempt returns data,
                        // the loop makes two calls, posts two status updates and pauses twice,
                        // then exits with result set.
                        for (int i = 0; result == null && i < retryCount; i++)
                        {
                            result = await proxy.GetFilterPHITermsDocumentAsync(reprocessResult.PHITermsURL, session.Token, cancellationToken);
                            OperationSubsystem.UpdateOperationStatus(operation, "Retrieving PHI Terms");
                            // Pauses the current thread for two seconds after every attempt,
                            // including the one that returned data.
                            Thread.Sleep(TimeSpan.FromMilliseconds(2000));
                        }

                        if (result != null)
                        {
                            // Replaces the empty cache entry with the service's word list. Later
                            // toggles on this job read the list from the cache instead of fetching
                            // it again.
                            job.HighlightTerms[highlightTermType] = result.Content.Words;
                            traceSource.TraceEvent(TraceEventType.Information, 0, "PHI Terms retrieved");
                            OperationSubsystem.UpdateOperationStatus(operation, "PHI Terms retrieved successfully.");
                        }
                        else
                        {
                            // Polling ran out of attempts. The busy flags are restored, a retry
                            // message is posted to the operation status, and the highlighted flag
                            // is left unchanged.
                            this.MainWindowViewModel.IsReprocessing = false;
                            this.MainWindowViewModel.IsHighlightPHIWordsEnabled = true;
                            OperationSubsystem.UpdateOperationStatus(operation, "PHI Terms retrieval failed. Please try after some time");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers errors and cancellation from the proxy calls. The flags are restored
                    // and the exception is logged, but it is not rethrown, so the caller only sees
                    // the status message.
                    this.MainWindowViewModel.IsReprocessing = false;
                    this.MainWindowViewModel.IsHighlightPHIWordsEnabled = true;
                    traceSource.TraceEvent(TraceEventType.Error, 0, "PHI Terms retrieval failed: {0}", ex);
                    OperationSubsystem.UpdateOperationStatus(operation, "PHI Terms retrieval failed. Please try after some time");
                    return;
                }
            }
        }
        // Clears the "PHI" highlighter group before re-adding words, so repeated toggles do not
        // pile up duplicate entries.
        editorControl.ClearHighlighterWords(highlightTermType);
        var words = job.HighlightTerms[highlightTermType];
        // A null or empty list adds no words. The flag is still toggled and the visibility set, so
        // an empty result shows as highlighting turned on with nothing marked.
        if (words != null && words.Count > 0)
        {
            traceSource.TraceEvent(TraceEventType.Information, 0, "Filter PHI terms: PHI Terms found.");
            job.HighlightTerms[highlightTermType].ForEach(word => editorControl.AddHighlighterWord(highlightTermType, word));
        }

        // Inverts the state only after the words are in place. The new value decides both the
        // visibility below and, on the next call, whether a fetch is attempted.
        this.MainWindowViewModel.IsPHITermsHighlighted = !this.MainWindowViewModel.IsPHITermsHighlighted;

        // GetValueOrDefault maps a null flag to false, so the highlighter group is hidden in that
        // case.
        editorControl.SetHighlighterVisibility(highlightTermType, this.MainWindowViewModel.IsPHITermsHighlighted.GetValueOrDefault());
        this.MainWindowViewModel.IsHighlightPHIWordsEnabled = true;
        this.MainWindowViewModel.IsReprocessing = false;
    }

    #region Command Runners

    /// <summary>
    /// Runs a command handler that has no Operation. The Start and Stop trace events bracket each
    /// run. Cancellation is logged as a warning and any other exception as an error, and neither is
    /// passed on to the caller.
    /// </summary>
    private async Task __CommandFuncRunnerWithoutOperation(string commandName, Func<Task> func)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "MainWindow command runner for {0}", commandName);
        try
        {
            // Key tips are dismissed before the handler runs, so ribbon key-tip overlays do not
            // stay on screen while the command runs.
            KeyTipService.DismissKeyTips();
            await func();
        }
        catch (OperationCanceledException)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was cancelled.", commandName);
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", commandName, ex);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Runs a handler inside an Operation: it starts the operation, runs the handler, and always
    /// tries to complete the operation before any handler exception is handled. Exceptions are
    /// logged and not passed on, as in the runner without an operation.
    /// </summary>
    private async Task __CommandFuncRunnerWithOperation(string commandName, Func<Operation, Task> func, Operation operation)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "MainWindow command runner with operation for {0}", commandName);
        try
        {
            try
            {
                // The start is not cancellable. StartOperationAsync receives
                // CancellationToken.None whatever the handler later does.
                var operationCancellationToken = CancellationToken.None;
                await OperationSubsystem.StartOperationAsync(operation, operationCancellationToken);
            }
            catch (Exception ex)
            {
                // If the operation cannot start, the handler is never invoked and
                // CompleteOperationAsync is not called. The finally block still writes the Stop
                // trace event.
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} failed because operation could not start: {1}", commandName, ex);
                return;
            }

            // The handler's exception is held back here so that CompleteOperationAsync below runs
            // whether the handler succeeded or failed.
            Exception? funcException = null;
            try
            {
                KeyTipService.DismissKeyTips();
                await func(operation);
            }
            catch (Exception ex)
            {
                funcException = ex;
            }
            try
            {
                // A failure to complete is only logged as a warning. It does not replace a held
                // handler exception, which is still rethrown below.
                await OperationSubsystem.CompleteOperationAsync(operation);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} failed because operation could not be completed: {1}", commandName, ex);
            }

            if (funcException != null)
            {
                // Rethrows the held exception into the outer catches. There an
                // OperationCanceledException is logged as a cancellation warning and anything else
                // as an error.
                throw funcException;
            }
        }
        catch (OperationCanceledException)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "{0} was cancelled.", commandName);
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", commandName, ex);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    #endregion Command Runners

    #region        CreateCommand

    /// <summary>
    /// Each factory below follows the same pattern. It wraps the handler in a runner, builds the
    /// command, hands the command to ActionSubsystem.TryOverrideCommandForAction under commandId,
    /// and returns it. commandId is also the name written to the trace log. This overload uses
    /// ActionCommand and ignores the command parameter.
    /// </summary>
    private ICommand CreateCommand(string commandId, Func<Task> func)
    {
        var command = new ActionCommand(async o => await __CommandFuncRunnerWithoutOperation(commandId, func));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Same as CreateCommand without flows, except the command parameter o received by
    /// ActionCommand is forwarded to the handler.
    /// </summary>
    private ICommand CreateCommandWithParameter(string commandId, Func<object, Task> func)
    {
        var command = new ActionCommand(async o => await __CommandFuncRunnerWithoutOperation(commandId, () => func(o)));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// CommandFactory.Create receives the flow and an Action of the flow's value. Because the async
    /// lambda is typed as Action, the factory cannot await it. Exceptions from the handler are
    /// caught inside the runner and do not reach the factory.
    /// </summary>
    private ICommand CreateCommand<P0>(string commandId,
                                    IFlow<P0> flow0,
                                    Func<P0, Task> func)
    {
        Action<P0> action = async p0 => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0));
        var command = CommandFactory.Create(flow0, action);
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Two-flow variant of the runner without an operation. The flow values reach the handler in
    /// the same order as the flows are passed.
    /// </summary>
    private ICommand CreateCommand<P0, P1>(string commandId,
                                            IFlow<P0> flow0,
                                            IFlow<P1> flow1,
                                            Func<P0, P1, Task> func)
    {
        Action<P0, P1> action = async (p0, p1) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1));
        var command = CommandFactory.Create(flow0, flow1, action);
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Three-flow variant. flow0 to flow2 supply p0 to p2 for the handler, in order, through the
    /// runner without an operation.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2>(string commandId,
                                                IFlow<P0> flow0,
                                                IFlow<P1> flow1,
                                                IFlow<P2> flow2,
                                                Func<P0, P1, P2, Task> func)
    {
        Action<P0, P1, P2> action = async (p0, p1, p2) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, p2));
        var command = CommandFactory.Create(flow0, flow1, flow2, action);
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Four-flow variant, the largest without an Operation. Any failure in the handler is logged by
    /// the runner and not rethrown.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2, P3>(string commandId,
                                                    IFlow<P0> flow0,
                                                    IFlow<P1> flow1,
                                                    IFlow<P2> flow2,
                                                    IFlow<P3> flow3,
                                                    Func<P0, P1, P2, P3, Task> func)
    {
        Action<P0, P1, P2, P3> action = async (p0, p1, p2, p3) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, p2, p3));
        var command = CommandFactory.Create(flow0, flow1, flow2, flow3, action);
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Operation-aware variant. The operation passed here is captured once and reused for every run
    /// of the command. The handler receives the flow value followed by that operation, which is
    /// started before and completed after each run.
    /// </summary>
    private ICommand CreateCommand<P0>(string commandId,
                                    IFlow<P0> producer0,
                                    Func<P0, Operation, Task> func,
                                    Operation operation)
    {
        var command = CommandFactory.Create(producer0, async p0 => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Two producers plus the captured operation. The handler receives p0, p1, then the operation.
    /// </summary>
    private ICommand CreateCommand<P0, P1>(string commandId,
                                            IFlow<P0> producer0,
                                            IFlow<P1> producer1,
                                            Func<P0, P1, Operation, Task> func,
                                            Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, async (p0, p1) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Three producers. The operation is appended after the producer values when the handler is
    /// invoked.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2>(string commandId,
                                                IFlow<P0> producer0,
                                                IFlow<P1> producer1,
                                                IFlow<P2> producer2,
                                                Func<P0, P1, P2, Operation, Task> func,
                                                Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, async (p0, p1, p2) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Four producers with the shared operation. As in all operation variants, the operation runner
    /// is what starts and completes the operation.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2, P3>(string commandId,
                                                    IFlow<P0> producer0,
                                                    IFlow<P1> producer1,
                                                    IFlow<P2> producer2,
                                                    IFlow<P3> producer3,
                                                    Func<P0, P1, P2, P3, Operation, Task> func,
                                                    Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, producer3, async (p0, p1, p2, p3) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Five producers. The producer values are forwarded in order, followed by the captured
    /// operation.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2, P3, P4>(string commandId,
                                                        IFlow<P0> producer0,
                                                        IFlow<P1> producer1,
                                                        IFlow<P2> producer2,
                                                        IFlow<P3> producer3,
                                                        IFlow<P4> producer4,
                                                        Func<P0, P1, P2, P3, P4, Operation, Task> func,
                                                        Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, producer3, producer4, async (p0, p1, p2, p3, p4) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Six producers. This differs only in arity from the other operation-aware overloads.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2, P3, P4, P5>(string commandId,
                                                            IFlow<P0> producer0,
                                                            IFlow<P1> producer1,
                                                            IFlow<P2> producer2,
                                                            IFlow<P3> producer3,
                                                            IFlow<P4> producer4,
                                                            IFlow<P5> producer5,
                                                            Func<P0, P1, P2, P3, P4, P5, Operation, Task> func,
                                                            Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, producer3, producer4, producer5, async (p0, p1, p2, p3, p4, p5) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Seven producers with the shared operation appended last.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2, P3, P4, P5, P6>(string commandId,
                                                                IFlow<P0> producer0,
                                                                IFlow<P1> producer1,
                                                                IFlow<P2> producer2,
                                                                IFlow<P3> producer3,
                                                                IFlow<P4> producer4,
                                                                IFlow<P5> producer5,
                                                                IFlow<P6> producer6,
                                                                Func<P0, P1, P2, P3, P4, P5, P6, Operation, Task> func,
                                                                Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, producer3, producer4, producer5, producer6, async (p0, p1, p2, p3, p4, p5, p6) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, p6, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Eight producers, the largest operation-aware overload here. Its wiring is the same as the
    /// smaller ones.
    /// </summary>
    private ICommand CreateCommand<P0, P1, P2, P3, P4, P5, P6, P7>(string commandId,
                                                                    IFlow<P0> producer0,
                                                                    IFlow<P1> producer1,
                                                                    IFlow<P2> producer2,
                                                                    IFlow<P3> producer3,
                                                                    IFlow<P4> producer4,
                                                                    IFlow<P5> producer5,
                                                                    IFlow<P6> producer6,
                                                                    IFlow<P7> producer7,
                                                                    Func<P0, P1, P2, P3, P4, P5, P6, P7, Operation, Task> func,
                                                                    Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, producer3, producer4, producer5, producer6, producer7, async (p0, p1, p2, p3, p4, p5, p6, p7) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, p4, p5, p6, p7, op), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    #endregion     CreateCommand

    #region        CreateCommandWithParameter

    /// <summary>
    /// CommandFactory supplies the command parameter o first and the producer value second. The
    /// handler receives them the other way round, with the producer value first and o last. o may
    /// be null.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0>(string commandId,
                                                    IFlow<P0> producer0,
                                                    Func<P0, object?, Task> func)
    {
        var command = CommandFactory.Create(producer0, async (o, p0) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, o)));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Two producers plus the command parameter. The handler receives p0 and p1, then o.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0, P1>(string commandId,
                                                        IFlow<P0> producer0,
                                                        IFlow<P1> producer1,
                                                        Func<P0, P1, object?, Task> func)
    {
        var command = CommandFactory.Create(producer0, producer1, async (o, p0, p1) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, o)));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Three producers. The command parameter is moved from first position in the factory delegate
    /// to last position for the handler.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0, P1, P2>(string commandId,
                                                            IFlow<P0> producer0,
                                                            IFlow<P1> producer1,
                                                            IFlow<P2> producer2,
                                                            Func<P0, P1, P2, object?, Task> func)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2,
                                                async (o, p0, p1, p2) => await __CommandFuncRunnerWithoutOperation(commandId, () => func(p0, p1, p2, o)));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Parameter-aware and operation-aware at once. The handler's arguments are ordered as producer
    /// value, then the captured operation, then the command parameter o.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0>(string commandId,
                                                    IFlow<P0> producer0,
                                                    Func<P0, Operation, object?, Task> func,
                                                    Operation operation)
    {
        var command = CommandFactory.Create(producer0,
                                                async (o, p0) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, op, o), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Two producers. The handler receives p0, p1, the operation, and finally o.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0, P1>(string commandId,
                                                        IFlow<P0> producer0,
                                                        IFlow<P1> producer1,
                                                        Func<P0, P1, Operation, object?, Task> func,
                                                        Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1,
                                                async (o, p0, p1) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, op, o), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Three producers. The ordering stays producer values, operation, then command parameter.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0, P1, P2>(string commandId,
                                                            IFlow<P0> producer0,
                                                            IFlow<P1> producer1,
                                                            IFlow<P2> producer2,
                                                            Func<P0, P1, P2, Operation, object?, Task> func,
                                                            Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2,
                                                async (o, p0, p1, p2) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, op, o), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    /// <summary>
    /// Four producers, the largest parameter-aware overload. The command parameter is still the
    /// last argument, after the shared operation.
    /// </summary>
    private ICommand CreateCommandWithParameter<P0, P1, P2, P3>(string commandId,
                                                                IFlow<P0> producer0,
                                                                IFlow<P1> producer1,
                                                                IFlow<P2> producer2,
                                                                IFlow<P3> producer3,
                                                                Func<P0, P1, P2, P3, Operation, object?, Task> func,
                                                                Operation operation)
    {
        var command = CommandFactory.Create(producer0, producer1, producer2, producer3,
                                                async (o, p0, p1, p2, p3) => await __CommandFuncRunnerWithOperation(commandId, op => func(p0, p1, p2, p3, op, o), operation));
        ActionSubsystem.TryOverrideCommandForAction(commandId, command);
        return command;
    }

    #endregion     CreateCommandWithParameter
    #endregion Methods
}
