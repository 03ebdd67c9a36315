/*
 * Runs the main window's transcription commands. These create new transcriptions through a dialog,
 * mark jobs for QA or client review, and forward editing actions to the editor control. The
 * new-transcription flow reads the company user and clients from the database subsystem and builds
 * a dialog view model. It wires three commands whose closures share two cancellation-source
 * variables, so a newer list refresh cancels older ones. After the dialog is confirmed it
 * validates the selections, prefetches client data, creates the jobs and activates the first one.
 * Handlers report their outcome on the passed Operation and rethrow cancellation without changing
 * its status.
 */
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.NewTranscription;
using HtmlAgilityPack;
using Microsoft.Win32;
using Nuance.Him.Environment.Client;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Threading;

namespace Solridex.InScribe.Windows.Main
{
	public partial class MainWindow: RibbonWindow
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
		/// <summary>
		/// Leaves the operation status as Created when the dialog is confirmed, Cancelled when it
		/// is dismissed, or Error on any other failure. OperationCanceledException propagates
		/// without any status change.
		/// </summary>
		private async Task OnNewTranscriptionAsync(Session session, bool canCreateTranscriptions, Operation operation)
		{
			// Session-scoped token for every service call, the dialog itself and each refresh
			// closure, where it is linked with that refresh's own token.
			var sessionCancellationToken = GetSessionCancellationToken();

			var newTranscriptionLocalization = LocalizationSubsystem.Current.NewTranscriptionWindow;

			// Captured by the refresh closures below, each holds the source of the refresh of its
			// kind currently running; null means none is running. A new refresh cancels the one
			// stored here before storing its own.
			CancellationTokenSource refreshClientsCancellationTokenSource = null;
			CancellationTokenSource refreshUsersCancellationTokenSource = null;

			try
			{
				// The company user must already be in the database subsystem; otherwise the outer
				// catch sets the Error status and rethrows.
				if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUserEntity))
				{
					throw new InvalidOperationException("New Transcription Failed, company user is null");
				}

				// The user's clients are asked of the service the first time they are needed.
				if (!DatabaseSubsystem.TryGetClientsForCompanyUser(session.Identity, out _))
				{
					// The fetched clients pass through Update before being attached to the company
					// user, so the lookup just below finds them.
					DatabaseSubsystem.SetClientsForCompanyUser(companyUserEntity, DatabaseSubsystem.Update(await GetProxy().GetClientsAsync(companyUserEntity.ClientsURL, session.Token, sessionCancellationToken)));
				}

				// Falls back to an empty sequence so the dialog still opens, with no clients,
				// instead of failing.
				if (!DatabaseSubsystem.TryGetClientsForCompanyUser(session.Identity, out var companyUserClientsEntities))
				{
					companyUserClientsEntities = Enumerable.Empty<Subsystems.Database.Entities.Client>();
				}

				var companyUserClientViewModels = (from i in companyUserClientsEntities
												   select ViewModelFactory.CreateClientViewModel(i));


				var viewModel = new NewTranscriptionViewModel()
				{
					ShowDocumentTypesByDescription = MainWindowViewModel.ShowDocumentTypesByDescription,
					Clients = new ObservableCollection<ClientViewModel>(companyUserClientViewModels.OrderBy(i => i.Code))
				};
				// Picks the client with the lowest Code, or null when the list is empty; a null
				// client makes both refreshes log a warning and return with empty lists.
				viewModel.SelectedClient = viewModel.Clients.FirstOrDefault();


