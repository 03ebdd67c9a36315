/*
 * Extends the rating tree node with the fields of a single rating: the owning category identifier,
 * sort position, active flag, a decimal point value and a shortcut string. Its setters share the
 * base's OnPropertyChanged, so one PropertyChanged event carries both base and derived changes,
 * and the base defaults for selection, expansion and children apply here as well.
 */
using System;

namespace Solridex.InScribe.ViewModels
{
    public class QARatingViewModel : QARatingTreeViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        private Uri? _CategoryId;

        private int? _SortOrder;

        private bool? _IsActive;

        private decimal? _Points;

        private string? _Shortcut;

        /// <summary>
        /// The base constructor runs first. IsActive then goes from null to true, so a new rating
        /// starts active while CategoryId, SortOrder, Points and Shortcut remain null.
        /// </summary>
        public QARatingViewModel()
        {
            IsActive = true;
        }

        public Uri? CategoryId
        {
            get
            {
                return _CategoryId;
            }

            set
            {
                // Uri's equality operator compares addresses, so a fresh Uri instance for the same
                // address raises nothing.
                if (_CategoryId != value)
                {
                    _CategoryId = value;
                    OnPropertyChanged("CategoryId");
                }
            }
        }

        public int? SortOrder
        {
            get
            {
                return _SortOrder;
            }

            set
            {
                int? a = _SortOrder;
                int? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _SortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }

        public bool? IsActive
        {
            get
            {
                return _IsActive;
            }

            set
            {
                bool? a = _IsActive;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _IsActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        public decimal? Points
        {
            get
            {
                return _Points;
            }

            set
            {
                decimal? a = _Points;
                decimal? b = value;
                // Decimal equality ignores scale, so changing Points from 1.0m to 1.00m raises
                // nothing, whereas null to 0m fires through the HasValue test.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Points = value;
                    OnPropertyChanged("Points");
                }
            }
        }

        public string? Shortcut
        {
            get
            {
                return _Shortcut;
            }

            set
            {
                // Comparison is ordinal by contents, so a change of letter case alone, such as "a"
                // to "A", counts as a change.
                if (_Shortcut != value)
                {
                    _Shortcut = value;
                    OnPropertyChanged("Shortcut");
                }
            }
        }
    }
}
