/*
 * Runs a server-side artifact search for a job and, depending on option flags, either returns the
 * outcome from a first automatic search or shows a search dialog and returns what the user picked.
 * SearchForArtifactsAsync finds the client's search endpoint, builds a query with createQuery and
 * runs it through searchFunction. searchFunction refills the view model's Results and the captured
 * rows list, which the later selection code reads. Commands on the view model write into the
 * shared result object and set IsDone. Once the dialog closes, grid and window settings are saved
 * before the chosen view-model rows are mapped back to server rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.DataFlow;
using Solridex.WpfPatterns.Commands;
using Solridex.Editor;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.Encryption;
using Solridex.BenchmarkKb;
using Solridex.InScribe.ClipboardManagement;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.Windows.ArtifactSearch;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.ShadowSync.Model;
using Microsoft.Win32;
using Nuance.Him.Environment.Client;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI;
using Solridex.InScribe.Subsystems.Database;
using System.Windows.Forms;
using System.Diagnostics;
using CheckBox = System.Windows.Controls.CheckBox;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataObject = System.Windows.DataObject;
using DockPanel = System.Windows.Controls.DockPanel;
using MenuItem = System.Windows.Controls.MenuItem;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : System.Windows.Controls.Ribbon.RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
	/// <summary>
	/// Rows null means no row was chosen; DidNotFindResult and DidUserGoBack tell apart the
	/// remove-all and go-back exits. A single-select search yields at most one row; checkbox mode
	/// yields every checked row.
	/// </summary>
	private async Task<ArtifactSearchResult> SearchForArtifactsAsync(Solridex.InScribe.ServiceProxy.IProxy proxy, ArtifactSearchOptions searchOptions, SearchingConfiguration searchConfiguration, List<QueryParameterFieldData> initialQueryParameters, IEnumerable<Uri> preselectedArtifactIds, DataGridSettings dataGridSettings, Subsystems.Job.Job job, Subsystems.Session.Session session, CancellationToken cancellationToken)
	{
	    var result = new ArtifactSearchResult();

	    // The client lookup runs before the null configuration check, so a missing client or
	    // search URL throws even when there is nothing to search with.
	    if (DatabaseSubsystem.TryGetClient(job.Client, out var client) == false)
	    {
		throw new InvalidOperationException("Client entity not found.");
	    }

	    var artifactSearchURL = client.ArtifactSearch;

	    if (artifactSearchURL == null)
	    {
		throw new InvalidOperationException("Client entity does not have an artifact search url");
	    }

	    if (searchConfiguration == null)
	    {
		// With no search configuration, nothing is searched or shown and Rows is null.
		result.Rows = null;
		return result;
	    }

	    // Add any predefined patient/patient visit field data for this job from the Job Metadata.
	    var patientVisitFilters = new List<FieldData>();
	    // Only non-null job values become filters. They go into every query's Filters, whatever
	    // criteria the user edits in the window.
	    var addPatientVisitFilter = new Action<HeaderFieldProperty, Uri>((field, data) =>
	    {
		if (data != null)
		{
		    patientVisitFilters.Add(new FieldData
		    {
			Field = new HeaderField { Property = field }.ToField(),
			Data = new UriData { Data = data }
		    });
		}
	    });

	    addPatientVisitFilter(HeaderFieldProperty.Author, job.Author);
	    addPatientVisitFilter(HeaderFieldProperty.Location, job.Location);
	    addPatientVisitFilter(HeaderFieldProperty.DocumentType, job.DocumentType);

	    // Initialize the view model.
	    var viewModel = new ArtifactSearchViewModel
	    {
		IsSearching = false,
		IsDone = false,
		ShowRemoveAllButton = searchOptions.HasFlag(ArtifactSearchOptions.ShowRemoveAllButton),
		ShowBackButton = searchOptions.HasFlag(ArtifactSearchOptions.ShowGoBackButton),
	    };

	    // The SearchCommand and ApplyResult enablement rules below are derived from this producer
	    // over the view model's properties.
	    var viewModelProducer = viewModel.ToProducer();
	    // Every search reassigns rows, and the commands and the final mapping read whichever list
	    // the last search produced.
	    var rows = new List<ServiceProxy.Containers.HeaderConfigurationSearchRowContainer>();
	    // Stays true until just before the window is created, so only a failure in the first
	    // automatic search reaches the caller.
	    var rethrowSearchErrors = true;
	    // Null during the first search, so rows from that search are subscribed in the loop
	    // further down. Searches run later from the window attach the handler to each new row as
	    // it is built.
	    PropertyChangedEventHandler rowVMPropertyChange = null;

	    // Runs one search and rebuilds Results, and the captured rows list, from the response.
	    // Cancellation is swallowed. Any other exception is traced and shown in the search message,
	    // and is rethrown to the caller while no window is shown. After a swallowed failure rows
	    // stand as the empty list or the previous results.
	    var searchFunction = new Func<Query, Task>(async (  criteria ) =>
				                            {
								viewModel.IsSearching = true;
								viewModel.SearchMessage = string.Empty;
				                                try
				                                {
					                                // Results are cleared before the request is awaited,
					                                // so the grid stays empty while it runs and after a
					                                // failure.
					                                viewModel.Results.Clear();

					                                var response = await proxy.PostArtifactSearchAsync(criteria, artifactSearchURL, session.Token, cancellationToken);

					                                var rawDataVisitor = new DataVisitors.RawDataVisitor();
					                                var tagFieldVisitor = new TagFieldVisitor();

					                                // The response is materialized once, so Count and
					                                // rows[0] below do not enumerate it again.
					                                rows = response.ToList();

					                                foreach (var row in rows)
					                                {
						                                var searchRow = new ArtifactSearchRowViewModel();
						                                var rowId = row.Content.Id;
						                                searchRow.Id = rowId;
						                                searchRow.PatientLink = row.PatientLink;
						                                searchRow.PatientVisitLink = row.PatientVisitLink;
						                                searchRow.PatientOrderLink = row.PatientOrderLink;

						                                // Without preselected ids, IsChecked keeps the row
						                                // view model's default.
						                                if (preselectedArtifactIds != null)
						                                {
							                                searchRow.IsChecked = preselectedArtifactIds.Contains(rowId);
						                                }

						                                // Every configured column gets a key first, so a
						                                // column the server left out still exists in
						                                // FieldValues with a null value.
						                                foreach (var column in searchConfiguration.Columns)
						                                {
							                                var tag = column.Field.ApplyVisitor(tagFieldVisitor);
							                                searchRow.FieldValues[tag] = null;
						                                }

						                                foreach (var field in row.Content.Fields)
						                                {
							                                var tag = field.Field.ApplyVisitor(tagFieldVisitor);
							                                // Returned fields outside the configured columns are
							                                // stored too, and a field with no Data stores null.
							                                searchRow.FieldValues[tag] = field.Data?.ApplyVisitor(rawDataVisitor);
						                                }

						                                if (rowVMPropertyChange != null)
						                                {
							                                searchRow.PropertyChanged += rowVMPropertyChange;
						                                }

						                                viewModel.Results.Add(searchRow);
					                                }

						        // The false argument asks for the singular label form; the
						        // checkbox form is requested for RemoveSelectionsLabel below.
						        var searchLabel = GetSearchTargetLabel(searchConfiguration.Target, this.MainWindowViewModel.Labels, LocalizationSubsystem.Current, false);

						        if (searchLabel != null)
						        {
								// With the label "Patient": 0 rows gives "No patients found.", 1
								// gives "1 patient found." and 3 gives "3 patients found.". A null
								// label leaves the message empty.
								if (rows.Count == 0)
								{
									viewModel.SearchMessage = $"No {searchLabel.ToLowerInvariant()}s found.";
								}
								else if (rows.Count == 1)
								{
									viewModel.SearchMessage = $"1 {searchLabel.ToLowerInvariant()} found.";
								}
								else
								{
									viewModel.SearchMessage = $"{rows.Count} {searchLabel.ToLowerInvariant()}s found.";
								}
						        }

					                                // A preselected row, if any, wins over every other
					                                // rule below.
					                                viewModel.SelectedResult = viewModel.Results.FirstOrDefault(r => r.IsChecked);

								// For visit searches, prefer the latest visit on or before the dictation date.
								if ((viewModel.SelectedResult == null) && (searchConfiguration.Target == "PatientVisit") && job.DateDictated.HasValue)
								{
									var latestVisitDate = DateTime.MinValue;
									// Only the first column in configuration order that holds an
									// appointment or admission date is used.
									var visitDateTag = searchConfiguration.Columns
										.Where(c => ((c.Field.Source == "PatientVisit") && (c.Field.Attribute == PatientVisitFieldProperty.AppointmentDate.ToString()))
										            || ((c.Field.Source == "PatientVisit") && (c.Field.Attribute == PatientVisitFieldProperty.AdmissionDate.ToString())))
										.Select(c => c.Field.ApplyVisitor(tagFieldVisitor))
										.FirstOrDefault();

									if (!string.IsNullOrEmpty(visitDateTag))
									{
										foreach (var searchRow in viewModel.Results)
										{
											// A null cell casts to an empty DateTime? and never
											// qualifies.
											var visitDate = (DateTime?)searchRow.FieldValues[visitDateTag];
											// Dictated on day 10, with rows dated days 5, 12 and
											// 8: day 5 is selected, day 12 is skipped as later
											// than the dictation, and day 8 replaces day 5. The
											// strict comparison keeps the earlier row when two
											// dates are equal.
											if (visitDate.HasValue && (visitDate.Value <= job.DateDictated.Value) && (latestVisitDate < visitDate.Value))
											{
												viewModel.SelectedResult = searchRow;
												latestVisitDate = visitDate.Value;
											}
										}
									}
								}

								if (viewModel.SelectedResult == null)
								{
									// Falls back to the first row, or to null when there are no
									// results.
									viewModel.SelectedResult = viewModel.Results.FirstOrDefault();
								}
				                                }
								catch (OperationCanceledException)
								{
								}
								catch (Exception e)
								{
									// The full exception goes to the trace; the user only sees the
									// short message.
									traceSource.TraceEvent(TraceEventType.Error, 0, "Artifact search failed: {0}", e);
									viewModel.SearchMessage = "Search failed.";
									if (rethrowSearchErrors)
									{
										// A bare throw keeps the original stack for the caller of
										// the first search.
										throw;
									}
								}
				                                finally
				                                {
					                                // Runs on every path, so SearchCommand, which
					                                // requires IsSearching to be false, is enabled again
					                                // after a failure or cancellation.
					                                viewModel.IsSearching = false;
				                                }
                                                    });



	    // A non-null list is used as given. Null rebuilds the parameters from the criteria whose
	    // IsValid is true, as SearchCommand does.
	    var createQuery = new Func<List<QueryParameterFieldData>, Query>( (  overrideParameters ) =>
	                                                                      {
				                                                        var parameters = overrideParameters;

				                                                        if (overrideParameters == null)
				                                                        {
					                                                        parameters = new List<QueryParameterFieldData>();
					                                                        foreach (var viewModelCriterion in viewModel.Criteria.Where(c => c.IsValid))
				                                                                {
						                                                        var field = viewModelCriterion.GetField();
						                                                        var data = viewModelCriterion.GetData();
						                                                        var queryParameterFieldData = new QueryParameterFieldData { Field = field, Data = data };
						                                                        parameters.Add(queryParameterFieldData);
				                                                                }
				                                                        }

				                                                        // Columns are taken again from the configuration on
				                                                        // each call, while every query shares the same
				                                                        // patientVisitFilters list.
				                                                        return new Query
				                                                        {
					                                                        Sources = searchConfiguration.Sources,
					                                                        Columns = searchConfiguration.Columns.Select(i => i.Field).ToList(),
					                                                        Parameters = parameters,
					                                                        Filters = patientVisitFilters
				                                                        };
	                                                                      });

	    // With ShowWindowBeforeSearching, the automatic search is skipped and the window opens
	    // with empty results.
	    if (!searchOptions.HasFlag(ArtifactSearchOptions.ShowWindowBeforeSearching))
	    {
	        // HideSearchButton is applied only on this path.
	        viewModel.HideSearchButton = searchOptions.HasFlag(ArtifactSearchOptions.HideSearchButton);

		await searchFunction(createQuery(initialQueryParameters));

		// Special case for empty data set or single item data set.

		if (rows.Count == 0)
		{
		    // With ShowEmptyResults, zero rows fall through and the window opens showing the "No
		    // ...s found." message.
		    if (!searchOptions.HasFlag(ArtifactSearchOptions.ShowEmptyResults))
		    {
			result.Rows = null;
			return result;
		    }
		}
		else if (rows.Count == 1)
		{
		    // Extract the row.
		    var firstSearchResult = rows[0];

		    // If we're not showing single results at this point, then we're done.
		    if (!searchOptions.HasFlag(ArtifactSearchOptions.ShowSingleResult))
		    {
			// The single row is returned without any window.
			result.Rows = new[] { firstSearchResult };
			return result;
		    }

		    // Special case for doing a search based on the Patient Id.  At this point, we know that the search was not performed from
		    // a window, there was a single item in the result set, and we may or may not be performing searches that always show results
		    // when there is a single row.  We will "short" out the search and return immediately in the case that this is a search
		    // for a given patient by Id.

		    if (searchConfiguration.Target == "Patient")
		    {
			// A Patient.Id parameter makes the single hit count as the intended patient.
			if (initialQueryParameters.Any(i => (i.Field.Source == "Patient") && (i.Field.Attribute == "Id")))
			{
			    result.Rows = new[] { firstSearchResult };
			    return result;
			}

			// Special case where if there was a Full Name parameter and the patient full name matches then return the row.
			var fullNameCriterion = initialQueryParameters.FirstOrDefault(i => (i.Field.Source == "Patient") && (i.Field.Attribute == "FullName"));

			// Without a FullName parameter, a patient link, a matching name or a working lookup,
			// control falls through to the window.
			if (fullNameCriterion != null)
			{
			    var patientLink = firstSearchResult.PatientLink;

			    if (patientLink != null)
			    {
				try
				{
				    var patientResponse = await proxy.GetPatientAsync(patientLink, session.Token, cancellationToken);

				    if ((patientResponse.Content != null) && (patientResponse.Content.Name != null))
				    {
					// Check for exact match.
					var stringDataVisitor = new StringDataValueFieldVisitor();
					var name = fullNameCriterion.Data?.ApplyVisitor(stringDataVisitor);
					// Invariant-culture comparison that ignores case, so "smith, john" matches
					// "SMITH, JOHN".
					if (String.Equals(name, patientResponse.Content.Name.FullName, StringComparison.InvariantCultureIgnoreCase))
					{
					    result.Rows = new[] { firstSearchResult };
					    return result;
					}
				    }
				}
				catch (Exception e)
				{
				    // Only logged as a warning; the user then chooses in the window.
				    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to check exact match for patient full name: {0}", e);
				}
			    }
			}
		    }
		}
	    }

	    // Present the artifact search window and let the user make a choice.
	    rethrowSearchErrors = false;
	    // From here on, search errors only set the message, and the window's commands report back
	    // through result and IsDone.
	    var window = new ArtifactSearchWindow { DataContext = viewModel, Owner = this };

	    // Clears the selection and closes the dialog with a false result, which leads to Rows null
	    // below.
	    viewModel.CancelResult = new ActionCommand(
		(  obj  ) =>
		{
		    viewModel.SelectedResult = null;
		    viewModel.IsDone = true;
		    window.DialogResult = false;
		});

	    // Unchecks every row and clears the selection, so neither final mapping picks a row.
	    // DidNotFindResult records that the user dropped all results.
	    viewModel.RemoveResults = new ActionCommand(
		(  obj  ) =>
		{
		    foreach (var row in viewModel.Results)
		    {
			row.IsChecked = false;
		    }

		    result.DidNotFindResult = true;
		    result.Rows = null;
		    viewModel.SelectedResult = null;
		    viewModel.IsDone = true;
		});

	    // Ends the dialog with no row and sets DidUserGoBack for the caller.
	    viewModel.GoBack = new ActionCommand(
		(  obj  ) =>
		{
		    result.DidUserGoBack = true;
		    result.Rows = null;
		    viewModel.SelectedResult = null;
		    viewModel.IsDone = true;
		});

	    // Built on IsSearching equalling false, so a new search cannot start while one is running.
	    viewModel.SearchCommand = viewModelProducer
		.CreateChildEquals(nameof(viewModel.IsSearching), c => c.IsSearching, false)
		.ToCommand(async ( i ) => 
		           {
				// Passing null builds the query from the user's current criteria, not from the
				// initial parameters.
				await searchFunction(createQuery(null));
				
			        // Focus moves to the results only when there is something to focus.
			        if (viewModel.Results.Count != 0)
				{
				    await window.SetFocusToSearchResultsAsync(viewModel);
				}
		           });

	    var useCheckBoxes = false;

	    if (searchOptions.HasFlag(ArtifactSearchOptions.AllowMultipleSelections))
	    {
		useCheckBoxes = true;
		// Takes the place of a missing link in row keys, so rows without a patient or visit link
		// still compare equal to each other.
		var nullArtifactId = new Uri("null:");
		// A row with patient link P and no visit link gets the key "P null:". Rows share a key
		// only when both links match.
		Func<ArtifactSearchRowViewModel, string> keyMaker = r => $"{r.PatientLink ?? nullArtifactId} {r.PatientVisitLink ?? nullArtifactId}";
		// Flips the check of the grid's selected row and does nothing when no row is selected.
		viewModel.ToggleChecked = new ActionCommand(obj => 
		{
		    var rowVM = window.dataGrid.SelectedItem as ArtifactSearchRowViewModel;
		    if (rowVM == null) return;
		    rowVM.IsChecked = !rowVM.IsChecked;
		});

		rowVMPropertyChange = (propChangeSender, propChangeArgs) =>
		{
		    var rowVM = propChangeSender as ArtifactSearchRowViewModel;
		    if (rowVM == null) return;
		    // Unchecks are ignored, so only checking a row enforces the single patient-and-visit
		    // rule.
		    if ((propChangeArgs.PropertyName != nameof(ArtifactSearchRowViewModel.IsChecked)) || (!rowVM.IsChecked)) return;
		    var currentKey = keyMaker(rowVM);
		    // Works on a snapshot because each uncheck raises this handler again while the loop
		    // runs. Those calls return early, since the row is now unchecked.
		    foreach (var checkedRowViewModel in viewModel.Results.Where(i => i.IsChecked).ToList())
		    {
			// Checking a row for patient A at visit 1 unchecks rows for other patients or visits,
			// while other rows with that same key stay checked.
			if (keyMaker(checkedRowViewModel) != currentKey)
			{
			    checkedRowViewModel.IsChecked = false;
			}
		    }
		};

		// Subscribe to changes in the checkbox for records in the search results.
		foreach (var row in viewModel.Results)
		{
		    // Attaches the handler to the rows of the first automatic search, which were built
		    // while the handler was still null.
		    row.PropertyChanged += rowVMPropertyChange;
		}

		// Wire the apply result command to a producer that only performs the operation when the search result view model results are checked.

		var applyProducer = viewModelProducer
		    .ToChildNotNullProducer(nameof(ArtifactSearchViewModel.Results), c => c.Results)
		    .ToChildItemEqualsProducer(nameof(ArtifactSearchRowViewModel.IsChecked), (ArtifactSearchRowViewModel r) => r.IsChecked, true);

		// Enabled only while some result row is checked. The command just ends the dialog; the
		// checked rows are read after it returns.
		viewModel.ApplyResult = applyProducer.ToCommand(( unusedParam ) =>
								{
								    viewModel.IsDone = true;
							        });
	    }
	    else
	    {
		// Wire the apply result command to a producer that only performs the operation if there is a selected search result.

		viewModel.ApplyResult = viewModelProducer
		    .ToChildNotNullProducer(nameof(ArtifactSearchViewModel.SelectedResult), c => c.SelectedResult)
		    .ToCommand(( unusedParam ) =>
			       {
				   // Enabled only while a result is selected; the selection is read after the
				   // dialog returns.
				   viewModel.IsDone = true;
			       });
	    }

	    // Uses the checkbox variant of the label in multi-select mode. The leading underscore
	    // gives the WPF access key.
	    viewModel.RemoveSelectionsLabel = $"_No {GetSearchTargetLabel(searchConfiguration.Target, this.MainWindowViewModel.Labels, LocalizationSubsystem.Current, useCheckBoxes)}";

	    // The configuration is applied first, then the saved grid settings are restored, then the
	    // checkbox column is set.
	    window.ApplySearchConfiguration(viewModel, job, searchConfiguration, this.MainWindowViewModel.Labels, LocalizationSubsystem.Current);
	    window.RestoreDataGridSettings(dataGridSettings);
	    window.IncludeCheckBoxes(useCheckBoxes);

	    // Wire up the data grid.

	    var dataGridSortByFields = new[] {
		"Patient.Id",
		"Patient.LastName",
		"Patient.FullName",
		"Patient.FirstName",
		"PatientVisit.AccountNumber",
		"PatientVisit.AppointmentDate",
		"PatientVisit.AdmissionDate",
		"Order.OrderNumber"
	    };

	    // Each entry sorts by the FieldValues item with that name, in the order listed.
	    foreach (var dataGridSortByField in dataGridSortByFields)
	    {
		// The appointment date gets a descending entry ahead of its ascending one, so among rows
		// tied on earlier keys, later appointments come first.
		if ( dataGridSortByField.Equals("PatientVisit.AppointmentDate") )
		{
		    window.dataGrid.Items.SortDescriptions.Add(new SortDescription($"FieldValues[{dataGridSortByField}]",
										   ListSortDirection.Descending));
		}

		window.dataGrid.Items.SortDescriptions.Add(new SortDescription($"FieldValues[{dataGridSortByField}]", ListSortDirection.Ascending));
	    }

	    // Makes the grid apply the new sort descriptions.
	    window.dataGrid.Items.Refresh();

	    // Focus and clipboard registration wait until the window has loaded.
	    window.Loaded += async ( sender, e ) =>
	                       {
				    await window.SetDefaultFocusAsync(viewModel);

				    ClipboardManager.RegisterClipboardEvents(window);
	                       };

	    var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
	    // Restores the saved window placement before the dialog is shown.
	    window.SetWindowState(userSettings.ArtifactSearchSettings);

	    // Wait for the user to do something.

	    bool? dialogResult = await window.ShowDialogAsync(viewModel, cancellationToken);

	    // Extract state information from the grid and save it.

	    window.StoreDataGridSettings(dataGridSettings);

	    // Save the window state.
	    var artifactSearchSettings = new ArtifactSearchSettings();
	    // The window state is captured into fresh settings and saved, even when the dialog was
	    // cancelled.
	    window.UpdateWindowState(artifactSearchSettings);
	    SettingsSubsystem.Update(artifactSearchSettings);
	    await SettingsSubsystem.SaveAsync();

	    // Capture a reference to the selected search result to avoid lost reference issues when the view model is destructed.

	    var selectedResult = viewModel.SelectedResult;

	    // Abort if dialog is cancelled.

	    if (!(dialogResult ?? false))
	    {
		// A false or null dialog result gives no rows, while any flag set by RemoveResults or
		// GoBack stays on the result.
		result.Rows = null;
		return result;
	    }

	    if (useCheckBoxes)
	    {
		// The ids of the checked view-model rows, gathered once so each lookup is a set lookup.
		var checkedIds = new HashSet<Uri>(viewModel.Results.Where(i => i.IsChecked).Select(i => i.Id));

		// The filter runs lazily when the caller enumerates Rows, against the rows list from the
		// last search and the ids captured here.
		result.Rows = rows.Where(row => checkedIds.Contains(row.Id));
		return result;
	    }
	    else
	    {
		// With no selection, Rows is null.
		if (selectedResult == null || rows == null)
		{
		    result.Rows = null;
		    return result;
		}

		// Maps the selected view-model row back to the server row from the last search by its Id.
		result.Rows = new[] { rows.First(i => i.Id == selectedResult.Id) };
		return result;
	    }
	}
    }
}