				// Reloads locations and authors for the selected client, then chains a
				// document-type refresh. Example: the user switches client A to B while A's load
				// is awaiting; B's run cancels A's source, so A's next cancellation check throws
				// and A exits without writing its lists.
				var refreshClientListsFuction = new Func<Task>(async () =>
				{
					var refreshClientCancellationTokenSource = new CancellationTokenSource();
					try
					{
						var refreshClientCancellationToken = refreshClientCancellationTokenSource.Token;
						// The merged token is cancelled when either the session ends or a newer
						// refresh cancels this run's source.
						var mergedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(sessionCancellationToken, refreshClientCancellationToken);
						var mergedCancellationToken = mergedCancellationTokenSource.Token;


						// A running user refresh is also cancelled, because it works from the
						// author this run is about to clear and would otherwise fill document
						// types for the previous client.
						if (refreshUsersCancellationTokenSource != null)
						{
							refreshUsersCancellationTokenSource.Cancel();
							refreshUsersCancellationTokenSource = null;
						}

						if (refreshClientsCancellationTokenSource != null)
						{
							refreshClientsCancellationTokenSource.Cancel();
							refreshClientsCancellationTokenSource = null;
						}

						refreshClientsCancellationTokenSource = refreshClientCancellationTokenSource;


						var client = viewModel.SelectedClient;

						// Lists and selections are cleared before the client check, so a missing
						// client leaves the dialog empty rather than showing the previous client's
						// data.
						viewModel.Authors.Clear();
						viewModel.Locations.Clear();
						viewModel.DocumentTypes.Clear();

						viewModel.SelectedAuthor = null;
						viewModel.SelectedDocumentType = null;
						viewModel.SelectedLocation = null;

						if (client is null
							|| client.Id is null)
						{
							traceSource.TraceEvent(TraceEventType.Warning, 0, "Client is null");
							return;
						}


						// Loads the client entity through the caching subsystem; the user refresh
						// later reads it from DatabaseSubsystem.TryGetClient.
						var clientEntity = await CachingSubsystem.GetClientAsync(client.Id, null, mergedCancellationToken);
						// Checked after each await so a superseded run stops before replacing any
						// list.
						mergedCancellationToken.ThrowIfCancellationRequested();

						var authorTask = CachingSubsystem.GetClientUsersAsync(clientEntity, mergedCancellationToken);
						var locationTask = CachingSubsystem.GetClientLocationsAsync(clientEntity, mergedCancellationToken);

						// Authors and locations are fetched concurrently; reading Result
						// afterwards does not block because both tasks have completed.
						await Task.WhenAll(authorTask, locationTask);
						var clientUserEntities = authorTask.Result;
						var clientLocationEntities = locationTask.Result;
						mergedCancellationToken.ThrowIfCancellationRequested();

						var locationViewModels = (from i in clientLocationEntities
												  select ViewModelFactory.CreateLocationViewModel(i));
						// Locations are sorted by Name and the first one is preselected, or null
						// when there are none.
						viewModel.Locations = new ObservableCollection<LocationViewModel>(locationViewModels.OrderBy(j => j.Name));

						viewModel.SelectedLocation = viewModel.Locations.FirstOrDefault();


						var authorViewModels = (from i in clientUserEntities
												select ViewModelFactory.CreateAuthorViewModel(i, false));
						viewModel.Authors = new ObservableCollection<AuthorViewModel>(authorViewModels.OrderBy(j => j.DisplayName));

						viewModel.SelectedAuthor = viewModel.Authors.FirstOrDefault();

						// Makes WPF re-query CanExecute, since the selections changed without user
						// input.
						CommandManager.InvalidateRequerySuggested();

						// Starts the document-type refresh for the newly preselected author; it
						// runs without being awaited.
						viewModel.RefreshUserListsCommand.Execute(this);
					}
					catch (OperationCanceledException)
					{
						return;
					}
					catch (Exception exception)
					{
						traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClientChanged: {0}", exception);

						viewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshClient_Error;
						return;
					}
					finally
					{
						// Clears the shared slot only if it still holds this run's source; a newer
						// run may already have stored its own, and clearing it would stop later
						// refreshes from cancelling that run.
						if (refreshClientsCancellationTokenSource == refreshClientCancellationTokenSource)
						{
							refreshClientsCancellationTokenSource = null;
						}
					}
				});

				viewModel.RefreshClientListsCommand =
					new ActionCommand((i) =>
					{
						// The task is discarded; the function catches and reports its own
						// exceptions.
						_ = refreshClientListsFuction();
					});


