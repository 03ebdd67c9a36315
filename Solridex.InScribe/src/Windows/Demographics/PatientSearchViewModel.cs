/*
 * Holds the search criteria, progress flags, results and outcome of a patient search, and raises
 * PropertyChanged whenever a property actually changes value. Each setter compares with != and
 * skips notification on an equal value, so assigning equal text to a string property does nothing.
 * One rule links the flags: when IsSearching becomes true, IsSearchComplete is reset to false,
 * which raises its own notification after the one for IsSearching.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;

using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Demographics {
	public class PatientSearchViewModel : INotifyPropertyChanged, ICanBeDone {
		private String _LastName;
		private String _FirstName;
		private String _FullName;
		private DateTime? _Birthdate;
		private String _Code;

		private ClientLabelsViewModel _Labels;

		/// <summary>
		/// Nullable, so they start as null; the constructor moves both to false.
		/// </summary>
		private bool?	_IsSearching;
		private bool?	_IsSearchComplete;

		private SolidColorBrush _FocusedControlLabelBrush;
		private ObservableCollection<PatientViewModel> _SearchResults;
		private PatientViewModel _SelectedSearchResult;

		private bool _IsDone;
		private String _StatusMessage;
		private ICommand _SearchCommand;

		public PatientSearchViewModel() {
			// Both fields start null, so each assignment counts as a change and notifies;
			// IsSearching becomes false, not true, so the reset in OnPropertyChanged does not run.
			IsSearching = false;
			IsSearchComplete = false;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName) {
			PropertyChangedEventHandler handler = PropertyChanged;
			handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			// Runs after listeners have seen the IsSearching change. For example, going from false
			// to true while IsSearchComplete is true first notifies IsSearching, then sets
			// IsSearchComplete to false and notifies that. Setting IsSearching to false or null
			// leaves IsSearchComplete alone.
			if (propertyName == nameof(IsSearching)) {
				if (IsSearching == true) {
					IsSearchComplete = false;
				}
			}
		}

		public String LastName {
			get => _LastName;
			set {
				if (_LastName != value) {
					_LastName = value;
					OnPropertyChanged(nameof(LastName));
				}
			}
		}

		public String FirstName {
			get => _FirstName;
			set {
				if (_FirstName != value) {
					_FirstName = value;
					OnPropertyChanged(nameof(FirstName));
				}
			}
		}

		public String FullName {
			get => _FullName;
			set {
				if (_FullName != value) {
					_FullName = value;
					OnPropertyChanged(nameof(FullName));
				}
			}
		}

		public DateTime? Birthdate {
			get => _Birthdate;
			set {
				// With nullable comparison, null to a date or one date to a different date counts
				// as a change, while null to null does not.
				if (_Birthdate != value) {
					_Birthdate = value;
					OnPropertyChanged(nameof(Birthdate));
				}
			}
		}

		public String Code {
			get => _Code;
			set {
				if (_Code != value) {
					_Code = value;
					OnPropertyChanged(nameof(Code));
				}
			}
		}

		public ClientLabelsViewModel Labels {
			get => _Labels;
			set {
				if (_Labels != value) {
					_Labels = value;
					OnPropertyChanged(nameof(Labels));
				}
			}
		}

		public bool? IsSearching {
			get => _IsSearching;
			set {
				if (_IsSearching != value) {
					_IsSearching = value;
					OnPropertyChanged(nameof(IsSearching));
				}
			}
		}

		public bool? IsSearchComplete {
			get => _IsSearchComplete;
			set {
				if (_IsSearchComplete != value) {
					_IsSearchComplete = value;
					OnPropertyChanged(nameof(IsSearchComplete));
				}
			}
		}

		public SolidColorBrush FocusedControlLabelBrush {
			get => _FocusedControlLabelBrush;
			set {
				if (_FocusedControlLabelBrush != value) {
					_FocusedControlLabelBrush = value;
					OnPropertyChanged(nameof(FocusedControlLabelBrush));
				}
			}
		}

		public ObservableCollection<PatientViewModel> SearchResults {
			get => _SearchResults;
			set {
				// Only replacing the collection instance notifies here; adding or removing items
				// relies on the collection's own change events.
				if (_SearchResults != value) {
					_SearchResults = value;
					OnPropertyChanged(nameof(SearchResults));
				}
			}
		}

		public PatientViewModel SelectedSearchResult {
			get => _SelectedSearchResult;
			set {
				if (_SelectedSearchResult != value) {
					_SelectedSearchResult = value;
					OnPropertyChanged(nameof(SelectedSearchResult));
				}
			}
		}

		public bool IsDone {
			get => _IsDone;
			set {
				if (_IsDone != value) {
					_IsDone = value;
					OnPropertyChanged(nameof(IsDone));
				}
			}
		}

		public string StatusMessage {
			get => _StatusMessage;
			set {
				if(_StatusMessage != value) {
					_StatusMessage = value;
					OnPropertyChanged(nameof(StatusMessage));
				}
			}
		}

		public ICommand SearchCommand {
			get => _SearchCommand;
			set {
				if (_SearchCommand != value) {
					_SearchCommand = value;
					OnPropertyChanged(nameof(SearchCommand));
				}
			}
		}
	}
}
