/*
 * Carries character and line tallies for a transcription, plus the options that shape them, as
 * independent bindable values. Each setter stores a new value only when it differs from the field,
 * then raises PropertyChanged with the matching name through OnPropertyChanged. No setter reads or
 * updates another, so totals are never recomputed from their parts. Whoever fills the model sets
 * every count itself, and a binding sees each change as a separate event, in the order the caller
 * assigns them.
 */
namespace Solridex.InScribe.ViewModels
{
    using System.ComponentModel;

    using Solridex.Core.Extensions;

    public class TranscriptionCountsViewModel : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// All counts default to zero and accept any int, negative values included, since the
        /// setters do no range checks.
        /// </summary>
        private int _TotalCharacters;
        private int _QTCharacters;
        private int _TemplateQTCharacters;
        private int _AutoTextCharacters;
        private int _StandardCharacters;
        private int _TotalLines;
        private int _StandardLines;
        private int _QTLines;
        /// <summary>
        /// Null is a distinct state from zero: with int? comparison, moving from null to 0 counts
        /// as a change and raises CharactersPerLine, while 0 to 0 does not.
        /// </summary>
        private int? _CharactersPerLine;
        /// <summary>
        /// A three-state flag, unlike UseQT and UseVisibleCharacters; the field starts as null, so
        /// assigning false on a fresh instance counts as a change and raises UseAAMT.
        /// </summary>
        private bool? _UseAAMT;
        /// <summary>
        /// Plain bools default to false, so assigning false to a fresh instance raises nothing.
        /// </summary>
        private bool _UseQT;
        private bool _UseVisibleCharacters;
        #endregion

        #region Properties
        public int TotalCharacters
        {
            get
            {
                return this._TotalCharacters;
            }
            set
            {
                if (this._TotalCharacters != value)
                {
                    this._TotalCharacters = value;
                    // The string passed here must match the property name exactly, because
                    // bindings match on it; a renamed property with a stale string would leave the
                    // UI unaware of changes.
                    this.OnPropertyChanged("TotalCharacters");
                }
            }
        }

        public int QTCharacters
        {
            get
            {
                return this._QTCharacters;
            }
            set
            {
                if (this._QTCharacters != value)
                {
                    this._QTCharacters = value;
                    this.OnPropertyChanged("QTCharacters");
                }
            }
        }

        public int TemplateQTCharacters
        {
            get
            {
                return this._TemplateQTCharacters;
            }
            set
            {
                if (this._TemplateQTCharacters != value)
                {
                    this._TemplateQTCharacters = value;
                    this.OnPropertyChanged("TemplateQTCharacters");
                }
            }
        }

        public int AutoTextCharacters
        {
            get
            {
                return this._AutoTextCharacters;
            }
            set
            {
                if (this._AutoTextCharacters != value)
                {
                    this._AutoTextCharacters = value;
                    this.OnPropertyChanged("AutoTextCharacters");
                }
            }
        }

        public int StandardCharacters
        {
            get
            {
                return this._StandardCharacters;
            }
            set
            {
                if (this._StandardCharacters != value)
                {
                    this._StandardCharacters = value;
                    this.OnPropertyChanged("StandardCharacters");
                }
            }
        }

        public int TotalLines
        {
            get
            {
                return this._TotalLines;
            }
            set
            {
                if (this._TotalLines != value)
                {
                    this._TotalLines = value;
                    this.OnPropertyChanged("TotalLines");
                }
            }
        }

        public int StandardLines
        {
            get
            {
                return this._StandardLines;
            }
            set
            {
                if (this._StandardLines != value)
                {
                    this._StandardLines = value;
                    this.OnPropertyChanged("StandardLines");
                }
            }
        }

        public int QTLines
        {
            get
            {
                return this._QTLines;
            }
            set
            {
                if (this._QTLines != value)
                {
                    this._QTLines = value;
                    this.OnPropertyChanged("QTLines");
                }
            }
        }

        public int? CharactersPerLine
        {
            get
            {
                return this._CharactersPerLine;
            }
            set
            {
                if (this._CharactersPerLine != value)
                {
                    this._CharactersPerLine = value;
                    this.OnPropertyChanged("CharactersPerLine");
                }
            }
        }

        public bool? UseAAMT
        {
            get
            {
                return this._UseAAMT;
            }
            set
            {
                if (this._UseAAMT != value)
                {
                    this._UseAAMT = value;
                    this.OnPropertyChanged("UseAAMT");
                }
            }
        }

        public bool UseQT
        {
            get
            {
                return this._UseQT;
            }
            set
            {
                if (this._UseQT != value)
                {
                    this._UseQT = value;
                    this.OnPropertyChanged("UseQT");
                }
            }
        }

        public bool UseVisibleCharacters
        {
            get
            {
                return this._UseVisibleCharacters;
            }
            set
            {
                if (this._UseVisibleCharacters != value)
                {
                    this._UseVisibleCharacters = value;
                    this.OnPropertyChanged("UseVisibleCharacters");
                }
            }
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion
        #region Methods
        /// <summary>
        /// Copies the event delegate into a local first, so a handler unsubscribing on another
        /// thread between the null check and the call cannot turn the invocation into a null
        /// dereference. Handlers run synchronously on the setter's thread after the field is
        /// stored, so they read the new value.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = this.PropertyChanged;

            handler?.Invoke(this, 
                new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
