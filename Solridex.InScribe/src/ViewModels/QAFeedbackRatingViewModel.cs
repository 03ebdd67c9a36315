/*
 * Extends the rating tree node with the data of one feedback entry: category and rating
 * identifiers, free-text notes, a time span and an error marker. It overrides the base
 * notification hook so that every change to Notes is followed by recomputing HasNotes. The base
 * raises the Notes event first, then the HasNotes assignment raises its own event if the result
 * differs.
 */
using System;

namespace Solridex.InScribe.ViewModels
{
    public class QAFeedbackRatingViewModel : QARatingTreeViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        private Uri? _CategoryId;

        private Uri? _RatingId;

        private string? _Notes;

        private bool? _HasNotes;

        private TimeSpan? _DictationTime;

        private string? _ErrorMarker;

        public QAFeedbackRatingViewModel()
        {
        }

        public Uri? CategoryId
        {
            get
            {
                return _CategoryId;
            }

            set
            {
                // Uses Uri's equality operator rather than reference identity, so assigning a
                // separate Uri instance for the same address does not raise the event.
                if (_CategoryId != value)
                {
                    _CategoryId = value;
                    OnPropertyChanged("CategoryId");
                }
            }
        }

        public Uri? RatingId
        {
            get
            {
                return _RatingId;
            }

            set
            {
                if (_RatingId != value)
                {
                    _RatingId = value;
                    OnPropertyChanged("RatingId");
                }
            }
        }

        public string? Notes
        {
            get
            {
                return _Notes;
            }

            set
            {
                // String inequality compares contents ordinally, so null to the empty string
                // counts as a change.
                if (_Notes != value)
                {
                    _Notes = value;
                    OnPropertyChanged("Notes");
                }
            }
        }

        public bool? HasNotes
        {
            get
            {
                return _HasNotes;
            }

            set
            {
                bool? a = _HasNotes;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _HasNotes = value;
                    OnPropertyChanged("HasNotes");
                }
            }
        }

        public TimeSpan? DictationTime
        {
            get
            {
                return _DictationTime;
            }

            set
            {
                TimeSpan? a = _DictationTime;
                TimeSpan? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _DictationTime = value;
                    OnPropertyChanged("DictationTime");
                }
            }
        }

        public string? ErrorMarker
        {
            get
            {
                return _ErrorMarker;
            }

            set
            {
                if (_ErrorMarker != value)
                {
                    _ErrorMarker = value;
                    OnPropertyChanged("ErrorMarker");
                }
            }
        }

        /// <summary>
        /// Runs for every property, including those raised while the base constructor sets its
        /// defaults. Only the exact name Notes triggers the extra step. The HasNotes change passes
        /// back through here too, but its name does not match, so it goes no deeper.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (string.Equals(propertyName, "Notes"))
            {
                // Null or whitespace-only notes give false. For example, Notes set to two spaces
                // makes HasNotes false, and Notes set to "ok" makes it true. HasNotes stays null
                // until Notes first changes, and a value assigned to HasNotes directly is
                // overwritten on the next Notes change.
                HasNotes = !string.IsNullOrWhiteSpace(Notes);
            }
        }
    }
}
