/*
 * Stores a window's position and size as nullable values and its maximized state as a plain bool,
 * exposing each as a property that raises PropertyChanged only when the stored value actually
 * changes. The field is written before the event is raised, so listeners that read the property
 * back see the new value.
 */
namespace Solridex.InScribe.ViewModels
{
    public class QAFeedbackSettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private double? _Left;

        private double? _Top;

        private double? _Height;

        private double? _Width;

        /// <summary>
        /// Unlike the nullable geometry fields, this one cannot be unset: a new instance reports
        /// false.
        /// </summary>
        private bool _IsMaximized;

        private void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate before testing it so an unsubscribe in between cannot null it
            // out; with no subscribers the change is stored silently.
            System.ComponentModel.PropertyChangedEventHandler? a = PropertyChanged;
            if (a != null)
            {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public double? Left
        {
            get
            {
                return _Left;
            }

            set
            {
                double? a = _Left;
                double? b = value;
                // Example: Left null to 0 fires because HasValue differs, while 0.0 to -0.0 is
                // silent because the two doubles compare equal.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Left = value;
                    OnPropertyChanged("Left");
                }
            }
        }

        public double? Top
        {
            get
            {
                return _Top;
            }

            set
            {
                double? a = _Top;
                double? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Top = value;
                    OnPropertyChanged("Top");
                }
            }
        }

        public double? Height
        {
            get
            {
                return _Height;
            }

            set
            {
                double? a = _Height;
                double? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        public double? Width
        {
            get
            {
                return _Width;
            }

            set
            {
                double? a = _Width;
                double? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        public bool IsMaximized
        {
            get
            {
                return _IsMaximized;
            }

            set
            {
                // A plain bool comparison is enough here. Assigning false to a fresh instance
                // raises nothing, because the field already holds false, whereas a null-to-value
                // assignment on the other properties does raise.
                if (_IsMaximized != value)
                {
                    _IsMaximized = value;
                    OnPropertyChanged("IsMaximized");
                }
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    }
}
