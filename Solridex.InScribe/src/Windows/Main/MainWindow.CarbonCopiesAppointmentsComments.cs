/*
 * Runs the main window's commands for the current job's carbon-copy associates, an appointment
 * lookup by order number, the job's comments and its comment tags. Each handler changes the view
 * model or the job, reports progress on the Operation it is given, and then finishes.
 * OperationCanceledException is rethrown untouched, while any other exception sets a failure
 * status and is rethrown. The add and edit handlers build an AssociateDetailsViewModel from
 * database entities, attach its search commands and wait for the dialog's result. Comment tags
 * depend on call order: RefreshCommentTagsAsync fills AvailableCommentTags first, so
 * LoadCommentTags can resolve the job's tag ids against that list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.InScribe.Logic;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Windows.Associates;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using Field = Solridex.Model.HeaderConfiguration.Field;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow
{
    /// <summary>
    /// Inserts a TWIMC associate at once, with no dialog, so the work is synchronous and a finished
    /// task is returned. The flag passed to the factory is true only when the job has no associates
    /// (null or empty), which is the same test OnAddCCAsync uses for addAssociate.
    /// </summary>
    private Task OnInsertToWhomAsync(
                Subsystems.Job.Job job, bool isJobDone,
                Subsystems.Operation.Operation operation)
    {
        try
        {
            var twimcAssociate =
                ViewModelFactory.CreateTWIMCAssociateViewModel(job.Associates == null ||
                                                                    job.Associates.Count < 1);

            // The associate is added to CurrentJobAssociates before SyncAssociates(job) is called
            // and before it becomes the selected associate.
            MainWindowViewModel.CurrentJobAssociates.Add(twimcAssociate);
            SyncAssociates(job);
            MainWindowViewModel.SelectedCurrentAssociate = twimcAssociate;

            // The handler signature expects a Task, so Task.FromResult(0) gives back a task that
            // has already completed.
            return Task.FromResult(0);
        }
        catch (OperationCanceledException)
        {
            // Cancellation passes through with no status change, so a cancelled command is not
            // reported as a failure.
            throw;
        }
        catch (Exception)
        {
            // Any other failure writes a general status line instead of an operation status, then
            // rethrows to the caller.
            OperationSubsystem.UpdateStatus("Unable to Insert 'To Whom it May Concern' Associate.");
            throw;
        }
    }

    /// <summary>
    /// Adds one associate through the associate details dialog. Four database lookups must succeed
    /// first. The dialog model is built from them and the user settings, and the method waits for
    /// the dialog. A null result counts as a cancel; a non-null one is appended, synced and
    /// selected.
    /// </summary>
    private async Task OnAddCCAsync(
                Session session,
                Subsystems.Job.Job job, bool isJobDone,
                Subsystems.Operation.Operation operation)
    {
        // This token source is for this one dialog. Its token goes only to the search-by-name
        // command, and it is cancelled once the dialog result has been handled.
        var associateDetailsCancellationTokenSource = new CancellationTokenSource();
        var associateDetailsCancellationToken = associateDetailsCancellationTokenSource.Token;
        // The job's token governs both the dialog wait and the search commands that start from it.
        var jobCancellationToken = GetJobCancellationToken();

        try
        {
            var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

            // Primary may be chosen only when no associate is primary yet. Example: associates [A
            // (primary), B] give false; null or [B] give true.
            var addPrimary = job.Associates == null || !job.Associates.Any(i => i.IsPrimary);

            // True only for the job's first associate, which is then created with IsPrimary set.
            var addAssociate = job.Associates == null || job.Associates.Count < 1;

            // Each of the four lookups below throws InvalidOperationException when it fails. The
            // general catch logs that error and reports AddAssociateUnableToAdd.
            if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity,
                    out var companyUserSettings))
            {
                throw new
                    InvalidOperationException(
                        "Company User Settings entities not found.");
            }

            if (!DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client,
                    out var companyClientRelationship))
            {
                throw new
                    InvalidOperationException(
                        "Client relationship entity not found.");
            }

            // The null check short-circuits, so TryGetClient is never called with a null client.
            if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out var client))
            {
                throw new InvalidOperationException("Client entity not found.");
            }

            if (!DatabaseSubsystem.TryGetClientAddressConfigurationForClient(job.Client,
                    out var clientAddressConfiguration))
            {
                throw new InvalidOperationException("Client address configuration not found.");
            }

            // CanAddAssociate needs the user's setting AND either relationship flag, and a null
            // flag counts as false. Example: user true, CanAddAssociates null,
            // IsClientPrimaryCompany true gives true; user false always gives false.
            var associateDetailsViewModel = new AssociateDetailsViewModel
            {
                AssociateSettings = ViewModelFactory.CreateAssociateSettingsViewModel(user.AssociateSettings),
                AssociateTypes = MainWindowViewModel.AssociateTypes,
                Authors = MainWindowViewModel.Authors,
                CanAddAssociate = companyUserSettings.CanAddAssociates &&
                                  (companyClientRelationship.CanAddAssociates.GetValueOrDefault() ||
                                   companyClientRelationship.IsClientPrimaryCompany.GetValueOrDefault()),
                CanChangePrimary = addPrimary,
                CurrentAssociate = new
                    Solridex.InScribe.ViewModels.AssociateViewModel
                    { IsPrimary = addAssociate },
                FocusedControlLabelBrush = MainWindowViewModel.FocusedControlLabelBrush,
                IsEditMode = false,
                Labels = MainWindowViewModel.Labels,
                Locations = MainWindowViewModel.Locations,
                ClientAddressConfiguration =
                    ViewModelFactory.CreateClientAddressConfigurationViewModel(
                        clientAddressConfiguration)
            };

            // Search by id and the TWIMC command are wired only in add mode. OnEditCCAsync
            // attaches only search by name.
            associateDetailsViewModel.SearchByIdCommand = CreateCarbonCopySearchByIdCommand(
                associateDetailsViewModel,
                session,
                client,
                user,
                jobCancellationToken);

            associateDetailsViewModel.SearchByNameCommand = CreateCarbonCopySearchByNameCommand(
                associateDetailsViewModel,
                session,
                client,
                user,
                jobCancellationToken,
                associateDetailsCancellationToken);

            associateDetailsViewModel.GenerateTWIMCCommand = CreateCarbonCopyTWIMCCommand(associateDetailsViewModel);

            // Waits on the job token until the dialog closes. A null return means the user
            // cancelled.
            var updatedAssociate = await GetAssociateDetailsAsync(
                associateDetailsViewModel,
                jobCancellationToken);

            if (null == updatedAssociate)
            {
                OperationSubsystem.UpdateOperationStatus(operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateCancelled);
            }
            else
            {
                // An associate with no code gets a generated unique code and is marked New. One
                // that already has a code keeps its code and creation type.
                if (string.IsNullOrEmpty(updatedAssociate.Code))
                {
                    updatedAssociate.Code = ViewModelFactory.GenerateUniqueAssociateCode();
                    updatedAssociate.AssociateCreationType = AssociateCreationType.New;
                }

                // The same order as the TWIMC insert: add, then SyncAssociates, then select.
                MainWindowViewModel.CurrentJobAssociates.Add(updatedAssociate);
                SyncAssociates(job);
                MainWindowViewModel.SelectedCurrentAssociate = updatedAssociate;

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateAdded);
            }

            // Signals the name-search token once the result has been applied or the cancel
            // recorded.
            associateDetailsCancellationTokenSource.Cancel();
        }
        catch (OperationCanceledException)
        {
            // Only logs a warning and rethrows; the operation status stays as it was.
            traceSource.TraceEvent(TraceEventType.Warning, 0, "AddAssociate was cancelled");
            throw;
        }
        catch (Exception e)
        {
            // Logs the full exception, marks the operation as unable to add, then rethrows.
            traceSource.TraceEvent(TraceEventType.Warning, 0, "AddAssociate Failed: {0}", e);
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociateUnableToAdd);
            throw;
        }
    }

    /// <summary>
    /// Edits the selected associate through the same dialog in edit mode. The dialog works on a
    /// clone, so cancelling leaves the original untouched. On OK the clone's values are copied back
    /// into the existing instance.
    /// </summary>
    private async Task OnEditCCAsync(
                Session session,
                Subsystems.Job.Job job,
                bool isJobDone,
                Solridex.InScribe.ViewModels.AssociateViewModel selectedCurrentAssociate,
                Subsystems.Operation.Operation operation)
    {
        var jobCancellationToken = GetJobCancellationToken();
        var associateDetailsCancellationTokenSource = new CancellationTokenSource();
        var associateDetailsCancellationToken = associateDetailsCancellationTokenSource.Token;
        var sessionCancellationToken = session.Token;

        try
        {
            // Uses the same four lookups, exceptions and CanAddAssociate rule as OnAddCCAsync.
            // Only the primary rule and CurrentAssociate differ.
            var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

            if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity,
                    out var companyUserSettings))
            {
                throw new
                    InvalidOperationException(
                        "Company User Settings entities not found.");
            }

            if (!DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client,
                    out var companyClientRelationship))
            {
                throw new
                    InvalidOperationException(
                        "Client entities not found.");
            }

            if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out var client))
            {
                throw new InvalidOperationException("Client entity not found.");
            }

            if (!DatabaseSubsystem.TryGetClientAddressConfigurationForClient(job.Client,
                    out var clientAddressConfiguration))
            {
                throw new InvalidOperationException("Client address configuration not found.");
            }

            // CanChangePrimary: when some associate is primary, only that primary associate may
            // change its flag. Example: primary A exists, editing A gives true and editing B gives
            // false; with no primary at all, it is always true.
            var associateDetailsViewModel = new AssociateDetailsViewModel
            {
                AssociateSettings = ViewModelFactory.CreateAssociateSettingsViewModel(user.AssociateSettings),
                AssociateTypes = MainWindowViewModel.AssociateTypes,
                Authors = MainWindowViewModel.Authors,
                CanAddAssociate = companyUserSettings.CanAddAssociates &&
                                  (companyClientRelationship.CanAddAssociates.GetValueOrDefault() ||
                                   companyClientRelationship.IsClientPrimaryCompany.GetValueOrDefault()),
                CanChangePrimary = job.Associates != null && job.Associates.Any(i => i.IsPrimary)
                    ? selectedCurrentAssociate.IsPrimary
                    : true,
                CurrentAssociate = selectedCurrentAssociate.Clone(),
                FocusedControlLabelBrush = MainWindowViewModel.FocusedControlLabelBrush,
                IsEditMode = true,
                Labels = MainWindowViewModel.Labels,
                Locations = MainWindowViewModel.Locations,
                ClientAddressConfiguration =
                    ViewModelFactory.CreateClientAddressConfigurationViewModel(
                        clientAddressConfiguration)
            };

            // Edit mode wires only search by name. No search-by-id or TWIMC command is set.
            associateDetailsViewModel.SearchByNameCommand = CreateCarbonCopySearchByNameCommand(
                associateDetailsViewModel,
                session,
                client,
                user,
                jobCancellationToken,
                associateDetailsCancellationToken);

            // A null result means the dialog was cancelled, and only the clone was changed.
            var updatedAssociate = await GetAssociateDetailsAsync(
                associateDetailsViewModel,
                jobCancellationToken);

            if (null == updatedAssociate)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEditCancelled);
            }
            else
            {
                // Update copies the values onto the existing instance, so its position and
                // selection in CurrentJobAssociates stay the same.
                selectedCurrentAssociate.Update(updatedAssociate);
                SyncAssociates(job);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEditUpdated);
            }

            // Cancels the dialog's name-search token once the result has been handled.
            associateDetailsCancellationTokenSource.Cancel();
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            // Reports CCEditFailed for any error other than cancellation, including a failed
            // lookup, then rethrows.
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEditFailed);
            throw;
        }
    }

    /// <summary>
    /// Deletes the selected associate after a Yes/No confirmation. If the removed associate was
    /// primary and others remain, a second prompt asks whether the first remaining one becomes
    /// primary.
    /// </summary>
    private Task OnDeleteCCAsync(
                Subsystems.Job.Job job,
                bool isJobDone,
                Subsystems.Operation.Operation operation)
    {
        try
        {
            if (MessageBoxResult.Yes == MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.CCDeleteMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCDeleteMessageCaption, MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                // IsPrimary is read before Remove, because after removal the primary state of the
                // deleted entry is no longer reachable through the list.
                var isPrimary = MainWindowViewModel.SelectedCurrentAssociate.IsPrimary;
                MainWindowViewModel.CurrentJobAssociates.Remove(MainWindowViewModel.SelectedCurrentAssociate);
                // FirstOrDefault returns null when the list is now empty, and then no second
                // prompt appears.
                var firstCCAssociate = MainWindowViewModel.CurrentJobAssociates.FirstOrDefault();

                // Answering No here leaves no associate primary. The deletion still goes through.
                if (isPrimary && null != firstCCAssociate)
                {
                    if (MessageBoxResult.Yes ==
                        MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.CCPrimaryMessage, LocalizationSubsystem.Current.MainWindow.CommandBindings.CCPrimaryMessageCaption,
                            MessageBoxButton.YesNo, MessageBoxImage.Question))
                    {
                        firstCCAssociate.IsPrimary = true;
                    }
                }

                // Sync runs only when the delete was confirmed. Answering No to the first prompt
                // changes nothing.
                SyncAssociates(job);
            }

            return Task.FromResult(0);
        }
        catch (OperationCanceledException)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "Delete Associate was cancelled");
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateStatus("Unable to Delete Associate.");
            throw;
        }
    }

    /// <summary>
    /// Makes one associate primary by clearing every flag first and then setting the chosen one.
    /// This leaves exactly one primary, provided the chosen associate is in CurrentJobAssociates.
    /// </summary>
    private Task OnMakeAssociatePrimaryAsync(
                Session session,
                Subsystems.Job.Job job, bool isJobDone,
                Solridex.InScribe.ViewModels.AssociateViewModel selectedCurrentAssociate,
                Subsystems.Operation.Operation operation)
    {
        try
        {
            foreach (var currentJobAssociate in MainWindowViewModel.CurrentJobAssociates)
            {
                currentJobAssociate.IsPrimary = false;
            }

            selectedCurrentAssociate.IsPrimary = true;
            SyncAssociates(job);

            return Task.FromResult(0);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateStatus("Unable to Make Associate Primary.");
            throw;
        }
    }

    /// <summary>
    /// Searches patient visits by order number, shows the matches, and applies the chosen row
    /// twice: first as the Patient artifact, then as the PatientVisit artifact. If nothing is
    /// found, the job's patient artifacts are removed.
    /// </summary>
    private async Task OnSearchAppointmentsByOrderNumberAsync(
                Session session,
                Subsystems.Job.Job job,
                bool jobIsDone,
                string orderNumber,
                HeaderConfigurationContainer headerConfiguration,
                Subsystems.Operation.Operation operation)
    {
        var cancellationToken = GetJobCancellationToken();

        try
        {
            var proxy = GetProxy();
            var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

            // A single criterion: the visit's OrderNumber field must match the given text.
            List<QueryParameterFieldData> criteria = new List<QueryParameterFieldData>
            {
                new()
                {
                    Field = new PatientVisitField
                    {
                        Property = PatientVisitFieldProperty.OrderNumber
                    }.ToField(),

                    Data = new TextData
                    {
                        Data = orderNumber
                    }
                }
            };

            // There are fifteen result columns, each a Source and an Attribute. The five UserField
            // columns have no Label.
            List<Column> columns = new List<Column>
            {
                new()
                {
                    Label = "Appt",
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "AppointmentDate"
                    },
                    Type = FieldDataType.Moment
                },

                new()
                {
                    Label = "Appt Time",
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "AppointmentTime"
                    },
                    Type = FieldDataType.Time
                },

                new()
                {
                    Label = "Description",
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "Description"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Label = "Patient Name",
                    Field = new Field
                    {
                        Source = "Patient",
                        Attribute = "FullName"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Label = "Gender",
                    Field = new Field
                    {
                        Source = "Patient",
                        Attribute = "Gender"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Label = "Birthdate",
                    Field = new Field
                    {
                        Source = "Patient",
                        Attribute = "Birthdate"
                    },
                    Type = FieldDataType.Moment
                },

                new()
                {
                    Label = "Patient ID",
                    Field = new Field
                    {
                        Source = "Patient",
                        Attribute = "Id"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Label = "Location ID",
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "ClientLocationId"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Label = "Location Name",
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "ClientLocationName"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Label = "Order Number",
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "OrderNumber"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "UserField1"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "UserField2"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "UserField3"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "UserField4"
                    },
                    Type = FieldDataType.Text
                },

                new()
                {
                    Field = new Field
                    {
                        Source = "PatientVisit",
                        Attribute = "UserField5"
                    },
                    Type = FieldDataType.Text
                }
            };

            // Each grid column Id is "Source.Attribute" for the matching result column, in the
            // same order. Rows are sorted ascending by Patient.FullName.
            var grid = new DataGridSettings
            {
                Columns =
                [
                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.AppointmentDate"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.AppointmentTime"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.Description"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "Patient.FullName"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "Patient.Gender"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "Patient.Birthdate"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "Patient.Id"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.ClientLocationId"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.ClientLocationName"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.OrderNumber"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.UserField1"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.UserField2"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.UserField3"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.UserField4"
                    },

                    new DataGridColumnSettings
                    {
                        Length = new DataGridLength(),
                        Id = "PatientVisit.UserField5"
                    },
                ],
                SortColumnId = "Patient.FullName",
                IsSortDescending = false
            };

            // Criteria fields are null here because the criteria list is passed to
            // SearchForArtifactsAsync separately. The search targets Patient and draws on
            // PatientVisit.
            var searchingConfiguration =
                new SearchingConfiguration
                {
                    ReadOnlyCriteria = null,
                    Criteria = null,
                    Columns = columns,
                    Target = "Patient",
                    Sources =
                    [
                        "PatientVisit"
                    ]
                };

            // Always shows Remove All and hides the Search button. The single-result option is
            // added only when the pool or user search settings call for it.
            var searchOption = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.HideSearchButton;

            if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
            {
                searchOption |= ArtifactSearchOptions.ShowSingleResult;
            }

            var selectedPatient = await SearchForArtifactsAsync(
                proxy,
                searchOption,
                searchingConfiguration,
                criteria,
                null,
                grid,
                job,
                session,
                cancellationToken
                );

            // On no match, the header configuration's patient target and removed-patient tag are
            // passed to RemoveArtifacts before not-found is reported.
            if (selectedPatient.DidNotFindResult)
            {
                RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target,
                    headerConfiguration.Model.RemovedPatientTranscriptionTag);

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                return;
            }

            // Null rows are also reported as not found, but RemoveArtifacts is not called in this
            // case.
            if (selectedPatient.Rows == null)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                return;
            }

            // Patient options can get two flags: the denormalized appointment flag from the pool
            // or user settings, and the all-fields flag from the document type.
            var patientApplyOptions = ArtifactApplyOptions.None;

            if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
            {
                patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
            }

            if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem,
                    DatabaseSubsystem, cancellationToken))
            {
                patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
            }

            // The same selected rows are applied first as "Patient", with the patient options.
            var selectedPatientResults = await ApplyArtifactSearchSelectionsAsync(session, job, "Patient",
                cancellationToken, proxy, selectedPatient.Rows, patientApplyOptions);

            selectedPatientResults.Cast<ClientPatient>().First();

            var appointmentApplyOptions = ArtifactApplyOptions.None;

            // The all-fields check is asked again for the visit. The visit options never include
            // ApplyDenormalizedAppointment.
            if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem,
                    DatabaseSubsystem, cancellationToken))
            {
                appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
            }

            // Then the rows are applied as "PatientVisit". Both applies must succeed before the
            // loaded status is set.
            await ApplyArtifactSearchSelectionsAsync(session, job, "PatientVisit", cancellationToken, proxy,
                selectedPatient.Rows, appointmentApplyOptions);

            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsFailed);
            throw;
        }
    }

    /// <summary>
    /// Only sets the window configuration flag, then returns a completed task.
    /// </summary>
    private Task OnShowDiscreteDataAsync()
    {
        MainWindowViewModel.WindowConfiguration.ShowDiscreteData = true;
        return Task.FromResult(0);
    }

    private Task OnClearCommentsAsync(
        Job job,
        bool isJobDone,
        string comments,
        Operation operation)
    {
        try
        {
            // Sets the job's comments to null instead of an empty value.
            job.Comments = null;

            return Task.FromResult(0);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateStatus("Unable to Clear Comments.");
            throw;
        }
    }

    /// <summary>
    /// Inserts a canned comment through InsertAutoTextIntoCommentsAsync, using the job token.
    /// </summary>
    private async Task OnInsertCannedCommentAsync(
        Job job,
        bool jobIsDone,
        string selectedCannedComment,
        Operation operation)
    {
        var cancellationToken = GetJobCancellationToken();

        try
        {
            await InsertAutoTextIntoCommentsAsync(selectedCannedComment, cancellationToken);

            // The selection is cleared only after a successful insert. If the insert fails, the
            // canned comment stays selected.
            MainWindowViewModel.SelectedCannedComment = null;

            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertCannedCommentComplete);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertCannedCommentFailed);
            throw;
        }
    }

    /// <summary>
    /// Same flow as the canned comment, but it takes an auto text name and clears
    /// SelectedAutoTextItem.
    /// </summary>
    private async Task OnInsertAutoTextAsync(
        Job job,
        bool jobIsDone,
        string selectedAutoTextName,
        Operation operation)
    {
        var cancellationToken = GetJobCancellationToken();

        try
        {
            await InsertAutoTextIntoCommentsAsync(selectedAutoTextName, cancellationToken);

            // As above, the selection is reset only once the insert has completed.
            MainWindowViewModel.SelectedAutoTextItem = null;

            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAutoTextComplete);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAutoTextFailed);
            throw;
        }
    }

    /// <summary>
    /// Adds the selected available tag to the job. When a tag is added, the tag list is rebuilt and
    /// focus returns to the tag text box. Otherwise keyboard focus moves on to the next element.
    /// </summary>
    private Task OnAddCommentTagAsync(Job job, bool isJobDone, Subsystems.Operation.Operation operation)
    {
        try
        {
            var selectedCommentTag = MainWindowViewModel.SelectedAvailableCommentTag;

            // No selection, or a tag already on the job, falls through to the MoveFocus call and
            // leaves the job's tags unchanged.
            if (null != selectedCommentTag)
            {
                var commentTagId = selectedCommentTag.Id;

                // Creates the tag collection the first time it is needed, so Contains and Add
                // always have a collection to work on.
                if (null == job.Tags)
                {
                    job.Tags = new ObservableCollection<Uri>();
                }

                // Duplicates are refused. Uri equality compares values, so an equal id that is a
                // separate Uri instance still counts as present.
                if (!job.Tags.Contains(commentTagId))
                {
                    job.Tags.Add(commentTagId);
                    // Rebuilds CurrentCommentTags so the new id appears, named from the available
                    // tags.
                    LoadCommentTags(job);
                    MainWindowViewModel.SelectedAvailableCommentTag = null;
                    // Clearing the selection before focusing lets the next tag be typed at once.
                    commentTagsControl.FocusTextBox();
                    return Task.FromResult(0);
                }
            }

            (Keyboard.FocusedElement as UIElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            return Task.FromResult(0);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateStatus("Unable to Add Comment Tag.");
            throw;
        }
    }

    /// <summary>
    /// Removes one tag id from the job and rebuilds the shown tag list.
    /// </summary>
    private Task OnDeleteCommentTagAsync(Job job, bool isJobDone, Solridex.InScribe.ViewModels.CommentTagViewModel commentTag, Subsystems.Operation.Operation operation)
    {
        try
        {
            // After this step job.Tags is never null, even when the job had no tags.
            if (null == job.Tags)
            {
                job.Tags = new ObservableCollection<Uri>();
            }

            // Removing an id that is not present changes nothing. The list is still rebuilt.
            job.Tags.Remove(commentTag.Id);
            LoadCommentTags(job);

            return Task.FromResult(0);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateStatus("Unable to Delete Comment Tag.");
            throw;
        }
    }

    /// <summary>
    /// The comment tags the job's client offers (from its Transcription Tags link), then the job's
    /// own tags; runs as the job is activated.
    /// </summary>
    private async Task RefreshCommentTagsAsync(Job job, CancellationToken cancellationToken)
    {
        // Tags are fetched only with a session, a known client whose record resolves, and a tags
        // URL. Otherwise tags stays null.
        var session = SessionSubsystem.GetCurrentSession();
        IEnumerable<Solridex.InScribe.ServiceProxy.Containers.TranscriptionTagContainer> tags = null;
        if (session != null && job.Client != null && DatabaseSubsystem.TryGetClient(job.Client, out var client) && client.TranscriptionTagsURL != null)
        {
            tags = await GetProxy().GetClientTranscriptionTagsAsync(client.TranscriptionTagsURL, session.Token, cancellationToken);
        }
        // A null result becomes an empty list, so AvailableCommentTags is emptied, not left stale.
        // A tag with no Content gets a null name and color.
        Replace(MainWindowViewModel.AvailableCommentTags, (tags ?? Enumerable.Empty<Solridex.InScribe.ServiceProxy.Containers.TranscriptionTagContainer>())
            .Select(i => new Solridex.InScribe.ViewModels.CommentTagViewModel { Id = i.Id, Name = i.Content?.Name, Color = i.Content?.Color }));
        // Must run after the available tags are replaced, so the job's ids resolve against the new
        // list.
        LoadCommentTags(job);
    }

    /// <summary>The job's tags as the client's tags name them (an unknown one by its id).</summary>
    private void LoadCommentTags(Job job)
    {
        // Builds a new collection on every call. Each id takes the first available tag with an
        // equal id, or falls back to its string form. Example: tags [u1, u2], with only u1
        // available and named "Urgent", gives "Urgent" and u2's text.
        MainWindowViewModel.CurrentCommentTags = new ObservableCollection<Solridex.InScribe.ViewModels.CommentTagViewModel>((job.Tags ?? Enumerable.Empty<Uri>())
            .Select(id => MainWindowViewModel.AvailableCommentTags.FirstOrDefault(i => i.Id == id) ?? new Solridex.InScribe.ViewModels.CommentTagViewModel { Id = id, Name = id.ToString() }));
    }
}