				// Reloads document types for the selected client and author. It cancels only an
				// earlier user refresh, never a client refresh.
				var refreshUserListsFuction = new Func<Task>(async () =>
				{
					var refreshUserCancellationTokenSource = new CancellationTokenSource();
					try
					{
						var refreshUserCancellationToken = refreshUserCancellationTokenSource.Token;
						var mergedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(sessionCancellationToken, refreshUserCancellationToken);
						var mergedCancellationToken = mergedCancellationTokenSource.Token;


						if (refreshUsersCancellationTokenSource != null)
						{
							refreshUsersCancellationTokenSource.Cancel();
							refreshUsersCancellationTokenSource = null;
						}

						refreshUsersCancellationTokenSource = refreshUserCancellationTokenSource;


						var client = viewModel.SelectedClient;
						var author = viewModel.SelectedAuthor;

						// Cleared first, so any early return below leaves no stale document types
						// from the previous author.
						viewModel.DocumentTypes.Clear();
						viewModel.SelectedDocumentType = null;

						if (client is null
							|| client.Id is null)
						{
							traceSource.TraceEvent(TraceEventType.Warning, 0, "Client is null");
							return;
						}


						if (author is null
							|| author.Id is null)
						{
							traceSource.TraceEvent(TraceEventType.Warning, 0, "Author is null");
							return;
						}


						mergedCancellationToken.ThrowIfCancellationRequested();

						// Client and author are read from the database subsystem; if either is not
						// present there, the refresh logs a warning and leaves the document types
						// empty.
						if (!DatabaseSubsystem.TryGetClient(client.Id, out var clientEntity))
						{
							traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to get client");
							return;
						}

						if (!DatabaseSubsystem.TryGetClientUser(author.Id, out var clientUserEntity))
						{
							traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to get author");
							return;
						}

						mergedCancellationToken.ThrowIfCancellationRequested();
						// The checks on both sides of this await stop a run that was superseded or
						// whose session ended.
						var clientDocumentTypeEntities = await CachingSubsystem.GetDocumentTypesForClientUserAsync(clientEntity, clientUserEntity, mergedCancellationToken);
						mergedCancellationToken.ThrowIfCancellationRequested();

						var documentTypeViewModels = from i in clientDocumentTypeEntities
													 select ViewModelFactory.CreateDocumentTypeViewModel(i, viewModel.ShowDocumentTypesByDescription);

						// Sorted by Title, which the factory builds using the description flag
						// passed above.
						viewModel.DocumentTypes = new ObservableCollection<DocumentTypeViewModel>(documentTypeViewModels.OrderBy(j => j.Title));

						viewModel.SelectedDocumentType = viewModel.DocumentTypes.FirstOrDefault();

						CommandManager.InvalidateRequerySuggested();
						return;
					}
					catch (OperationCanceledException)
					{
						return;
					}
					catch (Exception exception)
					{
						traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AuthorChanged: {0}", exception);

						viewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshUser_Error;
						return;
					}
					finally
					{
						if (refreshUsersCancellationTokenSource == refreshUserCancellationTokenSource)
						{
							refreshUsersCancellationTokenSource = null;
						}
					}
				});

				viewModel.RefreshUserListsCommand =
					new ActionCommand((i) =>
					{
						_ = refreshUserListsFuction();
					});


				// Toggles between showing document types by description and by their other label;
				// GetValueOrDefault treats null as false, so the first toggle from null turns it
				// on.
				var showDocumentTypeByDescriptionFuction = new Func<Task>(async () =>
				{
					try
					{
						viewModel.ShowDocumentTypesByDescription = !viewModel.ShowDocumentTypesByDescription.GetValueOrDefault();

						// Relabels the existing view models in place, then re-sorts them because
						// the titles change; the selection resets to the first entry in the new
						// order.
						ViewModelFactory.RefreshDocumentTypeViewModels(viewModel.DocumentTypes, DatabaseSubsystem, viewModel.ShowDocumentTypesByDescription);

						viewModel.DocumentTypes = new ObservableCollection<DocumentTypeViewModel>(viewModel.DocumentTypes.OrderBy(j => j.Title));

						viewModel.SelectedDocumentType = viewModel.DocumentTypes.FirstOrDefault();
						// Stored on the main window view model, which seeds
						// ShowDocumentTypesByDescription when the next dialog is built.
						MainWindowViewModel.ShowDocumentTypesByDescription = viewModel.ShowDocumentTypesByDescription;

						await UpdateDocumentTypesDisplayAsync();
					}
					catch (Exception e)
					{
						traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ShowDocumentTypesByDescriptionFunction: {0}", e);

						viewModel.StatusMessage = "Unable to update Document Types.";
					}
				});

				viewModel.ShowDocumentTypesByDescriptionCommand =
					new ActionCommand((i) =>
					{
						_ = showDocumentTypeByDescriptionFuction();
					});


				// True means the user confirmed the dialog; false records the Cancelled status.
				if (await AskForNewTranscriptionAsync(viewModel, sessionCancellationToken))
				{
					var client = viewModel.SelectedClient;
					var author = viewModel.SelectedAuthor;
					var documentType = viewModel.SelectedDocumentType;
					var location = viewModel.SelectedLocation;


					// Selections are checked again after the dialog because any of them may be
					// null. The client must also be found in the database subsystem, since its
					// entity supplies the client URL and pool settings.
					if (client is null
						|| client.Id is null
						|| !DatabaseSubsystem.TryGetClient(client.Id, out var clientEntity))
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing client");
						throw new InvalidOperationException("New Transcription Failed, missing client");
					}

