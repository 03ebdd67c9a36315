/*
 * Code-behind for a patient search dialog that drives a PatientSearchViewModel held in a
 * dependency property. The constructor builds three command mediators over that property: one for
 * having a view model, one adding search-criteria checks, and one adding the selected result. The
 * CanExecute handlers consult these mediators. Searching is handed to the view model's
 * SearchCommand. Choosing a patient by command, double-click or Enter ends with IsDone true and
 * the choice left in SelectedSearchResult, while Cancel or closing clears SelectedSearchResult
 * first. Handler exceptions are traced and shown as a status message, a disabled command or, for
 * Cancel, a closed window.
 */
using Solridex.InScribe.Extensions;
using Solridex.WpfPatterns.CommandMediators;

using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Demographics {
	/// <summary>
	/// Interaction logic for PatientSearchWindow.xaml
	/// </summary>
	public partial class PatientSearchWindow : Window {
		public const string FirstNameColumnId = "FirstName";
		public const string LastNameColumnId = "LastName";
		public const string GenderColumnId = "Gender";
		public const string BirthdateColumnId = "Birthdate";
		public const string AppointmentDateColumnId = "AppointmentDate";
		public const string PatientCodeColumnId = "PatientCode";

		public static RoutedCommand SearchPatients = new RoutedCommand("Search for Patients", typeof(PatientSearchWindow));
		public static RoutedCommand SelectPatient = new RoutedCommand("Select Patient", typeof(PatientSearchWindow));

		/// <summary>
		/// Registered under the name "PatientSearchViewModel", which matches the CLR property below
		/// rather than this field's name.
		/// </summary>
		public static readonly DependencyProperty PatientsWindowViewModelProperty = DependencyProperty.Register(nameof(PatientSearchViewModel), typeof(PatientSearchViewModel), typeof(PatientSearchWindow), new PropertyMetadata(null));
		public PatientSearchViewModel PatientSearchViewModel {
			get => (PatientSearchViewModel)GetValue(PatientsWindowViewModelProperty);
			set => SetValue(PatientsWindowViewModelProperty, value);
		}

		TraceSource traceSource;
		ICommandMediator hasViewModelCommandMediator;

		ICommandMediator canInitiateSearchCommandMediator;
		ICommandMediator searchResultSelectedCommandMediator;

		public PatientSearchWindow() {
			var hasViewModelCommandMediator = CommandMediatorFactory.Create(() => PatientSearchViewModel);
			// The predicate needs at least one of Birthdate, a non-blank LastName, Code or
			// FullName, and no search in progress; FirstName alone does not count. For example,
			// LastName "  " with nothing else gives false, and LastName "Lee" with IsSearching
			// null gives true.
			var canInitiateSearchCommandMediator = CommandMediatorFactory.Filter(hasViewModelCommandMediator, (PatientSearchViewModel vm) => (vm.Birthdate != null || !String.IsNullOrWhiteSpace(vm.LastName) || !String.IsNullOrWhiteSpace(vm.Code) || !String.IsNullOrWhiteSpace(vm.FullName)) && !(vm.IsSearching == true));
			var searchResultSelectedCommandMediator = CommandMediatorFactory.Extend(hasViewModelCommandMediator, (PatientSearchViewModel vm) => vm.SelectedSearchResult);

			traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
			// Locals of the same names shadow the fields, so the fields are assigned explicitly
			// through this.
			this.hasViewModelCommandMediator = hasViewModelCommandMediator;
			this.canInitiateSearchCommandMediator = canInitiateSearchCommandMediator;
			this.searchResultSelectedCommandMediator = searchResultSelectedCommandMediator;

			InitializeComponent();
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);

			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnClosed));

			try {
				// Closing without a prior choice is treated as a cancel, so no result is reported;
				// a choice already made stays in place.
				if (!PatientSearchViewModel.IsDone) {
					PatientSearchViewModel.SelectedSearchResult = null;
					PatientSearchViewModel.IsDone = true;
				}
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(OnClosed), ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(DataGridRow_MouseDoubleClick));

			try {
				IInputElement sourceElement = sender as IInputElement;

				// Raising SelectPatient with the row as target applies the same
				// searchResultSelectedCommandMediator check as any other invocation of the
				// command.
				if (SelectPatient.CanExecute(null, sourceElement))
					SelectPatient.Execute(null, sourceElement);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(DataGridRow_MouseDoubleClick), ex);
				PatientSearchViewModel.StatusMessage = "Unable to Select Patient.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		void SearchPatients_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			try {
				canInitiateSearchCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(SearchPatients_CanExecute), ex);
				e.CanExecute = false;
			}
		}

		void SearchPatients_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SearchPatients_Executed));

			try {
				PatientSearchViewModel.SearchCommand.Execute(PatientSearchViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(SearchPatients_Executed), ex);
				PatientSearchViewModel.StatusMessage = "Unable to Search Patients.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		void SelectPatient_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			try {
				searchResultSelectedCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(SelectPatient_CanExecute), ex);
				e.CanExecute = false;
			}
		}

		void SelectPatient_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SelectPatient_Executed));

			try {
				// The result is whatever SelectedSearchResult holds at this point; only IsDone is
				// set.
				PatientSearchViewModel.IsDone = true;
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(SelectPatient_Executed), ex);
				PatientSearchViewModel.StatusMessage = "Unable to Select Patient.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CancelButton_Click));

			try {
				// Clearing the selection before setting IsDone means anything reacting to IsDone
				// already sees no result.
				PatientSearchViewModel.SelectedSearchResult = null;
				PatientSearchViewModel.IsDone = true;
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(CancelButton_Click), ex);
				Close();
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e) {
			try {
				if (e.Key == Key.Enter) {
					// Marking the tunnelling Enter as handled keeps the grid from acting on the
					// key itself, such as moving to the next row, and completes with the current
					// selection.
					e.Handled = true;
					PatientSearchViewModel.IsDone = true;
				}
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(DataGrid_PreviewKeyDown), ex);
				e.Handled = false;
			}
		}

		private async void dataGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "dataGrid_IsVisibleChange");

			try {
				// Checks Visibility rather than the new IsVisible value, and only moves focus when
				// there are results to land on.
				if (dataGrid.Visibility == Visibility.Visible && PatientSearchViewModel.SearchResults != null && PatientSearchViewModel.SearchResults.Count > 0) {
					// Because the await sits inside the try, a fault from the focus helper is
					// still traced, and the Stop event is written only after focusing finishes.
					await dataGrid.SetFocusToItemAsync(PatientSearchViewModel.SelectedSearchResult);
				}
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "dataGrid_IsVisibleChange", ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
