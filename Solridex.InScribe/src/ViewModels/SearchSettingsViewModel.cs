/*
 * Exposes six nullable on/off options as bindable properties that notify listeners when changed.
 * Each setter writes its field and raises PropertyChanged only when the new value differs from the
 * stored one in value or in null-ness, passing the property name as a literal. The options are
 * independent: no setter reads or changes another, so any mix of true, false and null is accepted,
 * and a new instance starts with all six null.
 */
namespace Solridex.InScribe.ViewModels
{
    public class SearchSettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null here is a separate state from false: the setter treats null to false as a change
        /// and raises the event.
        /// </summary>
        private bool? _ShowSinglePatientRelatedArtifacts;

        private bool? _ShowSinglePatientForPartialMatch;

        private bool? _AutoLoadFirstAppointment;

        private bool? _ShowSinglePatientArtifactFromAuthorListing;

        /// <summary>
        /// The transcription-level and QA-level variants are stored and notified separately, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private bool? _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel;

        private bool? _SearchForPatientRelatedArtifactsOnLoadAtQALevel;

        /// <summary>
        /// Raised synchronously inside the setter, on whatever thread performed the assignment.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Works on a local copy of the delegate so the null check and the call see the same
        /// handlers, and does nothing when there are none.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler? a = PropertyChanged;
            if (a != null)
            {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public bool? ShowSinglePatientRelatedArtifacts
        {
            get
            {
                return _ShowSinglePatientRelatedArtifacts;
            }

            set
            {
                bool? a = _ShowSinglePatientRelatedArtifacts;
                bool? b = value;
                // Example: true to null fires because HasValue goes from true to false, even
                // though GetValueOrDefault yields a value on each side. False to null fires only
                // through that HasValue test.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ShowSinglePatientRelatedArtifacts = value;
                    OnPropertyChanged("ShowSinglePatientRelatedArtifacts");
                }
            }
        }

        public bool? ShowSinglePatientForPartialMatch
        {
            get
            {
                return _ShowSinglePatientForPartialMatch;
            }

            set
            {
                bool? a = _ShowSinglePatientForPartialMatch;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ShowSinglePatientForPartialMatch = value;
                    OnPropertyChanged("ShowSinglePatientForPartialMatch");
                }
            }
        }

        public bool? AutoLoadFirstAppointment
        {
            get
            {
                return _AutoLoadFirstAppointment;
            }

            set
            {
                bool? a = _AutoLoadFirstAppointment;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _AutoLoadFirstAppointment = value;
                    OnPropertyChanged("AutoLoadFirstAppointment");
                }
            }
        }

        public bool? ShowSinglePatientArtifactFromAuthorListing
        {
            get
            {
                return _ShowSinglePatientArtifactFromAuthorListing;
            }

            set
            {
                bool? a = _ShowSinglePatientArtifactFromAuthorListing;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ShowSinglePatientArtifactFromAuthorListing = value;
                    OnPropertyChanged("ShowSinglePatientArtifactFromAuthorListing");
                }
            }
        }

        public bool? SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel
        {
            get
            {
                return _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel;
            }

            set
            {
                bool? a = _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = value;
                    // The literal must match the property name exactly for listeners that filter
                    // by name. A mismatch would leave them without notice of this change.
                    OnPropertyChanged("SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel");
                }
            }
        }

        public bool? SearchForPatientRelatedArtifactsOnLoadAtQALevel
        {
            get
            {
                return _SearchForPatientRelatedArtifactsOnLoadAtQALevel;
            }

            set
            {
                bool? a = _SearchForPatientRelatedArtifactsOnLoadAtQALevel;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _SearchForPatientRelatedArtifactsOnLoadAtQALevel = value;
                    OnPropertyChanged("SearchForPatientRelatedArtifactsOnLoadAtQALevel");
                }
            }
        }
    }
}
