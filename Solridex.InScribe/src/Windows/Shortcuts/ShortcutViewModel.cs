using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Shortcuts
{
    /// <summary>
    /// One shortcut as the settings and the key tooltips show it: its key gesture, the label of its
    /// action, and whether the user picked it as a favourite.
    /// </summary>
    public class ShortcutViewModel : INotifyPropertyChanged
    {
        private KeyGesture _Key;
        private string _Display;
        private bool _IsSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public KeyGesture Key
        {
            get => _Key;
            set
            {
                if (!Equals(_Key, value))
                {
                    _Key = value;
                    OnPropertyChanged(nameof(Key));
                }
            }
        }

        public string Display
        {
            get => _Display;
            set
            {
                if (_Display != value)
                {
                    _Display = value;
                    OnPropertyChanged(nameof(Display));
                }
            }
        }

        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
