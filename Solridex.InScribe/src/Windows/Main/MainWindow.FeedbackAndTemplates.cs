/*
 * Handles a group of main-window commands for the current job: splitting a transcription at the
 * dictation position into a new job, opening the QA feedback viewer, adding, selecting, deleting
 * and syncing QA ratings, inserting dictation templates into the editor, changing a job's document
 * type with an optional repeat of the artifact search, and applying document templates. Each
 * handler receives the session and job, and most also receive an Operation whose status they
 * update. Cancellation tokens come from GetSessionCancellationToken or GetJobCancellationToken.
 * Most handlers let OperationCanceledException pass unchanged. Other exceptions first set a
 * failure status or revert the job's document type, then are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.ClipboardManagement;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.GrammarError;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.SplitTranscription;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Telerik.Windows.Documents.Model;
using JsonSerializer = System.Text.Json.JsonSerializer;
using ClientSettings = Solridex.InScribe.Subsystems.Database.Entities.ClientSettings;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        /// <summary>
        /// Splits the open job at the current dictation position. The user is asked first. The job
        /// is then cloned with CloneOptions.Split, and the clone is filled with the content that
        /// editorControl.SplitDocumentAsync writes to a stream. The clone is registered with
        /// JobSubsystem and, when allowed, stored for the session. The operation ends with a
        /// success, cancelled or failed status.
        /// </summary>
        private async Task OnSplitTranscriptionAsync(Session session, Job job, Operation operation)
        {
            CancellationToken token = GetSessionCancellationToken();

            try
            {
                SplitTranscriptionViewModel model = new SplitTranscriptionViewModel();
                // The dialog runs before the training-mode check, so it is shown in training mode
                // too. In training mode the answer is ignored and the operation reports success
                // without creating a job.
                bool userSelectedAction = await AskForSplitTranscriptionActionAsync(model, token);

                if (session.IsTrainingMode)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionSuccess);
                    return;
                }

                if (userSelectedAction)
                {
                    // The client entity is needed later to read ClientSettings. A client that
                    // isn't in the database fails the split here, and the general catch below
                    // turns that into a failed status before rethrowing.
                    if (!DatabaseSubsystem.TryGetClient(job.Client, out Client clientEntity))
                    {
                        throw new InvalidOperationException("Client Entity Not Found");
                    }


                    // Persists the source job as it stands before the split; the WasSplit flag and
                    // the comment changes below are made after this save.
                    await SaveJobToDiskAsync(job);

                    // The position is read once, before the clone is awaited, and the same value
                    // is used both for the new job's DictationIndex and for the comment text.
                    TimeSpan splitDictationIndex = MainWindowViewModel.DictationPosition;
                    Job newJob = await job.CloneAsync(CloneOptions.Split);

                    newJob.DictationIndex = splitDictationIndex;
                    job.WasSplit = true;
                    newJob.IsSplit = true;

                    ClientSettings clientSettings = await CachingSubsystem.GetClientSettingsAsync(clientEntity, token);

                    // ShowCommentOnCopy is nullable and null counts as off. When on, both jobs get
                    // a comment. The source's comment is built from the split position followed by
                    // its existing comments. The target's is built from the source's
                    // TranscriptionID (or OriginalTranscriptionID when that is null) and the split
                    // position.
                    if (clientSettings.ShowCommentOnCopy ?? false)
                    {
                        job.Comments = string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionSourceComment, splitDictationIndex, job.Comments);
                        newJob.Comments = string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionTargetComment, job.TranscriptionID ?? job.OriginalTranscriptionID, splitDictationIndex);
                    }

                    // The new job's content is exported in the editor format that matches the
                    // source job's content type.
                    ContentFormat format = job.TranscriptionContentType.GetEditorContentType();
                    using (MemoryStream documentStream = new MemoryStream())
                    {
                        await editorControl.SplitDocumentAsync(documentStream, format);

                        // The stream is rewound after writing so LoadDocumentAsync reads from the
                        // beginning; left at the end, the reader would find no content.
                        documentStream.Position = 0;
                        await newJob.LoadDocumentAsync(documentStream);

                        newJob.HasTranscription = true;
                    }

                    // Auto associates and authenticators are looked up from the clone's author;
                    // without an author these lists stay as CloneAsync produced them.
                    if (newJob.Author != null)
                    {
                        newJob.Associates = await GetJobAuthorAutoAssociatesAsync(newJob.Author, token);
                        newJob.Authenticators = await GetJobAuthorAutoAuthenticatorsAsync(newJob.Author, token);
                    }

                    // The job is registered before the local save; CanKeepJobLocal decides whether
                    // it is also written to storage for this session.
                    await JobSubsystem.AddJobAsync(newJob, token);

                    if (CanKeepJobLocal(newJob))
                    {
                        await StorageSubsystem.SaveJobForSessionAsync(newJob, session);
                    }

                    editorControl.ClipboardManager = ClipboardManager.Instance;
                    editorControl.DisableCopyPaste = ClipboardManager.UseCustomClipboard;
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionSuccess);
                }
                else
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionCancelled);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates without touching the operation status, so a cancelled
                // split isn't reported as failed by the handler below.
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionFailed);
                throw;
            }
        }
        /// <summary>
        /// Opens the QA feedback viewer. When the WebView2 runtime is missing, the user is offered
        /// a download page and the method returns without opening the viewer. Otherwise it resolves
        /// the feedback address, records when feedback was last viewed, refreshes the feedback
        /// count and shows the viewer.
        /// </summary>
        private async Task OnViewFeedbackAsync(Session session, bool isTrainingMode)
        {
            try
            {
                // The returned version string is discarded; the call is made only for the
                // WebView2RuntimeNotFoundException it throws when the runtime isn't installed.
                CoreWebView2Environment.GetAvailableBrowserVersionString();
            }
            catch (WebView2RuntimeNotFoundException)
            {
                string webview2DownloadUrl = @"https://go.microsoft.com/fwlink/p/?LinkId=2124703";

                // Both handled answers return, so after this prompt the viewer doesn't open; the
                // command has to be run again once the runtime is installed.
                switch (MessageBox.Show("Microsoft Edge WebView2Runtime is required to view QA Feedback. Please install WebView2Runtime to continue. Would you like to open the download link?",
                                        "Install WebView2Runtime",
                                        MessageBoxButton.YesNo,
                                        MessageBoxImage.Question))
                {
                    case MessageBoxResult.Yes:
                        // UseShellExecute hands the link to the shell, which opens it in the
                        // default browser instead of trying to run it as an executable.
                        Process.Start(new ProcessStartInfo(webview2DownloadUrl) { UseShellExecute = true }); //shell execute allows shell to launch browser. Required for dotnet core

                        return;

                    case MessageBoxResult.No:
                        return;
                }
            }

            try
            {
                // GetWebsiteFromSettings gets three inputs: the session, a selector for the
                // FeedbackURL setting, and the address that SettingsSubsystem holds for QA
                // feedback.
                Uri address = GetWebsiteFromSettings(session,
                                                     static cus => cus.FeedbackURL,
                                                     SettingsSubsystem.GetQAFeedbackAddress());

                QAFeedbackViewModel qaFeedbackViewModel = new QAFeedbackViewModel()
                {
                    Address = address,
                    CurrentSession = SessionSubsystem.GetCurrentSession()
                };

                CancellationToken token = GetSessionCancellationToken();

                Session jobSession = SessionSubsystem.GetCurrentSession();

                // The last-viewed time is kept per identity of the current session. It is saved
                // before FeedbackCountTimerTickAsync is awaited, so that tick runs after the new
                // timestamp is persisted.
                TranscriptionistFeedbackView settings = SettingsSubsystem.GetTranscriptionistFeedbackView(jobSession.Identity);

                settings.FeedbackLastViewed = DateTimeOffset.Now;

                SettingsSubsystem.Update(settings);
                await SettingsSubsystem.SaveAsync();

                await FeedbackCountTimerTickAsync();

                await ShowQAFeedbackAsync(qaFeedbackViewModel, token);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Failures here set a plain status line rather than the operation status, then
                // propagate.
                OperationSubsystem.UpdateStatus("Unable to View QA Feedback.");
                throw;
            }
        }
        /// <summary>
        /// Chooses the action from the runtime type of the tree item. A QAFeedbackRatingViewModel
        /// is an existing rating and is selected; a QARatingViewModel leads to a new rating being
        /// added. Any other item does nothing. The first test wins, so an item matching both types
        /// is treated as an existing rating.
        /// </summary>
        private async Task OnAddOrSelectQARatingAsync(Job job, bool jobIsDone, QARatingTreeViewModel rating, Operation operation)
        {
            try
            {
                if (rating is QAFeedbackRatingViewModel viewModel)
                {
                    await OnSelectQARatingAsync(job, jobIsDone, viewModel, operation);
                }
                else if (rating is QARatingViewModel ratingModel)
                {
                    await OnAddQARatingAsync(job, jobIsDone, ratingModel, operation);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Add QA Rating.");
                throw;
            }
        }
        /// <summary>
        /// Removes a QA feedback rating from its parent category, from the job's rating list and
        /// from the editor's bookmarks, then re-syncs the job. The work is synchronous and a
        /// completed task is returned.
        /// </summary>
        private Task OnDeleteQARatingAsync(Job job, bool jobIsDone, QAFeedbackRatingViewModel currentItem, Operation operation)
        {
            try
            {
                QARatingTreeViewModel parent = currentItem.Parent;

                // Confirmation is asked only when the rating has notes, with null HasNotes
                // counting as none, and Yes is the default button. Answering No returns before
                // anything is removed.
                if ((currentItem.HasNotes ?? false) && MessageBoxResult.No == MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.FeedbackDeleteMessage,
                                                                                             LocalizationSubsystem.Current.MainWindow.CommandBindings.FeedbackDeleteCaption,
                                                                                             MessageBoxButton.YesNo,
                                                                                             MessageBoxImage.Question,
                                                                                             MessageBoxResult.Yes))
                {
                    return Task.FromResult(0);
                }

                // Select the category the item was under
                parent.Items.Remove(currentItem);
                // After removal, the parent category becomes the selected item both in the tree
                // and in MainWindowViewModel, so the selection no longer refers to the removed
                // rating.
                parent.IsSelected = true;
                MainWindowViewModel.SelectedQARating = parent;
                MainWindowViewModel.CurrentJobQAFeedbackRatings.Remove(currentItem);

                // The job is synced after both in-memory lists have dropped the rating, so the
                // sync sees the removal. The bookmark is removed afterwards using the rating's
                // ErrorMarker.
                SyncQARatings(job);

                editorControl.RemoveBookmark(currentItem.ErrorMarker);
                // Keyboard focus returns to the ratings tree after deletion.
                ratingsControl.treeRatings.Focus();
                return Task.FromResult(0);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Remove QA Rating.");
                throw;
            }
        }
        /// <summary>
        /// A notes edit only requires the job's ratings to be re-synced; the returned task is
        /// already complete.
        /// </summary>
        private Task OnQARatingNotesChangedAsync(Job job, bool jobIsDone, Operation operation)
        {
            SyncQARatings(job);
            return Task.FromResult(0);
        }
        /// <summary>
        /// Builds and shows the dictation template popup. A data flow reruns
        /// SearchForTemplatesAsync whenever the job's author, document type, location or content
        /// type changes. Three commands are created: Insert merges the selected template into the
        /// transcription, InsertAndClose moves the caret and closes the ribbon group, and
        /// SelectionChanged closes the ribbon group. The popup is queued on the dispatcher, so the
        /// method returns before any template is chosen.
        /// </summary>
        private async Task OnGetDictationTemplatesAsync(Session session, Job job, bool jobIsDone, Uri authorUri, Operation operation)
        {
            CancellationToken jobCancellationToken = GetJobCancellationToken();
            _ = session.Token;
            MainWindowCommandBindings localizedStrings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
            // These are declared outside the Insert command's lambda so its finally block can
            // dispose them and reset them to null; each insertion creates fresh instances.
            CancellationTokenSource? loadTemplateCancellationTokenSource = null;
            CancellationTokenSource? headerCancellationTokenSource = null;
            Semaphore? editorSemaphore = null;
            try
            {
                IProxy proxy = GetProxy();

                // Supplies SelectionFind, the marker text looked up in the empty document when a
                // template is inserted into an empty transcription.
                Solridex.InScribe.Subsystems.Settings.Entities.DictationTemplateSettings dictationTemplateSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().DicationTemplateSettings;

                List<TemplateViewModel> templates = await GetTemplatesAsync(token: jobCancellationToken);

                // With no templates the popup isn't built. An information box is shown, and the
                // operation status records that none were available.
                if (templates.Count < 1)
                {
                    MessageBox.Show(localizedStrings.GetDictationTemplatesNoneAvailableMessage, localizedStrings.GetDictationTemplatesNoneAvailableCaption, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    OperationSubsystem.UpdateOperationStatus(operation, localizedStrings.GetDictationTemplatesNoneStatus);
                    return;
                }

                Source<TemplateListViewModel> sourceForTemplatesListViewModel = new Source<TemplateListViewModel>();

                TemplateListViewModel templateListViewModel;

                templateListViewModel = new TemplateListViewModel
                {
                    Templates = new ObservableCollection<TemplateViewModel>(templates)
                };

                Source<Job> sourceForJob = new Source<Job>();

                // The selected-template flow passes on only non-null SelectedTemplate values and
                // feeds both insert commands; the other four flows read properties of the job
                // source.
                IFlow<TemplateViewModel> selectedTemplateFlow = FlowFactoryPropertyConvenienceExtensions.PropertyNotNull(sourceForTemplatesListViewModel, nameof(TemplateListViewModel.SelectedTemplate), static i => i.SelectedTemplate);
                IFlow<Uri> authorFlow = sourceForJob.Property(nameof(Job.Author), static i => i.Author);
                IFlow<Uri> documentTypeFlow = sourceForJob.Property(nameof(Job.DocumentType), static i => i.DocumentType);
                IFlow<Uri> locationFlow = sourceForJob.Property(nameof(Job.Location), static i => i.Location);
                IFlow<Uri> contentTypeFlow = sourceForJob.Property(nameof(Job.TranscriptionContentType), static i => i.TranscriptionContentType);
                // The joined flow attaches SearchForTemplatesAsync, plus a callback that refreshes
                // the captured proxy. Nothing flows until the two Source objects are filled near
                // the end of the method.
                FlowFactory.Join(authorFlow, documentTypeFlow, locationFlow, contentTypeFlow)
                           .Attach(SearchForTemplatesAsync, () => proxy = GetProxy());

                // Insert command: finds the replaceable section in the editor's export of the
                // current document and asks the user when that section is empty or missing. On the
                // UI thread it then loads the template into that index range and runs placeholder
                // selection, rule filtering, spell registration and the grammar check.
                templateListViewModel.InsertCommand = CommandFactory.Create<TemplateViewModel>(selectedTemplateFlow, async templateViewModel =>
                {
                    string message;
                    int rtfStartIndex;
                    int rtfEndIndex;

                    // If the editor document can't be exported, a warning naming the template is
                    // shown and nothing is inserted.
                    if (!TryGetTranscription(editorControl.TextView.Document, out string rtfString))
                    {
                        message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesNoTranscriptionMessage;
                        message = MessageResourceFormatter.FormatMessage(message, templateViewModel);
                        MessageBox.Show(message, localizedStrings.GetDictationTemplatesNoTranscriptionCaption, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                        return;
                    }

                    ContentFormat contentFormat = job.TranscriptionContentType.GetEditorContentType();
                    if (contentFormat == ContentFormat.HTML)
                    {
                        // The export's body start tag carries the document's style attribute; an
                        // empty document is exported as "<body />", which has no body section.
                        int bodyHtmlStart = rtfString.IndexOf(@"<body");
                        int bodyHtmlEnd = rtfString.IndexOf(@"</body>");

                        // A self-closing "<body />" passes this check, so an empty HTML document
                        // goes on to the empty-transcription path with a start index of -1 rather
                        // than stopping here.
                        if (bodyHtmlStart < 0 || (bodyHtmlEnd < 0 && !rtfString.Contains(@"<body />")))
                        {
                            message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesNoTranscriptionMessage;
                            message = MessageResourceFormatter.FormatMessage(message, templateViewModel);
                            MessageBox.Show(message, localizedStrings.GetDictationTemplatesNoTranscriptionCaption, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            return;
                        }

                        // Start is just past the opening tag. Example: "<html><body>x</body>"
                        // gives start 12 and end 13; "<body />" gives start -1.
                        rtfStartIndex = bodyHtmlEnd < 0 ? -1 : rtfString.IndexOf('>', bodyHtmlStart) + 1;
                        rtfEndIndex = bodyHtmlEnd;
                    }
                    else
                    {
                        // For RTF, the section starts just after the first '}' and ends at the
                        // last '}' in the string, provided only whitespace follows that last
                        // brace. Example: in "{a}bc}" the first '}' is at 2, so i becomes 3;
                        // scanning back from index 5 finds '}' at once, giving start 3 and end 5.
                        int i;
                        for (i = 0; i < rtfString.Length; i++)
                        {
                            if (rtfString[i] == '}')
                            {
                                break;
                            }
                        }

                        i++; //go forward to put index after the '}' char

                        // With no '}' at all, i ends at the length and the increment pushes it
                        // past; when the first '}' is the final character, i equals the length.
                        // Either way no section exists.
                        if (i >= rtfString.Length)
                        {
                            rtfStartIndex = -1;
                            rtfEndIndex = -1;
                        }
                        else
                        {
                            rtfStartIndex = -1;
                            rtfEndIndex = -1;

                            // Scans back over trailing whitespace. Any other character found
                            // before a '}' means the export doesn't end in a brace, and no section
                            // is used. If only whitespace lies between i and the end, both indices
                            // stay -1.
                            for (int j = rtfString.Length - 1; j > i; j--)
                            {
                                if (rtfString[j] == '}')
                                {
                                    rtfStartIndex = i;
                                    rtfEndIndex = j;
                                    break;
                                }

                                if (!char.IsWhiteSpace(rtfString[j]) && rtfString[j] != '\r' && rtfString[j] != '\n')
                                {
                                    rtfStartIndex = -1;
                                    rtfEndIndex = -1;
                                    break;
                                }
                            }
                        }
                    }

                    // Start from an empty transcription when there is none or no body section was found
                    if (string.IsNullOrWhiteSpace(job.Transcription)
                        || 0 > rtfStartIndex)
                    {
                        // An empty job transcription or a negative start index both lead to
                        // replacing the whole document. No is the default and cancels. After Yes,
                        // the text becomes the empty RTF document for RTF jobs and the empty
                        // simple HTML document for any other content type.
                        switch (MessageBox.Show(TranscriptionContentType.Rtf == job.TranscriptionContentType ? LocalizationSubsystem.Current.MainWindow.CommandBindings.DictationTemplatesOverwriteEmptyNoRtfBodySectionMessage : LocalizationSubsystem.Current.MainWindow.CommandBindings.DictationTemplatesOverwriteEmptyNoHtmlBodySectionMessage,
                                                localizedStrings.DictationTemplatesOverwriteEmptyCaption,
                                                MessageBoxButton.YesNo,
                                                MessageBoxImage.Warning,
                                                MessageBoxResult.No))
                        {
                            case MessageBoxResult.No:
                                OperationSubsystem.UpdateStatus(localizedStrings.GetDictationTemplatesReplaceSectionCancelled);
                                return;
                        }

                        rtfString = TranscriptionContentType.Rtf == job.TranscriptionContentType ? TranscriptionConstants.EmptyRtf : TranscriptionConstants.EmptySimpleHtml;

                        if (string.IsNullOrWhiteSpace(dictationTemplateSettings.SelectionFind) || -1 == rtfString.IndexOf(dictationTemplateSettings.SelectionFind))
                        {
                            // When SelectionFind is blank or absent from the empty document, fixed
                            // offsets into the empty RTF or HTML text give an empty insertion
                            // range.
                            rtfStartIndex = TranscriptionContentType.Rtf == job.TranscriptionContentType ? 27 : 34;
                            rtfEndIndex = rtfStartIndex;
                        }
                        else
                        {
                            // Otherwise the range covers the SelectionFind text with an inclusive
                            // end: a 5-character marker found at index 40 gives start 40 and end
                            // 44.
                            rtfStartIndex = rtfString.IndexOf(dictationTemplateSettings.SelectionFind, StringComparison.Ordinal);
                            rtfEndIndex = rtfStartIndex + dictationTemplateSettings.SelectionFind.Length - 1;
                        }
                    }
                    else if (-1 == rtfStartIndex || -1 == rtfEndIndex || rtfStartIndex == rtfEndIndex)
                    {
                        // Reached when a section was found but is empty: the HTML export
                        // "<body></body>" gives start 6 and end 6. Cancel is the default and
                        // aborts. OK uses the fixed offsets and runs the text through
                        // InsertSpacesInTranscriptionString.
                        switch (MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.DictationTemplatesReplaceSectionNotFoundMessage,
                                                localizedStrings.GetDictationTemplatesReplaceSectionNotFoundCaption,
                                                MessageBoxButton.OKCancel,
                                                MessageBoxImage.Warning,
                                                MessageBoxResult.Cancel))
                        {
                            case MessageBoxResult.OK:
                                rtfStartIndex = TranscriptionContentType.Rtf == job.TranscriptionContentType ? 27 : 34;
                                rtfEndIndex = rtfStartIndex;
                                rtfString = InsertSpacesInTranscriptionString(rtfString);
                                break;

                            case MessageBoxResult.Cancel:
                                OperationSubsystem.UpdateStatus(localizedStrings.GetDictationTemplatesReplaceSectionCancelled);
                                return;
                        }
                    }

                    try
                    {
                        // Its token goes to the editor's state save, fragment load and grammar
                        // check. An OperationCanceledException from any of them ends the insertion
                        // without a message.
                        loadTemplateCancellationTokenSource = new CancellationTokenSource();
                        CancellationToken loadTemplateCancellationToken = loadTemplateCancellationTokenSource.Token;

                        message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesAcquiringMessage;
                        message = MessageResourceFormatter.FormatMessage(message, templateViewModel);
                        OperationSubsystem.UpdateOperationStatus(operation, message);

                        AddRuleToTemplate(templateViewModel);

                        string templateRtfContent;

                        // Templates whose content is already RTF are used as they are; any other
                        // format is obtained through GetRtfContentAsync first.
                        templateRtfContent = TranscriptionContentType.Rtf == templateViewModel.ContentFormat.GetServiceProxyContentType() ? templateViewModel.Content : await GetRtfContentAsync(templateViewModel);

                        message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesPreparingMessage;
                        message = MessageResourceFormatter.FormatMessage(message, templateViewModel);

                        OperationSubsystem.UpdateOperationStatus(operation, message);

                        this.Dispatcher.Invoke(() => OperationSubsystem.UpdateStatus("Fetching Header Configuration..."));

                        headerCancellationTokenSource = new CancellationTokenSource();
                        CancellationToken headerCancellationToken = headerCancellationTokenSource.Token;
                        // The header configuration lookup is started on the UI thread now but
                        // awaited only after the editor work, so both run at the same time.
                        Task<Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationData> headerConfigurationDataLookup = this.Dispatcher.Invoke(() => DatabaseSubsystem.GetHeaderConfigurationDataAsync(job.HeaderConfiguration, headerCancellationToken));

                        this.Dispatcher.Invoke(() => message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesPreparingMessage);

                        OperationSubsystem.UpdateOperationStatus(operation, message);

                        // The semaphore starts with no free slot and allows at most one. The
                        // editor lambda's finally releases it, and WaitOne blocks here until that
                        // release.
                        editorSemaphore = new Semaphore(0, 1);

                        // InvokeAsync returns an operation wrapping the async lambda's Task; the
                        // double await waits until the lambda has finished, not just until it has
                        // started.
                        await await this.Dispatcher.InvokeAsync(async () =>
                        {
                            // One copy is taken before SaveDocumentStateAsync and another after.
                            // FixBookmarks gets the later copy together with the earlier one, and
                            // the later copy is then reloaded into the editor under the editor's
                            // one-time security token.
                            RadDocument currentDocument = editorControl.CopyDocument();

                            // The toaster flag is true unless the text begins exactly with
                            // "{|rtl|"; an ordinal index of 0 means the prefix sits at the very
                            // start.
                            bool shouldShowToaster = rtfString.IndexOf("{|rtl|", StringComparison.Ordinal) != 0;

                            await editorControl.SaveDocumentStateAsync(loadTemplateCancellationToken);
                            RadDocument endDocument = editorControl.CopyDocument();
                            FixBookmarks(endDocument, currentDocument, securityToken: this.editorControl.OneTimeSecurityToken);
                            editorControl.LoadDocument(endDocument, securityToken: this.editorControl.OneTimeSecurityToken);

                            try
                            {
                                // The end index passed to the fragment load is extended by one
                                // plus the length of the template's Content. Example: start and
                                // end both 27 with a 100-character template gives the range 27 to
                                // 128.
                                rtfEndIndex += 1 + templateViewModel.Content.Length;

                                await editorControl.LoadDocumentFragmentAsync(templateRtfContent, rtfStartIndex, rtfEndIndex, false, false, FindAndReplaceTypes.None, false, loadTemplateCancellationToken);
                                editorControl.SelectFirstPlaceholder();
                                RuleService.AddRuleFilterToText(editorControl.EditText);
                                editorControl.RegisterSpellCheck();
                                await editorControl.CheckDocumentGrammarAsync(editorControl.GetPendingGrammarChecks(), cancellationToken: loadTemplateCancellationToken);

                                bool shouldShowErrorTab = false;
                                // Errors are counted after the grammar check has finished. Any
                                // unignored error shows the toaster, even when the prefix test
                                // alone would not.
                                int newErrorsCount = GetUnignoredGrammarErrors(job.Session).Count;

                                if (newErrorsCount > 0)
                                {
                                    shouldShowErrorTab = true;
                                }

                                if (shouldShowToaster || shouldShowErrorTab)
                                {
                                    ShowGenericToasterViewModel(job, GetEditorSelectionLengthForToaster(editorControl.EditText), newErrorsCount);
                                }

                                message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesCompletedMessage;
                                message = MessageResourceFormatter.FormatMessage(message, templateViewModel);

                                OperationSubsystem.UpdateOperationStatus(operation, message);
                            }
                            finally
                            {
                                // Released in finally so the thread waiting on WaitOne is freed
                                // even when the insertion throws.
                                editorSemaphore.Release();
                            }
                        });

                        editorSemaphore.WaitOne();

                        // The header lookup decides what follows. When header or artifact
                        // searching is enabled, InsertAndCloseCommand runs for the same template.
                        // When no data was found or neither search is enabled, the operation
                        // status shows the no-header-search message.
                        Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationData headerConfigurationData = await headerConfigurationDataLookup;

                        if (null == headerConfigurationData)
                        {
                            message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesNoRequiredHeaderSearch;
                            message = MessageResourceFormatter.FormatMessage(message, templateViewModel, headerConfigurationDataLookup);
                            OperationSubsystem.UpdateOperationStatus(operation, message);
                        }
                        else if (headerConfigurationData.HeaderSearching || headerConfigurationData.ArtifactSearching)
                        {
                            templateListViewModel.InsertAndCloseCommand.Execute(templateViewModel);
                        }
                        else
                        {
                            message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesNoRequiredHeaderSearch;
                            message = MessageResourceFormatter.FormatMessage(message, templateViewModel, headerConfigurationDataLookup);
                            OperationSubsystem.UpdateOperationStatus(operation, message);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation ends the insertion quietly, with no status update.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Other errors are reported in the operation status and not rethrown, so
                        // they stay inside the command.
                        message = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesError;
                        message = MessageResourceFormatter.FormatMessage(message, ex);
                        OperationSubsystem.UpdateOperationStatus(operation, message);
                    }
                    finally
                    {
                        // Runs on every exit from the inner try, so the next insertion starts with
                        // null fields; the earlier returns happen before any of these are created.
                        editorSemaphore?.Dispose();
                        editorSemaphore = null;
                        loadTemplateCancellationTokenSource?.Dispose();
                        loadTemplateCancellationTokenSource = null;
                        headerCancellationTokenSource?.Dispose();
                        headerCancellationTokenSource = null;
                    }
                });

                templateListViewModel.InsertAndCloseCommand = CommandFactory.Create<TemplateViewModel>(selectedTemplateFlow, templateViewModel =>
                {
                    // Uses the view model's current job rather than the job parameter, with zero
                    // when no dictation index is set. The caret moves to the signpost before the
                    // nearest document node; when no node is found the caret stays where it is.
                    TimeSpan primaryPosition = MainWindowViewModel.CurrentJob.DictationIndex ?? TimeSpan.Zero;

                    DocumentTreeNode? rootNode = DocumentNavigator.GetRootNode(editorControl.EditText);

                    DocumentTreeNode? nearestNode = DocumentNavigator.FindNearestNode(rootNode, primaryPosition);

                    nearestNode = DocumentNavigator.NavigateToPreviousSignpost(nearestNode, -1);

                    if (nearestNode != null)
                    {
                        editorControl.SetCaretPosition(nearestNode);
                    }

                    CloseRibbonGroups("miTemplates");
                });
                templateListViewModel.SelectionChangedCommand = new ActionCommand(_ =>
                {
                    // Changing the selection only closes the templates ribbon group.
                    CloseRibbonGroups("miTemplates");
                });

                // Filling the sources starts the flows: the list model feeds the selected-template
                // flow, and the job feeds the joined template search.
                sourceForTemplatesListViewModel.Fill(templateListViewModel);
                sourceForJob.Fill(job);

                TemplatesPopup.TemplateListViewModel = templateListViewModel;
                // Queued with the job token and not awaited, so this method completes once the
                // popup is scheduled.
                Dispatcher.InvokeAsync(() => TemplatesPopup.Show(jobCancellationToken), DispatcherPriority.Normal, jobCancellationToken);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, localizedStrings.GetDictationTemplatesError);
                throw;
            }
        }
        /// <summary>
        /// Changes the job's document type. It builds change information from the old type,
        /// confirms with the user, applies the change and saves. When the new header configuration
        /// asks for it and the patient code is known, the artifact search is repeated with that
        /// code and the chosen rows are applied. Failures after the change information exists
        /// restore both the old header configuration and the old document type.
        /// </summary>
        private async Task OnDocumentTypeChangedAsync(Session session, Job job, bool isJobDone, Operation operation, object parameter)
        {
            IProxy proxy = GetProxy();
            CancellationToken cancellationToken = GetJobCancellationToken();

            // Jobs without a client or a header configuration are ignored without any status
            // message.
            if (job.Client == null
                || job.HeaderConfiguration == null)
            {
                return;
            }

            // The routed-event parameter carries the previous document type; a null parameter
            // gives a null old type.
            Uri? oldDocumentType = parameter == null ? null : ConvertRoutedEventParameterToUri(parameter);

            DocumentTypeChangeInformation documentTypeChange;

            try
            {
                documentTypeChange = await CreateDocumentTypeChangeInformationAsync(job, oldDocumentType, proxy, session, cancellationToken);
            }
            catch (Exception)
            {
                // If the change information can't be built, only the document type is restored,
                // because no old header configuration is available yet; the exception then
                // propagates.
                ApplyDocumentTypeToJob(oldDocumentType, job);
                throw;
            }

            // When old and new types match, a warning is traced and nothing is saved or confirmed.
            if (documentTypeChange.OldDocumentType == documentTypeChange.NewDocumentType)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Ignoring unnecessary call to OnDocumentTypeChangedAsync");
                return;
            }

            try
            {
                // The job is saved before the confirmation dialog. On decline the old type is
                // restored and saved again, so the disk copy matches the reverted job.
                await SaveJobToDiskAsync(job);

                if (!await ConfirmDocumentTypeChangeAsync(documentTypeChange, job, proxy, session, cancellationToken))
                {
                    ApplyDocumentTypeToJob(documentTypeChange.OldDocumentType, job);
                    await SaveJobToDiskAsync(job);

                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeCancelled);
                    return;
                }

                await ApplyDocumentTypeChangeToJobAsync(documentTypeChange, job, proxy, session, cancellationToken);

                await SaveJobToDiskAsync(job);

                // Ends after applying the change when no new artifact search is requested or no
                // patient code exists, because the query below is built from that code.
                if (!documentTypeChange.SearchForNewArtifacts || job.Patient == null || job.Patient.Code == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeUpdated);
                    return;
                }

                Solridex.InScribe.Subsystems.Settings.Entities.User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                HeaderConfigurationContainer newHeaderConfiguration = documentTypeChange.NewHeaderConfiguration;

                HeaderConfigurationSettings headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(newHeaderConfiguration.Id);

                DataGridSettings patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                DataGridSettings artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

                // The job's current selections for the artifact target are passed to the search
                // along with the query.
                IEnumerable<Uri> artifactSelections = GetArtifactSelections(job, newHeaderConfiguration.Model.ArtifactSearching.Target);

                //Repeat the search for the New Header Configuration
                Uri removedArtifactsTranscriptionTag = newHeaderConfiguration.Model.RemovedArtifactsTranscriptionTag;
                Uri removedPatientTranscriptionTag = newHeaderConfiguration.Model.RemovedPatientTranscriptionTag;
                // The query has one parameter: the patient Id field matched against the job's
                // patient code.
                List<QueryParameterFieldData> queryParameterFieldDatas = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        Field = new PatientField
                        {
                            Property = PatientFieldProperty.Id,
                        }.ToField(),
                        Data = new TextData
                        {
                            Data = job.Patient.Code,
                        },
                    }
                };

                // The base options show the remove-all and go-back buttons and hide the search
                // button. Example: an "Order" target with the single-result setting on ends up
                // with all five flags.
                ArtifactSearchOptions artifactSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton | ArtifactSearchOptions.HideSearchButton;

                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    artifactSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                if (newHeaderConfiguration.Model.ArtifactSearching.Target == "Order")
                {
                    artifactSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;
                }

                ArtifactSearchResult selectedAppointment = await SearchForArtifactsAsync(proxy,
                                                                                          artifactSearchOptions,
                                                                                          newHeaderConfiguration.Model.ArtifactSearching,
                                                                                          queryParameterFieldDatas,
                                                                                          artifactSelections,
                                                                                          artifactDataGridSettings,
                                                                                          job,
                                                                                          session,
                                                                                          cancellationToken);

                // Going back restarts the patient search for the new header configuration, and the
                // method returns without applying any artifact rows.
                if (selectedAppointment.DidUserGoBack)
                {
                    await RestartPatientSearchAsync(userSettings.SearchSettings,
                                        proxy,
                                        newHeaderConfiguration.Model.PatientSearching,
                                        patientDataGridSettings,
                                        newHeaderConfiguration.Model.ArtifactSearching,
                                        artifactDataGridSettings,
                                        removedPatientTranscriptionTag,
                                        removedArtifactsTranscriptionTag,
                                        operation,
                                        job,
                                        session,
                                        cancellationToken);
                    return;
                }

                if (selectedAppointment.DidNotFindResult)
                {
                    // With no result, the job's artifacts for the target are removed using the
                    // removed-artifacts tag, and a plain status is set. A null Rows value below
                    // only sets the operation status and leaves artifacts untouched.
                    RemoveArtifacts(job, newHeaderConfiguration.Model.ArtifactSearching.Target, removedArtifactsTranscriptionTag);

                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);
                    return;
                }

                if (selectedAppointment.Rows == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);
                    return;
                }

                ArtifactApplyOptions appointmentApplyOptions = ArtifactApplyOptions.None;
                // Whether applying the rows updates every artifact field depends on the job's
                // document type, looked up through the caching and database subsystems.
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                await ApplyArtifactSearchSelectionsAsync(session, job, newHeaderConfiguration.Model.ArtifactSearching.Target, cancellationToken, proxy, selectedAppointment.Rows, appointmentApplyOptions);
            }
            catch (OperationCanceledException)
            {
                // Cancellation after the change has started reverts both the header configuration
                // and the document type, as the general failure handler below does; the revert
                // isn't followed by a save here.
                RevertDocumentTypeAndHeaderConfigurationToJob(documentTypeChange.OldHeaderConfiguration, documentTypeChange.OldDocumentType, job);
                throw;
            }
            catch (Exception)
            {
                RevertDocumentTypeAndHeaderConfigurationToJob(documentTypeChange.OldHeaderConfiguration, documentTypeChange.OldDocumentType, job);

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeError);
                throw;
            }
        }
        /// <summary>
        /// Applies a document template to the job. The job is saved first.
        /// CheckForJobTemplateChangeAsync decides whether to go on; when it declines, the method
        /// returns with no status update. Otherwise the content change is applied, the job is saved
        /// again and the operation reports the update.
        /// </summary>
        private async Task OnGetDocumentTemplatesAsync(Session session, Job job, bool jobIsDone, Uri author, Uri documentType, Operation operation)
        {
            IProxy proxy = GetProxy();
            CancellationToken cancellationToken = GetJobCancellationToken();

            try
            {
                await SaveJobToDiskAsync(job);

                // Starts with the old and new content formats equal and ShouldUpdateContentFormat
                // false. The same object goes to CheckForJobTemplateChangeAsync and then to
                // ApplyContentChangeToJobAsync.
                DocumentTemplateChangeInformation documentTemplateChange = new DocumentTemplateChangeInformation
                {
                    OldContentFormat = job.TranscriptionContentType,
                    NewContentFormat = job.TranscriptionContentType,
                    ShouldUpdateContentFormat = false
                };

                if (!await CheckForJobTemplateChangeAsync(documentTemplateChange, job, proxy, session, cancellationToken))
                {
                    return;
                }

                await ApplyContentChangeToJobAsync(documentTemplateChange, job, proxy, session, cancellationToken);

                await SaveJobToDiskAsync(job);

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDocTemplateUpdated);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDocTemplateError);
                throw;
            }
        }
    }
}
