/*
 * Lets the user pick AutoText and work with a patient's problem list, then inserts the chosen text
 * into the current transcription. For AutoText, it loads the files, fields and functions, shows a
 * picker, and inserts the chosen entry. The insert happens only if a job is still current and not
 * done, and may then jump the cursor to a field. For the problem list, it finds the patient on the
 * server through the proxy, or creates one if none matches, then loads the problem categories. The
 * interactive path shows a dialog whose select, select-all, edit-patient and save commands are
 * closures sharing one cancellation source; afterwards it saves the user's settings and may
 * invalidate the job and activate the next one. The non-interactive path does the same lookup and
 * inserts every category directly, with cancellation rethrown silently and any other failure
 * setting an error status before rethrowing.
 */
using Solridex.BenchmarkKb;
using Solridex.Core.Extensions;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.FootPedals;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.Encryption;
using Solridex.InScribe.Windows.Demographics;
using Solridex.ShadowSync.Model;
using Microsoft.Web.WebView2.Core;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Patient = Solridex.ShadowSync.Model.Patient;
using Window = System.Windows.Window;
using System.Threading;
using System.Windows.Documents;
using System.Net.Http.Headers;
using System.Text;
using Job = Solridex.InScribe.Subsystems.Job;
using Operation = Solridex.InScribe.Subsystems.Operation;
using Session = Solridex.InScribe.Subsystems.Session;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;

#pragma warning disable CS0618 // Type or member is obsolete

