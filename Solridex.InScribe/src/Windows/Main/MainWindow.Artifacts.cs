/*
 * Attaches patient, patient-visit and order records picked in search windows to the current job,
 * and builds the view model for the associate search window. RestartPatientSearchAsync drives a
 * two-step search: first for a patient, then for an artifact related to that patient.
 * ApplyArtifactSearchSelectionsAsync fetches each selected row through the proxy, passes the
 * container through DatabaseSubsystem.Update to get a client entity, and hands that entity to the
 * matching Apply…SelectionAsync method. Those methods copy fields onto the job through
 * ApplyArtifactFieldsToJob. Its ArtifactApplyOptions flags decide whether artifact values
 * overwrite job fields or only fill gaps. RemoveArtifacts clears the job's artifact data and tags
 * the job when a search ends with no result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Solridex.Core;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Windows.Associates;
using JobPatient = Solridex.InScribe.Subsystems.Job.Patient;

namespace Solridex.InScribe.Windows.Main {
    public partial class MainWindow {
        /// <summary>
        /// Resets the visit, the orders and every field that comes from a visit or order. It does
        /// not touch job.Patient or job.Location, so a patient chosen earlier survives a visit or
        /// order removal.
        /// </summary>
        private void ClearRelatedArtifactData(Subsystems.Job.Job job) {
            job.PatientVisit = null;
            job.PatientOrders = null;
            
            job.AppointmentDate = null;
            job.AppointmentTime = null;
            job.Description = null;
            job.AccountNumber = null;
            job.AdmitDate = null;
            job.DischargeDate = null;
            job.Bed = null;
            job.Floor = null;
            job.PatientLocation = null;
            job.OrderNumber = null;
            job.UserField1 = null;
            job.UserField2 = null;
            job.UserField3 = null;
            job.UserField4 = null;
            job.UserField5 = null;
        }

        /// <summary>
        /// Copies the chosen patient onto the job, then applies the patient's artifact fields, then
        /// replaces the patient-attached associates. It returns the same entity it was given, so
        /// callers can chain on it.
        /// </summary>
        private async Task<ClientPatient> ApplyPatientSelectionAsync(ClientPatient patientEntity, Subsystems.Job.Job job, Subsystems.Session.Session session, ArtifactApplyOptions applyOptions, CancellationToken cancellationToken) {
            // A new patient must not keep the previous patient's visit or orders, so both are
            // dropped before any field is copied.
            job.PatientVisit = null;
            job.PatientOrders = null;

            // An existing Patient instance is reused, and only the properties assigned below are
            // overwritten on it.
            if (job.Patient == null) {
                job.Patient = new JobPatient();
            }

            job.Patient.Id = patientEntity.Id;
            job.Patient.Code = patientEntity.Code;
            job.Patient.FirstName = patientEntity.FirstName;
            job.Patient.LastName = patientEntity.LastName;
            job.Patient.MiddleName = patientEntity.MiddleName;
            job.Patient.FullName = patientEntity.FullName;
            // MapValueOrDefault with i.Date keeps only the date part, so a birthdate carrying a
            // time of day becomes midnight of the same day. The appointment date below is handled
            // the same way.
            job.Patient.Birthdate = patientEntity.Birthdate.MapValueOrDefault(i => i.Date);
            job.Patient.Gender = patientEntity.Gender;
            job.Patient.HomePhone = patientEntity.HomePhone;
            job.Patient.WorkPhone = patientEntity.WorkPhone;
            job.Patient.AppointmentDate = patientEntity.AppointmentDate.MapValueOrDefault(i => i.Date);
            job.Patient.Company = patientEntity.Company;
            job.Patient.Address1 = patientEntity.Address1;
            job.Patient.Address2 = patientEntity.Address2;
            job.Patient.Address3 = patientEntity.Address3;
            job.Patient.City = patientEntity.City;
            job.Patient.State = patientEntity.State;
            job.Patient.ZipCode = patientEntity.ZipCode;
            job.Patient.OrderNumber = patientEntity.OrderNumber;
            job.Patient.UserField1 = patientEntity.UserField1;
            job.Patient.UserField2 = patientEntity.UserField2;
            job.Patient.UserField3 = patientEntity.UserField3;
            job.Patient.UserField4 = patientEntity.UserField4;
            job.Patient.UserField5 = patientEntity.UserField5;
            // A null AddToDB on the entity is stored as false on the job's patient.
            job.Patient.AddToDB = patientEntity.AddToDB ?? false;
            
            // The factory receives the ApplyDenormalizedAppointment flag as a bool, and so decides
            // which adapter reads the patient's fields.
            var artifactAdapter = ArtifactFieldAdapterFactory.Get(patientEntity, 
                applyOptions.HasFlag(ArtifactApplyOptions.ApplyDenormalizedAppointment)
            );
            
            ApplyArtifactFieldsToJob(job, artifactAdapter, applyOptions);

            // The user is asked about removing the old patient-attached associates before the new
            // ones are fetched from the patient's associate and primary-associate URLs.
            AskForAttachedAssociateRemoval(job, AssociateCreationType.PatientAttached);
            await GetAndApplyAssociatesToJobAsync(AssociateCreationType.PatientAttached, patientEntity.AssociatesURL, patientEntity.PrimaryAssociateURL, job, session, cancellationToken);

            return patientEntity;
        }

        /// <summary>
        /// Writes adapter values onto the job in two groups. Description, AccountNumber, AdmitDate,
        /// DischargeDate, Bed, Floor and PatientLocation are always overwritten, even when the
        /// adapter value is null. The appointment, order number and user fields go through a merge
        /// function chosen by the apply options.
        /// </summary>
        private void ApplyArtifactFieldsToJob(Subsystems.Job.Job job, IArtifactFieldAdapter adapter, ArtifactApplyOptions applyOptions) {
            job.Description = adapter.Description;
            job.AccountNumber = adapter.AccountNumber;
            job.AdmitDate = adapter.AdmitDate;
            job.DischargeDate = adapter.DischargeDate;
            job.Bed = adapter.Bed;
            job.Floor = adapter.Floor;
            job.PatientLocation = adapter.PatientLocation;
            // Location is the only field that falls back to the current job value when the adapter
            // supplies null.
            job.Location = adapter.Location ?? job.Location;
            
            // The adapter holds the appointment as a single value, and the job stores its date and
            // its time in separate fields.
            DateSplitter.Split(adapter.AppointmentDate, out var appointmentDate, out var appointmentTime);
            
            Func<string, string, string> myLogicalOr;
            Func<DateTime?, DateTime?, DateTime?> myLogicalOrForNullableDateTime;
            // With UpdateAllArtifactFieldsOnApply set, the artifact value always wins, so an
            // artifact null erases the job's value. Without the flag, the job keeps its value
            // wherever the artifact offers none.
            if (applyOptions.HasFlag(ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply)) {
                myLogicalOr = (currentValue, artifactValue) => artifactValue;
                myLogicalOrForNullableDateTime = (currentValue, artifactValue) => artifactValue;
            }
            else {
                // For strings, Coalesce decides whether the artifact value counts as present. For
                // nullable dates, plain ?? is used, so only null falls back.
                myLogicalOr = (currentValue, artifactValue) => artifactValue.Coalesce(currentValue);
                myLogicalOrForNullableDateTime = (currentValue, artifactValue) => artifactValue ?? currentValue;
            }
            
            // Worked case: the job has an appointment time and the artifact's time is null. In
            // fill-in mode the job keeps its time. In overwrite mode the job's time becomes null.
            job.AppointmentDate = myLogicalOrForNullableDateTime(job.AppointmentDate, appointmentDate);
            job.AppointmentTime = myLogicalOrForNullableDateTime(job.AppointmentTime, appointmentTime);
            job.OrderNumber = myLogicalOr(job.OrderNumber, adapter.OrderNumber);
            job.UserField1 = myLogicalOr(job.UserField1, adapter.UserField1);
            job.UserField2 = myLogicalOr(job.UserField2, adapter.UserField2);
            job.UserField3 = myLogicalOr(job.UserField3, adapter.UserField3);
            job.UserField4 = myLogicalOr(job.UserField4, adapter.UserField4);
            job.UserField5 = myLogicalOr(job.UserField5, adapter.UserField5);
        }

        /// <summary>
        /// Removes artifacts by target type and may tag the job. "Patient" installs an empty
        /// JobPatient and clears related data. "PatientVisit" and "Order" clear the related data,
        /// which includes both the visit and the orders. Any other target changes no data but can
        /// still add the tag.
        /// </summary>
        private void RemoveArtifacts(Subsystems.Job.Job job, string targetArtifactType, Uri removedArtifactsTranscriptionTag) {
            switch (targetArtifactType) {
                case "Patient":
                    job.Patient = new JobPatient();
                    ClearRelatedArtifactData(job);
                    break;
                
                case "PatientVisit":
                case "Order":
                    ClearRelatedArtifactData(job);
                    break;
            }

            // A null tag means no tagging. The tag list is created on demand, and the Contains
            // check keeps the tag from being added twice.
            if (null != removedArtifactsTranscriptionTag) {
                if (job.Tags == null) {
                    job.Tags = [];
                }

                if (!job.Tags.Contains(removedArtifactsTranscriptionTag)) {
                    job.Tags.Add(removedArtifactsTranscriptionTag);
                }
            }
        }

        /// <summary>
        /// Fetches, stores and applies the selected search rows for the target type. It returns the
        /// resulting entities: one patient, one visit, or every order. An unrecognised target
        /// returns an empty list. For "Patient" and "PatientVisit", only the first row is used, and
        /// an empty selection makes First throw.
        /// </summary>
        private async Task<List<object>> ApplyArtifactSearchSelectionsAsync(Subsystems.Session.Session session, Subsystems.Job.Job job, string targetArtifactType, CancellationToken cancellationToken, IProxy proxy, IEnumerable<HeaderConfigurationSearchRowContainer> selectedRows, ArtifactApplyOptions applyOptions) {
            var result = new List<object>();

            switch (targetArtifactType) {
                case "Patient":
                    var patientRow = selectedRows.First();
                    var patientContainer = await proxy.GetPatientAsync(patientRow.PatientLink, session.Token, cancellationToken);
                    var patientEntity = DatabaseSubsystem.Update(patientContainer);
                    
                    await ApplyPatientSelectionAsync(patientEntity, job, session, applyOptions, cancellationToken);

                    result.Add(patientEntity);
                    break;
                
                case "PatientVisit":
                    var patientVisitRow = selectedRows.First();
                    var patientVisitContainer = await proxy.GetPatientVisitAsync(patientVisitRow.PatientVisitLink, session.Token, cancellationToken);
                    var patientVisitEntity = DatabaseSubsystem.Update(patientVisitContainer);
                    
                    await ApplyPatientVisitSelectionAsync(patientVisitEntity, job, session, applyOptions, cancellationToken);
                    
                    result.Add(patientVisitEntity);
                    break;
                
                // Orders are fetched one after another in selection order. Each one goes both to
                // the list applied to the job and to the returned result.
                case "Order":
                    var patientOrderEntities = new List<ClientPatientOrder>();
                    foreach (var patientOrderRow in selectedRows
                    ) {
                        var patientOrderContainer = await proxy.GetPatientOrderAsync(patientOrderRow.PatientOrderLink, session.Token, cancellationToken);
                        var patientOrderEntity = DatabaseSubsystem.Update(patientOrderContainer);
                        
                        patientOrderEntities.Add(patientOrderEntity);
                        result.Add(patientOrderEntity);
                    }

                    await ApplyPatientOrderSelectionAsync(patientOrderEntities, job, session, cancellationToken);
                    
                    // Only the first order row's visit link is followed. The visit it points to is
                    // applied to the job but is not added to the result.
                    var firstPatientOrderRow = selectedRows.FirstOrDefault();
                    ClientPatientVisit? orderPatientVisitEntity;
                    if (null != firstPatientOrderRow && null != firstPatientOrderRow.PatientVisitLink) {
                        var orderPatientVisitContainer = await proxy.GetPatientVisitAsync(firstPatientOrderRow.PatientVisitLink, session.Token, cancellationToken);
                        orderPatientVisitEntity = DatabaseSubsystem.Update(orderPatientVisitContainer);
                    }
                    else {
                        orderPatientVisitEntity = null;
                    }
                    // This runs even without a linked visit. Passing null clears job.PatientVisit
                    // and applies fields from an empty ClientPatientVisit, so in overwrite mode
                    // the visit-derived fields are reset as well.
                    await ApplyPatientVisitSelectionAsync(orderPatientVisitEntity, job, session, applyOptions, cancellationToken);
                    
                    break;
            }

            return result;
        }

        /// <summary>
        /// Applies a visit's fields to the job, sets or clears job.PatientVisit, refreshes the
        /// appointment-attached associates, and then returns focus to the editor. It accepts null
        /// to mean no visit.
        /// </summary>
        private async Task<ClientPatientVisit?> ApplyPatientVisitSelectionAsync(ClientPatientVisit? patientVisitEntity, Subsystems.Job.Job job, Subsystems.Session.Session session, ArtifactApplyOptions applyOptions, CancellationToken cancellationToken) {
            // A null visit is replaced by a freshly built ClientPatientVisit, so the adapter
            // always has an object to read from.
            var artifactAdapter = ArtifactFieldAdapterFactory.Get(patientVisitEntity ?? new ClientPatientVisit());
            
            ApplyArtifactFieldsToJob(job, artifactAdapter, applyOptions);

            job.PatientVisit = (patientVisitEntity == null) ? null : ModelFactory.CreatePatientVisit(patientVisitEntity);
            // The removal prompt always runs, but new associates are fetched only for a real
            // visit. No primary-associate URL is passed for visits.
            AskForAttachedAssociateRemoval(job, AssociateCreationType.AppointmentAttached);
            
            if (patientVisitEntity != null) {
                await GetAndApplyAssociatesToJobAsync(AssociateCreationType.AppointmentAttached, patientVisitEntity.AssociatesURL, null,
                    job, session, cancellationToken);
            }
            
            editorControl.Focus();

            return patientVisitEntity;
        }

        /// <summary>
        /// Runs synchronously despite returning a Task. It rebuilds the contents of
        /// job.PatientOrders from the entities, reusing the existing list instance when there is
        /// one, and hands the same sequence back through Task.FromResult.
        /// </summary>
        private Task<IEnumerable<ClientPatientOrder?>> ApplyPatientOrderSelectionAsync(IEnumerable<ClientPatientOrder?> patientOrderEntities, Subsystems.Job.Job job, Subsystems.Session.Session session, CancellationToken cancellationToken) {
            if (job.PatientOrders == null) {
                job.PatientOrders = [];
            }
            else {
                job.PatientOrders.Clear();

            }
            foreach (var patientOrderEntity in patientOrderEntities) {
                // The null-forgiving operator only silences the compiler. Any null entity in the
                // sequence is passed to ModelFactory as it is.
                var patientOrder = ModelFactory.CreatePatientOrder(patientOrderEntity!);
                job.PatientOrders.Add(patientOrder);
            }

            return Task.FromResult(patientOrderEntities as IEnumerable<ClientPatientOrder?>);
        }

        /// <summary>
        /// Runs a patient search and applies the chosen patient. It then runs a search for an
        /// artifact related to that patient and applies that selection, updating the operation
        /// status at each exit. Choosing "go back" in the second window calls this method again
        /// with identical arguments, which repeats the whole sequence one call level deeper. The
        /// patient applied in the earlier pass stays on the job until it is replaced.
        /// </summary>
        private async Task RestartPatientSearchAsync(
            Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings userSearchSettings,
            IProxy proxy,
            Solridex.Model.HeaderConfiguration.Searching.SearchingConfiguration patientSearching, 
            Subsystems.Settings.Entities.DataGridSettings? patientDataGridSettings,
            Solridex.Model.HeaderConfiguration.Searching.SearchingConfiguration artifactSearching, 
            Subsystems.Settings.Entities.DataGridSettings? artifactDataGridSettings,
            Uri removedPatientTranscriptionTag,
            Uri removedArtifactsTranscriptionTag,
            Subsystems.Operation.Operation operation,
            Subsystems.Job.Job job,
            Subsystems.Session.Session session,
            CancellationToken cancellationToken) {
            // The patient window opens before any search runs, offers a remove-all button, and
            // stays open when there are no results. Settings can also make it show a lone result
            // rather than skipping past it.
            var patientArtifactSearchOptions = ArtifactSearchOptions.ShowWindowBeforeSearching | 
                                               ArtifactSearchOptions.ShowRemoveAllButton | 
                                               ArtifactSearchOptions.ShowEmptyResults;
            if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSearchSettings)) {
                patientArtifactSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
            }
            
            var selectedPatient = await SearchForArtifactsAsync(
                proxy,
                patientArtifactSearchOptions, 
                patientSearching, null, null, patientDataGridSettings, job, session, cancellationToken);

            // A search with no result removes the patient artifacts using the patient-removal tag
            // and stops.
            if (selectedPatient.DidNotFindResult) {
                RemoveArtifacts(job, patientSearching.Target, removedPatientTranscriptionTag);
                
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                
                return;
            }

            // Null rows without DidNotFindResult only report "not found". No artifacts are removed
            // in that case.
            if (selectedPatient.Rows == null) {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                
                return;
            }

            // The ids of the chosen patient rows become the preselection for the related-artifact
            // search. The Select is deferred and is only enumerated when that search consumes it.
            var preselectedArtifactIds = selectedPatient.Rows.Select(i => i.Id);
            
            // The denormalized-appointment flag applies only to patient selection. The later visit
            // or order application builds its own options without it.
            var patientApplyOptions = ArtifactApplyOptions.None;
            if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSearchSettings)) {
                patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
            }
            if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken)) {
                patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
            }
            // Cast and First rely on patientSearching.Target being "Patient", because only that
            // branch puts a ClientPatient first in the result list.
            var patient =
                (await ApplyArtifactSearchSelectionsAsync(session, job, patientSearching.Target, cancellationToken, proxy, selectedPatient.Rows, patientApplyOptions))
                .Cast<ClientPatient>().First();

            // The related-artifact window runs its search from patient-derived field data rather
            // than from a search button. It also offers a go-back button alongside remove-all.
            var associatedArtifactsSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton | 
                                                   ArtifactSearchOptions.ShowGoBackButton | 
                                                   ArtifactSearchOptions.HideSearchButton;
            if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSearchSettings)) {
                associatedArtifactsSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
            }

            // Only orders allow several rows to be selected, which matches
            // ApplyArtifactSearchSelectionsAsync, where only the "Order" branch loops over every
            // row.
            if (artifactSearching.Target == "Order") {
                associatedArtifactsSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;
            }
            
            var selectedAppointment = await SearchForArtifactsAsync(
                proxy,
                associatedArtifactsSearchOptions, 
                artifactSearching, 
                CreateFieldDataForArtifactSearchByPatient(patient), 
                preselectedArtifactIds,
                artifactDataGridSettings, 
                job, 
                session, 
                cancellationToken);
            
            // Going back restarts from the patient search with identical arguments. The method
            // returns once the nested call finishes, so nothing below runs for this pass.
            if (selectedAppointment.DidUserGoBack) {
                await RestartPatientSearchAsync(
                    userSearchSettings,
                    proxy,
                    patientSearching, 
                    patientDataGridSettings,
                    artifactSearching, 
                    artifactDataGridSettings,
                    removedPatientTranscriptionTag,
                    removedArtifactsTranscriptionTag,
                    operation, 
                    job, 
                    session, 
                    cancellationToken);
                
                return;
            }
            
            // Here the artifact-removal tag is used, and the status goes through UpdateStatus
            // rather than the per-operation update used elsewhere in this method.
            if (selectedAppointment.DidNotFindResult) {
                RemoveArtifacts(job, artifactSearching.Target, removedArtifactsTranscriptionTag);

                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                
                return;
            }
            
            // Null rows leave the applied patient in place and report it as loaded, without
            // removing anything.
            if (selectedAppointment.Rows == null) {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                
                return;
            }
            
            // The apply-all setting is queried again here, not reused from the patient step.
            var appointmentApplyOptions = ArtifactApplyOptions.None;
            if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, cancellationToken)) {
                appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
            }
            await ApplyArtifactSearchSelectionsAsync(session, job, artifactSearching.Target, cancellationToken, proxy, selectedAppointment.Rows, appointmentApplyOptions);
            
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
        }

        /// <summary>
        /// Creates a Search Criteria Model for associate search.
        /// </summary>
        private AssociateSearchCriteriaViewModel CreateAssociateSearchCriteriaViewModel(string code, string firstName, string lastName, string fullName, string speciality, string city, string state, string zipCode, bool punctuateGreeting, int pageIndex, int pageSize) {
            // Plain one-to-one mapping with no validation, so null or empty inputs reach the
            // criteria unchanged. The speciality argument lands in Specialty.
            return new AssociateSearchCriteriaViewModel {
                Code = code,
                FirstName = firstName,
                LastName = lastName,
                FullName = fullName,
                Specialty = speciality,
                City = city,
                State = state,
                ZipCode = zipCode,
                PageIndex = pageIndex,
                PageSize = pageSize,
                PunctuateGreeting = punctuateGreeting
            };
        }

        /// <summary>
        /// Creates an Associate Search View Model with default values for the Associate Search Window.
        /// Creates common commands and associates handlers.
        /// </summary>
        private AssociateSearchViewModel CreateAssociateSearchViewModel(AssociateSearchCriteriaViewModel newSearchCriteria, Subsystems.Session.Session session, Subsystems.Database.Entities.Client clientEntity, Subsystems.Settings.Entities.User userSettings, CancellationToken cancellationToken) {
            // The site ID falls back to BenchmarkUserName and the key to BenchmarkPassword, each
            // only when the newer setting is null.
            var benchmarkSiteID = userSettings.BenchmarkSiteID ?? userSettings.BenchmarkUserName;
            var benchmarkSiteKey = userSettings.BenchmarkSiteKey ?? userSettings.BenchmarkPassword;

            bool enableBenchmarkSearch;

            // Benchmark search starts disabled when the client has no settings or when
            // IsBenchmarkKBEnabled is null.
            if (DatabaseSubsystem.TryGetClientSettingsForClient(clientEntity.Id, out var clientSettings) && clientSettings.IsBenchmarkKBEnabled is { } isEnabled) {
                enableBenchmarkSearch = isEnabled;
            } else {
                enableBenchmarkSearch = false;
            }

            // Even when the client enables it, benchmark search stays off unless the site ID has
            // non-whitespace text and the key is non-empty. For example, an ID of only spaces
            // disables it.
            if (enableBenchmarkSearch && benchmarkSiteID != null && !string.IsNullOrWhiteSpace(benchmarkSiteID) && benchmarkSiteKey != null && benchmarkSiteKey.Length > 0) {
                enableBenchmarkSearch = true;
            } else {
                enableBenchmarkSearch = false;
            }

            // Both search-criteria slots start null and benchmark results are not used until a
            // search runs. The three commands below close over this instance.
            var viewModel = new AssociateSearchViewModel {
                FocusedControlLabelBrush = MainWindowViewModel.FocusedControlLabelBrush,
                Client = ViewModelFactory.CreateClientViewModel(clientEntity),
                Labels = MainWindowViewModel.Labels,
                NewSearchCriteria = newSearchCriteria,
                BenchmarkSearchCriteria = null,
                ClientSearchCriteria = null,
                EnableBenchmarkSearch = enableBenchmarkSearch,
                UseBenchmarkSearchResult = false,
            };

            // Handles every exception itself because it is async void. An exception escaping it
            // would be raised on the synchronization context instead of reaching the command. It
            // shares this method's cancellationToken with the paging functions.
            async void SearchFunction() {
                try {
                    await SearchAssociatesAsync(viewModel, session, clientEntity, userSettings, true, cancellationToken);

                    // The status reflects whether either result list has a selected item after the
                    // search.
                    if (viewModel.SelectedClientSearchResult == null && viewModel.SelectedBenchmarkSearchResult == null) {
                        viewModel.StatusMessage = "No Associates found.";
                    } else {
                        viewModel.StatusMessage = "Associates Found.";
                    }
                } catch (OperationCanceledException) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "searchFunction was cancelled.");
                    viewModel.StatusMessage = null;
                }
                catch (BenchmarkKBException benchmarkKBException) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "AssociateSearch Failed: {0}", benchmarkKBException);
                    viewModel.StatusMessage = benchmarkKBException.Message;
                }
                catch (Exception exception) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "AssociateSearch Failed: {0}", exception);
                    viewModel.StatusMessage = "Unable to Search Associates.";
                }
            }
            
            // The command parameter is ignored. Each execution starts a search that is not awaited
            // by the command.
            viewModel.SearchCommand = new ActionCommand(i => SearchFunction());

            // Same status and error handling as the search function, but it calls
            // GetAssociateSearchPageAsync with false, while the previous-page function passes
            // true. Failures other than benchmark errors are traced as Error rather than Warning.
            async void NextPageFunction() {
                try {
                    await GetAssociateSearchPageAsync(viewModel,  false, session, userSettings, cancellationToken);

                    if (viewModel.SelectedClientSearchResult == null && viewModel.SelectedBenchmarkSearchResult == null) {
                        viewModel.StatusMessage ="No Associates found.";
                    } else {
                        viewModel.StatusMessage = "Associates Found.";
                    }
                } catch (OperationCanceledException) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "searchFunction was cancelled.");
                    viewModel.StatusMessage = null;
                }
                catch (BenchmarkKBException benchmarkKBException) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Exception in nextPageFunction: {0}", benchmarkKBException);
                    viewModel.StatusMessage = benchmarkKBException.Message;
                }
                catch (Exception exception) {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in nextPageFunction: {0}", exception);
                    viewModel.StatusMessage = "Unable to Search Associates.";
                }
            }
            viewModel.NextPageCommand = new ActionCommand(i => NextPageFunction());

            // Mirrors the next-page function with the page direction argument set to true.
            async void PreviousPageFunction() {
                try {
                    await GetAssociateSearchPageAsync(viewModel, true, session, userSettings, cancellationToken);

                    if (viewModel.SelectedClientSearchResult == null && viewModel.SelectedBenchmarkSearchResult == null) {
                        viewModel.StatusMessage = "No Associates found.";
                    } else {
                        viewModel.StatusMessage = "Associates Found.";
                    }
                } catch (OperationCanceledException) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "searchFunction was cancelled.");
                    viewModel.StatusMessage = null;
                }
                catch (BenchmarkKBException benchmarkKBException) {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Exception in previousPageFunction: {0}", benchmarkKBException);
                    viewModel.StatusMessage = benchmarkKBException.Message;
                }
                catch (Exception exception) {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in nextPageFunction: {0}", exception);
                    viewModel.StatusMessage = "Unable to Search Associates.";
                }
            }
            viewModel.PreviousPageCommand = new ActionCommand(i => PreviousPageFunction());

            return viewModel;
        }
    }
}
