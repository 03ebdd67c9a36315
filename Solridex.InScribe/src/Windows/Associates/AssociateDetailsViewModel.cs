/*
 * A bindable state holder for an associate details screen: it keeps the labels, the current
 * associate, option lists, mode flags, a status message and three commands, and does no work of
 * its own. Each property setter compares the incoming value with its backing field and, only when
 * they differ, stores it and raises PropertyChanged through OnPropertyChanged. Object-typed
 * properties compare by reference, while the bool? flags, the string and IsDone compare by value.
 * The commands are supplied from outside and are only stored here, so nothing in this class runs
 * searches or generation.
 */
using Solridex.InScribe.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Solridex.InScribe.Windows.Associates
{
    public class AssociateDetailsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private ClientLabelsViewModel? _Labels = null;

        private AssociateViewModel? _CurrentAssociate = null;

        /// <summary>
        /// Edit mode and primary changing start as false, but the add flag starts as null, so a
        /// binding reading CanAddAssociate sees neither true nor false until something assigns it.
        /// </summary>
        private bool? _IsEditMode = false;

        private bool? _CanChangePrimary = false;

        private AssociateSettingsViewModel? _AssociateSettings = null;

        private bool? _CanAddAssociate = null;

        private ObservableCollection<LocationViewModel>? _Locations = null;

        private ObservableCollection<AuthorViewModel>? _Authors = null;

        private ObservableCollection<AssociateTypeViewModel>? _AssociateTypes = null;

        private ClientAddressConfigurationViewModel? _ClientAddressConfiguration = null;

        private System.Windows.Media.SolidColorBrush? _FocusedControlLabelBrush = null;

        private string? _StatusMessage = null;

        /// <summary>
        /// Unlike the other flags this one is a plain bool, so it can only be true or false and
        /// starts false.
        /// </summary>
        private bool _IsDone = false;

        private System.Windows.Input.ICommand? _SearchByNameCommand = null;

        private System.Windows.Input.ICommand? _SearchByIdCommand = null;

        private System.Windows.Input.ICommand? _GenerateTWIMCCommand = null;

        public event PropertyChangedEventHandler? PropertyChanged;

        public ClientLabelsViewModel? Labels
        {
            get => _Labels;
            set
            {
                // Reference comparison means assigning the same instance again raises nothing,
                // while a different instance with equal contents still raises. Changes made inside
                // the labels object raise nothing from this class.
                if (!ReferenceEquals(_Labels, value))
                {
                    _Labels = value;
                    OnPropertyChanged(nameof(Labels));
                }
            }
        }

        public AssociateViewModel? CurrentAssociate
        {
            get => _CurrentAssociate;
            set
            {
                if (!ReferenceEquals(_CurrentAssociate, value))
                {
                    _CurrentAssociate = value;
                    OnPropertyChanged(nameof(CurrentAssociate));
                }
            }
        }

        public bool? IsEditMode
        {
            get => _IsEditMode;
            set
            {
                // Nullable comparison treats null as distinct from false, so going from false to
                // null raises IsEditMode even though both may look unchecked in a view.
                if (_IsEditMode != value)
                {
                    _IsEditMode = value;
                    OnPropertyChanged(nameof(IsEditMode));
                }
            }
        }

        public bool? CanChangePrimary
        {
            get => _CanChangePrimary;
            set
            {
                if (_CanChangePrimary != value)
                {
                    _CanChangePrimary = value;
                    OnPropertyChanged(nameof(CanChangePrimary));
                }
            }
        }

        public AssociateSettingsViewModel? AssociateSettings
        {
            get => _AssociateSettings;
            set
            {
                if (!ReferenceEquals(_AssociateSettings, value))
                {
                    _AssociateSettings = value;
                    OnPropertyChanged(nameof(AssociateSettings));
                }
            }
        }

        public bool? CanAddAssociate
        {
            get => _CanAddAssociate;
            set
            {
                if (_CanAddAssociate != value)
                {
                    _CanAddAssociate = value;
                    OnPropertyChanged(nameof(CanAddAssociate));
                }
            }
        }

        public ObservableCollection<LocationViewModel>? Locations
        {
            get => _Locations;
            set
            {
                // Only replacing the whole collection raises Locations here; adding or removing
                // items in the same collection is reported by the ObservableCollection's own
                // CollectionChanged event instead.
                if (!ReferenceEquals(_Locations, value))
                {
                    _Locations = value;
                    OnPropertyChanged(nameof(Locations));
                }
            }
        }

        public ObservableCollection<AuthorViewModel>? Authors
        {
            get => _Authors;
            set
            {
                if (!ReferenceEquals(_Authors, value))
                {
                    _Authors = value;
                    OnPropertyChanged(nameof(Authors));
                }
            }
        }

        public ObservableCollection<AssociateTypeViewModel>? AssociateTypes
        {
            get => _AssociateTypes;
            set
            {
                if (!ReferenceEquals(_AssociateTypes, value))
                {
                    _AssociateTypes = value;
                    OnPropertyChanged(nameof(AssociateTypes));
                }
            }
        }

        public ClientAddressConfigurationViewModel? ClientAddressConfiguration
        {
            get => _ClientAddressConfiguration;
            set
            {
                if (!ReferenceEquals(_ClientAddressConfiguration, value))
                {
                    _ClientAddressConfiguration = value;
                    OnPropertyChanged(nameof(ClientAddressConfiguration));
                }
            }
        }

        public System.Windows.Media.SolidColorBrush? FocusedControlLabelBrush
        {
            get => _FocusedControlLabelBrush;
            set
            {
                // A brush is compared by instance, so assigning a new brush of the same colour
                // still raises the change.
                if (!ReferenceEquals(_FocusedControlLabelBrush, value))
                {
                    _FocusedControlLabelBrush = value;
                    OnPropertyChanged(nameof(FocusedControlLabelBrush));
                }
            }
        }

        public string? StatusMessage
        {
            get => _StatusMessage;
            set
            {
                // String inequality compares contents, so assigning an equal string held in a
                // different instance raises nothing, while changing from null to an empty string
                // does raise.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged(nameof(StatusMessage));
                }
            }
        }

        public bool IsDone
        {
            get => _IsDone;
            set
            {
                // Setting IsDone to true a second time does nothing; only a real flip between
                // false and true notifies listeners.
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged(nameof(IsDone));
                }
            }
        }

        public System.Windows.Input.ICommand? SearchByNameCommand
        {
            get => _SearchByNameCommand;
            set
            {
                // The owner assigns the command object; replacing it lets bound controls pick up
                // the new command and its CanExecute state.
                if (!ReferenceEquals(_SearchByNameCommand, value))
                {
                    _SearchByNameCommand = value;
                    OnPropertyChanged(nameof(SearchByNameCommand));
                }
            }
        }

        public System.Windows.Input.ICommand? SearchByIdCommand
        {
            get => _SearchByIdCommand;
            set
            {
                if (!ReferenceEquals(_SearchByIdCommand, value))
                {
                    _SearchByIdCommand = value;
                    OnPropertyChanged(nameof(SearchByIdCommand));
                }
            }
        }

        public System.Windows.Input.ICommand? GenerateTWIMCCommand
        {
            get => _GenerateTWIMCCommand;
            set
            {
                if (!ReferenceEquals(_GenerateTWIMCCommand, value))
                {
                    _GenerateTWIMCCommand = value;
                    OnPropertyChanged(nameof(GenerateTWIMCCommand));
                }
            }
        }

        /// <summary>
        /// Called by every setter after its field has been updated, so handlers reading the
        /// property see the new value. The null-conditional call makes this a no-op when no one has
        /// subscribed, and handlers run synchronously on the thread that set the property.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
