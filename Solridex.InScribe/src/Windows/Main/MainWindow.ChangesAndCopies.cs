/*
 * These handlers carry out editor and ribbon actions on the current job: inserting an associate's
 * name or address text, changing the job's author or location, toggling how document types are
 * listed, inserting a dictation time marker, and copying a job into a new one. Most handlers take
 * the session, job and operation, ask the user through dialog helpers, change the editor or the
 * job, and report the outcome through OperationSubsystem.UpdateOperationStatus with localized
 * strings. The author and location handlers save the job to disk before prompting, and on a
 * decline or failure they put the old value back with ApplyAuthorToJob or ApplyLocationToJob. The
 * three copy handlers share one path: ask, stop early in training mode, build CloneOptions, clone,
 * mark the source as split, add the new job, and save it locally when the client relationship
 * allows. An OperationCanceledException is rethrown without a status; other exceptions set an
 * error status and are then rethrown.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.TelerikEx;
using Solridex.Encryption;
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
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Training;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.CopyTranscription;
using Solridex.WpfPatterns;
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Markup;
using ActionCommand = Solridex.InScribe.ActionCommand;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using UserSettings = Solridex.InScribe.Subsystems.Settings.Entities.User;
using System.Runtime;

namespace Solridex.InScribe.Windows.Main
{      
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        // MARK: - Actions

        private async Task OnInsertAssociateAsync(Session session, Job job, bool isJobDone, Operation operation)
        {
            // This token comes from the job scope and is handed to the search view model and to
            // both dialogs below.
            CancellationToken cancellationToken = GetJobCancellationToken();

            // The value is discarded, so only the getter's own effects, if any, matter here.
            _ = session.Token;
            try
            {
                // These settings supply the PunctuateGreeting flag and are also passed whole to
                // the search view model.
                UserSettings settings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // A null Client and a failed lookup both end in InvalidOperationException, which
                // the general catch turns into the InsertAssociateUnable status before rethrowing.
                if (job.Client == null || !DatabaseSubsystem.TryGetClient(job.Client, out Client clientEntity))
                    throw new InvalidOperationException("Client entity not found.");

                // A null setting counts as false.
                bool shouldPunctuateGreetingCriteria = settings.AssociateSettings.PunctuateGreeting ?? false;

                // All identity filters are null, so the search opens with no name, category,
                // specialty, DEA, birth date or sponsor filter, at page index 0 with up to 100
                // results per page.
                AssociateSearchCriteriaViewModel criteria = CreateAssociateSearchCriteriaViewModel(
                                                                                                                null, // firstName
                                                                                                                null, // middleName
                                                                                                                null, // lastName
                                                                                                                null, // category
                                                                                                                null, // specialty
                                                                                                                null, // dea
                                                                                                                null, // dob
                                                                                                                null, // sponsorId
                                                                                                                shouldPunctuateGreetingCriteria, // PunctuateGreeting
                                                                                                                0,    // page
                                                                                                                100 // per page
                                                                                                            );

                // The criteria, session, client entity, settings and token are combined into one
                // model that the search dialog works on.
                AssociateSearchViewModel searchAssociateModel = CreateAssociateSearchViewModel(criteria, session, clientEntity, settings, cancellationToken);

                // A null result means no associate was chosen, which is reported below as a
                // cancel.
                AssociateViewModel? selectedAssociate = await AskForAssociateAsync(searchAssociateModel, true, true, this, cancellationToken);

                if (selectedAssociate == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAssociateCancelled);
                }
                else
                {
                    // A second dialog asks which text format to insert; an empty result covers
                    // both a cancel and a chosen format that produced no text.
                    string insertAssociateFormat = await GetInsertAssociateFormatTextAsync(selectedAssociate, cancellationToken);

                    // Empty text is reported as a cancel, not an error. For example, a business
                    // with no FullAddress gets an empty Letter description, so picking Letter
                    // inserts nothing and sets InsertAssociateCancelled.
                    if (!string.IsNullOrEmpty(insertAssociateFormat))
                    {
                        // The text goes into the editor only when a non-empty format was chosen.
                        editorControl.InsertText(insertAssociateFormat);
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAssociateCompleted);
                    }
                    else
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAssociateCancelled);
                    }
                }

                // Focus returns to the editor after both a completed insert and a cancel, but not
                // when an exception leaves the try block.
                editorControl.Focus();
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown without a status update, so a cancelled run never shows
                // the Unable message.
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAssociateUnable);
                throw;
            }
        }

        /// <summary>
        /// Builds one description per insert format from the chosen associate, shows the format
        /// dialog, and returns the text of the format the user picked, or an empty string for
        /// Cancel.
        /// </summary>
        private async Task<string> GetInsertAssociateFormatTextAsync(AssociateViewModel selectedAssociate, System.Threading.CancellationToken cancellationToken)
        {
            InsertAssociatesFormatViewModel insertAssociateFormatModel = new InsertAssociatesFormatViewModel();

            // The trimmed first and last name decide between person and business. With both names
            // null, the concatenation gives " ", which trims to "" and selects the business
            // branch. FirstName "Ann" with a null LastName gives "Ann", which selects the person
            // branch.
            string fullName = (selectedAssociate.FirstName + " " + selectedAssociate.LastName).Trim();

            if (!string.IsNullOrWhiteSpace(fullName))
            {
                // Basic holds first and last name, Last holds prefix and last name, and Full holds
                // all five name parts, each joined with a single space by
                // JoinAssociateIdentityInfo.
                insertAssociateFormatModel.BasicFormatDescription = selectedAssociate.JoinAssociateIdentityInfo(" ", selectedAssociate.FirstName, selectedAssociate.LastName);
                insertAssociateFormatModel.LastNameFormatDescription = selectedAssociate.JoinAssociateIdentityInfo(" ", selectedAssociate.Prefix, selectedAssociate.LastName);
                insertAssociateFormatModel.FullNameFormatDescription = selectedAssociate.JoinAssociateIdentityInfo(" ", selectedAssociate.Prefix, selectedAssociate.FirstName, selectedAssociate.MiddleName, selectedAssociate.LastName, selectedAssociate.Suffix);
                insertAssociateFormatModel.LetterFormatDescription = selectedAssociate.GetAssociateFullAddressFormatText();
                insertAssociateFormatModel.PrefixAddressFormatDescription = selectedAssociate.GetAssociatePrefixAddressFormatText();
            }
            else //For businessses
            {
                // For a business, only the Basic, Letter and PrefixAddress descriptions are set.
                // Last and Full keep whatever value the model started with.
                insertAssociateFormatModel.BasicFormatDescription = selectedAssociate.BusinessName;
                // Letter text is built only when FullAddress has non-whitespace content; otherwise
                // it is empty, and the caller treats that as a cancel.
                insertAssociateFormatModel.LetterFormatDescription = !string.IsNullOrWhiteSpace(selectedAssociate.FullAddress) ? selectedAssociate.GetAssociateFullAddressFormatText() : string.Empty;
                insertAssociateFormatModel.PrefixAddressFormatDescription = selectedAssociate.GetAssociatePrefixAddressFormatText();
            }

            // Set up the Commnds
            insertAssociateFormatModel.BasicFormat = new ActionCommand((i) => insertAssociateFormatModel.Result = InsertAssociateFormatChangeAction.Basic);
            // Each command only records its choice in Result; none of them builds or inserts text
            // itself.
            insertAssociateFormatModel.LastFormat = new ActionCommand((i) => insertAssociateFormatModel.Result = InsertAssociateFormatChangeAction.Last);
            insertAssociateFormatModel.FullFormat = new ActionCommand((i) => insertAssociateFormatModel.Result = InsertAssociateFormatChangeAction.Full);
            insertAssociateFormatModel.LetterFormat = new ActionCommand((i) => insertAssociateFormatModel.Result = InsertAssociateFormatChangeAction.Letter);
            insertAssociateFormatModel.PrefixAddressFormat = new ActionCommand((i) => insertAssociateFormatModel.Result = InsertAssociateFormatChangeAction.PrefixAddress);
            // Cancel maps to InsertAssociateFormatChangeAction.Cancel, which falls to the switch's
            // default arm and yields string.Empty.
            insertAssociateFormatModel.Cancel = new ActionCommand((i) => insertAssociateFormatModel.Result = InsertAssociateFormatChangeAction.Cancel);

            // The chosen action comes back from the dialog helper and selects one of the
            // descriptions prepared above.
            InsertAssociateFormatChangeAction actionResult = await AskForInsertAssociateFormatAsync(insertAssociateFormatModel, cancellationToken);

            string selectedFormatTextResult;

            // Each format action returns its matching description; Cancel and any unlisted value
            // return string.Empty.
            selectedFormatTextResult = actionResult switch
            {
                InsertAssociateFormatChangeAction.Basic => insertAssociateFormatModel.BasicFormatDescription,
                InsertAssociateFormatChangeAction.Last => insertAssociateFormatModel.LastNameFormatDescription,
                InsertAssociateFormatChangeAction.Full => insertAssociateFormatModel.FullNameFormatDescription,
                InsertAssociateFormatChangeAction.Letter => insertAssociateFormatModel.LetterFormatDescription,
                InsertAssociateFormatChangeAction.PrefixAddress => insertAssociateFormatModel.PrefixAddressFormatDescription,
                _ => string.Empty,
            };

            // This can be null when the chosen description was never set or its source was null,
            // such as a null BusinessName; the caller's IsNullOrEmpty check handles both cases.
            return selectedFormatTextResult;
        }

        /// <summary>
        /// Handles a change to the job's author field, where parameter carries the new author id
        /// and null means no author. The job is saved before the prompt, the change is confirmed,
        /// and the new author's associates and authenticators are applied; any decline or failure
        /// puts the old author back.
        /// </summary>
        private async Task OnAuthorChangedAsync(Session session, Job job, bool isJobDone, Operation operation, object? parameter)
        {
            ServiceProxy.IProxy proxy = GetProxy();
            System.Threading.CancellationToken cancellationToken = GetJobCancellationToken();

            UserSettings userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

            ClientLabelsViewModel labels = MainWindowViewModel.Labels;

            // When the client labels define no dictator label, the localized default author label
            // is used in the prompt texts.
            string dictatorLabel = labels.Dictator ?? LocalizationSubsystem.Current.GlobalStrings.DefaultAuthorLabel;

            // Without a client or a current author, the handler returns silently with no status
            // and no save.
            if (job.Client == null || job.Author == null)
                return;

            // A null parameter produces a null new author id instead of a conversion.
            Uri? newAuthorId = parameter == null ? null : ConvertRoutedEventParameterToUri(parameter);

            AuthorChangeInformation authorChange;
            try
            {
                // If building the change record fails, the new id is still written to the job
                // before the exception propagates. This happens because no old value has been
                // captured yet to restore.
                authorChange = CreateAuthorChangeInformation(job, newAuthorId);
            }
            catch (Exception)
            {
                ApplyAuthorToJob(newAuthorId, job);
                throw;
            }

            // Picking the author that is already set only writes a warning trace; nothing is saved
            // and the operation status is left unchanged.
            if (authorChange.OldAuthor == authorChange.NewAuthor)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, $"Ignoring unnecessary call to {nameof(OnAuthorChangedAsync)}");
                return;
            }

            try
            {
                // Save the job with old values in case inscribe crashes or they cancel
                await SaveJobToDiskAsync(job);

                // A null prompt setting counts as false. When it is enabled, a modal OK-only
                // warning blocks until dismissed and is shown before the confirmation step, so it
                // informs but cannot cancel.
                if (userSettings.PromptSettings.AuthorFieldChanged ?? false)
                {
                    // string.Format fills the localized message with the dictator label chosen
                    // above.
                    string message = string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorFieldChangeMessage, dictatorLabel);
                    string caption = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorFieldChangeCaption;

                    MessageBox.Show
                    (
                        message,
                        caption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning
                    );
                }

                // Declining here is the user's way out; a true result lets the new author's data
                // be fetched and applied.
                bool confirmed = await ConfirmAuthorChangeAsync(authorChange, job, userSettings, dictatorLabel, proxy, session, cancellationToken);

                if (!confirmed)
                {
                    // On a decline, the old author is restored and the job is saved again, so the
                    // copy on disk matches the restored state.
                    ApplyAuthorToJob(authorChange.OldAuthor, job);
                    // Save the job with old values in case inscribe crashes
                    await SaveJobToDiskAsync(job);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorCancelled);
                    return;
                }

                // get the associates/authenticators for the new author
                await ApplyAuthorChangeToJobAsync(authorChange, job, userSettings, proxy, session, cancellationToken);

                // Save the updated job
                await SaveJobToDiskAsync(job);

                // The Updated status is set only after the change has been applied and the job
                // saved.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorUpdated);
            }
            catch (OperationCanceledException)
            {
                // On cancellation the old author is restored in memory only; the job is not saved
                // again and no status is set.
                ApplyAuthorToJob(authorChange.OldAuthor, job);
                throw;
            }
            catch (Exception)
            {
                // Any other failure restores the old author and sets the Unable status before
                // rethrowing.
                ApplyAuthorToJob(authorChange.OldAuthor, job);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorUnable);
                throw;
            }
        }

        /// <summary>
        /// Follows the same path as the author change, but it needs only a client, may force the
        /// document type's required location, and fetches a new template only when the user setting
        /// asks for it.
        /// </summary>
        private async Task OnLocationChangedAsync(Session session, Job job, bool isJobDone, Operation operation, object? parameter)
        {
            ServiceProxy.IProxy proxy = GetProxy();
            System.Threading.CancellationToken cancellationToken = GetJobCancellationToken();

            // Only a missing client stops the change here; a job with no current location can
            // still take one.
            if (job.Client == null)
                return;

            // A null parameter means the location is being cleared.
            Uri? newLocationId = parameter == null ? null : ConvertRoutedEventParameterToUri(parameter);

            LocationChangeInformation locationChange;

            try
            {
                // If building the change record fails, the requested location stays on the job
                // before the exception propagates.
                locationChange = CreateLocationChangeInformation(job, newLocationId);
            }
            catch (Exception)
            {
                ApplyLocationToJob(newLocationId, job);
                throw;
            }

            // Choosing the current location again only writes a warning trace and returns.
            if (locationChange.OldLocation == locationChange.NewLocation)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, $"Ignoring unnecessary call to {nameof(OnLocationChangedAsync)}");
                return;
            }

            try
            {
                // Save the job with old values in case inscribe crashes or they cancel
                await SaveJobToDiskAsync(job);

                // When the document type requires a location and the user picked a different one,
                // the required location is applied and saved, and the handler returns without
                // setting a status. For example, with required L1 and chosen L2 the job ends at
                // L1; choosing L1 continues normally.
                if ((locationChange.RequiredLocationForDocumentType != null) && (locationChange.NewLocation != locationChange.RequiredLocationForDocumentType))
                {
                    ApplyLocationToJob(locationChange.RequiredLocationForDocumentType, job);
                    // Save the job with old values in case inscribe crashes or they cancel
                    await SaveJobToDiskAsync(job);
                    return;
                }

                // Get the template for the new location
                UserSettings inscribeUserSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // A null setting counts as false. In that case no template is fetched, and the job
                // is saved with the new location straight away.
                if (inscribeUserSettings.GetDocumentTemplateOnLocationChange ?? false)
                {
                    // A false result means the user declined the template change, so the whole
                    // location change is rolled back.
                    bool confirmed = await CheckForJobTemplateChangeAsync(locationChange, job, proxy, session, cancellationToken);

                    if (!confirmed)
                    {
                        // The old location is restored and saved again so the copy on disk
                        // matches.
                        ApplyLocationToJob(locationChange.OldLocation, job);
                        // Save the job with old values in case inscribe crashes
                        await SaveJobToDiskAsync(job);
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeLocationCancelled);
                        return;
                    }

                    // Runs only after the template change is confirmed, and applies the new
                    // location's content to the job.
                    await ApplyContentChangeToJobAsync(locationChange, job, proxy, session, cancellationToken);
                }

                // Save the updated job
                await SaveJobToDiskAsync(job);

                // Reached both with and without a template update.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeLocationUpdated);
            }
            catch (OperationCanceledException)
            {
                // On cancellation the old location is restored in memory only, with no save and no
                // status.
                ApplyLocationToJob(locationChange.OldLocation, job);
                throw;
            }
            catch (Exception)
            {
                // Any other failure restores the old location and sets the Unable status before
                // rethrowing.
                ApplyLocationToJob(locationChange.OldLocation, job);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeLocationUnable);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the document type list and the available job list using the current display
        /// flag, then saves that flag into the user settings. Both lists are refreshed before the
        /// save, so a failed save still leaves the display updated.
        /// </summary>
        private async Task UpdateDocumentTypesDisplayAsync()
        {
            ViewModelFactory.RefreshDocumentTypeViewModels(MainWindowViewModel.DocumentTypes, DatabaseSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
            ViewModelFactory.RefreshAvailableJobViewModels(MainWindowViewModel.AvailableJobs, JobSubsystem, DatabaseSubsystem, TransferSubsystem, TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);

            //Save these settings.
            UserSettings userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            // The nullable flag is copied as it is, so a null flag is stored as null.
            userSettings.ShowDocumentTypesByDescription = MainWindowViewModel.ShowDocumentTypesByDescription;

            SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
            // Settings are written back with UpdateInScribeUserSettings first and then saved; an
            // exception from SaveAsync propagates to the caller.
            await SettingsSubsystem.SaveAsync();
        }

        private async Task OnListDocumentTypesByDescriptionChangedAsync(Session session)
        {
            // A null flag counts as false, so the first toggle from null sets it to true; after
            // that it alternates true, false, true.
            MainWindowViewModel.ShowDocumentTypesByDescription = !(MainWindowViewModel.ShowDocumentTypesByDescription ?? false);
            await UpdateDocumentTypesDisplayAsync();
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. It inserts a time marker field at the
        /// editor position.
        /// </summary>
        private Task OnInsertDictationIndexAsync(Job job, bool isJobDone, bool isMediaPlayerControllable, Operation operation)
        {
            try
            {
                TimeSpan time;
                // When media controls cannot be used, the marker records zero rather than a
                // playback position.
                if (AudioPlayerSubsystem.CanUseMediaControls)
                {
                    time = AudioPlayerSubsystem.Position;
                }
                else
                {
                    time = TimeSpan.Zero;
                }

                // The field carries the marker time and the millisecond timestamp flag taken from
                // the window view model.
                DictationTimeMarkerField dictationTimeMarkerField = new DictationTimeMarkerField
                {
                    Marker = time,
                    UseMSecTimestamp = MainWindowViewModel.UseMSecTimestamp
                };

                editorControl.InsertField(dictationTimeMarkerField);

                // Task.FromResult(0) gives an already completed Task<int>, which is returned as a
                // plain Task.
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                // This path uses the general UpdateStatus with a fixed text, not the operation's
                // localized status, and then rethrows.
                OperationSubsystem.UpdateStatus("Unable to Insert Dictation index.");
                throw;
            }
        }

        /// <summary>
        /// Copies the job into a new job with CloneOptions.Default, optionally dropping tags, at
        /// the current dictation position.
        /// </summary>
        private async Task OnCopyTranscriptionAsync(Session session, Job job, Operation operation)
        {
            // The copy handlers use the session token, whereas the author, location and associate
            // handlers use the job token.
            System.Threading.CancellationToken cancellationToken = GetSessionCancellationToken();

            try
            {
                // With null Tags, the null-conditional gives null, and null > 0 is false, so
                // hasTags is false both for no tags and for an empty list.
                bool hasTags = job.Tags?.Count() > 0;

                CopyTranscriptionViewModel copyTranscriptionModel = new CopyTranscriptionViewModel
                {
                    CopyTranscriptionType = CopyTranscriptionType.Transcription,
                    HasTags = hasTags
                };

                // A null action means the dialog was cancelled.
                CopyTranscriptionAction? action = await AskForCopyTranscriptionActionAsync(copyTranscriptionModel, cancellationToken);

                // This check comes after the dialog, so in training mode Completed is reported
                // whatever the user chose, and no job is created.
                if (session.IsTrainingMode)
                {
                    //By asking, user completes what they did in a training mode instead of copying one because of the restrictions 
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTranscriptionCompleted);
                    return;
                }

                if (action != null)
                {
                    // Clearing with &= ~CopyTags removes only the tag flag. For example, if the
                    // base options include CopyTags, the copy drops the tags; if they do not, the
                    // options stay the same.
                    CloneOptions options = CloneOptions.Default;
                    if (action!.Value == CopyTranscriptionAction.CopyWithoutTags)
                    {
                        options &= ~CloneOptions.CopyTags;
                    }
                    // The clone is taken at the current dictation position from the window view
                    // model.
                    Job newJob = await CopyTranscriptionAsync(session, job, options, MainWindowViewModel.DictationPosition, cancellationToken);

                    // The source job is marked as split only after the clone has been created.
                    job.WasSplit = true;
                    await JobSubsystem.AddJobAsync(newJob, cancellationToken);

                    // A local copy is stored for the session only when the client relationship
                    // allows work to stay local.
                    if (CanKeepJobLocal(newJob))
                    {
                        await StorageSubsystem.SaveJobForSessionAsync(newJob, session);
                    }

                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTranscriptionCompleted);
                }
                else
                {
                    // A null action is reported as a cancel, and no job is created.
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTranscriptionCancelled);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown without a status update.
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTranscriptionError);
                throw;
            }
        }

        /// <summary>
        /// Both a missing company-client relationship and a null CanKeepWorkLocal value give false.
        /// </summary>
        private bool CanKeepJobLocal(Job job)
        {
            if (DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out CompanyClientRelationship ccr))
                return ccr.CanKeepWorkLocal ?? false;

            return false;
        }

        /// <summary>
        /// Loads the cached client-user associates for the author, maps each one as
        /// clinician-attached, and marks the first as primary. A null cache result gives null, and
        /// an empty one gives an empty list with no primary.
        /// </summary>
        private async Task<List<Associate>?> GetJobAuthorAutoAssociatesAsync(Uri authorId, System.Threading.CancellationToken cancellationToken)
        {
            IEnumerable<ClientAssociate>? pendingCachedClientUserAssociates = await CachingSubsystem.GetClientUserAssociatesAsync(authorId, cancellationToken);

            if (pendingCachedClientUserAssociates != null)
            {
                // Each cached associate is converted with AssociateCreationType.ClinicianAttached.
                List<Associate> authorAutoAssociates = pendingCachedClientUserAssociates.Select((i) => ModelFactory.CreateAssociate(i, AssociateCreationType.ClinicianAttached)).ToList();

                Associate? primary = authorAutoAssociates.FirstOrDefault();     // hard-wired to choose firstOrDefault for now (Currently this is hard wired to be singular)
                // With an empty list there is nothing to mark; the empty list is still returned
                // rather than null.
                if (primary != null)
                {
                    primary.IsPrimary = true;
                }

                return authorAutoAssociates;
            }
            // The caller assigns this null straight to the new job, replacing whatever the clone
            // carried.
            return null;
        }

        /// <summary>
        /// Loads the author's cached authenticators and maps each one. Unlike associates, none is
        /// marked primary, and a null cache result gives null.
        /// </summary>
        private async Task<List<Authenticator>?> GetJobAuthorAutoAuthenticatorsAsync(Uri authorId, System.Threading.CancellationToken cancellationToken)
        {
            IEnumerable<ClientUser>? pendingCachedClientUserAuthenticators = await CachingSubsystem.GetClientUserAuthenticatorsAsync(authorId, cancellationToken);

            if (pendingCachedClientUserAuthenticators != null)
            {
                List<Authenticator> authorAutoAuthenticators = pendingCachedClientUserAuthenticators.Select((i) => ModelFactory.CreateAuthenticator(i)).ToList();
                return authorAutoAuthenticators;
            }
            return null;
        }

        /// <summary>
        /// Saves a copy of this file as a new file.  The copy will either include both dictation and transcription or
        /// just dictation based on user input.  By default, both dictation and transcription will be the same.
        /// </summary>
        private async Task OnCopyDictationAsync(Session session, Job job, Operation operation)
        {
            // Session-scoped token, as in the other copy handlers.
            System.Threading.CancellationToken cancellationToken = GetSessionCancellationToken();

            try
            {
                // Null or empty Tags both give false.
                bool hasTags = job.Tags?.Count() > 0;

                CopyTranscriptionViewModel copyTranscriptionModel = new CopyTranscriptionViewModel
                {
                    CopyTranscriptionType = CopyTranscriptionType.Dictation,
                    HasTags = hasTags
                };

                // Null means the user cancelled the copy dialog.
                CopyTranscriptionAction? action = await AskForCopyTranscriptionActionAsync(copyTranscriptionModel, cancellationToken);

                // In training mode the dialog result is ignored and Completed is reported without
                // copying.
                if (session.IsTrainingMode)
                {
                    //By asking, user completes what they did in a training mode instead of copying one because of the restrictions 
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationCompleted);
                    return;
                }

                if (action != null)
                {
                    // The clone starts from CloneOptions.Dictation, and tags are removed when the
                    // user chose to copy without them.
                    CloneOptions options = CloneOptions.Dictation;
                    if (action!.Value == CopyTranscriptionAction.CopyWithoutTags)
                    {
                        options &= ~CloneOptions.CopyTags;
                    }
                    // The clone is taken at the current dictation position.
                    Job newJob = await CopyTranscriptionAsync(session, job, options, MainWindowViewModel.DictationPosition, cancellationToken);

                    job.WasSplit = true;

                    // MARK: New Job Author Associates and Authenticators
                    if (newJob.Author != null)
                    {
                        // Only this copy path replaces the new job's associates and authenticators
                        // with the author's cached lists. This happens only when the clone has an
                        // author; otherwise the cloned values stay.
                        newJob.Associates = await GetJobAuthorAutoAssociatesAsync(newJob.Author, cancellationToken);
                        newJob.Authenticators = await GetJobAuthorAutoAuthenticatorsAsync(newJob.Author, cancellationToken);
                    }
                    // The new job is added only after its associates and authenticators are set,
                    // so it is added with them in place.
                    await JobSubsystem.AddJobAsync(newJob, cancellationToken);

                    // Local storage depends on the same client relationship check as the other
                    // copies.
                    if (CanKeepJobLocal(newJob))
                    {
                        await StorageSubsystem.SaveJobForSessionAsync(newJob, session);
                    }

                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationCompleted);
                }
                else
                {
                    // A null action is reported as a cancel.
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationCancelled);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Any non-cancellation failure sets the CopyDictationError status and is rethrown.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationError);
                throw;
            }
        }

        /// <summary>
        /// Saves a copy of this file as a new file.  The copy will include dictation and transcription but without the report details. This way the
        /// user can send the dictation/transcription to the original client and their report details to another client.
        /// </summary>
        private async Task OnCopyDictationAndHeaderAsync(Session session, Job job, Operation operation)
        {
            // Session-scoped token, as in the other copy handlers.
            System.Threading.CancellationToken cancellationToken = GetSessionCancellationToken();

            try
            {
                bool hasTags = job.Tags?.Count() > 0;

                CopyTranscriptionViewModel copyTranscriptionModel = new CopyTranscriptionViewModel
                {
                    CopyTranscriptionType = CopyTranscriptionType.DictationAndHeader,
                    HasTags = hasTags
                };

                // Null means the user cancelled the copy dialog.
                CopyTranscriptionAction? action = await AskForCopyTranscriptionActionAsync(copyTranscriptionModel, cancellationToken);

                // In training mode, Completed is reported without creating a copy.
                if (session.IsTrainingMode)
                {
                    //By asking, user completes what they did in a training mode instead of copying one because of the restrictions 
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationAndHeaderCompleted);
                    return;
                }

                if (action != null)
                {
                    // The clone starts from CloneOptions.Header, and tags are removed on request,
                    // following the same steps as the other copies.
                    CloneOptions options = CloneOptions.Header;
                    if (action!.Value == CopyTranscriptionAction.CopyWithoutTags)
                    {
                        options &= ~CloneOptions.CopyTags;
                    }
                    // The clone is taken at the current dictation position; unlike the dictation
                    // copy, this path does not reload associates or authenticators.
                    Job newJob = await CopyTranscriptionAsync(session, job, options, MainWindowViewModel.DictationPosition, cancellationToken);

                    job.WasSplit = true;
                    await JobSubsystem.AddJobAsync(newJob, cancellationToken);

                    if (CanKeepJobLocal(newJob))
                    {
                        await StorageSubsystem.SaveJobForSessionAsync(newJob, session);
                    }

                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationAndHeaderCompleted);
                }
                else
                {
                    // A null action is reported as a cancel.
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationAndHeaderCancelled);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Any non-cancellation failure sets the CopyDictationAndHeaderError status and is
                // rethrown.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationAndHeaderError);
                throw;
            }
        }
    }
}
