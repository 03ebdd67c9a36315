/*
 * Holds one notes entry: a template Uri, a nullable dismiss flag, a nullable last-update time and
 * a notes string. Each setter stores a value and raises PropertyChanged only when the new value
 * differs from the stored one, so listeners hear each real change once.
 */
using System;
using System.ComponentModel;

namespace Solridex.InScribe.Subsystems.Job
{
    public class MTNotesEntry : INotifyPropertyChanged
    {
        private Uri _TemplateId;
        private bool? _CanDismiss;
        private DateTimeOffset? _LastMTNotesUpdate;
        private string _MTNotes;

        public Uri TemplateId
        {
            get 
            {
                return _TemplateId;
            }
            set
            {
                // Uri equality compares values, so assigning a different Uri instance with the
                // same address raises no event.
                if (_TemplateId != value)
                { 
                    _TemplateId = value;
                    OnPropertyChanged(nameof(TemplateId));
                }
            }
        }

        public bool? CanDismiss
        {
            get
            {
                return _CanDismiss;
            }
            set
            {
                // Nullable comparison treats null and false as different, so changing null to
                // false raises the event.
                if (_CanDismiss != value)
                {
                    _CanDismiss = value;
                    OnPropertyChanged(nameof(CanDismiss));
                }
            }
        }

        public DateTimeOffset? LastMTNotesUpdate 
        { 
            get 
            { 
                return _LastMTNotesUpdate; 
            }
            set
            {
                // DateTimeOffset equality compares instants, so the same moment with a different
                // offset raises no event.
                if (_LastMTNotesUpdate != value)
                {
                    _LastMTNotesUpdate = value;
                    OnPropertyChanged(nameof(LastMTNotesUpdate));
                }
            }
        }
        public string MTNotes
        {
            get
            {
                return _MTNotes;
            }
            set
            {
                // String comparison is by content; null and an empty string count as different.
                if (_MTNotes != value)
                {
                    _MTNotes = value;
                    OnPropertyChanged("MTNotes");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When no handler is attached, nothing is raised.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
