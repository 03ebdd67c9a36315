/*
 * Holds the state of a notes window as bindable properties that WPF or other listeners can watch.
 * Each setter stores the new value and raises PropertyChanged with the property's name only when
 * the value differs from the stored one. Assigning an equal value raises nothing. IsDone is the
 * flag this class exposes through ICanBeDone.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Solridex.InScribe.Windows.MTNotes
{
    public class MTNotesViewModel : INotifyPropertyChanged, ICanBeDone
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _IsDone;
        public bool IsDone
        {
            get { return _IsDone; }
            set { if (_IsDone != value) { _IsDone = value; OnPropertyChanged("IsDone"); } }
        }

        private string? _Notes;
        public string? Notes
        {
            get { return _Notes; }
            set { if (_Notes != value) { _Notes = value; OnPropertyChanged("Notes"); } }
        }

        /// <summary>
        /// Nullable, so this and IsHidden start as null, a third state apart from true and false.
        /// </summary>
        private bool? _CanDismiss;
        public bool? CanDismiss
        {
            get { return _CanDismiss; }
            set { if (_CanDismiss != value) { _CanDismiss = value; OnPropertyChanged("CanDismiss"); } }
        }

        private bool? _IsHidden;
        public bool? IsHidden
        {
            get { return _IsHidden; }
            set { if (_IsHidden != value) { _IsHidden = value; OnPropertyChanged("IsHidden"); } }
        }

        private Uri? _TemplateId;
        public Uri? TemplateId
        {
            get { return _TemplateId; }
            set { if (_TemplateId != value){ _TemplateId = value; OnPropertyChanged("TemplateId"); } }
        }

        /// <summary>
        /// Starts as default(DateTimeOffset) until assigned; DateTimeOffset equality compares the
        /// UTC instant, so 10:00+02:00 replacing 08:00+00:00 raises no event.
        /// </summary>
        private DateTimeOffset _LastMTNotesUpdate;
        public System.DateTimeOffset LastMTNotesUpdate
        {
            get { return _LastMTNotesUpdate; }
            set { if (_LastMTNotesUpdate != value){ _LastMTNotesUpdate = value; OnPropertyChanged("LastMTNotesUpdate"); } }
        }
    }
}
