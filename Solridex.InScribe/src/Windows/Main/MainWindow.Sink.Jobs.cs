/*
 * Fills a job's patient and appointment data from a search dialog in one of three ways: by patient
 * full name, by author and appointment date, or by patient ID. Each handler takes the job
 * cancellation token first and builds query field data. It then calls SearchForArtifactsAsync and
 * passes any chosen rows to ApplyArtifactSearchSelectionsAsync, with option flags chosen from the
 * job's pool settings and the user's search settings. The name search runs two stages, patient and
 * then related artifact, while the ID search runs only the second; in both, going back from that
 * stage hands control to RestartPatientSearchAsync. Status text goes to the passed operation, and
 * an exception inside a search other than cancellation sets a failure status before it is
 * rethrown.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using Solridex.Editor.Common;
using Solridex.Encryption;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Job = Solridex.InScribe.Subsystems.Job.Job;
using Task = System.Threading.Tasks.Task;

namespace Solridex.InScribe.Windows.Main;

//Transcriptions and Pools
public partial class MainWindow
{
	#region Methods

	/// <summary>
	/// Searches patients by full name, applies the chosen patient, then opens a second search for
	/// that patient's related artifacts and applies the chosen rows. priorFullNameObject holds the
	/// name from before the edit; when it is a non-blank string, the user is first asked whether to
	/// search, which lets the edit be kept without a search or be undone.
	/// </summary>
	private async Task OnSearchPatientsByFullNameAsync(Solridex.InScribe.Subsystems.Session.Session session,
		Job job, bool jobIsDone, Patient patient, string fullName,
		UIElement patientIdTextBox, UIElement patientNameTextBox,
		HeaderConfigurationContainer headerConfiguration, Solridex.InScribe.Subsystems.Operation.Operation operation, object priorFullNameObject)
	{
		//This will attempt to cancel the search 
		var cancellationToken = GetJobCancellationToken();
		// The cancellation catch must stay above the general one; it rethrows without touching the
		// status, so a cancelled search is not reported as a failed one.
		try
		{
			// A null or non-string object becomes null through the as cast, so the prompt is
			// skipped and the search runs at once.
			var priorFullName = priorFullNameObject as string;
			if (!string.IsNullOrWhiteSpace(priorFullName))
			{
				var result = MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsSearchMessage,
					LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsSearchCaption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
				// Yes goes on to the search; No returns and keeps the edited name; Cancel writes
				// the prior name back onto the patient before returning. Any other result falls
				// out of the switch and the search continues.
				switch (result)
				{
					case MessageBoxResult.Yes:
						break;
					case MessageBoxResult.No:
						return;
					case MessageBoxResult.Cancel:
						patient.FullName = priorFullName;
						return;
				}
			}

			var proxy = GetProxy();
			var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
			// Settings are looked up by the configuration Id, so each header configuration keeps
			// its own patient and artifact grid layouts.
			var headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

			var patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
			var artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

			// These tags go to RemoveArtifacts or RestartPatientSearchAsync when a stage finds
			// nothing or the user goes back.
			var removedPatientTranscriptionTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
			var removedArtifactsTranscriptionTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

			// One criterion: the patient FullName field, matched against the typed name wrapped as
			// text data.
			var queryParameters = new List<Model.HeaderConfiguration.QueryParameterFieldData>()
			{
				new()
				{
					Field = new Model.HeaderConfiguration.Fields.PatientField { Property = Model.HeaderConfiguration.Fields.PatientFieldProperty.FullName }.ToField(),
					Data = new Model.HeaderConfiguration.TextData
					{
						Data = fullName
					},
				},
			};

			// Flags combine with bitwise OR. For example, when the single-patient setting holds,
			// the dialog gets ShowRemoveAllButton | ShowSingleResult; otherwise it gets
			// ShowRemoveAllButton alone.
			var artifactOptions = ArtifactSearchOptions.ShowRemoveAllButton;
			if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSettings.SearchSettings))
				artifactOptions = artifactOptions | ArtifactSearchOptions.ShowSingleResult;

			// Preselections come from the job's existing "Patient" selections, and the grid uses
			// the saved patient layout for this configuration.
			var selectedPatient = await SearchForArtifactsAsync(proxy, artifactOptions,
				headerConfiguration.Model.PatientSearching,
				queryParameters,
				GetArtifactSelections(job, "Patient"),
				patientDataGridSettings,
				job, session, cancellationToken);
			// With no match, the job's patient-target artifacts are cleared using the
			// removed-patient tag, and the patient is reported as not found.
			if (selectedPatient.DidNotFindResult)
			{
				RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target ,removedPatientTranscriptionTag);
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
				return;
			}

			// Null rows end the search with the same not-found status, but the job's artifacts are
			// left as they are.
			if (selectedPatient.Rows is null)
			{
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
				return;
			}

			// Select is deferred, so the ids are read from the rows only when the second search
			// enumerates them; there they mark the chosen patient rows as preselected.
			var preselectedArtifactIds = selectedPatient.Rows.Select(i => i.Id);
			var patientApplyOptions = ArtifactApplyOptions.None;

			// ApplyDenormalizedAppointment is added only when the selector says the first patient
			// visit should be applied along with the patient.
			if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
				patientApplyOptions = patientApplyOptions | ArtifactApplyOptions.ApplyDenormalizedAppointment;

			// The all-fields check takes the job's document type along with the caching and
			// database subsystems, and is awaited with the job token.
			if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
				patientApplyOptions = patientApplyOptions | ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
			// The applied results are cast to ClientPatient, and the first one feeds the artifact
			// criteria. An empty result makes First throw InvalidOperationException, and a
			// non-ClientPatient element makes Cast throw InvalidCastException; both land in the
			// general catch and set the unable-to-search status.
			var clientPatient = (await ApplyArtifactSearchSelectionsAsync(session, job, headerConfiguration.Model.PatientSearching.Target, cancellationToken, proxy,
				selectedPatient.Rows, patientApplyOptions)).Cast<ClientPatient>().First();

			// Pending edits in the patient ID and name boxes are committed only after the patient
			// has been applied.
			CommitEditedTextBoxValues(new List<UIElement> { patientIdTextBox, patientNameTextBox });

			// The second stage hides the search button and offers go back. For example, with
			// target "Order" and the single-related setting on, the flags become
			// ShowRemoveAllButton | ShowGoBackButton | HideSearchButton | ShowSingleResult |
			// AllowMultipleSelections.
			artifactOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton | ArtifactSearchOptions.HideSearchButton;
			if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
				artifactOptions = artifactOptions | ArtifactSearchOptions.ShowSingleResult;
			if (headerConfiguration.Model.ArtifactSearching.Target == "Order")
				artifactOptions = artifactOptions | ArtifactSearchOptions.AllowMultipleSelections;

			// The criteria are built from the applied patient, so this search is tied to that
			// patient rather than to the typed name.
			var selectedAppointment = await SearchForArtifactsAsync(proxy, artifactOptions,
				headerConfiguration.Model.ArtifactSearching,
				CreateFieldDataForArtifactSearchByPatient(clientPatient),
				preselectedArtifactIds,
				artifactDataGridSettings,
				job, session, cancellationToken);
			// Going back drops this stage and reruns the whole patient search through
			// RestartPatientSearchAsync, with both grids and both removal tags.
			if (selectedAppointment.DidUserGoBack)
			{
				await RestartPatientSearchAsync(userSettings.SearchSettings, proxy, headerConfiguration.Model.PatientSearching, patientDataGridSettings, headerConfiguration.Model.ArtifactSearching,
					artifactDataGridSettings, removedPatientTranscriptionTag, removedArtifactsTranscriptionTag, operation, job, session, cancellationToken);
				return;
			}

			// With no related artifact, the artifact-target entries are cleared using the
			// removed-artifacts tag; the patient stays applied, so the status reports the patient
			// as loaded.
			if (selectedAppointment.DidNotFindResult)
			{
				RemoveArtifacts(job, headerConfiguration.Model.ArtifactSearching.Target, removedArtifactsTranscriptionTag);
				OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
				return;
			}


			// Null rows likewise keep the applied patient and report it as loaded.
			if (selectedAppointment.Rows is null)
			{
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
				return;
			}

			// Only the all-fields flag can apply to this stage; the denormalized appointment flag
			// is used for the patient apply alone.
			var appointmentApplyOptions = ArtifactApplyOptions.None;
			
			if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
				appointmentApplyOptions = appointmentApplyOptions | ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
			await ApplyArtifactSearchSelectionsAsync(session, job, headerConfiguration.Model.ArtifactSearching.Target, cancellationToken, proxy, selectedAppointment.Rows, appointmentApplyOptions);


			// Reached only after both applies have finished.
			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
		}
		catch (OperationCanceledException)
		{
			//The search is intentionally being cancelled.
			throw;
		}
		catch (Exception)
		{
			// Any other exception sets the unable-to-search status on the operation and is
			// rethrown, so the caller still sees the failure.
			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsUnableToSearch);
			throw;
		}
	}

	/// <summary>
	/// Lists the appointments found for an author on a date in a fixed grid, then applies the
	/// chosen rows twice: first as the patient and then as the patient visit. There is no go-back
	/// step, so a selection here leads straight to both applies.
	/// </summary>
	private async Task OnSearchAppointmentsByAuthorAsync(Solridex.InScribe.Subsystems.Session.Session session,
		Job job, bool jobIsDone, Uri authorUri, DateTime appointmentDate,
		HeaderConfigurationContainer headerConfiguration,
		UIElement patientIdTextBox, UIElement patientNameTextBox,
		Solridex.InScribe.Subsystems.Operation.Operation operation)
	{
		//This will attempt to cancel the search 
		var cancellationToken = GetJobCancellationToken();
		try
		{
			var proxy = GetProxy();
			var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

			// Two criteria: the PatientVisit appointment date is matched against the given date,
			// and its scheduling resource against the author's Uri.
			var queryParameters = new List<Model.HeaderConfiguration.QueryParameterFieldData>()
			{
				new()
				{
					Field = new Model.HeaderConfiguration.Fields.PatientVisitField { Property = Model.HeaderConfiguration.Fields.PatientVisitFieldProperty.AppointmentDate }.ToField(),
					Data = new Model.HeaderConfiguration.DateData
					{
						Data = appointmentDate
					},
				},
				new()
				{
					Field = new Model.HeaderConfiguration.Fields.PatientVisitField { Property = Model.HeaderConfiguration.Fields.PatientVisitFieldProperty.SchedulingResource }.ToField(),
					Data = new Model.HeaderConfiguration.UriData
					{
						Data = authorUri
					},
				},
			};

			// These columns are fixed here rather than read from the header configuration; each
			// one pairs a source entity and attribute with a label and a display type.
			var dateColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Appt",
				Field = new Model.HeaderConfiguration.Field
				{
					Source = "PatientVisit",
					Attribute = "AppointmentDate"
				},
				Type = Model.HeaderConfiguration.FieldDataType.Date
			};

			var timeColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Appt Time",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "AppointmentTime",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Time
			};
			var descriptionColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Description",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "Description",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var patientNameColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Patient Name",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "Patient",
					Attribute = "FullName",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var patientGenderColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Gender",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "Patient",
					Attribute = "Gender",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var patientBirthdateColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Birthdate",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "Patient",
					Attribute = "Birthdate",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Date
			};
			var patientIdColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Patient ID",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "Patient",
					Attribute = "Id",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var locationIdColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Location ID",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "ClientLocationId",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var locationNameColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Location Name",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "ClientLocationName",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var orderNumberColumn = new Model.HeaderConfiguration.Searching.Column()
			{
				Label = "Order Number",
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "OrderNumber",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			// The five user-field columns carry no Label, unlike the columns above.
			var userField1Column = new Model.HeaderConfiguration.Searching.Column()
			{
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "UserField1",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var userField2Column = new Model.HeaderConfiguration.Searching.Column()
			{
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "UserField2",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var userField3Column = new Model.HeaderConfiguration.Searching.Column()
			{
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "UserField3",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var userField4Column = new Model.HeaderConfiguration.Searching.Column()
			{
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "UserField4",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			var userField5Column = new Model.HeaderConfiguration.Searching.Column()
			{
				Field = new Model.HeaderConfiguration.Field()
				{
					Source = "PatientVisit",
					Attribute = "UserField5",
				},
				Type = Model.HeaderConfiguration.FieldDataType.Text
			};
			// This order matches the grid settings entries below one for one, with fifteen in
			// each.
			var columns = new List<Model.HeaderConfiguration.Searching.Column>()
			{
				dateColumn,
				timeColumn,
				descriptionColumn,
				patientNameColumn,
				patientGenderColumn,
				patientBirthdateColumn,
				patientIdColumn,
				locationIdColumn,
				locationNameColumn,
				orderNumberColumn,
				userField1Column,
				userField2Column,
				userField3Column,
				userField4Column,
				userField5Column,
			};

			// Each column setting Id is the "Source.Attribute" of a column above, for example
			// "PatientVisit.AppointmentDate". Every Length is left at its default, and rows sort
			// ascending by Patient.FullName.
			var artifactDataGridSettings = new DataGridSettings()
			{
				Columns = new List<DataGridColumnSettings>()
				{
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.AppointmentDate",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.AppointmentTime",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.Description",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "Patient.FullName",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "Patient.Gender",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "Patient.Birthdate",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "Patient.Id",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.ClientLocationId",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.ClientLocationName",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.OrderNumber",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.UserField1",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.UserField2",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.UserField3",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.UserField4",
					},
					new DataGridColumnSettings()
					{
						Length = default,
						Id = "PatientVisit.UserField5",
					},
				},
				SortColumnId = "Patient.FullName",
				IsSortDescending = false
			};

			// Criteria and read-only criteria are null; the target and the single source are both
			// PatientVisit.
			var artifactSearching = new Model.HeaderConfiguration.Searching.SearchingConfiguration
			{
				ReadOnlyCriteria = null,
				Criteria = null,
				Columns = columns,
				Target = "PatientVisit",
				Sources = new List<string>()
				{
					"PatientVisit"
				}
			};
			// No go-back button is offered, so DidUserGoBack is not checked after this search; the
			// single-result flag follows the author-listing setting.
			var artifactOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.HideSearchButton;
			if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifactFromAuthorListing(job.PoolSettings, userSettings.SearchSettings))
				artifactOptions = artifactOptions | ArtifactSearchOptions.ShowSingleResult;

			// The preselection is null, so no rows from the job are marked in the grid.
			var selectedPatient = await SearchForArtifactsAsync(proxy, artifactOptions,
				artifactSearching,
				queryParameters,
				null,
				artifactDataGridSettings,
				job, session, cancellationToken);
			// With no result, the patient-target artifacts are cleared using the configuration's
			// removed-patient tag, as in the name search.
			if (selectedPatient.DidNotFindResult)
			{
				RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target ,headerConfiguration.Model.RemovedPatientTranscriptionTag);
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
				return;
			}

			if (selectedPatient.Rows is null)
			{
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
				return;
			}

			// The patient apply gets the same flag choice as in the name search, but "Patient" is
			// given as the target directly instead of coming from the configuration.
			var patientApplyOptions = ArtifactApplyOptions.None;

			if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
				patientApplyOptions = patientApplyOptions | ArtifactApplyOptions.ApplyDenormalizedAppointment;

			if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
				patientApplyOptions = patientApplyOptions | ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
			(await ApplyArtifactSearchSelectionsAsync(session, job, "Patient", cancellationToken, proxy,
				selectedPatient.Rows, patientApplyOptions)).Cast<ClientPatient>().First();

			// The text boxes are committed after the patient apply, before the visit rows are
			// applied.
			CommitEditedTextBoxValues(new List<UIElement> { patientIdTextBox, patientNameTextBox });

			// The same visit rows are applied again with "PatientVisit" as the target and only the
			// all-fields flag.
			var appointmentApplyOptions = ArtifactApplyOptions.None;
			if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
				appointmentApplyOptions = appointmentApplyOptions | ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
			await ApplyArtifactSearchSelectionsAsync(session, job, "PatientVisit", cancellationToken, proxy, selectedPatient.Rows, appointmentApplyOptions);


			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
		}
		catch (OperationCanceledException)
		{
			//The search is intentionally being cancelled.
			throw;
		}
		catch (Exception)
		{
			// Failures here report the appointments-failed message rather than the patient-search
			// one.
			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsFailed);
			throw;
		}
	}

	/// <summary>
	/// Searches the configured artifact target by patient ID and applies the chosen rows, skipping
	/// the patient selection stage; going back from this search reruns the full patient search.
	/// </summary>
	private async Task OnSearchAppointmentsByPatientAsync(Solridex.InScribe.Subsystems.Session.Session session,
		Job job, bool jobIsDone, Patient patient, string patientId,
		UIElement patientIdTextBox, HeaderConfigurationContainer headerConfiguration,
		Solridex.InScribe.Subsystems.Operation.Operation operation)
	{
		//This will attempt to cancel the search 
		var cancellationToken = GetJobCancellationToken();

		try
		{
			// The ID box is committed before the search here, whereas the name search commits only
			// after the patient is applied.
			CommitEditedTextBoxValues(new List<UIElement> { patientIdTextBox });

			var proxy = GetProxy();
			var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
			var headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

			var patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
			var artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

			// The job's existing selections for the artifact target become the dialog's
			// preselected rows.
			var selectedPatientIds = GetArtifactSelections(job, headerConfiguration.Model.ArtifactSearching.Target);
			var removedPatientTranscriptionTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
			var removedArtifactsTranscriptionTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

			// A single criterion matches the patient Id field against the given ID.
			var queryParameters = new List<Model.HeaderConfiguration.QueryParameterFieldData>()
			{
				new()
				{
					Field = new Model.HeaderConfiguration.Fields.PatientField { Property = Model.HeaderConfiguration.Fields.PatientFieldProperty.Id }.ToField(),
					Data = new Model.HeaderConfiguration.TextData
					{
						Data = patientId
					},
				},
			};

			// The same second-stage flags are used as in the name search: go back is offered, and
			// multiple selections are allowed only for an "Order" target.
			var artifactOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton |
				ArtifactSearchOptions.HideSearchButton;
			if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
				artifactOptions = artifactOptions | ArtifactSearchOptions.ShowSingleResult;
			if (headerConfiguration.Model.ArtifactSearching.Target == "Order")
				artifactOptions = artifactOptions | ArtifactSearchOptions.AllowMultipleSelections;

			var selectedAppointment = await SearchForArtifactsAsync(proxy, artifactOptions,
				headerConfiguration.Model.ArtifactSearching,
				queryParameters,
				selectedPatientIds,
				artifactDataGridSettings,
				job, session, cancellationToken);
			// Going back here also starts the full patient search, with the configuration's
			// patient and artifact grids and tags.
			if (selectedAppointment.DidUserGoBack)
			{
				await RestartPatientSearchAsync(userSettings.SearchSettings, proxy, headerConfiguration.Model.PatientSearching, patientDataGridSettings, headerConfiguration.Model.ArtifactSearching,
					artifactDataGridSettings, removedPatientTranscriptionTag, removedArtifactsTranscriptionTag, operation, job, session, cancellationToken);
				return;
			}

			// With no result, the artifact-target entries are cleared using the removed-artifacts
			// tag, and not found is reported.
			if (selectedAppointment.DidNotFindResult)
			{
				RemoveArtifacts(job, headerConfiguration.Model.ArtifactSearching.Target, removedArtifactsTranscriptionTag);
				OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);
				return;
			}

			// Null rows report not found but leave the job's artifacts as they are.
			if (selectedAppointment.Rows is null)
			{
				OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);
				return;
			}

			var applyOptions = ArtifactApplyOptions.None;
			
			if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken))
				applyOptions = applyOptions | ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;

			// Chosen rows are applied to the configured artifact target, with the all-fields flag
			// when the document type calls for it.
			await ApplyArtifactSearchSelectionsAsync(session, job, headerConfiguration.Model.ArtifactSearching.Target, cancellationToken, proxy, selectedAppointment.Rows, applyOptions);
			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
		}
		catch (OperationCanceledException)
		{
			//The search is intentionally being cancelled.
			throw;
		}
		catch (Exception)
		{
			// Other failures set the appointments-failed status and are rethrown.
			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsFailed);
			throw;
		}
	}

	#endregion
}
