/*
 * Groups nullable settings, namely a QAPromptBehavior value, eight on/off flags and a count of
 * seconds, as properties that raise PropertyChanged when changed. Each setter compares the
 * incoming nullable value with its field and, only on a change, stores it and raises the event
 * with the property's name. All fields begin null, so a fresh instance reports every setting as
 * unset rather than as false or zero. No property reads or adjusts another, so any combination is
 * accepted.
 */
namespace Solridex.InScribe.ViewModels
{
    public class PromptSettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds a nullable QAPromptBehavior. Its setter runs the same HasValue-plus-value
        /// comparison as the bool fields, so an unset value and one holding the type's default are
        /// still told apart.
        /// </summary>
        private QAPromptBehavior? _MarkForQA;

        private bool? _MarkForQAForCommentsOrCommentTags;

        private bool? _UnselectedJobRemovedFromPool;

        private bool? _ShowShutdownConfirmation;

        private bool? _HighPriorityJobRecieved;

        private bool? _QueueIsEmptyAndNewWorkExists;

        private bool? _AuthorFieldChanged;

        private bool? _AppointmentDateAfterDictationDate;

        private bool? _DictationNotFinishedPlaying;

        /// <summary>
        /// Stored separately from DictationNotFinishedPlaying. Nothing in this class requires that
        /// flag to be true before the seconds are set, or clears the seconds when the flag goes
        /// false.
        /// </summary>
        private int? _DictationNotFinishedPlayingTimeInSeconds;

        /// <summary>
        /// Raised synchronously from within each setter, after the field has been written.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Takes a local copy of the delegate so that a subscriber removed between the null test
        /// and the call cannot cause a null dereference. Nothing is raised when there are no
        /// subscribers.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler? a = PropertyChanged;
            if (a != null)
            {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public QAPromptBehavior? MarkForQA
        {
            get
            {
                return _MarkForQA;
            }

            set
            {
                QAPromptBehavior? a = _MarkForQA;
                QAPromptBehavior? b = value;
                // GetValueOrDefault yields the type's default for null, so on its own it could not
                // tell null from that default. The HasValue comparison supplies the difference,
                // and the event fires when either part differs.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _MarkForQA = value;
                    OnPropertyChanged("MarkForQA");
                }
            }
        }

        public bool? MarkForQAForCommentsOrCommentTags
        {
            get
            {
                return _MarkForQAForCommentsOrCommentTags;
            }

            set
            {
                bool? a = _MarkForQAForCommentsOrCommentTags;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _MarkForQAForCommentsOrCommentTags = value;
                    OnPropertyChanged("MarkForQAForCommentsOrCommentTags");
                }
            }
        }

        public bool? UnselectedJobRemovedFromPool
        {
            get
            {
                return _UnselectedJobRemovedFromPool;
            }

            set
            {
                bool? a = _UnselectedJobRemovedFromPool;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _UnselectedJobRemovedFromPool = value;
                    OnPropertyChanged("UnselectedJobRemovedFromPool");
                }
            }
        }

        public bool? ShowShutdownConfirmation
        {
            get
            {
                return _ShowShutdownConfirmation;
            }

            set
            {
                bool? a = _ShowShutdownConfirmation;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ShowShutdownConfirmation = value;
                    OnPropertyChanged("ShowShutdownConfirmation");
                }
            }
        }

        public bool? HighPriorityJobRecieved
        {
            get
            {
                return _HighPriorityJobRecieved;
            }

            set
            {
                bool? a = _HighPriorityJobRecieved;
                bool? b = value;
                // Same three-state rule as the other flags: null to false fires, false to false is
                // silent.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _HighPriorityJobRecieved = value;
                    OnPropertyChanged("HighPriorityJobRecieved");
                }
            }
        }

        public bool? QueueIsEmptyAndNewWorkExists
        {
            get
            {
                return _QueueIsEmptyAndNewWorkExists;
            }

            set
            {
                bool? a = _QueueIsEmptyAndNewWorkExists;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _QueueIsEmptyAndNewWorkExists = value;
                    OnPropertyChanged("QueueIsEmptyAndNewWorkExists");
                }
            }
        }

        public bool? AuthorFieldChanged
        {
            get
            {
                return _AuthorFieldChanged;
            }

            set
            {
                bool? a = _AuthorFieldChanged;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _AuthorFieldChanged = value;
                    OnPropertyChanged("AuthorFieldChanged");
                }
            }
        }

        public bool? AppointmentDateAfterDictationDate
        {
            get
            {
                return _AppointmentDateAfterDictationDate;
            }

            set
            {
                bool? a = _AppointmentDateAfterDictationDate;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _AppointmentDateAfterDictationDate = value;
                    OnPropertyChanged("AppointmentDateAfterDictationDate");
                }
            }
        }

        public bool? DictationNotFinishedPlaying
        {
            get
            {
                return _DictationNotFinishedPlaying;
            }

            set
            {
                bool? a = _DictationNotFinishedPlaying;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _DictationNotFinishedPlaying = value;
                    OnPropertyChanged("DictationNotFinishedPlaying");
                }
            }
        }

        public int? DictationNotFinishedPlayingTimeInSeconds
        {
            get
            {
                return _DictationNotFinishedPlayingTimeInSeconds;
            }

            set
            {
                int? a = _DictationNotFinishedPlayingTimeInSeconds;
                int? b = value;
                // Any int is accepted, including zero and negatives, since no range is enforced.
                // Example: 0 to null fires only through the HasValue test, because
                // GetValueOrDefault turns null into 0 and the values then match. 30 to 30 is
                // silent.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _DictationNotFinishedPlayingTimeInSeconds = value;
                    OnPropertyChanged("DictationNotFinishedPlayingTimeInSeconds");
                }
            }
        }
    }
}
