/*
 * Shows the main window's modal dialogs and hands back what the user chose. It also moves a job's
 * extra authenticators between the job model and the main view model. Most dialog methods build a
 * window with its view model, owner, start position and this window's Language, await
 * ShowDialogAsync, and then read the answer from the view model. The template,
 * transcription-format, associate-format and artifact-type prompts work differently: they start
 * the window without awaiting it, wait for the view model's result property to change, and close
 * the window themselves. Windows that need foot pedal input are registered as FootPedalSubsystem
 * listeners only while they are open.
 */
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.Extensions;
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
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows;
using Solridex.InScribe.Windows.AppendTranscription;
using Solridex.InScribe.Windows.FootPedals;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.NewTranscription;
using Solridex.InScribe.Windows.TemplateChange;
using Solridex.InScribe.Windows.Training;
using System.Diagnostics;
using System.Windows;
using Solridex.InScribe.Windows.WorkflowOverride;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.ArtifactTypeChange;
using Solridex.Encryption;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        #region Private Methods

        /// <summary>
        /// Returns editWordViewModel.Word as it stands after the dialog finishes, so the caller's
        /// view model is the only channel for the answer. owner is a parameter so that this prompt
        /// can be parented to a window other than the main one.
        /// </summary>
        private async Task<string> AskForWordAsync(EditWordViewModel editWordViewModel, Window owner, CancellationToken cancellationToken)
        {
            // Start is paired with the Stop in the finally block, so the trace shows the method's
            // span even when the dialog throws or is cancelled.
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForWordAsync");
            try
            {
                // Language is copied from this window so the dialog uses the same culture for text
                // and formatting as the main window.
                await new EditWordWindow()
                {
                    EditWordViewModel = editWordViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(editWordViewModel, cancellationToken);
                // Read only after the await completes; if ShowDialogAsync throws, nothing is
                // returned and the exception propagates after Stop is logged.
                return editWordViewModel.Word;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Has the same shape as AskForWordAsync, but the answer is the Result flag left on the
        /// view model; the word list itself stays in wordListViewModel for the caller to read.
        /// </summary>
        private async Task<bool> AskForDictionaryWordsAsync(WordListViewModel wordListViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForDictionaryWordsAsync");
            try
            {
                await new WordListWindow()
                {
                    WordListViewModel = wordListViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(wordListViewModel, cancellationToken);
                return wordListViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The answer is dictionaryViewModel.Result; any dictionary choices remain on the view
        /// model the caller passed in.
        /// </summary>
        private async Task<bool> AskForDictionariesAsync(DictionaryViewModel dictionaryViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForDictaionariesAsync");
            try
            {
                await new DictionaryWindow()
                {
                    DictionaryViewModel = dictionaryViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(dictionaryViewModel, cancellationToken);
                return dictionaryViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns nothing. After this task completes, the caller reads whatever the account window
        /// changed directly from modifyAccountViewModel.
        /// </summary>
        private async Task AskForMTInfoAsync(ModifyAccountViewModel modifyAccountViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForMTInfoAsync");
            try
            {
                await new ModifyAccountWindow()
                {
                    ModifyAccountViewModel = modifyAccountViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(modifyAccountViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Public, always owned by this window, and centred on screen rather than on the owner.
        /// </summary>
        public async Task<bool> AskForOptionsAsync(OptionsViewModel optionsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForOptionsAsync");
            try
            {
                var optionsWindow = new OptionsWindow() { WindowStartupLocation = WindowStartupLocation.CenterScreen, Owner = this, OptionsViewModel = optionsViewModel, Language = Language };
                // Registered before showing so the options window receives pedal events while it
                // is open. The finally below removes it even on cancellation or an exception, so a
                // closed window never stays subscribed.
                FootPedalSubsystem.AddListener(optionsWindow);
                try
                {
                    await optionsWindow.ShowDialogAsync(optionsViewModel, cancellationToken);
                    // Runs only when the dialog completes normally, and clears the user's
                    // benchmark validation flag after every such visit, whether or not anything
                    // was changed.
                    optionsViewModel.User.IsBenchmarkValidationDone = false;
                }
                finally
                {
                    FootPedalSubsystem.RemoveListener(optionsWindow);
                }
                // Reached only after a normal close and done regardless of ShouldUpdateOptions, so
                // the factory's dictionary file setting is reset to null every time the options
                // dialog returns.
                SpellcheckFactory.StedmansDictionaryFile = null;
                // True tells the caller to apply the edited options held in optionsViewModel.
                return optionsViewModel.ShouldUpdateOptions;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<bool> AskForNewTranscriptionAsync(NewTranscriptionViewModel newTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForNewTranscriptionAsync");
            try
            {
                // This window is also given LocalizationSubsystem, which none of the other dialogs
                // in this file receive.
                await new NewTranscriptionWindow()
                {
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Owner = this,
                    ViewModel = newTranscriptionViewModel,
                    LocalizationSubsystem = LocalizationSubsystem,
                    Language = Language
                }.ShowDialogAsync(newTranscriptionViewModel, cancellationToken);
                // Result is read once the dialog ends; the details the user entered stay in
                // newTranscriptionViewModel.
                return newTranscriptionViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public async Task<int?> AskForAppendTranscriptionAsync(AppendTranscriptionViewModel appendTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForAppendTranscriptionAsync");
            try
            {
                await new AppendTranscriptionWindow()
                {
                    Owner = this,
                    AppendTranscriptionViewModel = appendTranscriptionViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                }.ShowDialogAsync(appendTranscriptionViewModel, cancellationToken);
                // Returns the transcription ID left on the view model, or null when its
                // TranscriptionID is null after the dialog.
                return appendTranscriptionViewModel.TranscriptionID;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns nothing; the counts are shown from and kept in mtCountsViewModel.
        /// </summary>
        public async Task AskForMTCharacterCountAsync(MTCountsViewModel mtCountsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForMTCharacterCountAsync");
            try
            {
                await new MTCharacterCountWindow()
                {
                    MTCountsViewModel = mtCountsViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                }.ShowDialogAsync(mtCountsViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Takes the same MTCountsViewModel type as the character-count prompt but shows the
        /// line-count window.
        /// </summary>
        public async Task AskForMTLineCountAsync(MTCountsViewModel mtCountsViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForMTLineCountAsync");
            try
            {
                await new MTLineCountWindow()
                {
                    MTCountsViewModel = mtCountsViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Language = Language
                }.ShowDialogAsync(mtCountsViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Unlike the awaited dialogs, this prompt ends when the view model decides, not when the
        /// window closes.
        /// </summary>
        private async Task<bool> AskForTranscriptionFormatChangeAsync(TranscriptionFormatChangeViewModel transcriptionFormatChangeViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForTranscriptionFormatChangeAsync");
            try
            {
                var window = new TranscriptionFormatChangeWindow()
                {
                    Owner = this,
                    TranscriptionFormatChangeViewModel = transcriptionFormatChangeViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                // Started without await and its task discarded; the loop below decides when the
                // prompt ends.
                window.ShowDialogAsync();
                try
                {
                    // Rechecks after every wake-up, so the loop ends only when ShouldContinue has
                    // a value or the token is cancelled; if a value is already set on entry, there
                    // is no wait at all.
                    while (!transcriptionFormatChangeViewModel.ShouldContinue.HasValue && !cancellationToken.IsCancellationRequested)
                    {
                        await transcriptionFormatChangeViewModel.PropertyChangedAsync(nameof(TranscriptionFormatChangeViewModel.ShouldContinue), cancellationToken);
                    }
                }
                finally
                {
                    // Closed in finally so the window does not stay open when the wait ends by
                    // cancellation or by an exception from PropertyChangedAsync.
                    window.Close();
                }
                // If cancellation ended the wait while ShouldContinue was still null,
                // GetValueOrDefault turns that into false, so the caller sees it as not
                // continuing.
                return transcriptionFormatChangeViewModel.ShouldContinue.GetValueOrDefault();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same non-awaited pattern as the format-change prompt, with
        /// TemplateChangeAction.None meaning that no choice has been made yet.
        /// </summary>
        private async Task<TemplateChangeAction> AskForTemplateChangeAsync(TemplateChangeViewModel templateChangeViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForTemplateChangeAsync");
            try
            {
                var window = new TemplateChangeWindow()
                {
                    Owner = this,
                    TemplateChangeViewModel = templateChangeViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                window.ShowDialogAsync();
                try
                {
                    while (templateChangeViewModel.Result == TemplateChangeAction.None && !cancellationToken.IsCancellationRequested)
                    {
                        // Each pass waits for the next Result change notification; the first
                        // non-None value ends the loop and is the one returned.
                        await templateChangeViewModel.PropertyChangedAsync(nameof(TemplateChangeViewModel.Result), cancellationToken);
                    }
                }
                finally
                {
                    window.Close();
                }
                return templateChangeViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Follows the same non-awaited pattern, waiting for InsertAssociateFormatChangeAction to
        /// leave None.
        /// </summary>
        private async Task<InsertAssociateFormatChangeAction> AskForInsertAssociateFormatAsync(InsertAssociatesFormatViewModel insertAssociateFormatViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForInsertAssociateFormatAsync");
            try
            {
                var window = new InsertAssociatesFormatWindow()
                {
                    Owner = this,
                    InsertAssociatesFormatViewModel = insertAssociateFormatViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                window.ShowDialogAsync();
                try
                {
                    // On cancellation this returns InsertAssociateFormatChangeAction.None, so
                    // callers must handle Unknown as "no choice made".
                    while (insertAssociateFormatViewModel.Result == InsertAssociateFormatChangeAction.None && !cancellationToken.IsCancellationRequested)
                    {
                        // nameof yields just "Result", which is also the property name on
                        // insertAssociateFormatViewModel, so this waits for changes to that view
                        // model's Result.
                        await insertAssociateFormatViewModel.PropertyChangedAsync(nameof(TemplateChangeViewModel.Result), cancellationToken);
                    }
                }
                finally
                {
                    window.Close();
                }
                return insertAssociateFormatViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The answer is whatever Result the About window left on its view model.
        /// </summary>
        private async Task<bool> AskForAboutInScribeAsync(AboutViewModel aboutViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForAboutInScribeAsync");
            try
            {
                await new AboutWindow()
                {
                    Owner = this,
                    AboutViewModel = aboutViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(aboutViewModel, cancellationToken);
                return aboutViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private async Task<List<TrainingLessonViewModel>?> AskForTrainingLessonsAsync(TrainingWizardViewModel trainingWizardViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForTrainingLessonsAsync");
            try
            {
                // The commands are wired before the window opens so its controls can use them.
                // Each closure captures this view model, and both Refresh and Install target
                // TrainingWizardPage.Program.
                trainingWizardViewModel.RefreshCommand = new ActionCommand(async _ => await OnRefreshTrainingProgramsAsync(trainingWizardViewModel, TrainingWizardPage.Program));
                trainingWizardViewModel.InstallCommand = new ActionCommand(_ => OnInstallTrainingPrograms(trainingWizardViewModel, TrainingWizardPage.Program));
                // Select all and clear all do nothing when no training program is selected;
                // otherwise they call SetOrUnsetAllLessons with true or false.
                trainingWizardViewModel.SelectAllLessonsCommand = new ActionCommand(_ => { if (trainingWizardViewModel.SelectedTrainingProgram is { } program) SetOrUnsetAllLessons(program, true); });
                trainingWizardViewModel.ClearAllLessonsCommand = new ActionCommand(_ => { if (trainingWizardViewModel.SelectedTrainingProgram is { } program) SetOrUnsetAllLessons(program, false); });
                await new TrainingWizardWindow()
                {
                    Owner = this,
                    TrainingWizardViewModel = trainingWizardViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(trainingWizardViewModel, cancellationToken);
                // Null means no program is selected or its lesson list is null. The outcome
                // depends only on the selection state left in the view model, not on how the
                // window was closed.
                if (trainingWizardViewModel.SelectedTrainingProgram?.TrainingLessons == null)
                {
                    return (null);
                }
                // Otherwise returns only lessons with IsSelected set. For example, lessons A, B
                // and C with only B ticked give a one-item list, and none ticked gives an empty
                // list rather than null.
                return (trainingWizardViewModel.SelectedTrainingProgram.TrainingLessons.Where(i => i.IsSelected).ToList());
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns the pedal chosen in the dialog, or null when Result is null after it closes.
        /// </summary>
        private async Task<FootPedalViewModel?> AskForFootPedalAsync(SelectFootPedalViewModel selectFootPedalViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForFootPedalAsync");
            try
            {
                var window = new SelectFootPedalWindow()
                {
                    Owner = this,
                    SelectFootPedalViewModel = selectFootPedalViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                // The window listens to the foot pedal subsystem only while it is shown, and the
                // finally removes it even on cancellation.
                FootPedalSubsystem.AddListener(window);
                try
                {
                    await window.ShowDialogAsync(selectFootPedalViewModel, cancellationToken);
                }
                finally
                {
                    FootPedalSubsystem.RemoveListener(window);
                }
                return selectFootPedalViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same listener bracket as pedal selection; the answer is the Boolean Result left
        /// on the view model.
        /// </summary>
        private async Task<bool> AskForUnconfiguredFootPedalActionAsync(UnconfiguredFootPedalViewModel unconfiguredFootPedalViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForUnconfiguredFootPedalActionAsync");
            try
            {
                var window = new UnconfiguredFootPedalWindow()
                {
                    Owner = this,
                    UnconfiguredFootPedalViewModel = unconfiguredFootPedalViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                FootPedalSubsystem.AddListener(window);
                try
                {
                    await window.ShowDialogAsync(unconfiguredFootPedalViewModel, cancellationToken);
                }
                finally
                {
                    FootPedalSubsystem.RemoveListener(window);
                }
                return unconfiguredFootPedalViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// owner is passed in so this dialog can be parented to a window other than the main one;
        /// the answer is the FootPedalSettings left in Result, or null.
        /// </summary>
        private async Task<Subsystems.Settings.Entities.FootPedalSettings?> AskForFootPedalConfigurationAsync(FootPedalConfigurationViewModel footPedalConfigurationViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForFootPedalConfigurationAsync");
            try
            {
                var window = new FootPedalConfigurationWindow()
                {
                    Owner = owner,
                    FootPedalConfigurationViewModel = footPedalConfigurationViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                };
                FootPedalSubsystem.AddListener(window);
                try
                {
                    // The dialog task is created first and only then is IsConfiguringFootPedal
                    // set, so the flag stays on for the whole time the method awaits the window.
                    var t = window.ShowDialogAsync(footPedalConfigurationViewModel, cancellationToken);
                    FootPedalSubsystem.IsConfiguringFootPedal = true;
                    await t;
                }
                finally
                {
                    FootPedalSubsystem.RemoveListener(window);
                    // Cleared in finally so the subsystem leaves configuration mode even when the
                    // dialog is cancelled or throws; the listener is removed in the same block.
                    FootPedalSubsystem.IsConfiguringFootPedal = false;
                }
                return footPedalConfigurationViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A true ContinueCompletion tells the caller to go on completing the transcription.
        /// </summary>
        private async Task<bool> AskForCompleteTranscriptionAsync(CompleteTranscriptionViewModel completeTranscriptionViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForCompleteTranscriptionAsync");
            try
            {
                await new CompleteTranscriptionWindow()
                {
                    CompleteTranscriptionViewModel = completeTranscriptionViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(completeTranscriptionViewModel, cancellationToken);
                return completeTranscriptionViewModel.ContinueCompletion;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns the override level as a Uri, or null when OverrideLevel is null after the
        /// dialog.
        /// </summary>
        private async Task<Uri?> AskForWorkflowOverrideAsync(WorkflowOverrideViewModel workflowOverrideViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForWorkflowOverrideAsyc");
            try
            {
                await new WorkflowOverrideWindow()
                {
                    WorkflowOverrideViewModel = workflowOverrideViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(workflowOverrideViewModel, cancellationToken);
                return workflowOverrideViewModel.OverrideLevel;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The answer is ticketViewModel.Result; the ticket's details stay in the view model for
        /// the caller.
        /// </summary>
        private async Task<bool> AskForSubmitTicketAsync(TicketViewModel ticketViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForSubmitTicketAsync");
            try
            {
                await new TicketWindow()
                {
                    TicketViewModel = ticketViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(ticketViewModel, cancellationToken);
                return ticketViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns IsCancelRequested, so true means cancellation was requested in the progress
        /// window, not that the work succeeded. owner lets the progress window sit over another
        /// dialog.
        /// </summary>
        private async Task<bool> AskForProgressAsync(ProgressViewModel progressViewModel, Window owner, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForProgressAsync");
            try
            {
                await new ProgressWindow()
                {
                    ProgressViewModel = progressViewModel,
                    Owner = owner,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(progressViewModel, cancellationToken);
                return progressViewModel.IsCancelRequested;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns nothing; the support window works only through supportViewModel.
        /// </summary>
        private async Task AskForSupportAsync(SupportViewModel supportViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForSupportAsync");
            try
            {
                await new SupportWindow()
                {
                    Owner = this,
                    SupportViewModel = supportViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = Language
                }.ShowDialogAsync(supportViewModel, cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same non-awaited pattern as the template prompt, waiting for a non-None
        /// ArtifactTypeChangeAction.
        /// </summary>
        private async Task<ArtifactTypeChangeAction> AskForArtifactTypeChangeAsync(ArtifactTypeChangeViewModel artifactTypeChangeViewModel, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "AskForArtifactTypeChangeAsync");
            try
            {
                var window = new ArtifactTypeChangeWindow()
                {
                    Owner = this,
                    ArtifactTypeChangeViewModel = artifactTypeChangeViewModel,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                // This task is not awaited; the finally below closes the window once Result
                // changes or the token is cancelled.
                window.ShowDialogAsync();
                try
                {
                    // If cancellation ends the wait first, ArtifactTypeChangeAction.None is
                    // returned.
                    while (artifactTypeChangeViewModel.Result == ArtifactTypeChangeAction.None && !cancellationToken.IsCancellationRequested)
                    {
                        await artifactTypeChangeViewModel.PropertyChangedAsync(nameof(ArtifactTypeChangeViewModel.Result), cancellationToken);
                    }
                }
                finally
                {
                    window.Close();
                }
                return artifactTypeChangeViewModel.Result;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Copies the authenticators currently held for the job into the job model, converting each
        /// view model with ModelFactory.CreateAuthenticator.
        /// </summary>
        public void SyncAdditionalAuthenticators(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SyncAdditionalAuthenticators");
            try
            {
                // A null or empty list sets job.Authenticators to null rather than to an empty
                // list. For example, three listed authenticators give a three-item list, and zero
                // give null.
                if (MainWindowViewModel.CurrentJobAuthenticators != null && MainWindowViewModel.CurrentJobAuthenticators.Count > 0)
                {
                    // ToList builds a new list, so later additions to or removals from
                    // CurrentJobAuthenticators do not change the job's list.
                    job.Authenticators = MainWindowViewModel.CurrentJobAuthenticators.Select(i => ModelFactory.CreateAuthenticator(i)).ToList();
                }
                else
                {
                    job.Authenticators = null;
                }

            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Works in the reverse direction from SyncAdditionalAuthenticators: it fills
        /// CurrentJobAuthenticators from the job's authenticators and changes nothing when
        /// job.Authenticators is null.
        /// </summary>
        public void LoadAdditionalAuthenticators(Job job)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "LoadAdditionalAuthenticators");
            try
            {
                if (job.Authenticators != null)
                {
                    // The view model list is expected to be empty on entry. If it is not, an error
                    // is logged, but loading continues and adds to the existing entries.
                    if (MainWindowViewModel.CurrentJobAuthenticators.Count != 0)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Unexpected state, CurrentJobAuthenticators should have started empty");
                    }
                    foreach (var authenticator in job.Authenticators)
                    {
                        // Matches a view model's Id against the authenticator's Uri, so each Uri
                        // is added at most once. For example, Uris A, B, A give two view models
                        // and one warning.
                        var viewModel = MainWindowViewModel.CurrentJobAuthenticators.FirstOrDefault(i => i.Id == authenticator.Uri);
                        if (viewModel == null)
                        {
                            // Created through ViewModelFactory with true as its second argument
                            // and appended in the job's order.
                            viewModel = ViewModelFactory.CreateAuthenticatorViewModel(authenticator, true);
                            MainWindowViewModel.CurrentJobAuthenticators.Add(viewModel);
                        }
                        else
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Attempted to add duplicate authenticator: {0}", authenticator.Uri);
                        }
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

        }
        #endregion Private Methods
    }
}
