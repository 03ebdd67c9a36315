/*
 * Each menu item opens its dialog through ShowFromMenuAsync, which passes the session's
 * cancellation token and logs any exception instead of letting it escape an async void handler.
 * Each dialog method builds a view model, attaches commands, and then shows the dialog. A dialog
 * opened from inside another is owned by the open window of the matching type, found through
 * DialogOwner. The personal files and dictionaries dialogs read from and write to their subsystems
 * around each change, and the patient search posts to the client's search address and applies the
 * chosen patient to the current job. ResolveIncompleteJobsAsync decides at close whether the
 * program may exit, using RemoveJobsAsync to deactivate the current job before jobs are removed.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Backup.Entities;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.IncompleteTranscription;
using Solridex.InScribe.Windows.PersonalFiles;

namespace Solridex.InScribe.Windows.Main;

/// <summary>
/// The dialogs that menu items of MainWindow.xaml open rather than a command of the view model
/// (the personal files, the custom dictionaries, the patient search), and the question about the
/// jobs left incomplete when the program is exited.
/// </summary>
public partial class MainWindow
{
    /// <summary>
    /// These handlers are async void, so an exception thrown out of them would reach the
    /// dispatcher; each one awaits ShowFromMenuAsync, which catches it.
    /// </summary>
    private async void PersonalFilesMenuItem_Click(object sender, RoutedEventArgs e) => await ShowFromMenuAsync(ShowPersonalFilesAsync);

    private async void DictionariesMenuItem_Click(object sender, RoutedEventArgs e) => await ShowFromMenuAsync(ShowDictionariesAsync);

    private async void PatientSearchButton_Click(object sender, RoutedEventArgs e) => await ShowFromMenuAsync(SearchPatientsAsync);

    private async Task ShowFromMenuAsync(Func<CancellationToken, Task> show)
    {
        try
        {
            // The token is read once per click, so the dialog and every command it runs share the
            // same session token.
            await show(GetSessionCancellationToken());
        }
        catch (Exception ex)
        {
            // show.Method.Name is the name of the method passed in, for example
            // ShowPersonalFilesAsync, so the trace tells which dialog failed.
            traceSource.TraceEvent(TraceEventType.Error, 0, "{0} failed: {1}", show.Method.Name, ex);
        }
    }

    /// <summary>The open dialog of the given kind, to own the dialog it opens; else this window.</summary>
    private Window DialogOwner<T>() where T : Window => Application.Current.Windows.OfType<T>().LastOrDefault() ?? (Window)this;

    /// <summary>A dialog command: a failure is logged and shown in the dialog's status.</summary>
    private ActionCommand DialogCommand(Action<string> showStatus, string failure, Func<Task> action) => new ActionCommand(async _ =>
    {
        try
        {
            await action();
        }
        catch (Exception ex)
        {
            // The same failure text is the prefix of the trace entry and the status shown in the
            // dialog. The user sees a fixed message while the exception goes only to the trace.
            traceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}", failure, ex);
            showStatus(failure);
        }
    });

    /// <summary>
    /// The named backups of the personal files: a new one is named in the set-name dialog and
    /// written with progress; the one chosen is restored or deleted.
    /// </summary>
    private async Task ShowPersonalFilesAsync(CancellationToken cancellationToken)
    {
        var viewModel = new PersonalFilesViewModel();
        // Replaces BackupSets with a new collection built from the stored sets, so each call after
        // an add or a delete shows the list as the subsystem now holds it.
        async Task refreshAsync() => viewModel.BackupSets = new ObservableCollection<BackupSetViewModel>(
            (await BackupSubsystem.GetBackupSetsAsync(cancellationToken)).Select(ViewModelFactory.CreateBackupSetViewModel));
        viewModel.AddBackupCommand = DialogCommand(i => viewModel.StatusMessage = i, "Unable to Add Backup.", async () =>
        {
            // A null name means the set-name dialog was not confirmed, and then nothing is written
            // or refreshed.
            var name = await AskForNameAsync(new SetNameViewModel(), DialogOwner<PersonalFilesWindow>(), cancellationToken);
            if (name != null)
            {
                // The progress dialog is owned by the open PersonalFilesWindow so that it appears
                // over it. The list is refreshed only after the backup has been written.
                await BackupWithProgressAsync(BackupSubsystem.CreateBackupSet(name).FilePath, DialogOwner<PersonalFilesWindow>(), cancellationToken);
                await refreshAsync();
            }
        });
        // A restore does not change the list of sets, so no refresh follows it.
        viewModel.RestoreBackupCommand = DialogCommand(i => viewModel.StatusMessage = i, "Unable to Restore Backup.", async () =>
        {
            // With nothing selected, Restore and Delete do nothing and set no status.
            if (viewModel.SelectedBackupSet is { } backupSet)
                await RestoreWithProgressAsync(backupSet.FilePath, DialogOwner<PersonalFilesWindow>(), cancellationToken);
        });
        viewModel.DeleteBackupCommand = DialogCommand(i => viewModel.StatusMessage = i, "Unable to Delete Backup.", async () =>
        {
            if (viewModel.SelectedBackupSet is { } backupSet)
            {
                // The subsystem takes a BackupSet entity, so one is rebuilt from the selected view
                // model's name and path.
                await BackupSubsystem.DeleteBackupAsync(new BackupSet { Name = backupSet.Name, FilePath = backupSet.FilePath }, cancellationToken);
                await refreshAsync();
            }
        });
        // The list is loaded before the dialog opens, so the dialog appears already filled.
        await refreshAsync();
        await AskForPersonalFilesAsync(viewModel, this, cancellationToken);
    }

    /// <summary>
    /// The user's custom dictionaries; the words of the one chosen are edited in the word list,
    /// each word in the edit-word dialog, and written back when the list is confirmed.
    /// </summary>
    private async Task ShowDictionariesAsync(CancellationToken cancellationToken)
    {
        // The dictionary list is read once; editing words does not change which files exist, so it
        // is not reloaded.
        var viewModel = new DictionaryViewModel
        {
            Dictionaries = new ObservableCollection<DictionaryFileViewModel>(
                (await DictionarySubsystem.GetUserDictionaryFilesAsync(cancellationToken)).Select(ViewModelFactory.CreateDictionaryFileViewModel)),
        };
        viewModel.EditWordsCommand = new ActionCommand(async _ =>
        {
            // With no dictionary selected, the command returns without opening the word list.
            if (viewModel.SelectedDictionary is not { } dictionaryViewModel)
                return;
            var dictionary = new DictionaryFile { Name = dictionaryViewModel.Name, FilePath = dictionaryViewModel.FilePath, IsCompiledDictionary = dictionaryViewModel.IsCompiledDictionary };
            // The words are read from the file each time the command runs, so the list starts from
            // what is stored and not from an earlier, unconfirmed edit.
            var words = new WordListViewModel { Words = new ObservableCollection<string>(await DictionarySubsystem.GetDictionaryFileWordsAsync(dictionary, cancellationToken)) };
            async Task<string> askForWordAsync(string word) => await AskForWordAsync(new EditWordViewModel { Word = word }, DialogOwner<WordListWindow>(), cancellationToken);
            words.AddWordCommand = new ActionCommand(async _ =>
            {
                // The pattern rejects both null (a cancelled dialog) and the empty string, so a
                // blank word is never added.
                if (await askForWordAsync(null) is { Length: > 0 } word)
                    words.Words.Add(word);
            });
            words.EditWordCommand = new ActionCommand(async _ =>
            {
                // IndexOf gives the first equal entry. With ["cat", "dog", "cat"] and "cat"
                // selected, index 0 is the entry replaced. The result is -1 when nothing is
                // selected, and then no dialog opens.
                var index = words.SelectedWord == null ? -1 : words.Words.IndexOf(words.SelectedWord);
                if (index >= 0 && await askForWordAsync(words.SelectedWord) is { Length: > 0 } word)
                    words.Words[index] = word;
            });
            // Removing null or a word not in the list leaves the list unchanged.
            words.DeleteWordCommand = new ActionCommand(_ => words.Words.Remove(words.SelectedWord));
            // All edits live only in words.Words until the word list dialog is confirmed;
            // otherwise nothing is written back to the file.
            if (await AskForDictionaryWordsAsync(words, DialogOwner<DictionaryWindow>(), cancellationToken))
                await DictionarySubsystem.UpdateDictionaryFileWordsAsync(dictionary, words.Words, cancellationToken);
        });
        await AskForDictionariesAsync(viewModel, this, cancellationToken);
    }

    /// <summary>
    /// Searches the current job's client for a patient by name, code or birth date; the patient
    /// chosen becomes the job's patient.
    /// </summary>
    private async Task SearchPatientsAsync(CancellationToken cancellationToken)
    {
        var session = SessionSubsystem.GetCurrentSession();
        var job = JobSubsystem.GetCurrentJob();
        // The search needs a session, an open job that is not done and has a client, and that
        // client's record in the database; if any is missing, nothing opens.
        if (session == null || job?.Client == null || job.IsDone || !DatabaseSubsystem.TryGetClient(job.Client, out var client))
            return;
        // The form starts with the job's current patient, so a search can begin from the patient
        // already set.
        var viewModel = new PatientSearchViewModel
        {
            Labels = MainWindowViewModel.Labels,
            Code = job.Patient?.Code,
            LastName = job.Patient?.LastName,
            FirstName = job.Patient?.FirstName,
        };
        viewModel.SearchCommand = DialogCommand(i => viewModel.StatusMessage = i, "Unable to Search Patients.", async () =>
        {
            // IsSearching is cleared in the finally block even when the post throws; DialogCommand
            // then shows the failure status.
            viewModel.IsSearching = true;
            try
            {
                // The query carries the full name as well as the first and last names, exactly as
                // typed in the form.
                var query = new Solridex.ShadowSync.Model.Patient
                {
                    Code = viewModel.Code,
                    Birthdate = viewModel.Birthdate,
                    Name = new Solridex.ShadowSync.Model.NameConstruct { First = viewModel.FirstName, Last = viewModel.LastName, FullName = viewModel.FullName },
                };
                // The query is posted to the client's own PatientsSearchURL with the session's
                // token.
                var found = await GetProxy().PostClientPatientsSearchAsync(query, client.PatientsSearchURL, session.Token, cancellationToken);
                // A found patient is shown as the patient of a transcription is.
                viewModel.SearchResults = new ObservableCollection<PatientViewModel>(found.Select(i => ViewModelFactory.CreateTranscriptionViewModel(new ServiceProxy.Containers.TranscriptionContainer { Content = new Solridex.ShadowSync.Model.Transcription { Patient = i.Content } }, false).Patient));
                // The first result is preselected, so confirming at once picks it. An empty result
                // sets the selection to null.
                viewModel.SelectedSearchResult = viewModel.SearchResults.FirstOrDefault();
                // The status is cleared when patients are found, so an earlier failure message
                // does not stay on screen.
                viewModel.StatusMessage = viewModel.SearchResults.Count == 0 ? "No Patients Found." : null;
                viewModel.IsSearchComplete = true;
            }
            finally
            {
                viewModel.IsSearching = false;
            }
        });
        var window = new PatientSearchWindow { Owner = this, PatientSearchViewModel = viewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
        await window.ShowDialogAsync(viewModel, cancellationToken);
        // IsDone is checked again because the job may have been finished while the dialog was
        // open.
        if (viewModel.SelectedSearchResult is { } patient && !job.IsDone)
        {
            ModelPersistence.ApplyPatientViewModelToJob(patient, job);
            // The job is marked modified so that the new patient counts as a change to it.
            job.IsModified = true;
        }
    }

    /// <summary>
    /// Before the program closes, jobs not yet completed are completed (the first one is opened
    /// and the program stays), removed, kept for the next session or checked back in. False when
    /// the program is not to close.
    /// </summary>
    private async Task<bool> ResolveIncompleteJobsAsync()
    {
        // With no incomplete jobs, the program closes without asking.
        var incompleteJobs = JobSubsystem.GetIncompleteJobs();
        if (incompleteJobs.Length == 0)
            return true;
        var cancellationToken = GetSessionCancellationToken();
        switch (await AskForIncompleteTranscriptionActionAsync(new IncompleteTranscriptionViewModel(), cancellationToken))
        {
            case IncompleteTranscriptionAction.Complete:
                // If the current job is still open and not done, the program stays so the user can
                // finish it first.
                if (JobSubsystem.GetCurrentJob() is { IsDone: false })
                    return false;
                if (JobSubsystem.GetCurrentJob() != null)
                    await JobSubsystem.DeactivateJobAsync(cancellationToken);
                // Otherwise any current job is deactivated, the first incomplete job is opened,
                // and the program stays open.
                await JobSubsystem.ActivateJobAsync(incompleteJobs[0], cancellationToken);
                return false;
            case IncompleteTranscriptionAction.Remove:
                await RemoveJobsAsync(incompleteJobs, cancellationToken);
                return true;
            case IncompleteTranscriptionAction.Keep:
                // Keep leaves the jobs where they are for the next session.
                return true;
            case IncompleteTranscriptionAction.CheckInAll:
                var session = SessionSubsystem.GetCurrentSession();
                // Work items are checked in only when there is a session and its company user is
                // in the database. The local jobs are removed in either case.
                if (session != null && DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
                    await GetProxy().CheckInAllWorkItemsAsync(companyUser.WorkItemsURL, session.Token, cancellationToken);
                await RemoveJobsAsync(incompleteJobs, cancellationToken);
                return true;
            // Any other answer keeps the program open.
            default:
                return false;
        }
    }

    private async Task RemoveJobsAsync(Subsystems.Job.Job[] jobs, CancellationToken cancellationToken)
    {
        // The current job is deactivated first, so no job in the list is still active while it is
        // removed.
        if (JobSubsystem.GetCurrentJob() != null)
            await JobSubsystem.DeactivateJobAsync(cancellationToken);
        foreach (var job in jobs)
            await JobSubsystem.RemoveJobAsync(job, cancellationToken);
    }
}
