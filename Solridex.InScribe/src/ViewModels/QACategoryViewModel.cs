/*
 * Adds an active flag and a sort position to a node of the rating tree, reusing the base class's
 * identifier, name, parent link, selection and expansion flags, and child list. Both setters call
 * the base's protected OnPropertyChanged, so their notifications arrive through the same
 * PropertyChanged event as the base properties.
 */
namespace Solridex.InScribe.ViewModels
{
    public class QACategoryViewModel : QARatingTreeViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        private bool? _IsActive;

        private int? _SortOrder;

        /// <summary>
        /// The base constructor runs first and sets up selection, expansion and Items. This body
        /// then moves IsActive from null to true, raising IsActive before any outside handler can
        /// be attached. SortOrder stays null.
        /// </summary>
        public QACategoryViewModel()
        {
            IsActive = true;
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
                // Example: SortOrder null to 0 fires through the HasValue test, 3 to 3 is silent,
                // and negative values are taken as they are.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _SortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
    }
}
