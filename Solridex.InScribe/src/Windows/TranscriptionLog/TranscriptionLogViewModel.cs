/*
 * Holds the bindable state of a transcription-log search window: the search filters (date range,
 * date type, client), two search status flags, the result list and its selection, and line, record
 * and price totals for display. Every property setter compares the new value with the stored one,
 * and only on a change stores it and raises PropertyChanged through OnPropertyChanged, so bound
 * views refresh without repeated notifications. Search and save behaviour comes from ICommand
 * objects assigned from outside, and the class runs no query itself. The one rule linking
 * properties sits in OnPropertyChanged: turning IsSearching on resets IsSearchComplete to false.
 */
using Solridex.Editor.Common;
using Solridex.InScribe.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.TranscriptionLog
{
    public class TranscriptionLogViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private DateTime? _StartDate;
        private DateTime? _EndDate;
        /// <summary>
        /// Nullable flags that start as null and are set to false by the constructor, so bindings
        /// see a definite value from the start.
        /// </summary>
        private bool? _IsSearching;
        private bool? _IsSearchComplete;
        private ObservableCollection<TranscriptionLogEntryViewModel> _SearchResults;
        private TranscriptionLogEntryViewModel _SelectedSearchResult;
        private int _StandardLines;
        private int _TypedStatLines;
        private int _EditedStatLines;
        private int _QualifiedLines;
        private bool _ShowQualifiedLines;
        private int _ShadowScribeLines;
        private int _TotalLines;
        private decimal _TotalFlatRatePrice;
        private int _FlatRateRecords;
        private int _TotalRecords;
        private ObservableCollection<ClientViewModel> _Clients;
        private ClientViewModel _SelectedClient;
        private string _SelectedClientCode;
        private ObservableCollection<string> _DateTypes;
        private string _SelectedDateType;
        private bool _IsDone;
        private string _StatusMessage;
        private ICommand _SearchCommand;
        private ICommand _SaveCommand;

        /// <summary>
        /// Both assignments go through the setters: null != false, so each raises PropertyChanged.
        /// With IsSearching false, OnPropertyChanged leaves IsSearchComplete alone, and the second
        /// line sets it to false directly.
        /// </summary>
        public TranscriptionLogViewModel()
        {
            IsSearching = false;
            IsSearchComplete = false;
        }

        public DateTime? StartDate
        {
            get => _StartDate;
            set
            {
                // The lifted != on DateTime? treats two nulls as equal and null against a date as
                // different. Clearing an already empty date raises nothing, while 1 Jan becoming
                // null raises one notification.
                if (_StartDate != value)
                {
                    _StartDate = value;
                    OnPropertyChanged(nameof(StartDate));
                }
            }
        }

        public DateTime? EndDate
        {
            get => _EndDate;
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }

        public bool? IsSearching
        {
            get => _IsSearching;
            set
            {
                if (_IsSearching != value)
                {
                    _IsSearching = value;
                    OnPropertyChanged(nameof(IsSearching));
                }
            }
        }

        public bool? IsSearchComplete
        {
            get => _IsSearchComplete;
            set
            {
                if (_IsSearchComplete != value)
                {
                    _IsSearchComplete = value;
                    OnPropertyChanged(nameof(IsSearchComplete));
                }
            }
        }

        /// <summary>
        /// Only replacing the whole collection is reported here; adds and removes inside it are
        /// reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<TranscriptionLogEntryViewModel> SearchResults
        {
            get => _SearchResults;
            set
            {
                if (_SearchResults != value)
                {
                    _SearchResults = value;
                    OnPropertyChanged(nameof(SearchResults));
                }
            }
        }

        public TranscriptionLogEntryViewModel SelectedSearchResult
        {
            get => _SelectedSearchResult;
            set
            {
                if (_SelectedSearchResult != value)
                {
                    _SelectedSearchResult = value;
                    OnPropertyChanged(nameof(SelectedSearchResult));
                }
            }
        }

        public int StandardLines
        {
            get => _StandardLines;
            set
            {
                if (_StandardLines != value)
                {
                    _StandardLines = value;
                    OnPropertyChanged(nameof(StandardLines));
                }
            }
        }

        public int TypedStatLines
        {
            get => _TypedStatLines;
            set
            {
                if (_TypedStatLines != value)
                {
                    _TypedStatLines = value;
                    OnPropertyChanged(nameof(TypedStatLines));
                }
            }
        }

        public int EditedStatLines
        {
            get => _EditedStatLines;
            set
            {
                if (_EditedStatLines != value)
                {
                    _EditedStatLines = value;
                    OnPropertyChanged(nameof(EditedStatLines));
                }
            }
        }

        public int QualifiedLines
        {
            get => _QualifiedLines;
            set
            {
                if (_QualifiedLines != value)
                {
                    _QualifiedLines = value;
                    OnPropertyChanged(nameof(QualifiedLines));
                }
            }
        }

        /// <summary>
        /// This visibility flag is stored apart from the QualifiedLines count, and nothing in this
        /// class sets one from the other.
        /// </summary>
        public bool ShowQualifiedLines
        {
            get => _ShowQualifiedLines;
            set
            {
                if (_ShowQualifiedLines != value)
                {
                    _ShowQualifiedLines = value;
                    OnPropertyChanged(nameof(ShowQualifiedLines));
                }
            }
        }

        public int ShadowScribeLines
        {
            get => _ShadowScribeLines;
            set
            {
                if (_ShadowScribeLines != value)
                {
                    _ShadowScribeLines = value;
                    OnPropertyChanged(nameof(ShadowScribeLines));
                }
            }
        }

        /// <summary>
        /// TotalLines is stored as given, not summed from the per-kind line counts, so whoever
        /// fills the totals must keep them consistent.
        /// </summary>
        public int TotalLines
        {
            get => _TotalLines;
            set
            {
                if (_TotalLines != value)
                {
                    _TotalLines = value;
                    OnPropertyChanged(nameof(TotalLines));
                }
            }
        }
        /// <summary>
        /// Decimal equality is exact, so 10.50m and 10.5m count as equal and raise no notification.
        /// </summary>
        public decimal TotalFlatRatePrice
        {
            get => _TotalFlatRatePrice;
            set
            {
                if (_TotalFlatRatePrice != value)
                {
                    _TotalFlatRatePrice = value;
                    OnPropertyChanged(nameof(TotalFlatRatePrice));
                }
            }
        }

        public int FlatRateRecords
        {
            get => _FlatRateRecords;
            set
            {
                if (_FlatRateRecords != value)
                {
                    _FlatRateRecords = value;
                    OnPropertyChanged(nameof(FlatRateRecords));
                }
            }
        }

        public int TotalRecords
        {
            get => _TotalRecords;
            set
            {
                if (_TotalRecords != value)
                {
                    _TotalRecords = value;
                    OnPropertyChanged(nameof(TotalRecords));
                }
            }
        }

        public ObservableCollection<ClientViewModel> Clients
        {
            get => _Clients;
            set
            {
                if (_Clients != value)
                {
                    _Clients = value;
                    OnPropertyChanged(nameof(Clients));
                }
            }
        }

        public ClientViewModel SelectedClient
        {
            get => _SelectedClient;
            set
            {
                if (_SelectedClient != value)
                {
                    _SelectedClient = value;
                    OnPropertyChanged(nameof(SelectedClient));
                }
            }
        }

        /// <summary>
        /// Kept separately from SelectedClient: setting either one does not update the other.
        /// String != compares by value and is case-sensitive, so "abc" replacing "ABC" counts as a
        /// change.
        /// </summary>
        public string SelectedClientCode
        {
            get => _SelectedClientCode;
            set
            {
                if (_SelectedClientCode != value)
                {
                    _SelectedClientCode = value;
                    OnPropertyChanged(nameof(SelectedClientCode));
                }
            }
        }

        public ObservableCollection<string> DateTypes
        {
            get => _DateTypes;
            set
            {
                if (_DateTypes != value)
                {
                    _DateTypes = value;
                    OnPropertyChanged(nameof(DateTypes));
                }
            }
        }

        /// <summary>
        /// Compared by string value, so assigning an equal string from the DateTypes list again
        /// raises nothing.
        /// </summary>
        public string SelectedDateType
        {
            get => _SelectedDateType;
            set
            {
                if (_SelectedDateType != value)
                {
                    _SelectedDateType = value;
                    OnPropertyChanged(nameof(SelectedDateType));
                }
            }
        }

        /// <summary>
        /// Uses the same change-only notification as the other properties, so IsDone listeners hear
        /// of it only when the flag actually flips.
        /// </summary>
        public bool IsDone
        {
            get => _IsDone;
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public string StatusMessage
        {
            get => _StatusMessage;
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }

        /// <summary>
        /// The commands are assigned from outside. Replacing one raises PropertyChanged so a bound
        /// button picks up the new command.
        /// </summary>
        public ICommand SearchCommand
        {
            get => _SearchCommand;
            set
            {
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged(nameof(SearchCommand));
                }
            }
        }

        public ICommand SaveCommand
        {
            get => _SaveCommand;
            set
            {
                if (_SaveCommand != value)
                {
                    _SaveCommand = value;
                    OnPropertyChanged(nameof(SaveCommand));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sends the notification first and then applies the rule between the search flags. For
        /// example, with IsSearchComplete true, setting IsSearching to true sends IsSearching and
        /// then IsSearchComplete to listeners, in that order.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // Matches by property name. The reset triggered below comes back in here with
            // "IsSearchComplete", which fails this test, so it does not recurse.
            if (propertyName == nameof(IsSearching))
            {
                // GetValueOrDefault treats null as false, so only a true value resets the flag.
                // Setting IsSearching to false or null leaves IsSearchComplete as it was.
                if (IsSearching.GetValueOrDefault())
                {
                    // Goes through the setter, so listeners get a second notification only if
                    // IsSearchComplete was not already false.
                    IsSearchComplete = false;
                }
            }
        }
    }
}
