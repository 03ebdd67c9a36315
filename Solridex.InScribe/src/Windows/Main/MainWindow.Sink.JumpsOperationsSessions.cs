/*
 * Handles four kinds of notification for the main window: jump navigation, operation status
 * display, session start and close, and settings load and save. In SelectTargetAsync, the first
 * identifier in a chain picks a UI region, and a second identifier, where used, picks an item
 * inside it. The operation status text is animated through one controllable storyboard kept in
 * _operationStoryboard. Starting an operation shows a pulsing description, a status update swaps
 * in a timed message, and completion fades out whatever is left. _operationDidReplacePulsingText
 * connects the update path to the completion path. Session start loads permissions, jobs, zoom,
 * hot keys and timers into the view model, and CloseSessionAsync undoes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Media.Animation;
using Solridex.BenchmarkKb;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems;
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
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Training;
using HtmlAgilityPack;
using Telerik.Windows.Controls;


using Settings = Solridex.InScribe.Subsystems.Settings;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow
{

    public async Task SelectTargetAsync( IEnumerable<string> identifierChain )
    {
        traceSource.TraceEvent( TraceEventType.Start, 0, "SelectTargetAsync" );
        try
        {
            // An empty chain returns at once and does nothing, but the finally block still writes
            // the Stop trace.
            var identifier = identifierChain.FirstOrDefault();
            if ( identifier == null )
                return;
            // Identifiers are matched exactly and with case. Anything not listed only logs a
            // warning in the default branch.
            switch ( identifier )
            {
                case "Editor":
                    editorControl.Focus();
                    break;
                case "Demographics Tab":
                    Demographics_TabItem.IsSelected = true;
                    var lastIdentifier = identifierChain.Skip( 1 ).FirstOrDefault();
                    if ( lastIdentifier == null )
                        return;
                    // The second identifier is compared with each target's KeyChar as a string, so
                    // "3" matches the target whose KeyChar is '3'. If nothing matches, the tab
                    // stays selected and focus does not move.
                    var jumpTarget = demographicsControlJumpTargets.FirstOrDefault( dcr => dcr.KeyChar.ToString() == lastIdentifier );
                    if ( jumpTarget == null )
                        return;
                    jumpTarget.UIElement.Focus();
                    break;
                case "Orders Tab":
                    // The Orders tab works in two phases. While no child targets exist, the call
                    // selects the tab and builds them. Once targets exist, later calls read the
                    // second identifier as a 1-based item number and scroll to that item.
                    if (ordersPanelJumpTarget.ChildTargets.Count == 0)
                    {
                        Orders_TabItem.IsSelected = true;
                        // Forcing layout after selecting the tab lets the list generate item
                        // containers. ContainerFromIndex returns null for items that have no
                        // container yet, and those items get no target.
                        Orders_TabItem.UpdateLayout();
                        for (int i = 0; i <= 8 && i < OrdersListBox.Items.Count; i++)
                        {
                            // Keys run from '1' to '9' for indexes 0 to 8, so at most nine orders
                            // get a key. For example, index 0 gives '1' and index 8 gives '9'.
                            char keyChar = (char)('1' + i);
                            var container = OrdersListBox.ItemContainerGenerator.ContainerFromIndex(i);
                            if (container is not null)
                            {
                                var newJumpTarget = new JumpTarget(keyChar, keyChar.ToString(), (UIElement)container);
                                ordersPanelJumpTarget.ChildTargets.Add(newJumpTarget);
                            }
                        }
                        // The 10 ms await yields to the dispatcher after the targets are built and
                        // before control returns to the caller.
                        await Task.Delay(10);
                    }
                    else
                    {
                        lastIdentifier = identifierChain.Skip( 1 ).FirstOrDefault();
                        if ( lastIdentifier == null )
                            return;
                        // A number like "2" gives index 1. int.Parse throws on text that is not a
                        // number, and that exception is not caught in this branch. An out-of-range
                        // number returns silently.
                        var index = int.Parse( lastIdentifier ) - 1;
                        if ( index < 0 || index >= OrdersListBox.Items.Count )
                            return;
                        var item = OrdersListBox.Items[ index ];
                        OrdersListBox.ScrollIntoView( item );
                    }
                    break;
                case "Orders Grid":
                    // The grid gets focus before the index is read. So a missing or out-of-range
                    // second identifier still leaves the grid focused, with no row selected.
                    OrdersGrid.Focus();
                    lastIdentifier = identifierChain.Skip( 1 ).FirstOrDefault();
                    if ( lastIdentifier == null )
                        return;
                    var gridIndex = int.Parse( lastIdentifier ) - 1;
                    if ( gridIndex < 0 || gridIndex >= OrdersGrid.Items.Count )
                        return;
                    // The 1-based number picks the row. For example, "3" scrolls to, selects and
                    // focuses the third item.
                    var gridItem = OrdersGrid.Items[ gridIndex ];
                    OrdersGrid.ScrollIntoView( gridItem );
                    OrdersGrid.SelectedItem = gridItem;
                    await OrdersGrid.SetFocusToItemAsync( gridItem );
                    break;

                case "CC":
                    trancriptionCCsControl.FocusTextBox();
                    break;
                case "Authenticators":
                    additionalAuthenticatorsControl.FocusTextBox();
                    break;
                case "Tags":
                    commentTagsControl.FocusTextBox();
                    break;
                case "Ratings Tab":
                    Ratings_TabItem.IsSelected = true;
                    await ratingsControl.SelectTargetAsync( identifierChain.Skip( 1 ) );
                    break;
                case "STT Draft":
                    STTDraft_TabItem.IsSelected = true;
                    break;
                case "Discrete Data":
                    if ( MainWindowViewModel.WindowConfiguration.ShowDiscreteData != true )
                        MainWindowViewModel.ShowDiscreteData.Execute( null );
                    discreteDataControl.Focus();
                    await discreteDataControl.discreteDataGrid.SetFocusToFirstItemAsync();
                    break;
                case "Comments":
                    // Comments and discrete data are switched by the same flag. If discrete data
                    // is showing, ShowComments switches the view back before the comments text box
                    // is focused.
                    if ( MainWindowViewModel.WindowConfiguration.ShowDiscreteData == true )
                        MainWindowViewModel.ShowComments.Execute( null );
                    commentsControl.FocusTextBox();
                    break;
                case "Jobs":
                    try
                    {
                        // The second identifier is a 1-based position in the loaded jobs. Any
                        // current job is deactivated first. Parse errors, bad indexes and
                        // activation failures are all traced and swallowed, so this branch never
                        // throws. A bad number after deactivation leaves no job active.
                        lastIdentifier = identifierChain.Skip( 1 ).FirstOrDefault();
                        if ( lastIdentifier != null )
                        {
                            // Both the deactivate call and the activate call get the same session
                            // token.
                            var cancellationToken = GetSessionCancellationToken();
                            var jobIndex = int.Parse( lastIdentifier );
                            if ( JobSubsystem.GetCurrentJob() != null )
                            {
                                await JobSubsystem.DeactivateJobAsync( cancellationToken );
                            }
                            var job = JobSubsystem.GetLoadedJobs()[ jobIndex - 1 ];
                            await JobSubsystem.ActivateJobAsync( job, cancellationToken );
                        }
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent( TraceEventType.Error, 0, "Failed to Jump to Job: {0}", ex );
                    }
                    break;
                case "RibbonFileMenu":
                    // The drop-down is opened and focused first. Focus then moves to the first
                    // menu item that is enabled, visible and focusable. If no item qualifies, the
                    // menu itself keeps focus.
                    RibbonFileMenu.IsDropDownOpen = true;
                    RibbonFileMenu.Focus();
                    var menuItems = RibbonFileMenu.Items.OfType<MenuItem>();
                    if ( menuItems == null )
                        return;
                    foreach ( var menuItem in menuItems )
                    {
                        if ( menuItem.IsEnabled && menuItem.IsVisible && menuItem.Focusable )
                        {
                            menuItem.Focus();
                            break;
                        }
                    }
                    break;
                case "RibbonHomeTab":
                    // All ribbon tab jumps go through ActivateRibbonTab. Only the tab passed in
                    // differs.
                    ActivateRibbonTab( RibbonHomeTab );
                    break;
                case "RibbonDataTab":
                    ActivateRibbonTab( RibbonDataTab );
                    break;
                case "RibbonFormatTab":
                    ActivateRibbonTab( RibbonFormatTab );
                    break;
                case "RibbonViewTab":
                    ActivateRibbonTab( RibbonViewTab );
                    break;
                case "RibbonTranscriptionTab":
                    ActivateRibbonTab( RibbonTranscriptionTab );
                    break;
                case "SaveToDiskButton":
                    // These two targets run a view-model command directly instead of moving focus.
                    MainWindowViewModel.Save.Execute( null );
                    break;
                case "StopDownloadsButton":
                    MainWindowViewModel.StopDownloads.Execute( null );
                    break;
                default:
                    traceSource.TraceEvent( TraceEventType.Warning, 0, "Unexpected jump target: {0}", identifier );
                    break;
            }
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }

    /// <summary>
    /// Makes fade-in, text change and pulsing animation for the operation status,
    /// and makes sure it stays on the screen while the operation is active.
    /// </summary>
    public Task StartingOperationAsync( OperationSubsystem operationSubsystem, Operation operation )
    {
        // Starts one storyboard on textBlockOperationText. The description is set at time zero,
        // opacity fades in from 0 to 1 over half a second, and then the text pulses until another
        // status call stops it.
        traceSource.TraceEvent( TraceEventType.Start, 0, "StartingOperationAsync" );
        try
        {
            // Kill the existing animation
            if (_operationStoryboard is not null)
            {
                // The storyboard was begun as controllable on textBlockOperationText, so it must
                // be stopped against that same element. Otherwise the old animations would keep
                // holding Opacity and Text.
                _operationStoryboard.Stop(textBlockOperationText);
                _operationStoryboard = null;
            }
            // Clearing the flag means this operation's completion fades the pulse out, unless a
            // status update arrives first and sets the flag again.
            _operationDidReplacePulsingText = false;
            
            var fadeInAnimation = new DoubleAnimation( 0, 1, new Duration(TimeSpan.FromSeconds(0.5)))
            {
                EasingFunction = new PowerEase { EasingMode = EasingMode.EaseOut }
            };
            Storyboard.SetTargetProperty( fadeInAnimation, new PropertyPath( OpacityProperty ) );
            
            // Text animation - pulsing opacity between 0.5 and 1.0
            var textAnimation = new DoubleAnimation( 1, 0.5, new Duration(TimeSpan.FromSeconds(0.5)))
            {
                // The pulse starts at 0.5 s, when the fade-in ends. It then runs from 1 to 0.5 and
                // back with AutoReverse, so one full pulse takes 1 second, and it repeats until
                // the storyboard is stopped.
                BeginTime = TimeSpan.FromSeconds(0.5),
                RepeatBehavior = RepeatBehavior.Forever,
                AutoReverse = true,
                EasingFunction = new PowerEase { EasingMode = EasingMode.EaseIn }
            };
            Storyboard.SetTargetProperty( textAnimation, new PropertyPath( OpacityProperty ) );
            
            // Set the text discretely 
            var textChangeAnimation = new StringAnimationUsingKeyFrames();
            // A single discrete key frame at zero sets the description as soon as the storyboard
            // begins.
            textChangeAnimation.KeyFrames.Add(
                new DiscreteStringKeyFrame(operation.Description, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            Storyboard.SetTargetProperty(textChangeAnimation, new PropertyPath(TextBlock.TextProperty));
            
            // Create a storyboard for fade-in, pulsing and text change
            var storyboard = new Storyboard();
            storyboard.Children.Add( fadeInAnimation );
            storyboard.Children.Add( textAnimation );
            storyboard.Children.Add( textChangeAnimation );
            // Store the storyboard so we can stop it later
            _operationStoryboard = storyboard;
            // Start the animation
            storyboard.Begin( textBlockOperationText, isControllable: true );
            // All the work is synchronous, so a completed task is returned. The pulsing keeps
            // running after this method returns.
            return Task.FromResult( 0 );
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }

    /// <summary>
    /// A general status message replaces the animation but leaves the flag unchanged. Completion
    /// therefore still fades out if no operation-specific status followed.
    /// </summary>
    void IOperationSubsystemSink.UpdatedStatus( OperationSubsystem operationSubsystem, string status )
    {
        FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(status);
    }

    void IOperationSubsystemSink.UpdatedOperationStatus( OperationSubsystem operationSubsystem, Operation operation, string status )
    {
        FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(status);
        // The flag is set after the new message starts. CompletingOperationAsync then leaves that
        // message on its own 10-second timeline instead of fading it out early.
        _operationDidReplacePulsingText = true;
    }

    /// <summary>
    /// With a status, the text fades to 0 over 0.5 s. At 0.5 s the text changes, it fades back to 1
    /// by 1.0 s, fades out from 10.0 to 10.5 s, and is cleared at 10.5 s. With null, only the first
    /// fade-out runs, and the old text stays in place at zero opacity.
    /// </summary>
    private void FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(string status)
    {
        traceSource.TraceEvent( TraceEventType.Start, 0, "UpdatedOperationStatusAsync" );
        try
        {
            // Kill the existing animation
            if (_operationStoryboard is not null)
            {
                // The previous storyboard is stopped the same way as in StartingOperationAsync, so
                // only one animation drives the text block at a time.
                _operationStoryboard.Stop(textBlockOperationText);
                _operationStoryboard = null;
            }
            // Visibility is set before animating, so the fade sequence is shown even if the block
            // was hidden.
            textBlockOperationText.Visibility = Visibility.Visible;
            
            // Fade out animation
            var fadeOutAnimation = new DoubleAnimation( 0, new Duration(TimeSpan.FromSeconds(0.5)))
            {
                RepeatBehavior = new RepeatBehavior(1)
            };
            // The fade-out has only a target value, so it starts from the current opacity. For
            // example, a pulse caught at 0.7 fades from 0.7 to 0.
            Storyboard.SetTargetProperty( fadeOutAnimation, new PropertyPath( OpacityProperty ) );
            
            // Timeline group for sequencing the animations
            var timelineGroup = new Storyboard();
            timelineGroup.Children.Add( fadeOutAnimation );
            
            // If there's a new status message, then show that, otherwise hide the text box altogether
            if (status is not null)
            {
                // Text change animation - occurs at the end of the fade-out
                var textChangeAnimation = new StringAnimationUsingKeyFrames();
                textChangeAnimation.KeyFrames.Add(
                    new DiscreteStringKeyFrame(status, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))));
                // The text is cleared at 10.5 s, which is exactly when the second fade-out
                // finishes.
                textChangeAnimation.KeyFrames.Add( new DiscreteStringKeyFrame(string.Empty, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5+10.0))) );
                Storyboard.SetTargetProperty( textChangeAnimation, new PropertyPath( TextBlock.TextProperty ) );

                // Fade in animation - starts after text change
                var fadeInAnimation = new DoubleAnimation( 1, new Duration(TimeSpan.FromSeconds(0.5)))
                {
                    BeginTime = TimeSpan.FromSeconds(0.5),
                };
                Storyboard.SetTargetProperty( fadeInAnimation, new PropertyPath( OpacityProperty ) );

                // Fade Out animation - starts after the "status timeout"
                var fadeOutAnimation2 = new DoubleAnimation( 0, new Duration(TimeSpan.FromSeconds(0.5)))
                {
                    // BeginTime counts from the start of the storyboard, not from the end of the
                    // fade-in. The message is therefore fully visible from 1.0 s to 10.0 s.
                    BeginTime = TimeSpan.FromSeconds(10.0),
                };
                Storyboard.SetTargetProperty( fadeOutAnimation2, new PropertyPath( OpacityProperty ) );

                timelineGroup.Children.Add( textChangeAnimation );
                timelineGroup.Children.Add( fadeInAnimation );
                timelineGroup.Children.Add( fadeOutAnimation2 );
            }
            
            // Store the storyboard so we can stop it later
            _operationStoryboard = timelineGroup;

            // Start the animation
            timelineGroup.Begin( textBlockOperationText, isControllable: true );
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }
    
    /// <summary>
    /// When a status update has already replaced the pulse, that message's own timed fade-out is
    /// left to finish. Otherwise a null status stops the pulse and fades the text out.
    /// </summary>
    public Task CompletingOperationAsync( OperationSubsystem operationSubsystem, Operation operation )
    {
        traceSource.TraceEvent( TraceEventType.Start, 0, "CompletingOperationAsync" );
        try
        {
            if (!_operationDidReplacePulsingText)
            {
                FadeOutOldStatusMessageThenFadeInNewStatusMessageWithFadeOut(null);
            }
            return Task.FromResult( 0 );
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }

    /// <summary>
    /// Each active job from storage is added to JobSubsystem one after another, with the token. The
    /// view models are built from every loaded job afterwards, so jobs that were loaded earlier are
    /// included too.
    /// </summary>
    private async Task<List<AvailableJobViewModel>> GetUnfinishedJobsForSessionAsync( Session session,
        CancellationToken cancellationToken )
    {
        traceSource.TraceEvent( TraceEventType.Start, 0, "GetUnfinishedJobsForSessionAsync" );
        try
        {
            var activeJobs = await StorageSubsystem.GetActiveJobsForUserAsync( session );
            foreach ( var job in activeJobs )
            {
                await JobSubsystem.AddJobAsync( job, cancellationToken );
            }
            return JobSubsystem.GetLoadedJobs().Select( i => ViewModelFactory.CreateAvailableJobViewModel( i, JobSubsystem, DatabaseSubsystem,
                TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription ) ).ToList();
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }

    private void PurgeJobsForSession( Session session )
    {
        traceSource.TraceEvent( TraceEventType.Start, 0, "PurgeJobsForSession" );
        try
        {
            // The purge range runs from the earliest possible date up to 14 days before today. For
            // example, on the 20th of a month the cutoff is the 6th.
            var fromDate = DateTime.MinValue;
            var toDate = DateTime.Today.AddDays( -14 );
            StorageSubsystem.PurgeArchivedJobs( session, fromDate, toDate );
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }

    /// <summary>
    /// Called after the session is started and the user has identified themselves via username, password and possibly location.
    /// </summary>
    public async Task StartedSessionAsync( SessionSubsystem subsystem, Session session )
    {
        // The session is checked before any operation starts. A null session therefore throws
        // without leaving a status animation running.
        traceSource.TraceEvent( TraceEventType.Start, 0, "StartSessionAsync" );
        try
        {
            // Nothing in this method cancels this local source. Its token is only passed to the
            // operation start and the job-loading calls.
            var cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;
            
            if ( session == null )
                throw new InvalidOperationException( "StartSessionAsync with null session" );
            var operation = new Operation { Description = "Starting session..." };
            // If the operation cannot start, the original exception is only traced. Callers see a
            // plain InvalidOperationException.
            try {
                await OperationSubsystem.StartOperationAsync( operation, cancellationToken );
            } catch (Exception ex) {
                traceSource.TraceEvent( TraceEventType.Warning, 0, "Start Session failed to start the operation: {0}", ex );
                throw new InvalidOperationException( "Unable to start session operation" );
            }
            // Failures inside the block set startFailed instead of throwing. The operation is then
            // always completed, and its status animation settled, before the failure is rethrown
            // at the end.
            var startFailed = false;
            traceSource.TraceEvent( TraceEventType.Start, 0, "OnSessionStarted" );
            try
            {
                // The session container is filled here and emptied again in CloseSessionAsync.
                __sessionContainer.Fill( session );
                MainWindowViewModel.IsSessionTrainingMode = session.IsTrainingMode;
                MainWindowViewModel.SystemName = session.SystemName;
                MainWindowViewModel.ApplicationTitle = LocalizationSubsystem.Current.MainWindow.Title;
                MainWindowViewModel.DownloadsStopped = false;

                // UserName is upper-cased with invariant rules. A null name throws, which the
                // general catch below reports as "Session Start Failed."
                MainWindowViewModel.SessionUserName = session.UserName.ToUpperInvariant();
                MainWindowViewModel.SessionUserId = session.UserId;

                // Without company user settings, only IsSessionValid is set to false. The pool and
                // highlight flags keep whatever values they had before. With settings, each
                // highlight option starts enabled exactly when the user may access it.
                if ( DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser( session.Identity,
                        out var companyUserSettings ) )
                {
                    MainWindowViewModel.IsSessionValid = true;
                    MainWindowViewModel.CanViewPool = companyUserSettings.CanViewPool;
                    MainWindowViewModel.ShowHighlightGroup = companyUserSettings.CanAccessHighlightMedicalTerms || companyUserSettings.CanAccessHighlightPHITerms;
                    MainWindowViewModel.CanHighlightMedicalWords = companyUserSettings.CanAccessHighlightMedicalTerms;
                    MainWindowViewModel.IsHighlightMedicalWordsEnabled = companyUserSettings.CanAccessHighlightMedicalTerms;
                    MainWindowViewModel.CanHighlightPHIWords = companyUserSettings.CanAccessHighlightPHITerms;
                    MainWindowViewModel.IsHighlightPHIWordsEnabled = companyUserSettings.CanAccessHighlightPHITerms;
                }
                else
                {
                    MainWindowViewModel.IsSessionValid = false;
                }
                // If no company is found, ShowInstaNoteGroup keeps its previous value.
                if ( DatabaseSubsystem.TryGetCompany( session.Identity, out var company ) )
                {
                    MainWindowViewModel.ShowInstaNoteGroup = company.IsGenAIEnabled;
                }

                var availableJobs = await GetUnfinishedJobsForSessionAsync( session, cancellationToken );
                // The whole jobs collection is replaced, not updated in place. Bindings therefore
                // see a new ObservableCollection.
                MainWindowViewModel.AvailableJobs = new ObservableCollection<AvailableJobViewModel>( availableJobs );

                PurgeJobsForSession( session );
                
                // A missing zoom setting defaults to 1.0. The same value goes to both the view
                // model and the editor, so they start in agreement.
                var editorZoomLevel = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().EditorZoomLevel.GetValueOrDefault( 1.0 );
                MainWindowViewModel.ZoomLevel = editorZoomLevel;
                editorControl.ZoomLevel = editorZoomLevel;

                // The global function keys and the email verification polling run while the
                // session lasts (the auto-save timer starts with the others in
                // ActivateSessionTimersAsync); CloseSessionAsync stops them.
                RegisterFunctionHotKeys( SettingsSubsystem.GetInScribeUserSettingsWithDefaults() );
                StartEmailVerificationTimer();
                
                OperationSubsystem.UpdateOperationStatus( operation, "Session Started." );
            }
            catch ( OperationCanceledException )
            {
                traceSource.TraceEvent( TraceEventType.Warning, 0, "SessionStart Cancelled." );
                OperationSubsystem.UpdateOperationStatus( operation, "Session Start Cancelled." );
                startFailed = true;
            }
            catch ( Exception ex )
            {
                traceSource.TraceEvent( TraceEventType.Warning, 0, "Session Start Exception: {0}", ex );
                OperationSubsystem.UpdateOperationStatus( operation, "Session Start Failed." );
                startFailed = true;
            }
            finally
            {
                traceSource.TraceEvent( TraceEventType.Stop, 0, "OnSessionStarted" );
            }
            try {
                // If completing the operation throws, that exception replaces any pending "Start
                // Failed" error.
                await OperationSubsystem.CompleteOperationAsync( operation );
            } catch (Exception ex) {
                traceSource.TraceEvent( TraceEventType.Warning, 0, "Session Start failed to complete the operation: {0}", ex );
                throw new InvalidOperationException( "Session Start failed to complete the operation" );
            }
            if ( startFailed )
            {
                // A failed start surfaces only as this generic exception. Its cause is in the
                // trace written by the catch blocks above.
                throw new InvalidOperationException("Start Failed");
            }
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }


    /// <summary>
    /// Each collaborator and timer is null-checked. Closing can therefore run after a start that
    /// failed partway. The container is emptied first, then jobs are cleared, hot keys unregistered
    /// and each timer stopped.
    /// </summary>
    public async Task CloseSessionAsync( SessionSubsystem subsystem, Session session )
    {
        traceSource.TraceEvent( TraceEventType.Start, 0, "CloseSessionAsync" );
        try
        {
            __sessionContainer.Empty();
            if ( JobSubsystem != null)
            {
                // The token comes from a fresh source that this method never cancels, so clearing
                // jobs runs to completion.
                var cancellationTokenSource = new CancellationTokenSource();
                var cancellationToken = cancellationTokenSource.Token;
                await JobSubsystem.ClearJobsAsync( cancellationToken );
            }
            if ( HotKeySubsystem != null)
            {
                HotKeySubsystem.UnregisterHotKeys();
            }
            if ( poolTimer != null)
                poolTimer.Stop();
            if ( downloadJobsTimer != null)
                downloadJobsTimer.Stop();
            if ( saveJobTimer != null)
                saveJobTimer.Stop();
            if ( removeJobsTimer != null)
                removeJobsTimer.Stop();
            if ( feedbackCountTimer != null)
                feedbackCountTimer.Stop();
            if ( recentJobTimer != null)
                recentJobTimer.Stop();
            // The email timer is stopped through StopEmailVerificationTimer rather than a direct
            // Stop call, matching StartEmailVerificationTimer at session start.
            if ( emailVerificationTimer != null)
                StopEmailVerificationTimer();
            if ( MainWindowViewModel != null )
            {
                // Only session validity and user identity are reset. Permission flags such as
                // CanViewPool keep their last values.
                MainWindowViewModel.IsSessionValid = false;
                MainWindowViewModel.SessionUserName = null;
                MainWindowViewModel.SessionUserId = null;
            }
        }
        finally
        {
            traceSource.TraceEvent( TraceEventType.Stop, 0 );
        }
    }

    public Task StartingSessionAsync( SessionSubsystem subsystem, Session session )
    {
        // Returns a completed task and does no work before the session starts.
        return Task.FromResult( 0 );
    }


    async Task ISettingsSubsystemSink.SettingsLoadedAsync( SettingsSubsystem settingsSubsystem,
        Settings.Entities.Settings settings )
    {
        // Loading and saving run the same two steps: the view model is refreshed first, then the
        // media player settings are applied.
        OnUpdateMainWindowViewModelForSettingsChanged( settings );
        await UpdateMediaPlayerSettingsAsync( settings );
    }

    async Task ISettingsSubsystemSink.SettingsSavedAsync( SettingsSubsystem settingsSubsystem,
        Settings.Entities.Settings settings )
    {
        OnUpdateMainWindowViewModelForSettingsChanged( settings );
        await UpdateMediaPlayerSettingsAsync( settings );
    }

    /// <summary>
    /// With no InScribeUser, rewind and fast-forward default to 2 seconds, the pedal and timestamp
    /// toggles are off, and the orders grid is shown only when ShowOrders is set. The orders tab is
    /// never shown in that case.
    /// </summary>
    private void OnUpdateMainWindowViewModelForSettingsChanged( Settings.Entities.Settings settings )
    {
        if ( settings.InScribeUser == null )
        {
            MainWindowViewModel.RewindIntervalInSeconds = 2;
            MainWindowViewModel.FastForwardIntervalInSeconds = 2;
            MainWindowViewModel.UseToggleForFootPedalPlay = false;
            MainWindowViewModel.UseGlobalFootPedals = false;
            MainWindowViewModel.UseMSecTimestamp = false;
            if ( MainWindowViewModel.ShowOrders )
            {
                MainWindowViewModel.IsOrderGridVisible = true;
                MainWindowViewModel.IsOrderTabVisible = false;
            }
            else
            {
                MainWindowViewModel.IsOrderGridVisible = false;
                MainWindowViewModel.IsOrderTabVisible = false;
            }
        }
        else
        {
            var inScribeUserSettings = settings.InScribeUser;
            var playbackSettings = inScribeUserSettings.PlaybackSettings;
            MainWindowViewModel.RewindIntervalInSeconds = playbackSettings.RewindIntervalInSeconds.GetValueOrDefault( 2 );
            MainWindowViewModel.FastForwardIntervalInSeconds =
                playbackSettings.FastForwardIntervalInSeconds.GetValueOrDefault( 2 );
            MainWindowViewModel.UseToggleForFootPedalPlay = inScribeUserSettings.UseToggleForFootPedalPlay.GetValueOrDefault( false );
            MainWindowViewModel.UseGlobalFootPedals = inScribeUserSettings.UseGlobalFootPedals.GetValueOrDefault( false );
            MainWindowViewModel.UseMSecTimestamp = inScribeUserSettings.UseMSecTimestamp.GetValueOrDefault( false );
            // When orders are shown, UseOrdersTab chooses exactly one of tab or grid. For example,
            // null or false shows the grid, and true shows the tab. When orders are hidden, both
            // are hidden.
            if ( MainWindowViewModel.ShowOrders )
            {
                MainWindowViewModel.IsOrderGridVisible = !inScribeUserSettings.UseOrdersTab.GetValueOrDefault( false );
                MainWindowViewModel.IsOrderTabVisible = inScribeUserSettings.UseOrdersTab.GetValueOrDefault( false );
            }
            else
            {
                MainWindowViewModel.IsOrderGridVisible = false;
                MainWindowViewModel.IsOrderTabVisible = false;
            }
        }
        // This call reads the user settings with defaults back from SettingsSubsystem rather than
        // from the settings argument.
        ApplyUserSettingsToViewModel( SettingsSubsystem.GetInScribeUserSettingsWithDefaults() );
    }
}
