/*
 * Holds the state of an upgrade window for data binding: the current and latest version strings,
 * the result of a version check, an upgrade message and URL, an option to hide available upgrades
 * and an upgrade command. The setters follow one pattern: store the value and raise
 * PropertyChanged with the property name only when it differs from the stored value. No version
 * comparison or upgrade happens here; other code fills these properties and supplies
 * UpgradeCommand, and listeners react to the events.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Versions
{
    public class UpgradeViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private bool _IsDone;
        public bool IsDone
        {
            get => this._IsDone;
            set 
            { 
                if (_IsDone != value)
                {
                    _IsDone = value;
                    this.OnPropertyChanged("IsDone");
                }
            }
        }

        private string _CurrentVersion;
        public string CurrentVersion
        {
            get => this._CurrentVersion;
            set 
            { 
                // Versions are plain strings compared by value, so setting the same text again
                // raises nothing, while null versus empty counts as a change.
                if (_CurrentVersion != value)
                {
                    _CurrentVersion = value;
                    this.OnPropertyChanged("CurrentVersion");
                }
            }
        }

        private string _LatestVersion;
        public string LatestVersion
        {
            get => this._LatestVersion;
            set 
            { 
                if (_LatestVersion != value)
                {
                    _LatestVersion = value;
                    this.OnPropertyChanged("LatestVersion");
                }
            }
        }

        private bool _HideAvailableUpgrades;
        public bool HideAvailableUpgrades
        {
            get => this._HideAvailableUpgrades;
            set 
            { 
                if (_HideAvailableUpgrades != value)
                {
                    _HideAvailableUpgrades = value;
                    this.OnPropertyChanged("HideAvailableUpgrades");
                }
            }
        }

        private string _UpgradeMessage;
        public string UpgradeMessage
        {
            get => this._UpgradeMessage;
            set 
            { 
                if (_UpgradeMessage != value)
                {
                    _UpgradeMessage = value;
                    this.OnPropertyChanged("UpgradeMessage");
                }
            }
        }
        
        private Uri _UpgradeURL;
        public Uri UpgradeURL
        {
            get => this._UpgradeURL;
            set 
            { 
                // Uri equality compares by value, so assigning an equal address built as a new
                // object does not notify.
                if (_UpgradeURL != value)
                {
                    _UpgradeURL = value;
                    this.OnPropertyChanged("UpgradeURL");
                }
            }
        }

        private VersionCheckResult _Result;

        public VersionCheckResult Result
        {
            get => this._Result;
            set 
            { 
                // Whether two results count as equal depends on how VersionCheckResult defines
                // inequality, and only a result that compares unequal notifies.
                if (_Result != value)
                {
                    _Result = value;
                    this.OnPropertyChanged("Result");
                }
            }
        }

        private ICommand _UpgradeCommand;
        public ICommand UpgradeCommand
        {
            get => this._UpgradeCommand;
            set 
            { 
                // This compares references, so only a different command instance raises
                // UpgradeCommand.
                if (_UpgradeCommand != value)
                {
                    _UpgradeCommand = value;
                    this.OnPropertyChanged("UpgradeCommand");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a concurrent unsubscribe between the null check and
            // the call from causing a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
