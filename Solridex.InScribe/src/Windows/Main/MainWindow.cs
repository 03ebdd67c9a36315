/*
 * Part of the main window class: its fields, then dialog and command helpers for the About, email
 * verification, account, transcription and personal-files features. Email verification runs as a
 * polling loop. StartEmailVerificationTimer arms a 60-second timer, and each tick stops it and
 * awaits RefreshEmailVerificationStatusAsync, which asks the server for the user's status. The
 * timer is armed again only when that call returns true. Both the prompts raised by that check and
 * the account command it publishes lead to DoModifyAccountInfoAsync, which builds a
 * ModifyAccountViewModel, wires its commands through data flows and shows the dialog. The
 * transcription and personal-files helpers each create a window owned by this one, await it as a
 * dialog and then read the user's choice back from the view model they passed in.
 */
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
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
using Solridex.InScribe.Windows.CopyTranscription;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.IncompleteTranscription;
using Solridex.InScribe.Windows.Login;
using Solridex.InScribe.Windows.MTNotes;
using Solridex.InScribe.Windows.PersonalFiles;
using Solridex.InScribe.Windows.Pool;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.InScribe.Windows.SplitTranscription;
using Solridex.InScribe.Windows.TranscriptionLog;
using Solridex.InScribe.XmlSerializers;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow,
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
        #region Fields

        TimeSpan? voiceCursorPosition;
        AutoTextWindow? autoTextWindow;
        FindReplaceWindow? _findReplacedialog;
        DictationDetailsWindow? dictationDetailsWindow;
        DispatcherTimer? downloadJobsTimer;
        bool _isClosingPermitted;
        bool _closingInProgress;
        bool _wasImmediateShutdownInitiated;
        DispatcherTimer? feedbackCountTimer;
        CancellationTokenSource? feedbackCancellationTokenSource;
        IProxy? __privateProxy;
        CancellationTokenSource? pedalPressedCancellationTokenSource;
        Storyboard? _operationStoryboard;
        bool _operationDidReplacePulsingText;
        TaskCompletionSource<UploadResult>? __uploadTaskCompletionSource;
        const double MAXIMIZED_LISTPANEL_SIZE = -1d;
        const double MINIMIZED_LISTPANEL_SIZE = 100d;
        MTNotesWindow? mtNotesWindow;
        JumpTarget? ordersPanelJumpTarget;
        DispatcherTimer? poolTimer;
        PoolWindow? poolWindow;
        CancellationTokenSource? transcriptionistPoolCancellationTokenSource;
        OriginalDemographicsPreviewWindow? previewWindow;
        PriorTranscriptionsWindow? priorTranscriptionsWindow;
        QAFeedbackWindow? qaFeedbackWindow;
        DispatcherTimer? recentJobTimer;
        DispatcherTimer? refreshTokenTimer;
        DispatcherTimer? removeJobsTimer;
        DispatcherTimer? saveJobTimer;
        ShortcutKeyListWindow? shortcutKeyListWindow;
        JumpSubsystem? _JumpSubsystem;
        JobSubsystem? _JobSubsystem;
        TransferSubsystem? _TransferSubsystem;
        SettingsSubsystem? _SettingsSubsystem;
        SessionSubsystem? _SessionSubsystem;
        /// <summary>
        /// The only field declared public, so code outside this class can reach the foot pedal
        /// subsystem directly.
        /// </summary>
        public FootPedalSubsystem? _FootPedalSubsystem;
        OperationSubsystem? _OperationSubsystem;
        ConnectionSettingsSubsystem? _ConnectionSettingsSubsystem;
        AudioPlayerSubsystem? _AudioPlayerSubsystem;
        /// <summary>
        /// Delegate slot whose signature takes a SecureString and a password complexity view model
        /// and yields a string task; it is null until assigned.
        /// </summary>
        Func<string, string, SecureString, bool, bool, PasswordComplexitySettingsViewModel, CancellationToken, Task<string>>? _AskUserToChangePasswordAsyncFunc;
        Func<string, string, string, CompanyUser, Session, CancellationToken, Task<int?>>? _SubmitTicketAsyncFunc;
        TemplateListWindow? templateListWindow;
        TranscriptionLogWindow? transcriptionLogWindow;
        const int VOICE_CURSOR_REFRESH_RATE = 50;
        TraceSource traceSource;
        Solridex.InScribe.Subsystems.Analytics.Timer? applicationUptimeAnalyticsTimer;

        #endregion

        #region  ABOUT  Methods

        /// <summary>
        /// Builds the About dialog's copy command; the command parameter is ignored and the text is
        /// read from the view model when the command runs, not when the command is created.
        /// </summary>
        ICommand CreateCopyToClipboardCommand(AboutViewModel aboutViewModel)
        {
            Action copyToClipboardFunction = () =>
            {
                try
                {
                    // Any failure here other than cancellation is logged and shown as a warning
                    // box, so nothing escapes to whoever ran the command.
                    Clipboard.SetText(aboutViewModel.TranscriptionContent);
                    MessageBox.Show("Copied to clipboard", "Copied", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (OperationCanceledException)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "copyToClipboardFunction was cancelled.");
                }
                catch (Exception exception)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while copying to the clipboard: {0}", exception);
                    MessageBox.Show("Unable to Copy to Clipboard", "Copy Failed", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            };

            return new ActionCommand(i => copyToClipboardFunction());
        }

        /// <summary>
        /// The lambda captures session, companyUser, operation and cancellationToken from this
        /// call, so the command keeps using the values it was created with.
        /// </summary>
        ICommand CreateSubmitDiagnosticsCommand(AboutViewModel aboutViewModel, Session? session, CompanyUser? companyUser, Operation operation, CancellationToken cancellationToken)
        {
            // Async void lambda: nothing awaits it, so failures are reported and logged here
            // rather than passed to whoever called the command.
            Action submitDiagnosticsFunction = async () =>
            {
                try
                {
                    // A missing user or TicketsURL is turned into an exception on purpose, so the
                    // single catch below reports it as a failed submission.
                    if (companyUser == null || companyUser.TicketsURL == null)
                    {
                        throw new InvalidOperationException("Company User or Ticket URL is null");
                    }

                    // The contact phone falls back to Phone2 only when Phone1 is null; an empty
                    // Phone1 string is still used.
                    TicketViewModel ticketViewModel = new()
                    {
                        Email = companyUser.Email,
                        Phone = companyUser.Phone1 ?? companyUser.Phone2
                    };
                    ticketViewModel.SubmitTicketCommand = CreateSubmitTicketCommand(ticketViewModel, session, companyUser, operation, cancellationToken);

                    // True from the dialog marks the operation submitted; any other result marks
                    // it cancelled. A cancelled token ends in the catch and is reported as a
                    // failure, because only the general catch exists.
                    if (await AskForSubmitTicketAsync(ticketViewModel, cancellationToken))
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, "Ticket Submitted.");
                        return;
                    }
                    OperationSubsystem.UpdateOperationStatus(operation, "Submit Ticket Cancelled.");
                }
                catch (Exception exception)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Submit Ticket Failed.");
                    MessageBox.Show("Unable to Submit Ticket.", "Submit Ticket Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Submit Ticket Failed: {0}", exception);
                }
            };

            return new ActionCommand(i => submitDiagnosticsFunction());
        }

        #endregion

        #region  EMAIL VERIFICATION  Methods

        /// <summary>
        /// Null until StartEmailVerificationTimer first runs; that method creates it lazily and
        /// reuses it afterwards.
        /// </summary>
        DispatcherTimer? emailVerificationTimer;
        /// <summary>
        /// Runs on the dispatcher every interval while the timer is armed, and each tick performs
        /// one status check.
        /// </summary>
        async void emailVerificationTimer_Tick(object? sender, EventArgs e)
        {
            const string METHOD_NAME = nameof(emailVerificationTimer_Tick);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                CancellationToken cancellationToken = GetSessionCancellationToken();

                // The timer is stopped before the await so that no second tick can start a check
                // while this one is still talking to the server. The field is non-null here
                // because only StartEmailVerificationTimer attaches this handler, and it does so
                // after creating the timer.
                emailVerificationTimer!.Stop();

                // The timer starts again only when the refresh returns true, so a false result
                // (status Verified) ends the polling loop.
                if (await RefreshEmailVerificationStatusAsync(cancellationToken))
                {
                    // The session should exist for enough to keep the iterative timer going.
                    // Set it back up.
                    StartEmailVerificationTimer();
                }
            }
            catch (Exception exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in emailVerificationTimer_Tick: {0}", exception);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        void StartEmailVerificationTimer()
        {
            const string METHOD_NAME = nameof(StartEmailVerificationTimer);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                // Tick is subscribed only when the timer is created, so calling this method again
                // does not attach the handler a second time.
                if (emailVerificationTimer == null)
                {
                    emailVerificationTimer = new DispatcherTimer();
                    emailVerificationTimer.Tick += emailVerificationTimer_Tick;
                }
                // Stopping before setting the interval and starting again resets the countdown, so
                // a call always waits a full 60 seconds before the next tick.
                emailVerificationTimer.Stop();
                TimeSpan interval = TimeSpan.FromSeconds(60);
                emailVerificationTimer.Interval = interval;
                emailVerificationTimer.Start();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Requires that StartEmailVerificationTimer has already created the timer, because the
        /// field is dereferenced with the null-forgiving operator.
        /// </summary>
        void StopEmailVerificationTimer()
        {
            const string METHOD_NAME = nameof(StopEmailVerificationTimer);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                emailVerificationTimer!.Stop();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns whether the tick handler should arm the timer again. It returns false only when
        /// the server reports Verified. Every other path returns true, including a missing session,
        /// user, settings or URL and any exception caught below.
        /// </summary>
        async Task<bool> RefreshEmailVerificationStatusAsync(CancellationToken cancellationToken)
        {
            const string METHOD_NAME = nameof(RefreshEmailVerificationStatusAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                // Put this here so that if any of the required elements cannot be found, it will return without signalling more to occur.
                IProxy proxy = GetProxy();
                Session? session = SessionSubsystem.GetCurrentSession();
                if (session == null)
                {
                    return true;
                }

                // The lookup uses the session identity, and the settings lookup below uses the
                // user's Id, so both need the session found above.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser? companyUser))
                {
                    // There is no user to refresh email verification status for.
                    // Do not get another timer signal.
                    return true;
                }

                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out CompanyUserSettings? companyUserSettings))
                {
                    // There is no user settings to work with.
                    // Do not get another timer signal.
                    return true;
                }

                Uri? uri = companyUserSettings.EmailVerificationStatusURL;
                if (uri == null)
                {
                    // There is no link to the user EmailVerification status, therefore there is nothing to get.
                    return true;
                }

                // retrieve email verification status
                int emailVerificationStatus = await proxy.GetCompanyUserEmailVerificationStatusAsync(uri, session.Token, cancellationToken);
                // Once verified, the reminder is hidden and false stops further polling.
                if (emailVerificationStatus == EmailVerificationStatus.Verified)
                {
                    MainWindowViewModel.ShowActivateEmailVerification = false;
                    return false;
                }

                // An email made only of whitespace counts as empty after Trim, and so does a null
                // email through the null-conditional.
                bool emailAddressIsNotEmpty = !string.IsNullOrEmpty(companyUser.Email?.Trim());
                bool hasPromptedOnce = MainWindowViewModel.HasPromptedForEmailVerification;
                // The policy is stored as a name, so it is compared with the name mapped from the
                // None value. Any other policy name allows the prompt.
                bool emailVerficationPolicyAllows = companyUserSettings.EmailVerificationPolicy != EmailVerificationPolicyType.ValueToName[EmailVerificationPolicyType.None];

                string? statusMessage;
                if (emailAddressIsNotEmpty)
                {
                    statusMessage = "Your email address is not verified.";
                    // The prompt appears at most once while HasPromptedForEmailVerification stays
                    // true. The flag is set before the box is shown, so later ticks skip the
                    // prompt whatever the user answers.
                    if (!hasPromptedOnce && emailVerficationPolicyAllows)
                    {
                        MainWindowViewModel.HasPromptedForEmailVerification = true;

                        // The default button is No, so pressing Enter does not resend the email.
                        MessageBoxResult result = MessageBox.Show(this,
                                      "Your e-mail address has not been verified. Would you like InScribe to resend the verification email?",
                                      "Unverified e-mail address",
                                  MessageBoxButton.YesNo,
                                  MessageBoxImage.Warning,
                                  MessageBoxResult.No);

                        if (result == MessageBoxResult.Yes)
                        {
                            // The URL was checked for null above, which is why the null-forgiving
                            // operator is used here.
                            await proxy.SendEmailVerificationAsync(companyUserSettings.EmailVerificationStatusURL!, session.Token, cancellationToken);
                            ShowEmailSent(companyUserSettings);
                        }
                    }
                }
                else
                {
                    statusMessage = "No email address on file.";
                    if (!hasPromptedOnce && emailVerficationPolicyAllows)
                    {
                        MainWindowViewModel.HasPromptedForEmailVerification = true;

                        // The default button here is Yes, so pressing Enter opens the account
                        // dialog.
                        MessageBoxResult result = MessageBox.Show(
                                  this,
                                "You do not yet have a verified e-mail address. Would you like to add one now?",
                                  "Enter contact info",
                                  MessageBoxButton.YesNo,
                                  MessageBoxImage.Warning,
                                  MessageBoxResult.Yes);

                        if (result == MessageBoxResult.Yes)
                        {
                            await DoModifyAccountInfoAsync(cancellationToken);
                        }
                    }
                }
                // Reached on every unverified path, whether or not a prompt was shown. The banner
                // text and command are replaced on each tick. The command captures this tick's
                // cancellation token.
                MainWindowViewModel.ShowActivateEmailVerification = true;
                MainWindowViewModel.ActivateEmailVerificationMessage = statusMessage;
                MainWindowViewModel.ActivateEmailVerification = new ActionCommand(
                    async (i) =>
                    {
                        await DoModifyAccountInfoAsync(cancellationToken);
                    });

                // Get another timer signal.
                return true;
            }
            catch
            {
                return true;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gathers the session, user and settings, fetches the current verification status, and
        /// shows the account dialog with commands wired through data flows. All failures, including
        /// cancellation, are logged here and not rethrown.
        /// </summary>
        async Task DoModifyAccountInfoAsync(CancellationToken accountCancellationToken)
        {
            const string METHOD_NAME = nameof(DoModifyAccountInfoAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                // Put this here so that if any of the required elements cannot be found, it will not modify the account.
                IProxy? proxy = GetProxy();
                Session? session = SessionSubsystem.GetCurrentSession();
                // The short-circuit order matters: the settings lookup uses companyUserEntity,
                // which is assigned only when the user lookup succeeds.
                if (proxy == null
                        || session == null
                        || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser? companyUserEntity)
                        || !DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUserEntity.Id, out CompanyUserSettings? companyUserSettings))
                {
                    throw new InvalidOperationException("Unable to get user information while modifying account.");
                }


                Uri? uri = companyUserSettings.EmailVerificationStatusURL;
                if (uri == null)
                {
                    throw new InvalidOperationException("Unable to get user information while modifying account.");
                }

                int emailVerificationStatus = await proxy.GetCompanyUserEmailVerificationStatusAsync(uri, session.Token, accountCancellationToken);
                // The status is fetched again rather than reused from the polling check, so the
                // dialog reflects the server's current answer.
                bool wasVerified = emailVerificationStatus == EmailVerificationStatus.Verified;

                var source = new Source<ModifyAccountViewModel>();
                string? firstName = companyUserEntity.FirstName;
                string? middleName = companyUserEntity.MiddleName;
                string? lastName = companyUserEntity.LastName;
                string? previousEmailAddress = companyUserEntity.Email;
                string? phone1 = companyUserEntity.Phone1;
                string? phone2 = companyUserEntity.Phone2;
                // The original field values seed the dialog. CanResendEmail is true only for an
                // unverified account that already has a non-empty email.
                ModifyAccountViewModel modifyAccountViewModel = new()
                {
                    FirstName = firstName,
                    MiddleName = middleName,
                    LastName = lastName,
                    Email = previousEmailAddress,
                    Phone1 = phone1,
                    Phone2 = phone2,
                    IsEmailVerified = wasVerified,
                    CanResendEmail = !wasVerified && !string.IsNullOrEmpty(previousEmailAddress),
                };

                {
                    /* Do the inputs validate */

                    // When the window is open, are the inputs valid?
                    IFlow<bool> areTheInputsValid = source
                        .Select(i => i.AreInputsValid());

                    // When the email in the view model has any value, flow that value.
                    IFlow<string?> emailAddress = source
                        .Select(i => i.Email)
                        .IsNotNullOrEmpty();

                    // When the email is typed into, flow that value.
                    IFlow<string?> emailInputWasModified = source
                        .Property(nameof(ModifyAccountViewModel.Email), vm => vm.Email?.Trim())
                        .IsNotNullOrEmpty();

                    // When the name in the view model is modified and is not empty, flow that value.
                    IFlow<string?> firstNameInputWasEntered = source
                        .Property(nameof(ModifyAccountViewModel.FirstName), i => i.FirstName?.Trim())
                        .IsNotNullOrEmpty();

                    // When the name in the view model is modified and is not empty, flow that value.
                    IFlow<string?> lastNameInputWasEntered = source
                        .Property(nameof(ModifyAccountViewModel.LastName), i => i.LastName?.Trim())
                        .IsNotNullOrEmpty();

                    // A null IsModifyingAccount is treated as false before it is compared with
                    // false.
                    IFlow<bool> isModifyingAccount = source
                        .PropertyEquals(nameof(ModifyAccountViewModel.IsModifyingAccount), i => i.IsModifyingAccount ?? false, false);

                    // When any of the names are new and the ModifyAccountWindow is open, flow the values.
                    IFlow<Tuple<string, string, string, bool>> nameInputHasBeenModified =
                        FlowFactory.Join(
                            emailInputWasModified,
                            firstNameInputWasEntered,
                            lastNameInputWasEntered,
                            isModifyingAccount);

                    // When the inputs are valid and the email addresses are the same, flow true
                    IFlow<bool> doTheEmailAddressesMatch =
                        FlowFactory
                            .Join(emailInputWasModified, areTheInputsValid, emailAddress)
                            .Select(i => i.Item2 && i.Item1 == i.Item3);

                    // Yields the negation of the match flow, so it is true whenever the typed
                    // email and the view model email differ or the inputs are invalid.
                    IFlow<bool> isThereNoEmailAddress = FlowFactory
                        .Join(emailInputWasModified, doTheEmailAddressesMatch)
                        .Select(i => !i.Item2);

                    // When the email does not match, flow the new email address.
                    IFlow<Tuple<bool, string>>? emailDoesNotMatch =
                        FlowFactory.Join(
                            source.Property(nameof(ModifyAccountViewModel.CanResendEmail), vm => vm.CanResendEmail)
                                .Filter(i => i),
                            emailInputWasModified.Filter(i => i != previousEmailAddress));

                    // When the ModifyAccount validates the inputs, attach the ModifyAccount command.
                    doTheEmailAddressesMatch.Attach(
                        (i) => modifyAccountViewModel.ModifyAccountCommand = CommandFactory.Create(nameInputHasBeenModified, ModifyAccountAsync)
                        , () => modifyAccountViewModel.ModifyAccountCommand = null);

                    // The same attach and clear pair as above, keyed on the negated flow, so the
                    // modify command is set on both outcomes of the comparison.
                    isThereNoEmailAddress.Attach(
                        (i) => modifyAccountViewModel.ModifyAccountCommand = CommandFactory.Create(nameInputHasBeenModified, ModifyAccountAsync)
                        , () => modifyAccountViewModel.ModifyAccountCommand = null);

                    // Set the commands that modify the account and resend the verification email.
                    modifyAccountViewModel.ModifyAccountCommand = CommandFactory.Create(nameInputHasBeenModified, ModifyAccountAsync);
                    // The resend command depends on a flow that joins a true CanResendEmail with a
                    // typed email that differs from the email the dialog opened with.
                    modifyAccountViewModel.ResendVerification = CommandFactory.Create(emailDoesNotMatch, ResendVerificationAsync);
                }


                // Fill the model, because we need to re-render it.
                source.Fill(modifyAccountViewModel);

                // Show the modify account dialog
                await AskForMTInfoAsync(modifyAccountViewModel, this, accountCancellationToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is logged as a warning and ordinary failures as errors. In both
                // cases the method returns normally to the caller.
                traceSource.TraceEvent(TraceEventType.Warning, 0, "modifyAccountFunction was cancelled.");
            }
            catch (Exception exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "ModifyAccount Failed: {0}", exception);
            }
        }

        /// <summary>
        /// Turns EmailExpirationMinutes into wording. Zero or less gives "two hours", 45 gives "45
        /// minutes", and anything from 60 to 119 gives "the next hour". From 120 up, the minutes
        /// are divided by 60 with integer division, so 150 gives "2 hours".
        /// </summary>
        void ShowEmailSent(CompanyUserSettings companyUserSettings)
        {
            string expiresIn;
            int mins = companyUserSettings.EmailExpirationMinutes;
            if (mins <= 0)
            {
                expiresIn = "the next two hours";
            }
            else if (mins < 60)
            {
                expiresIn = string.Format("the next {0} minutes", mins);
            }
            else if (mins < 120)
            {
                expiresIn = "the next hour";
            }
            else
            {
                int hours = mins / 60;
                expiresIn = string.Format("the next {0} hours", hours);
            }

            string message = "A confirmation email has been sent. Please log into your email client and follow the \"Verify Email Address\" link within " + expiresIn;
            string title = "Email verification";
            MessageBoxResult result = MessageBox.Show(
                                          this,
                                          message,
                                          title,
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Information,
                                          MessageBoxResult.OK);
            // The box offers only OK, so the result is discarded.
            _ = result;
        }

        #endregion

        #region COPY TRANSCRIPTION Methods
        /// <summary>
        /// Ask for incomplete transcription action.
        /// </summary>
        public async Task<IncompleteTranscriptionAction?> AskForIncompleteTranscriptionActionAsync(IncompleteTranscriptionViewModel incompleteTranscriptionViewModel, CancellationToken cancellationToken)
        {
            const string METHOD_NAME = nameof(AskForIncompleteTranscriptionActionAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                IncompleteTranscriptionWindow incompleteTranscriptionWindow = new()
                {
                    Owner = this,
                    IncompleteTranscriptionViewModel = incompleteTranscriptionViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                };

                await incompleteTranscriptionWindow.ShowDialogAsync(incompleteTranscriptionViewModel, cancellationToken);
                // The choice is read from the view model after the dialog returns, and it can be
                // null.
                return incompleteTranscriptionViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<CopyTranscriptionAction?> AskForCopyTranscriptionActionAsync(CopyTranscriptionViewModel copyTranscriptionViewModel, CancellationToken cancellationToken)
        {
            const string METHOD_NAME = nameof(AskForCopyTranscriptionActionAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                // Centered on the screen rather than on the owner, like the incomplete
                // transcription dialog.
                CopyTranscriptionWindow copyTranscriptionWindow = new()
                {
                    CopyTranscriptionViewModel = copyTranscriptionViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                };
                await copyTranscriptionWindow.ShowDialogAsync(copyTranscriptionViewModel, cancellationToken);
                return copyTranscriptionViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion -- end of region for copyTranscriptionmethods.

        #region SPLIT TRANSCRIPTION METHODS
        public async Task<bool> AskForSplitTranscriptionActionAsync(SplitTranscriptionViewModel splitTranscriptionViewModel, CancellationToken cancellationToken)
        {
            const string METHOD_NAME = nameof(AskForSplitTranscriptionActionAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                SplitTranscriptionWindow splitTranscriptionWindow = new()
                {
                    SplitTranscriptionViewModel = splitTranscriptionViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                };
                await splitTranscriptionWindow.ShowDialogAsync(splitTranscriptionViewModel, cancellationToken);
                // A null ShouldContinue is turned into false, so the split goes ahead only on an
                // explicit true.
                return splitTranscriptionViewModel.ShouldContinue.GetValueOrDefault();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region  PERSONAL - FILES  Methods

        /// <summary>
        /// The owner is passed in rather than fixed to this window, so the name dialog can be
        /// centered over whichever window asked for it.
        /// </summary>
        async Task<string?> AskForNameAsync(SetNameViewModel setNameViewModel, Window owner, CancellationToken cancellationToken)
        {
            const string METHOD_NAME = nameof(AskForNameAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                // This window is constructed with BackupSubsystem, unlike the other dialogs in
                // this file.
                SetNameWindow setNameWindow = new(BackupSubsystem)
                {
                    SetNameViewModel = setNameViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };

                await setNameWindow.ShowDialogAsync(setNameViewModel, cancellationToken);

                // Returns whatever Name the view model holds after the dialog closes, which can be
                // null.
                return setNameViewModel.Name;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Nothing is returned; the caller reads any changes from the view model it passed in.
        /// </summary>
        async Task AskForPersonalFilesAsync(PersonalFilesViewModel personalFilesViewModel, Window owner, CancellationToken cancellationToken)
        {
            const string METHOD_NAME = nameof(AskForPersonalFilesAsync);
            traceSource.TraceEvent(TraceEventType.Start, 0, METHOD_NAME);

            try
            {
                PersonalFilesWindow personalFilesWindow = new()
                {
                    PersonalFilesViewModel = personalFilesViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };

                await personalFilesWindow.ShowDialogAsync(personalFilesViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
    }
}
