/*
 * Holds the position, size and maximized state of a window as nullable values that a UI can bind
 * to and be notified about. Each setter compares the new value with the stored one. Only when they
 * differ does it store the value and then raise PropertyChanged with the property's name, so
 * listeners that read the property back see the new value. All five values start as null until
 * something assigns them. No range or consistency check links width, height and position.
 */
namespace Solridex.InScribe.ViewModels
{
    public class PreviewTranscriptionSettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private double? _Left;

        private double? _Top;

        private double? _Height;

        private double? _Width;

        private bool? _IsMaximized;

        /// <summary>
        /// Copies the event delegate to a local before testing it, so a handler removed on another
        /// thread between the null check and the call cannot turn the call into a null dereference.
        /// With no subscribers the method does nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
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
                // Two values count as equal only when both HasValue and the underlying value
                // match. Going from null to 0 raises the event because HasValue differs, while 0
                // to 0 does not. The single & evaluates both comparisons.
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
                // Example: a width of 0.0 replaced by -0.0 raises nothing, because the two doubles
                // compare equal.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        public bool? IsMaximized
        {
            get
            {
                return _IsMaximized;
            }

            set
            {
                bool? a = _IsMaximized;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _IsMaximized = value;
                    OnPropertyChanged("IsMaximized");
                }
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    }
}
