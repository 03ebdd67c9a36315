/*
 * Hosts the patient details dialog and turns its user actions into state on a
 * PatientDetailsViewModel held in a dependency property. Save sets IsApplied true and Cancel sets
 * it false, and both then set IsDone true. Closing the window any other way counts as a cancel
 * unless IsDone is already set. Both routed commands ask one mediator over the view model whether
 * they can run. A handler exception is traced and then becomes a disabled command, a status
 * message or, for Cancel, a direct close of the window.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Windows;
using System.Windows.Input;

using Solridex.InScribe.ClipboardManagement;
using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.Demographics {
	public partial class PatientDetailsWindow : Window {
		public static RoutedCommand SavePatient = new RoutedCommand("Save Patient", typeof(PatientDetailsWindow));
		public static RoutedCommand LoadFromDemographics = new RoutedCommand("Load from Demographics", typeof(PatientDetailsWindow));

		public static readonly DependencyProperty PatientDetailsViewModelProperty = DependencyProperty.Register("PatientDetailsViewModel", typeof(PatientDetailsViewModel), typeof(PatientDetailsWindow), new PropertyMetadata(null));
		public PatientDetailsViewModel PatientDetailsViewModel {
			get => (PatientDetailsViewModel)GetValue(PatientDetailsViewModelProperty);
			set => SetValue(PatientDetailsViewModelProperty, value);
		}

		TraceSource traceSource;
		ICommandMediator hasViewModelCommandMediator;

		public PatientDetailsWindow() {
			traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
			// The lambda reads the dependency property on each query, so the mediator follows
			// whatever view model is assigned after construction, including one set after
			// InitializeComponent.
			hasViewModelCommandMediator = CommandMediatorFactory.Create(() => PatientDetailsViewModel);
			InitializeComponent();
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);

			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnClosed));

			try {
				// The IsDone check keeps a result already recorded by Save or Cancel; a null view
				// model throws here and the exception is only traced.
				if (!PatientDetailsViewModel.IsDone) {
					PatientDetailsViewModel.IsApplied = false;
					PatientDetailsViewModel.IsDone = true;
				}
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(OnClosed), ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(btnCancel_Click));

			try {
				PatientDetailsViewModel.IsApplied = false;
				PatientDetailsViewModel.IsDone = true;
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(btnCancel_Click), ex);
				// If the view model cannot take the cancel result, the window is closed directly,
				// which runs OnClosed and its own IsDone check.
				Close();
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		void SavePatient_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			try {
				hasViewModelCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(SavePatient_CanExecute), ex);
				// A failed query disables the command instead of letting the exception escape into
				// command routing.
				e.CanExecute = false;
			}
		}

		void SavePatient_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(SavePatient_Executed));

			try {
				PatientDetailsViewModel.IsApplied = true;
				PatientDetailsViewModel.IsDone = true;
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(SavePatient_Executed), ex);
				PatientDetailsViewModel.StatusMessage = "Unable to Save Patient.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		void LoadFromDemographics_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
			try {
				hasViewModelCommandMediator.OnCanExecute(e);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", "LoadDemographics_CanExecute", ex);
				e.CanExecute = false;
			}
		}

		void LoadFromDemographics_Executed(object sender, ExecutedRoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(LoadFromDemographics_Executed));

			try {
				// Delegates to the view model's own command and passes the view model as the
				// parameter; the window adds only tracing and the failure message.
				PatientDetailsViewModel.LoadFromDemographicsCommand.Execute(PatientDetailsViewModel);
			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(LoadFromDemographics_Executed), ex);
				PatientDetailsViewModel.StatusMessage = "Unable to Load Demographics.";
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e) {
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(Window_Loaded));

			try {
				// Puts the caret in the code box on open, then hooks this window into the
				// clipboard manager; if focusing throws, the registration is skipped.
				txtCode.Focus();
				ClipboardManager.RegisterClipboardEvents(this);

			}
			catch (Exception ex) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in {0}: {1}", nameof(Window_Loaded), ex);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
