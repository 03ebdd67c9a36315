/*
 * Keeps a pedal's id, name and device, and raises PropertyChanged with the property's name only
 * when a setter receives a value different from the one it already holds.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// A foot pedal device as the pedal windows list it: its id and name, and the device itself.
    /// </summary>
    public partial class FootPedalViewModel : INotifyPropertyChanged
    {
        private string _Id;
        private string _Name;
        private Solridex.FootPedals.Device _Device;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id
        {
            get => _Id;
            set
            {
                // String != compares by value, so assigning an equal string from another instance
                // raises nothing.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public string Name
        {
            get => _Name;
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public Solridex.FootPedals.Device Device
        {
            get => _Device;
            set
            {
                // Compared by reference: a new Device object with the same content still raises
                // Device, while reassigning the same object does not.
                if (!ReferenceEquals(_Device, value))
                {
                    _Device = value;
                    OnPropertyChanged(nameof(Device));
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
