using System.Collections.ObjectModel;
using System.Windows.Data;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The main window's view model: the client's labels and choice lists of the current job, and
    /// the QA rating tree. The collection view sources sit over the lists, so the demographic
    /// combo boxes share one current item per list.
    /// </summary>
    public partial class MainWindowViewModel : ObservableViewModel
    {
        public MainWindowViewModel()
        {
            DocumentTypesCollectionViewSource = new CollectionViewSource { Source = DocumentTypes };
            LocationsCollectionViewSource = new CollectionViewSource { Source = Locations };
            PatientLettersCollectionViewSource = new CollectionViewSource { Source = PatientLetters };
        }

        private ClientLabelsViewModel _Labels;
        public ClientLabelsViewModel Labels { get => _Labels; set => Set(ref _Labels, value); }

        public ObservableCollection<DocumentTypeViewModel> DocumentTypes { get; } = new ObservableCollection<DocumentTypeViewModel>();
        public ObservableCollection<LocationViewModel> Locations { get; } = new ObservableCollection<LocationViewModel>();
        public ObservableCollection<PatientLetterViewModel> PatientLetters { get; } = new ObservableCollection<PatientLetterViewModel>();

        public CollectionViewSource DocumentTypesCollectionViewSource { get; }
        public CollectionViewSource LocationsCollectionViewSource { get; }
        public CollectionViewSource PatientLettersCollectionViewSource { get; }

        private bool? _ShowDocumentTypesByDescription;
        public bool? ShowDocumentTypesByDescription { get => _ShowDocumentTypesByDescription; set => Set(ref _ShowDocumentTypesByDescription, value); }

        /// <summary>The client's comment tags, offered by the comment tags box.</summary>
        public ObservableCollection<CommentTagViewModel> AvailableCommentTags { get; } = new ObservableCollection<CommentTagViewModel>();

        private ObservableCollection<CommentTagViewModel> _CurrentCommentTags = new ObservableCollection<CommentTagViewModel>();
        /// <summary>The current job's comment tags.</summary>
        public ObservableCollection<CommentTagViewModel> CurrentCommentTags { get => _CurrentCommentTags; set => Set(ref _CurrentCommentTags, value); }

        public ObservableCollection<QARatingTreeViewModel> QARatings { get; } = new ObservableCollection<QARatingTreeViewModel>();

        private QARatingTreeViewModel _SelectedQARating;
        public QARatingTreeViewModel SelectedQARating { get => _SelectedQARating; set => Set(ref _SelectedQARating, value); }
    }
}
