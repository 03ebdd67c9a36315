/*
 * Holds the state of a transcription preview window for data binding: the preview address and
 * content, the preview type, flags for loading, refreshing, printing and display options, a status
 * message and a refresh command. Each setter stores the new value and raises PropertyChanged with
 * that property's name, but only when the value differs from the stored one, so listeners get no
 * repeated notifications. The class contains no loading, refreshing or printing logic of its own.
 * Other code sets these flags, fills in the content and supplies RefreshPreviewCommand, and
 * listeners learn of each change through the event.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.TranscriptionPreview
{
    public class TranscriptionPreviewViewModel : INotifyPropertyChanged, ICanBeDone
    {
        private bool _IsDone;
        public bool IsDone
        {
            get => this._IsDone;
            set 
            { 
                // Because of this guard, assigning the value already held raises nothing: true to
                // true stays silent, while false to true raises one IsDone notification.
                if (_IsDone != value)
                {
                    _IsDone = value;
                    // The name is a string literal and must match the property name exactly, or a
                    // listener filtering by property name will not see the change.
                    this.OnPropertyChanged("IsDone");
                }
            }
        }

        private Uri _Address;
        public Uri Address
        {
            get => this._Address;
            set 
            { 
                // Uri overloads the equality operators to compare by value, so assigning a new Uri
                // object built from the same address raises no event.
                if (_Address != value)
                {
                    _Address = value;
                    this.OnPropertyChanged("Address");
                }
            }
        }

        private string _Content;
        public string Content
        {
            get => this._Content;
            set 
            { 
                // Strings compare by value here: going from null to an empty string counts as a
                // change and notifies, while assigning identical text does not.
                if (_Content != value)
                {
                    _Content = value;
                    this.OnPropertyChanged("Content");
                }
            }
        }

        private bool _ViewWithTemplate;
        public bool ViewWithTemplate
        {
            get => this._ViewWithTemplate;
            set 
            { 
                if (_ViewWithTemplate != value)
                {
                    _ViewWithTemplate = value;
                    this.OnPropertyChanged("ViewWithTemplate");
                }
            }
        }

        private bool _IsLoading;
        public bool IsLoading
        {
            get => this._IsLoading;
            set 
            { 
                if (_IsLoading != value)
                {
                    _IsLoading = value;
                    this.OnPropertyChanged("IsLoading");
                }
            }
        }

        private string _StatusMessage;
        public string StatusMessage
        {
            get => this._StatusMessage;
            set 
            { 
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    this.OnPropertyChanged("StatusMessage");
                }
            }
        }

        private ICommand _RefreshPreviewCommand;
        public ICommand RefreshPreviewCommand
        {
            get => this._RefreshPreviewCommand;
            set 
            { 
                // ICommand is an interface without equality operators, so this compares
                // references, and only a different command instance triggers a notification.
                if (_RefreshPreviewCommand != value)
                {
                    _RefreshPreviewCommand = value;
                    this.OnPropertyChanged("RefreshPreviewCommand");
                }
            }
        }

        private bool _ViewInNewWindow;
        public bool ViewInNewWindow
        {
            get => this._ViewInNewWindow;
            set 
            { 
                if (_ViewInNewWindow != value)
                {
                    _ViewInNewWindow = value;
                    this.OnPropertyChanged("ViewInNewWindow");
                }
            }
        }

        private bool _CanPrint;
        public bool CanPrint
        {
            get => this._CanPrint;
            set
            {
                if (_CanPrint != value)
                {
                    _CanPrint = value;
                    this.OnPropertyChanged("CanPrint");
                }
            }
        }

        private TranscriptionPreviewType _PreviewType;
        public TranscriptionPreviewType PreviewType
        {
            get => this._PreviewType;
            set
            {
                if (_PreviewType != value)
                {
                    _PreviewType = value;
                    this.OnPropertyChanged("PreviewType");
                }
            }
        }

        private bool _IsContentRefreshing;
        public bool IsContentRefreshing
        {
            get => this._IsContentRefreshing;
            set
            {
                if (_IsContentRefreshing != value)
                {
                    _IsContentRefreshing = value;
                    this.OnPropertyChanged("IsContentRefreshing");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter in this class routes through this single helper, so each change produces
        /// exactly one event carrying one property name.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null check so that a handler removed on
            // another thread between the check and the call cannot lead to invoking null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