					if (author is null
						|| author.Id is null)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing author");
						throw new InvalidOperationException("New Transcription Failed, missing author");
					}

					if (documentType is null
						|| documentType.Id is null)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing document type");
						throw new InvalidOperationException("New Transcription Failed, missing document type");
					}

					if (location is null
						|| location.Id is null)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing location");
						throw new InvalidOperationException("New Transcription Failed, missing location");
					}


					var proxy = GetProxy();

					var jobPriority = viewModel.Priority;
					var jobCopyCount = viewModel.NumberOfReports;
					// Authenticators and associates are looked up for the chosen author and passed
					// to job creation.
					var authenticators = await CachingSubsystem.GetClientUserAuthenticatorsAsync(author.Id, sessionCancellationToken);
					var associates = await CachingSubsystem.GetClientUserAssociatesAsync(author.Id, sessionCancellationToken);

					var poolDefaultsEntity = await CachingSubsystem.GetCompanyUserClientPoolSettingsAsync(companyUserEntity, clientEntity, sessionCancellationToken);

					// The return values are discarded; these calls are awaited so their work
					// completes before the header configuration is found and the jobs are created.
					await CachingSubsystem.GetClientDocumentTypeLocations(clientEntity, sessionCancellationToken);
					await CachingSubsystem.GetClientDocumentTypePrograms(clientEntity, sessionCancellationToken);
					await CachingSubsystem.GetClientSettingsAsync(clientEntity, sessionCancellationToken);

					var headerConfigurationContainer = await FindHeaderConfigurationAsync(client.Id, author.Id, documentType.Id, location.Id, proxy, session, sessionCancellationToken);

					// NumberOfReports becomes the copy count, so several jobs may be created; only
					// the first is activated.
					var newJobs = await CreateNewTranscriptionsAsync(client.Id, author.Id, documentType.Id, location.Id, jobPriority, clientEntity.ClientURL, headerConfigurationContainer, poolDefaultsEntity, associates, authenticators, jobCopyCount, session, sessionCancellationToken);

					var firstCreatedJob = newJobs.FirstOrDefault();

					// An empty result activates nothing but still records the Created status.
					if (firstCreatedJob is not null)
					{
						// Deactivate the current Job
						if (JobSubsystem.GetCurrentJob() is not null)
						{
							// The current job is deactivated before the new one is activated, so
							// the two are never active at once.
							await JobSubsystem.DeactivateJobAsync(sessionCancellationToken);
						}

						// Activate The First Job Once It's Been Created
						await JobSubsystem.ActivateJobAsync(firstCreatedJob, sessionCancellationToken);
					}
					OperationSubsystem.UpdateOperationStatus(operation, newTranscriptionLocalization.Created);
				}
				else
				{
					OperationSubsystem.UpdateOperationStatus(operation, newTranscriptionLocalization.Cancelled);
				}
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				OperationSubsystem.UpdateOperationStatus(operation, newTranscriptionLocalization.Error);
				throw;
			}
		}

		/// <summary>
		/// Toggles the job's QA mark. Unmarking resets the workflow override to the default;
		/// marking may ask the user for an override level.
		/// </summary>
		private async Task OnMarkForQAAsync(Session session, Job job, bool jobIsDone, bool canMarkForQA, Operation operation)
		{
			// Default override level used whenever no level is chosen.
			var unselectedOverrideLevel = ServiceProxy.QALevelStatusUri.Default;

			// The unmark path changes no operation status, including on failure.
			if (job.IsMarkedForQA)
			{
				try
				{
					job.IsMarkedForQA = false;
					job.WorkflowOverride = unselectedOverrideLevel;
				}
				catch (Exception exception)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, "MarkForQA failed to unmark: {0}", exception);
					throw;
				}
			}
			else
			{
				// Only the marking branch uses this job token, which cancels the workflow override
				// dialog.
				var cancellationToken = GetJobCancellationToken();

				try
				{
					// The client relationship provides the QA status levels and QABeforeRelease
					// offered in the dialog.
					if (!DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out var companyClientRelationshipEntity))
					{
						OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideFailed);
						throw new InvalidOperationException("No relationship for client");
					}

					// The user's settings provide the current QA level shown in the dialog.
					if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out var companyUserSettingsEntity))
					{
						OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideFailed);
						throw new InvalidOperationException("No relationship for client");
					}

					var originalViewCanChooseQALevel = job.PoolSettings.CanChooseQALevel.GetValueOrDefault();
					var originalOverrideLevel = job.PoolSettings.DefaultWorkflowOverride;
					var originalCanDeliverToClient = job.PoolSettings.CanDeliverToClient.GetValueOrDefault();

					var originalCanDeliverToOutsourceQA = companyClientRelationshipEntity.QABeforeRelease;
					var qaLevels = companyClientRelationshipEntity.StatusLevels.GetValueOrDefault();

					// The job is marked before any dialog is shown, so every path below only
					// decides the override level.
					job.IsMarkedForQA = true;
					
					// The dialog appears only when the job's pool settings allow choosing a QA
					// level; otherwise the default override is used.
					if (originalViewCanChooseQALevel)
					{
						var workflowOverrideViewModel = new WorkflowOverride.WorkflowOverrideViewModel()
						{
							IsDone = false,
							OverrideLevel = originalOverrideLevel,
							QALevels = qaLevels,
							CurrentLevel = companyUserSettingsEntity.QALevel,
							CanDeliverToClient = originalCanDeliverToClient,
							CanDeliverToOutsourceQA = originalCanDeliverToOutsourceQA
						};

						var newOverrideLevel = await AskForWorkflowOverrideAsync(workflowOverrideViewModel, cancellationToken);

						// A null result means no level was chosen, so the default override is
						// applied.
						if (newOverrideLevel is not null)
						{
							job.WorkflowOverride = newOverrideLevel;
						}
						else
						{
							job.WorkflowOverride = unselectedOverrideLevel;
						}
					}
					else
					{
						job.WorkflowOverride = unselectedOverrideLevel;
					}

					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideSucceeded);
				}
				catch (OperationCanceledException)
				{
					throw;
				}
				catch (Exception)
				{
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideFailed);
					throw;
				}
			}
			
		}

		/// <summary>
		/// Flips the client review flag synchronously and returns an already completed task.
		/// </summary>
		private Task OnMarkForReviewAsync(Job job, bool isJobDone, Operation operation)
		{
			try
			{
				job.IsMarkedForClientReview = !job.IsMarkedForClientReview;
				return Task.FromResult(0);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				// Reports through a general status message, not the passed operation.
				OperationSubsystem.UpdateStatus("Unable to Mark for Review.");
				throw;
			}
		}

		/// <summary>
		/// Executes the editor's routed AddSection command with the editor control as target,
		/// synchronously.
		/// </summary>
		private Task OnAddSection(Job job, bool isJobDone, bool isStructuredDocument, Operation operation)
		{
			try
			{
				EditorCommands.AddSection.Execute(null, editorControl);
				return Task.CompletedTask;
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				OperationSubsystem.UpdateOperationStatus(operation, "Unable to Add Section");
				throw;
			}
		}

		/// <summary>
		/// Executes the editor's routed AddSubsection command with the editor control as target,
		/// synchronously.
		/// </summary>
		private Task OnAddSubsection(Job job, bool isJobDone, bool isStructuredDocument, Operation operation)
		{
			try
			{
				EditorCommands.AddSubsection.Execute(null, editorControl);
				return Task.CompletedTask;
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				OperationSubsystem.UpdateOperationStatus(operation, "Unable to Add Subsection");
				throw;
			}
		}

		private async Task OnJumpToNextFieldAsync(Job job, bool isJobDone, Operation operation)
		{
			try
			{
				// The job-scoped token lets the jump stop if the job's work is cancelled.
				var cancellationToken = GetJobCancellationToken();
				await JumpToNextFieldAsync(cancellationToken);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				OperationSubsystem.UpdateOperationStatus(operation, "Unable to jump to next field.");
			}
		}

		/// <summary>
		/// Shows the job's original dictation with the given header configuration. It does nothing
		/// when the job or its original dictation is null.
		/// </summary>
		private async Task OnPreviewDemographicsAsync(Job job, Subsystems.Database.Entities.HeaderConfigurationContainer headerConfigurationContainer)
		{
			try
			{
				if (job is not null
					&& job.OriginalDictation is not null)
				{
					var cancellationToken = GetJobCancellationToken();

					var viewModel = new DemographicsPreview.OriginalDemographicsViewModel
					{
						OriginalDictation = job.OriginalDictation
					};

					await PreviewOriginalDemographicsAsync(viewModel, headerConfigurationContainer, cancellationToken);
				}
			}
			catch (Exception)
			{
				traceSource.TraceEvent(TraceEventType.Information, 0, "Unable to preview demographics");
				throw;
			}
		}

		private async Task OnClearRemainingFieldsAsync(Job job, bool isJobDone, Operation operation)
		{
			try
			{
				var cancellationToken = GetJobCancellationToken();
				// The editor control removes the fields still left in the document, under the job
				// token.
				await editorControl.RemoveRemainingFieldsAsync(cancellationToken);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				// Reports through a general status message, not the passed operation, then
				// rethrows.
				OperationSubsystem.UpdateStatus("Unable to Clear Fields.");
				throw;
			}
		}

	}
}
