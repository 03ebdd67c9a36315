/*
 * Holds the associate search window's state, each property in a backing field assigned through
 * Set. Unlike the artifact search, the result collections have setters and start null. A caller
 * may swap in a new collection, and the lists show nothing until one is assigned. All three
 * commands come from the caller, and the window's Select button sets IsDone.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// The associate search window: the client and its labels, the criteria of the new, client and
    /// benchmark searches, their results and selections, which result list applies
    /// (UseBenchmarkSearchResult), the search and paging commands, and a status line.
    /// </summary>
    public class AssociateSearchViewModel : ObservableViewModel, ICanBeDone
    {
        private Brush _FocusedControlLabelBrush;
        public Brush FocusedControlLabelBrush { get => _FocusedControlLabelBrush; set => Set(ref _FocusedControlLabelBrush, value); }

        private ClientViewModel _Client;
        public ClientViewModel Client { get => _Client; set => Set(ref _Client, value); }

        private ClientLabelsViewModel _Labels;
        public ClientLabelsViewModel Labels { get => _Labels; set => Set(ref _Labels, value); }

        /// <summary>
        /// All three criteria objects start null. The window binds its filter boxes under
        /// NewSearchCriteria, so that object must be assigned before typed filters can reach
        /// anything.
        /// </summary>
        private AssociateSearchCriteriaViewModel _NewSearchCriteria;
        public AssociateSearchCriteriaViewModel NewSearchCriteria { get => _NewSearchCriteria; set => Set(ref _NewSearchCriteria, value); }

        private AssociateSearchCriteriaViewModel _ClientSearchCriteria;
        public AssociateSearchCriteriaViewModel ClientSearchCriteria { get => _ClientSearchCriteria; set => Set(ref _ClientSearchCriteria, value); }

        private AssociateSearchCriteriaViewModel _BenchmarkSearchCriteria;
        public AssociateSearchCriteriaViewModel BenchmarkSearchCriteria { get => _BenchmarkSearchCriteria; set => Set(ref _BenchmarkSearchCriteria, value); }

        /// <summary>
        /// The window does not bind this full list; it lists PagedClientSearchResults instead.
        /// </summary>
        private ObservableCollection<AssociateViewModel> _ClientSearchResults;
        public ObservableCollection<AssociateViewModel> ClientSearchResults { get => _ClientSearchResults; set => Set(ref _ClientSearchResults, value); }

        private ObservableCollection<AssociateViewModel> _PagedClientSearchResults;
        public ObservableCollection<AssociateViewModel> PagedClientSearchResults { get => _PagedClientSearchResults; set => Set(ref _PagedClientSearchResults, value); }

        private ObservableCollection<AssociateViewModel> _BenchmarkSearchResults;
        public ObservableCollection<AssociateViewModel> BenchmarkSearchResults { get => _BenchmarkSearchResults; set => Set(ref _BenchmarkSearchResults, value); }

        /// <summary>
        /// The two selections are independent of each other. UseBenchmarkSearchResult says which
        /// one the caller reads, and the window updates it whenever a row is picked in either list.
        /// </summary>
        private AssociateViewModel _SelectedClientSearchResult;
        public AssociateViewModel SelectedClientSearchResult { get => _SelectedClientSearchResult; set => Set(ref _SelectedClientSearchResult, value); }

        private AssociateViewModel _SelectedBenchmarkSearchResult;
        public AssociateViewModel SelectedBenchmarkSearchResult { get => _SelectedBenchmarkSearchResult; set => Set(ref _SelectedBenchmarkSearchResult, value); }

        /// <summary>
        /// The window also binds the visibility of its benchmark results section to this flag
        /// through a BooleanToVisibilityConverter.
        /// </summary>
        private bool _EnableBenchmarkSearch;
        public bool EnableBenchmarkSearch { get => _EnableBenchmarkSearch; set => Set(ref _EnableBenchmarkSearch, value); }

        private bool _UseBenchmarkSearchResult;
        /// <summary>
        /// False, the starting value, selects the client selection; picking a benchmark row sets it
        /// true.
        /// </summary>
        public bool UseBenchmarkSearchResult { get => _UseBenchmarkSearchResult; set => Set(ref _UseBenchmarkSearchResult, value); }

        private string _StatusMessage;
        public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }

        /// <summary>
        /// The Search, Next and Previous buttons bind these commands by name; each is null until a
        /// caller assigns it.
        /// </summary>
        private ICommand _SearchCommand;
        public ICommand SearchCommand { get => _SearchCommand; set => Set(ref _SearchCommand, value); }

        private ICommand _NextPageCommand;
        public ICommand NextPageCommand { get => _NextPageCommand; set => Set(ref _NextPageCommand, value); }

        private ICommand _PreviousPageCommand;
        public ICommand PreviousPageCommand { get => _PreviousPageCommand; set => Set(ref _PreviousPageCommand, value); }

        private bool _IsDone;
        /// <summary>
        /// Only the Select button sets this true. Cancel leaves it unchanged and clears both
        /// selections instead.
        /// </summary>
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
