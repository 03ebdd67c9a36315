/*
 * Holds the bindable state of a foot pedal setup dialog: a done flag, an in-progress flag and a
 * finished flag for each of play, rewind and fast forward, a play-toggle option, a title, the
 * pedal being set up and the resulting settings. Every property setter writes its field and raises
 * PropertyChanged only when the new value differs, so bound views refresh once per real change. No
 * property here derives another. For example, IsConfigurationComplete is never computed from the
 * three configured flags, so the code driving the dialog must set each flag itself, in whatever
 * order it needs.
 */
using System.ComponentModel;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.FootPedals
{
    public class FootPedalConfigurationViewModel : INotifyPropertyChanged, ICanBeDone
    {
        #region Fields

        /// <summary>
        /// Backing fields start at the type defaults: every flag is false and the three references
        /// are null until a caller assigns them.
        /// </summary>
        private bool _IsDone;
        private bool _IsPlayConfiguring;
        private bool _IsRewindConfiguring;
        private bool _IsFastForwardConfiguring;
        private bool _IsPlayConfigured;
        private bool _IsRewindConfigured;
        private bool _IsFastForwardConfigured;
        private bool _IsConfigurationComplete;
        private bool _UseToggleForPlay;
        private FootPedalSettings _Result;
        private string _Title;
        private FootPedalViewModel _FootPedal;

        #endregion Fields

        #region Properties

        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                // Comparing before assigning skips the event when a binding writes back the same
                // value, so setting true twice raises IsDone only once.
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        public bool IsPlayConfiguring
        {
            get { return _IsPlayConfiguring; }
            set
            {
                if (_IsPlayConfiguring != value)
                {
                    _IsPlayConfiguring = value;
                    OnPropertyChanged("IsPlayConfiguring");
                }
            }
        }

        public bool IsRewindConfiguring
        {
            get { return _IsRewindConfiguring; }
            set
            {
                if (_IsRewindConfiguring != value)
                {
                    _IsRewindConfiguring = value;
                    OnPropertyChanged("IsRewindConfiguring");
                }
            }
        }

        public bool IsFastForwardConfiguring
        {
            get { return _IsFastForwardConfiguring; }
            set
            {
                if (_IsFastForwardConfiguring != value)
                {
                    _IsFastForwardConfiguring = value;
                    OnPropertyChanged("IsFastForwardConfiguring");
                }
            }
        }

        public bool IsPlayConfigured
        {
            get { return _IsPlayConfigured; }
            set
            {
                if (_IsPlayConfigured != value)
                {
                    _IsPlayConfigured = value;
                    OnPropertyChanged("IsPlayConfigured");
                }
            }
        }

        public bool IsRewindConfigured
        {
            get { return _IsRewindConfigured; }
            set
            {
                if (_IsRewindConfigured != value)
                {
                    _IsRewindConfigured = value;
                    OnPropertyChanged("IsRewindConfigured");
                }
            }
        }

        public bool IsFastForwardConfigured
        {
            get { return _IsFastForwardConfigured; }
            set
            {
                if (_IsFastForwardConfigured != value)
                {
                    _IsFastForwardConfigured = value;
                    OnPropertyChanged("IsFastForwardConfigured");
                }
            }
        }

        public bool IsConfigurationComplete
        {
            get { return _IsConfigurationComplete; }
            set
            {
                if (_IsConfigurationComplete != value)
                {
                    _IsConfigurationComplete = value;
                    OnPropertyChanged("IsConfigurationComplete");
                }
            }
        }

        public bool UseToggleForPlay
        {
            get { return _UseToggleForPlay; }
            set
            {
                if (_UseToggleForPlay != value)
                {
                    _UseToggleForPlay = value;
                    OnPropertyChanged("UseToggleForPlay");
                }
            }
        }

        public FootPedalSettings Result
        {
            get { return _Result; }
            set
            {
                // The check is by reference, not by value. Assigning a new FootPedalSettings
                // instance with identical contents still raises Result, while changing members of
                // the instance already held raises nothing here.
                if (!ReferenceEquals(_Result, value))
                {
                    _Result = value;
                    OnPropertyChanged("Result");
                }
            }
        }

        public string Title
        {
            get { return _Title; }
            set
            {
                // Strings are compared by value, so assigning a new string with the same text
                // raises no event, while going from null to an empty string counts as a change.
                if (_Title != value)
                {
                    _Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public FootPedalViewModel FootPedal
        {
            get { return _FootPedal; }
            set
            {
                if (!ReferenceEquals(_FootPedal, value))
                {
                    _FootPedal = value;
                    OnPropertyChanged("FootPedal");
                }
            }
        }

        #endregion Properties

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Private Methods

        /// <summary>
        /// Raises PropertyChanged with the given name. Listeners match on that exact text, so each
        /// setter passes its own property's name.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a listener that unsubscribes on another
            // thread between the null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
