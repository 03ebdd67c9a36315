/*
 * Runs a dialog for starting a new transcription. Its view model holds the lists and the current
 * selections. The window turns routed commands into calls on ICommand objects assigned to that
 * view model. A chain of command mediators, built from the view model and its selected client and
 * author, answers whether each command can run. The dialog reports its outcome by setting Result
 * and then IsDone on the view model. Create, cancel and closing all end that way, and OnClosed
 * records a cancelled result when neither create nor cancel ran first.
 */
using Solridex.WpfPatterns.CommandMediators;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;
using Solridex.InScribe.ClipboardManagement;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.Windows.NewTranscription
{
    /// <summary>
    /// Bindable state for the new-transcription dialog; every setter raises PropertyChanged only
    /// when the stored value actually changes.
    /// </summary>
    public class NewTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private Solridex.InScribe.ViewModels.ClientViewModel? _SelectedClient;
        public Solridex.InScribe.ViewModels.ClientViewModel? SelectedClient
        {
            get { return _SelectedClient; }
            set { if (_SelectedClient != value) { _SelectedClient = value; OnPropertyChanged("SelectedClient"); } }
        }

        /// <summary>
        /// Replacing the whole collection raises "Clients"; adding or removing items is reported by
        /// the ObservableCollection itself through CollectionChanged.
        /// </summary>
        private ObservableCollection<Solridex.InScribe.ViewModels.ClientViewModel> _Clients;
        public ObservableCollection<Solridex.InScribe.ViewModels.ClientViewModel> Clients
        {
            get { return _Clients; }
            set { if (_Clients != value) { _Clients = value; OnPropertyChanged("Clients"); } }
        }

        private Solridex.InScribe.ViewModels.AuthorViewModel? _SelectedAuthor;
        public Solridex.InScribe.ViewModels.AuthorViewModel? SelectedAuthor
        {
            get { return _SelectedAuthor; }
            set { if (_SelectedAuthor != value) { _SelectedAuthor = value; OnPropertyChanged("SelectedAuthor"); } }
        }

        private ObservableCollection<Solridex.InScribe.ViewModels.AuthorViewModel> _Authors;
        public ObservableCollection<Solridex.InScribe.ViewModels.AuthorViewModel> Authors
        {
            get { return _Authors; }
            set { if (_Authors != value) { _Authors = value; OnPropertyChanged("Authors"); } }
        }

        private Solridex.InScribe.ViewModels.LocationViewModel? _SelectedLocation;
        public Solridex.InScribe.ViewModels.LocationViewModel? SelectedLocation
        {
            get { return _SelectedLocation; }
            set { if (_SelectedLocation != value) { _SelectedLocation = value; OnPropertyChanged("SelectedLocation"); } }
        }

        private ObservableCollection<Solridex.InScribe.ViewModels.LocationViewModel> _Locations;
        public ObservableCollection<Solridex.InScribe.ViewModels.LocationViewModel> Locations
        {
            get { return _Locations; }
            set { if (_Locations != value) { _Locations = value; OnPropertyChanged("Locations"); } }
        }

        private Solridex.InScribe.ViewModels.DocumentTypeViewModel? _SelectedDocumentType;
        public Solridex.InScribe.ViewModels.DocumentTypeViewModel? SelectedDocumentType
        {
            get { return _SelectedDocumentType; }
            set { if (_SelectedDocumentType != value) { _SelectedDocumentType = value; OnPropertyChanged("SelectedDocumentType"); } }
        }

        private ObservableCollection<Solridex.InScribe.ViewModels.DocumentTypeViewModel> _DocumentTypes;
        public ObservableCollection<Solridex.InScribe.ViewModels.DocumentTypeViewModel> DocumentTypes
        {
            get { return _DocumentTypes; }
            set { if (_DocumentTypes != value) { _DocumentTypes = value; OnPropertyChanged("DocumentTypes"); } }
        }

        private int _Priority;
        public int Priority
        {
            get { return _Priority; }
            set { if (_Priority != value) { _Priority = value; OnPropertyChanged("Priority"); } }
        }

        private ObservableCollection<Solridex.InScribe.ViewModels.NameIntValueViewModel> _PriorityOptions;
        public ObservableCollection<Solridex.InScribe.ViewModels.NameIntValueViewModel> PriorityOptions
        {
            get { return _PriorityOptions; }
            set { if (_PriorityOptions != value) { _PriorityOptions = value; OnPropertyChanged("PriorityOptions"); } }
        }

        /// <summary>
        /// The setter has no range check, so 0 or negative counts are stored as given.
        /// </summary>
        private int _NumberOfReports;
        public int NumberOfReports
        {
            get { return _NumberOfReports; }
            set { if (_NumberOfReports != value) { _NumberOfReports = value; OnPropertyChanged("NumberOfReports"); } }
        }

        private bool? _ShowDocumentTypesByDescription;
        public bool? ShowDocumentTypesByDescription
        {
            get { return _ShowDocumentTypesByDescription; }
            set { if (_ShowDocumentTypesByDescription != value) { _ShowDocumentTypesByDescription = value; OnPropertyChanged("ShowDocumentTypesByDescription"); } }
        }

        /// <summary>
        /// The window's error handlers write their messages here.
        /// </summary>
        private string? _StatusMessage;
        public string? StatusMessage
        {
            get { return _StatusMessage; }
            set { if (_StatusMessage != value) { _StatusMessage = value; OnPropertyChanged("StatusMessage"); } }
        }

        /// <summary>
        /// The window always sets Result before IsDone, so anything reacting to IsDone already sees
        /// the final Result.
        /// </summary>
        private bool _IsDone;
        public bool IsDone
        {
            get { return _IsDone; }
            set { if (_IsDone != value) { _IsDone = value; OnPropertyChanged("IsDone"); } }
        }

        private bool _Result;
        public bool Result
        {
            get { return _Result; }
            set { if (_Result != value) { _Result = value; OnPropertyChanged("Result"); } }
        }

        /// <summary>
        /// Starts every collection empty rather than null, so bindings have a list from the start;
        /// no handler is attached yet, so these assignments raise nothing.
        /// </summary>
        public NewTranscriptionViewModel()
        {
            Clients = new ObservableCollection<ViewModels.ClientViewModel>();
            Authors = new ObservableCollection<ViewModels.AuthorViewModel>();
            DocumentTypes = new ObservableCollection<ViewModels.DocumentTypeViewModel>();
            Locations = new ObservableCollection<ViewModels.LocationViewModel>();
            PriorityOptions = new ObservableCollection<ViewModels.NameIntValueViewModel>(ViewModelFactory.CreatePriorityViewModelList());
            NumberOfReports = 1;
            Priority = 4;
            ShowDocumentTypesByDescription = false;
        }

        /// <summary>
        /// Null until assigned; the window calls Execute on it directly, so if it is still null the
        /// call throws and the window's catch blocks log it and set StatusMessage.
        /// </summary>
        private ICommand? _RefreshClientListsCommand;
        public ICommand? RefreshClientListsCommand
        {
            get
            {
                return _RefreshClientListsCommand;
            }
            set
            {
                if (_RefreshClientListsCommand != value)
                {
                    _RefreshClientListsCommand = value;
                    OnPropertyChanged("RefreshClientListsCommand");
                }
            }
        }

        private ICommand? _RefreshUserListsCommand;
        public ICommand? RefreshUserListsCommand
        {
            get
            {
                return _RefreshUserListsCommand;
            }
            set
            {
                if (_RefreshUserListsCommand != value)
                {
                    _RefreshUserListsCommand = value;
                    OnPropertyChanged("RefreshUserListsCommand");
                }
            }
        }

        private ICommand? _ShowDocumentTypesByDescriptionCommand;
        public ICommand? ShowDocumentTypesByDescriptionCommand
        {
            get
            {
                return _ShowDocumentTypesByDescriptionCommand;
            }
            set
            {
                if (_ShowDocumentTypesByDescriptionCommand != value)
                {
                    _ShowDocumentTypesByDescriptionCommand = value;
                    OnPropertyChanged("ShowDocumentTypesByDescriptionCommand");
                }
            }
        }
    }

    public partial class NewTranscriptionWindow : Window
    {
        /// <summary>
        /// Static, so every window instance shares these command objects; which handler runs
        /// depends on the command bindings of the element they are routed to.
        /// </summary>
        public static RoutedCommand CreateNew = new RoutedCommand("Create New Transcription", typeof(NewTranscriptionWindow));
        public static RoutedCommand RefreshClientLists = new RoutedCommand("Refresh Client Lists", typeof(NewTranscriptionWindow));
        public static RoutedCommand RefreshUserLists = new RoutedCommand("Refresh User Lists", typeof(NewTranscriptionWindow));
        public static RoutedCommand ShowDocumentTypesByDescription = new RoutedCommand("Show Document Types By Description", typeof(NewTranscriptionWindow));

        /// <summary>
        /// Copied from locals in the constructor; each CanExecute handler asks one stage of the
        /// mediator chain.
        /// </summary>
        private ICommandMediator viewModelCommandMediator;
        private ICommandMediator canCreateNewCommandMediator;
        private ICommandMediator canRefreshClientListsCommandMediator;
        private ICommandMediator canRefreshAuthorListsCommandMediator;
        private TraceSource traceSource;

        /// <summary>
        /// Registered as a dependency property so XAML bindings can reach the view model through
        /// ViewModel.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(NewTranscriptionViewModel), typeof(NewTranscriptionWindow));

        /// <summary>
        /// Must be assigned before any refresh can fail, because the refresh and load error
        /// handlers read Current from it.
        /// </summary>
        public Solridex.InScribe.Subsystems.Localization.LocalizationSubsystem LocalizationSubsystem { get; set; }

        /// <summary>
        /// Builds the mediators before InitializeComponent, so CanExecute queries raised while the
        /// XAML loads find the fields already set.
        /// </summary>
        public NewTranscriptionWindow()
        {
            // The lambda reads ViewModel on each call, so a view model assigned after construction
            // is the one the mediators see.
            var viewModelCommandMediator = CommandMediatorFactory.Create<NewTranscriptionViewModel>(() => ViewModel);
            // Each stage is built on the one before it: client refresh is tied to the selected
            // client, and author refresh adds the selected author on top of that stage.
            var canRefreshClientListsCommandMediator = CommandMediatorFactory.Extend<NewTranscriptionViewModel,
                                                                            ViewModels.ClientViewModel>(viewModelCommandMediator,
                                                                                                        viewModel => viewModel.SelectedClient);
            var canRefreshAuthorListsCommandMediator = CommandMediatorFactory.Extend<NewTranscriptionViewModel,
                                                                                        ViewModels.ClientViewModel,
                                                                                        ViewModels.AuthorViewModel>(canRefreshClientListsCommandMediator,
                                                                                                                        (viewModel, client) => viewModel.SelectedAuthor);
            // The final stage adds a predicate that is true only when both a document type and a
            // location are selected.
            var canCreateNewCommandMediator = CommandMediatorFactory.Filter<NewTranscriptionViewModel,
                                                                                    ViewModels.ClientViewModel,
                                                                                    ViewModels.AuthorViewModel>(canRefreshAuthorListsCommandMediator,
                                                                                                                (viewmodel, client, author) => viewmodel.SelectedDocumentType != null && viewmodel.SelectedLocation != null);

            // The trace source is named by this window's full type name.
            this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName!);

            this.viewModelCommandMediator = viewModelCommandMediator;
            this.canRefreshClientListsCommandMediator = canRefreshClientListsCommandMediator;
            this.canRefreshAuthorListsCommandMediator = canRefreshAuthorListsCommandMediator;
            this.canCreateNewCommandMediator = canCreateNewCommandMediator;

            InitializeComponent();
        }

        /// <summary>
        /// Closing marks a cancelled result only if IsDone is still false. Closing after Create
        /// keeps Result true. base.OnClosed runs first, so Closed handlers see the state as it was
        /// before this fallback.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                // If ViewModel was never set, this throws and the exception is only logged.
                if (!ViewModel.IsDone)
                {
                    ViewModel.Result = false;
                    ViewModel.IsDone = true;
                }
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", __Exception);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// CLR wrapper over ViewModelProperty; the getter returns null when nothing was assigned.
        /// </summary>
        public NewTranscriptionViewModel ViewModel
        {
            set
            {
                SetValue(NewTranscriptionWindow.ViewModelProperty, value);
            }
            get
            {
                return (NewTranscriptionViewModel)GetValue(NewTranscriptionWindow.ViewModelProperty);
            }
        }

        #region RefreshClientLists command handling
        /// <summary>
        /// An exception here disables the command instead of escaping into WPF's CanExecute query.
        /// </summary>
        private void RefreshClientLists_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                canRefreshClientListsCommandMediator.OnCanExecute(e);
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RefreshClientsList_CanExecute: {0}", __Exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Forwards to the view model's ICommand with the view model as parameter, without asking
        /// that command's CanExecute first.
        /// </summary>
        private void RefreshClientLists_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshClientLists_Executed");
            try
            {
                var command = ViewModel.RefreshClientListsCommand;
                command.Execute(ViewModel);
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RefreshClientLists_Executed: {0}", __Exception);
                ViewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshClient_Error;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region RefreshUserLists command handling
        /// <summary>
        /// Gated by the author stage of the chain, which builds on the client stage.
        /// </summary>
        private void RefreshUserLists_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                canRefreshAuthorListsCommandMediator.OnCanExecute(e);
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RefreshUserLists_CanExecute: {0}", __Exception);
                e.CanExecute = false;
            }
        }

        private void RefreshUserLists_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshUserLists_Executed");
            try
            {
                var command = ViewModel.RefreshUserListsCommand;
                command.Execute(ViewModel);
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RefreshUserLists_Executed: {0}", __Exception);
                // Shows the same localized message as a failed client refresh.
                ViewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshClient_Error;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region Selection changes
        /// <summary>
        /// Another client refills the author, location and document type lists, another author the
        /// document types; each refresh runs only when its command can execute.
        /// </summary>
        private void listClients_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null parameter is not used; the Executed handler passes ViewModel to the view
            // model's command itself.
            RefreshClientLists.Execute(null, this);
        }

        private void listAuthors_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshUserLists.Execute(null, this);
        }
        #endregion

        #region Create command handling
        /// <summary>
        /// Gated by the final filter stage, so it follows the client and author stages plus the
        /// document type and location predicate.
        /// </summary>
        private void CreateNew_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                canCreateNewCommandMediator.OnCanExecute(e);
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CreateNew_CanExecute: {0}", __Exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Marks a successful outcome without closing the window itself. The failure message is a
        /// fixed English string, not taken from LocalizationSubsystem.
        /// </summary>
        private void CreateNew_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CreateNew_Executed");
            try
            {
                ViewModel.Result = true;
                ViewModel.IsDone = true;
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CreateNew_Executed: {0}", __Exception);
                ViewModel.StatusMessage = "Unable to Create New Transcriptions.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Cancelling only sets the outcome. If that throws, the window is closed instead, and
        /// OnClosed then tries to mark the cancellation again.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "cancelButton_Click");
            try
            {
                ViewModel.Result = false;
                ViewModel.IsDone = true;
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in cancelButton_Click: {0}", __Exception);
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        /// <summary>
        /// Calls the client refresh command directly, bypassing the routed command and its mediator
        /// check. If that refresh throws, the focus and clipboard steps after it are skipped.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnActivated");
            try
            {
                ViewModel.RefreshClientListsCommand.Execute(ViewModel);
                listClients.Focus();
                // Registers the window with ClipboardManager once its client lists have been
                // loaded.
                ClipboardManager.RegisterClipboardEvents(this);
            }
            catch (Exception __Exception)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Window_Loaded Failed: {0}", __Exception);
                ViewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshClient_Error;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
