/*
 * Holds the bindable state of a dialog for picking one foot pedal from a list: the list, the
 * current selection, a chosen result, a status message and a done flag. Each setter raises
 * PropertyChanged only when the value actually changes. Nothing here copies SelectedFootPedal into
 * Result or sets IsDone, so the code driving the dialog does both.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.FootPedals
{
    public class SelectFootPedalViewModel : INotifyPropertyChanged, ICanBeDone
    {
        #region Fields

        private bool _IsDone;
        private FootPedalViewModel _SelectedFootPedal;
        private ObservableCollection<FootPedalViewModel> _FootPedals;
        private FootPedalViewModel _Result;
        private string _StatusMessage;

        #endregion Fields

        #region Properties

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        public FootPedalViewModel SelectedFootPedal
        {
            get { return _SelectedFootPedal; }
            set
            {
                // This is a reference check, so a distinct FootPedalViewModel instance always
                // counts as a change, whatever its Equals says.
                if (!ReferenceEquals(_SelectedFootPedal, value))
                {
                    _SelectedFootPedal = value;
                    OnPropertyChanged("SelectedFootPedal");
                }
            }
        }

        public ObservableCollection<FootPedalViewModel> FootPedals
        {
            get { return _FootPedals; }
            set
            {
                // Replacing the whole collection raises FootPedals. Adding or removing items
                // inside the same ObservableCollection raises only that collection's own change
                // events, which list bindings follow directly.
                if (!ReferenceEquals(_FootPedals, value))
                {
                    _FootPedals = value;
                    OnPropertyChanged("FootPedals");
                }
            }
        }

        public FootPedalViewModel Result
        {
            get { return _Result; }
            set
            {
                if (!ReferenceEquals(_Result, value))
                {
                    _Result = value;
                    OnPropertyChanged("Result");
                }
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        #endregion Properties

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Private Methods

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against the last handler detaching between the null check and
            // the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