namespace Solridex.InScribe.Windows.Main
{
	/// <summary>
	/// This is the primary window in InScribe. Most of the code behind defines methods invoked by
	/// subsystems. 
	/// </summary>
	public partial class MainWindow : IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink,
		IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
	{
		#region AutoText

		private async Task OnShowAutoTextAsync(Session.Session session)
		{
			// The session token covers both the file retrieval and the later insert and field
			// jump, so ending the session stops the whole sequence.
			var scct = GetSessionCancellationToken();

			try
			{
				OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextRetrieving);
	
				// This job is only used to decide whether the picker allows a selection; the job
				// is read again after the dialog closes.
				Job.Job currentJob = JobSubsystem.GetCurrentJob();
				// The settings are read once here, and the field-jump choices after the insert use
				// this snapshot.
				User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

				List<AutoTextFile> autoTextFiles = await AutoTextSubsystem.GetFilesAsync(true, true, scct);

				AutoTextFieldLabels autoTextFieldLabels = ModelFactory.CreateAutoTextFieldLabels(MainWindowViewModel.Labels, LocalizationSubsystem.Current);
				IEnumerable<AutoTextField> autoTextFields = AutoTextSubsystem.GetAutoTextFields(autoTextFieldLabels);

				IEnumerable<AutoTextFunction> autoTextFunction = AutoTextSubsystem.GetAutoTextFunctions();

				// These projections are lazy; the view models are built when the
				// ObservableCollection constructors below enumerate them.
				IEnumerable<AutoTextFileViewModel> autoTextItems = autoTextFiles.Select(i => ViewModelFactory.CreateAutoTextFileViewModel(i));
				IEnumerable<AutoTextFieldViewModel> autoTextFieldItems = autoTextFields.Select(i => ViewModelFactory.CreateAutoTextFieldViewModel(i));
				IEnumerable<AutoTextFunctionViewModel> autoTextFunctionItems = autoTextFunction.Select(i => ViewModelFactory.CreateAutoTextFunctionViewModel(i));

				// START
				AutoTextViewModel autoTextViewModel = new AutoTextViewModel
				{
					CanSelectItem = currentJob != null,
					AutoTextItems = new ObservableCollection<AutoTextFileViewModel>(autoTextItems),
					AutoTextFields = new ObservableCollection<AutoTextFieldViewModel>(autoTextFieldItems),
					AutoTextFunctions = new ObservableCollection<AutoTextFunctionViewModel>(autoTextFunctionItems),
					ZoomLevels = MainWindowViewModel.ZoomLevels,
               ShortcutSettings = MainWindowViewModel.ShortcutSettings
				};
										
				// A null result makes the method finish without inserting or updating the status
				// further.
				var inserted = await ShowAutoTextAsync(autoTextViewModel, scct);
				// END
									
				// Re-Acquire Current Job in case of a Server Error when reading AutoText...
				Job.Job job = JobSubsystem.GetCurrentJob();
				if (inserted is not null && job is not null)
				{
					// A job finished while the picker was open gets a status message and no
					// insert.
					if (job.IsDone)
					{
						OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextJobIsDone);
						return;
					}

					// The insert is done by the entry's Name.
					await InsertAutoTextIntoTranscriptionAsync(inserted.Name, scct);

					// Comparing with true means only an explicit true turns on the jump; an unset
					// value counts as off.
					if (userSettings.AutoTextSettings.JumpToNextBracket == true)
					{
						// SetCursorToStart picks the first field of the text; otherwise the jump
						// goes to the next field after the cursor.
						if (userSettings.AutoTextSettings.SetCursorToStart == true)
							await JumpToFirstFieldAsync(scct);
						else
							await JumpToNextFieldAsync(scct);
					}

					OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextInserted);
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation is rethrown without setting an error status, so an ended session is
				// not reported as a failure.
				throw;
			}
			catch (Exception)
			{
				// Any other failure shows the AutoText error status and still reaches the caller.
				OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextError);
				throw;
			}
		}

		#endregion


		#region ProblemList

		private async Task OnEditProblemListAsync(Session.Session session, Job.Job job, bool isJobDone, string patientId, Operation.Operation operation)
		{
			// The same proxy is used by the main lookup and by the save closure below.
			var proxy = GetProxy();

			// Used for Entire ProblemList...
			var operationCancellationTokenSource = new CancellationTokenSource();
			// Each command closure that catches a cancellation cancels this source. The check
			// after the dialog closes then turns that into an OperationCanceledException for the
			// whole operation.
			var operationCancellationToken = operationCancellationTokenSource.Token;

			// Server calls and the dialog use the job token; the session token is only used for
			// deactivating, invalidating and activating jobs.
			var jcct = GetJobCancellationToken();
			var scct = GetSessionCancellationToken();

			// Used for a single patient-update...
			var editPatientCancellationTokenSource = new CancellationTokenSource();

			try
			{
				User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

				// The exception thrown here is caught by the outer handler, which sets
				// ProbListError before rethrowing.
				if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out CompanyUserSettings companyUserSettings))
					throw new InvalidOperationException("Company user settings not found.");

				// If the job has no patient, the search is built from a null code.
				Patient ps = ModelFactory.CreatePatientSearch(job.Patient?.Code);

				// Unset AutomaticallyInvalidate and AutomaticallySpellCheck settings default to
				// false.
				var problemListViewModel = new ProblemListViewModel
				{
					ClientId = job.Client.ToString(),
					AutoInvalidate = userSettings.ProblemListSettings.AutomaticallyInvalidate.GetValueOrDefault(),
					AutoSpellCheck = userSettings.ProblemListSettings.AutomaticallySpellCheck.GetValueOrDefault(),
					ShortcutSettings = MainWindowViewModel.ShortcutSettings,
					ZoomLevels = MainWindowViewModel.ZoomLevels
				};

				// Every command function catches all exceptions itself. Success and failure are
				// reported through StatusMessage, and cancellation clears the message and cancels
				// the operation source.
				var selectFunction = new Func<Task>(async () =>
				{
					try
					{
						await InsertPatientProblemIntoTranscriptionAsync(problemListViewModel.CurrentProblem);
						problemListViewModel.StatusMessage = "Problem Inserted.";
					}
					catch (OperationCanceledException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"selectFunction was cancelled.");
						problemListViewModel.StatusMessage = null;
						operationCancellationTokenSource.Cancel();
					}
					catch (Exception e)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"SelectProblem failed: {e}");
						problemListViewModel.StatusMessage = "Unable to Select Problem.";
					}
				});

				problemListViewModel.SelectCommand = new ActionCommand(_ =>
				{
					// The returned Task is discarded, so nothing awaits it and exceptions are
					// handled inside selectFunction.
					selectFunction();
				});

				var selectAllFunction = new Func<Task>(async () =>
				{
					try
					{
						await InsertPatientProblemsIntoTranscriptionAsync(problemListViewModel.PatientProblems);
						problemListViewModel.StatusMessage = "Problem List Inserted.";
					}
					catch (OperationCanceledException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"selectAllFunction was cancelled.");
						problemListViewModel.StatusMessage = null;
						operationCancellationTokenSource.Cancel();
					}
					catch (Exception e)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"SelectAllProblems failed: {e}");
						problemListViewModel.StatusMessage = "Unable to Select Problem List.";
					}
				});

				problemListViewModel.SelectAllCommand = new ActionCommand(_ =>
				{
					selectAllFunction();
				});

				var editPatientFunction = new Func<Task>(async () =>
				{
					try
					{
						// The linked token cancels when either the job ends or the problem list
						// closes, because editPatientCancellationTokenSource is cancelled once the
						// dialog returns.
						var cts = CancellationTokenSource.CreateLinkedTokenSource(jcct,editPatientCancellationTokenSource.Token);
						var ct = cts.Token;

						// The open ProblemListWindow, if there is one, is passed along with the
						// view model; otherwise null is passed.
						var wnd = OwnedWindows.OfType<ProblemListWindow>().FirstOrDefault();
						var viewModel = CreatePatientDetailsViewModel(job);

						// A false result means the details were not confirmed, so the job is left
						// unchanged.
						if (!await GetPatientDetailsAsync(viewModel, wnd, ct))
						{
							problemListViewModel.StatusMessage = "Patient Update Cancelled.";
							return;
						}

						// Only after confirmation are the edited details copied onto the job.
						MainWindow.ModelPersistence.ApplyEditPatientViewModelToJob(viewModel, job);
						problemListViewModel.StatusMessage = "Patient Updated.";
					}
					catch (OperationCanceledException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"editPatientFunction was cancelled.");
						problemListViewModel.StatusMessage = null;
						operationCancellationTokenSource.Cancel();
					}
					catch (Exception e)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"EditPatient failed: {e}");
						problemListViewModel.StatusMessage = "Unable to Edit Patient.";
					}
				});

				problemListViewModel.EditPatientCommand = new ActionCommand(_ =>
				{
					editPatientFunction();
				});

				var saveFunction = new Func<Task>(async () =>
				{
					try
					{
						// A problem without an Id is first created on the server. Its new Id and
						// ProblemURL are stored, so a later save uploads to the same resource
						// instead of creating another one.
						foreach (var problemViewModel in problemListViewModel.PatientProblems)
						{
							if (problemViewModel.Id == null)
							{
								var problemListCategory = new ProblemListCategory()
								{
									Id = problemViewModel.CategoryId
								};

								var container = await proxy.CreateClientPatientProblemListCategoryAsync(problemListCategory, problemListViewModel.ProblemsURL, session.Token, jcct);
								problemViewModel.Id = container.Id;
								problemViewModel.ProblemURL = container.EditMediaURL;
							}

							// If one upload fails, the categories already uploaded stay saved and
							// the rest are skipped; the status shows the failure.
							using (var ms = new MemoryStream())
							{
								// The document is written into the stream, and the stream is
								// rewound so the upload reads from the start and not from the end
								// of what was written.
								await problemViewModel.SaveDocumentAsync(ms);
								ms.Seek(0, SeekOrigin.Begin);
								// The content is sent as text/html with the UTF-8 web name,
								// "utf-8", as its charset.
								var mth = new MediaTypeHeaderValue("text/html") { CharSet = Encoding.UTF8.WebName };
								await proxy.UploadPatientProblemListCategoryContentAsync(ms, mth, problemViewModel.ProblemURL, session.Token, jcct);
							}
						}

						problemListViewModel.StatusMessage = "Problem List Updated.";
					}
					catch (OperationCanceledException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"SaveFunction was cancelled.");
						problemListViewModel.StatusMessage = null;
						operationCancellationTokenSource.Cancel();
					}
					catch (Exception e)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"SaveProblemList failed: {e}");
						problemListViewModel.StatusMessage = "Unable to Save Problem List.";
					}
				});

				problemListViewModel.SaveCommand = new ActionCommand(_ =>
				{
					saveFunction();
				});

				// The result stays false unless the dialog returns true.
				bool result=false;
				try
				{
					// MAIN
					if (job.Client == null || !DatabaseSubsystem.TryGetClient(job.Client, out Client clientEntity))
						return;

					IEnumerable<PatientContainer> patientContainers = await proxy.PostClientPatientsSearchAsync(ps, clientEntity.PatientsSearchURL, session.Token, jcct);
					// Only the first search match is used; with no match, a patient is created
					// from the job's patient data.
					PatientContainer patient = patientContainers.FirstOrDefault();
					if (patient == null)
					{
						// If the patient was not found, then create it...
						Patient p = ModelFactory.CreatePatient(job.Patient);
						patient = await proxy.CreateClientPatientAsync(p, clientEntity.PatientsURL, session.Token, jcct);
					}

					// Load patient's categories...
					List<PatientProblemViewModel> categories = await RefreshPatientProblemListCategoriesAsync(patient.ProblemListURL, job.Client, job.ClientURL, proxy, session, jcct);
					// END

					problemListViewModel.PatientProblems = new ObservableCollection<PatientProblemViewModel>(categories);
					problemListViewModel.ProblemsURL = patient.ProblemListURL;
					problemListViewModel.PatientId = patient.Id;

					// A true result takes the accept path below; false reports the problem list as
					// cancelled.
					result = await ShowProblemListAsync(problemListViewModel, jcct);

					// Write the user's setting back - from the view-model.
					userSettings.ProblemListSettings.AutomaticallySpellCheck = problemListViewModel.AutoSpellCheck;
					userSettings.ProblemListSettings.AutomaticallyInvalidate = problemListViewModel.AutoInvalidate;
					SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
					await SettingsSubsystem.SaveAsync();

					// This cancels any patient-details edit still pending, through the linked
					// token.
					editPatientCancellationTokenSource.Cancel();
				}
				catch (OperationCanceledException)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"ProblemList was cancelled");
					// Cancelling the operation source here keeps it consistent with the command
					// closures before rethrowing.
					operationCancellationTokenSource.Cancel();
					throw;
				}

				// This rethrows if any command was cancelled while the dialog was open, even
				// though the dialog itself returned.
				operationCancellationToken.ThrowIfCancellationRequested();

				if (result)
				{
					if (problemListViewModel.AutoInvalidate)
					{
						// No is the default button, so only an explicit Yes invalidates the job.
						if (MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidateMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidateCaption, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
						{
							try
							{
								// The next job is chosen before the current one is deactivated and
								// invalidated, and is then activated if one exists.
								var nextJob = GetNextActiveJob(job);

								await JobSubsystem.DeactivateJobAsync(scct);

								// Invalidate Current Job
								await InvalidateJobAsync(job, scct);

								if (nextJob is not null)
								{
									await JobSubsystem.ActivateJobAsync(nextJob, scct);
								}

								OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidated);
							}
							catch (OperationCanceledException)
							{
								traceSource.TraceEvent(TraceEventType.Warning, 0, $"Invalidate was cancelled");
								operationCancellationTokenSource.Cancel();
								throw;
							}
						}
						else
						{
							OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidateCancelled);
						}
					}
					else
					{
						OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListUpdated);
					}
				}
				else
				{
					// A false dialog result is reported as a cancelled problem list.
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListCancelled);
				}
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				// Any other failure, including missing company user settings, sets ProbListError
				// and is rethrown.
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListError);
				throw;
			}
		}

		/// <summary>
		/// The same patient lookup as the edit path, with no dialog: every category is inserted
		/// directly and the user settings are not touched.
		/// </summary>
		private async Task OnInsertProblemListAsync(Session.Session session, Job.Job job, bool jobIsDone, Job.Patient jobPatient, string patientId, bool canUseProblemList, Operation.Operation operation)
		{
			// Only the job token is used, so ending the job cancels the search, creation and
			// insert.
			var cct = GetJobCancellationToken();

			try
			{
				var proxy = GetProxy();

				if (job.Client == null || !DatabaseSubsystem.TryGetClient(job.Client, out Client clientEntity))
				{
					// With no usable client, nothing is inserted and no status is set.
					return;
				}

				// The search uses the patientId argument, not the job's patient code.
				Patient patientToSearch = ModelFactory.CreatePatientSearch(patientId);
				IEnumerable<PatientContainer> patientSearchResult = await proxy.PostClientPatientsSearchAsync(patientToSearch, clientEntity.PatientsSearchURL, session.Token, cct);
				PatientContainer patient = patientSearchResult.FirstOrDefault();
				if (patient == null)
				{
					// A missing patient is created from job.Patient.
					Patient p = ModelFactory.CreatePatient(job.Patient);
					patient = await proxy.CreateClientPatientAsync(p, clientEntity.PatientsURL, session.Token, cct);
				}

				List<PatientProblemViewModel> patientProblems = await RefreshPatientProblemListCategoriesAsync(patient.ProblemListURL, job.Client, job.ClientURL, proxy, session, cct);
				// All loaded categories are inserted in one call.
				await InsertPatientProblemsIntoTranscriptionAsync(patientProblems);
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInserted);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception)
			{
				// Failures other than cancellation set ProbListInsertError before rethrowing.
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInsertError);
				throw;
			}
		}

		#endregion
	}
}
