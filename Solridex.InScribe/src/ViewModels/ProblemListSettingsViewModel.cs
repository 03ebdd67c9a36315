/*
 * Carries two nullable on/off options as properties that notify listeners when they change. Each
 * setter stores a value and raises PropertyChanged only if the value or its null-ness differs from
 * the field, so assigning the same value again is silent.
 */
namespace Solridex.InScribe.ViewModels
{
    public class ProblemListSettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private bool? _AutomaticallyInvalidate;

        private bool? _AutomaticallySpellCheck;

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// When nobody has subscribed, the copied delegate is null and the new value is stored
        /// without any notice.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler? a = PropertyChanged;
            if (a != null)
            {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public bool? AutomaticallyInvalidate
        {
            get
            {
                return _AutomaticallyInvalidate;
            }

            set
            {
                bool? a = _AutomaticallyInvalidate;
                bool? b = value;
                // Example: going from null to true fires the event because HasValue differs.
                // Setting true again compares true with true and equal HasValue, so nothing fires.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _AutomaticallyInvalidate = value;
                    OnPropertyChanged("AutomaticallyInvalidate");
                }
            }
        }

        public bool? AutomaticallySpellCheck
        {
            get
            {
                return _AutomaticallySpellCheck;
            }

            set
            {
                bool? a = _AutomaticallySpellCheck;
                bool? b = value;
                // Setting this option never touches AutomaticallyInvalidate; the two are stored
                // and notified independently.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _AutomaticallySpellCheck = value;
                    OnPropertyChanged("AutomaticallySpellCheck");
                }
            }
        }
    }
}
