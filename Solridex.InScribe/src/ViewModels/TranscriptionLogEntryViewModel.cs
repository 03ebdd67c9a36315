/*
 * Represents one row of a transcription log: line counts, price and rate, and descriptive text
 * about the job, author and patient. Each is a property that raises PropertyChanged when its
 * stored value actually changes. The raising helper is declared before the fields but works as
 * elsewhere: every setter compares, stores, then calls it with its own name. Nothing here derives
 * ActualLines, DocumentPrice or any other value from the rest, so a caller filling the row sets
 * each one.
 */
namespace Solridex.InScribe.ViewModels
{
    using System.ComponentModel;

    using Solridex.Core.Extensions;

    public class TranscriptionLogEntryViewModel : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion
        /// <summary>
        /// Takes a local copy of the delegate so the null check and the call see the same
        /// subscriber list even if handlers are removed concurrently; with no subscribers it does
        /// nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = this.PropertyChanged;

            handler?.Invoke(this, 
                new PropertyChangedEventArgs(propertyName));
        }

        #region Fields
        /// <summary>
        /// The four line counts default to zero and are never checked for range or for consistency
        /// with each other.
        /// </summary>
        private int _Lines;
        private int _QTLines;
        private int _ShadowScribeLines;
        private int _ActualLines;
        /// <summary>
        /// Decimal fields compare by numeric value, so assigning 1.00 when 1.0 is stored counts as
        /// no change: no event is raised and the stored value keeps its original scale.
        /// </summary>
        private decimal _DocumentPrice;
        /// <summary>
        /// These non-nullable strings start as null until first set; string comparison is ordinal
        /// and value-based, so assigning an equal string built elsewhere raises nothing.
        /// </summary>
        private string _Author;
        private string _DocumentType;
        private string _Location;
        private string _PatientId;
        private string _PatientName;
        private string _ReceiptCode;
        /// <summary>
        /// Null here is a distinct value: moving from null to any id, 0 included, raises
        /// TranscriptionId.
        /// </summary>
        private int? _TranscriptionId;
        /// <summary>
        /// Three states; a fresh instance holds null, so assigning false raises IsStat.
        /// </summary>
        private bool? _IsStat;
        private decimal _TemplateRate;
        /// <summary>
        /// Declared nullable, so null is an expected value; setting null on a fresh instance raises
        /// nothing because the field already starts as null.
        /// </summary>
        private string? _Client;
        private string? _JobType;
        /// <summary>
        /// Kept as text rather than a number, so the setter does no parsing and any string is
        /// stored as given; null and an empty string count as different values.
        /// </summary>
        private string? _DictationMinutes;
        #endregion

        #region Properties
        public int Lines
        {
            get
            {
                return this._Lines;
            }
            set
            {
                if (this._Lines != value)
                {
                    this._Lines = value;
                    // Each name string must equal its property's name, since bindings filter
                    // events by that text.
                    this.OnPropertyChanged("Lines");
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

        public int ShadowScribeLines
        {
            get
            {
                return this._ShadowScribeLines;
            }
            set
            {
                if (this._ShadowScribeLines != value)
                {
                    this._ShadowScribeLines = value;
                    this.OnPropertyChanged("ShadowScribeLines");
                }
            }
        }

        public int ActualLines
        {
            get
            {
                return this._ActualLines;
            }
            set
            {
                if (this._ActualLines != value)
                {
                    this._ActualLines = value;
                    this.OnPropertyChanged("ActualLines");
                }
            }
        }

        public decimal DocumentPrice
        {
            get
            {
                return this._DocumentPrice;
            }
            set
            {
                if (this._DocumentPrice != value)
                {
                    this._DocumentPrice = value;
                    this.OnPropertyChanged("DocumentPrice");
                }
            }
        }

        public string Author
        {
            get
            {
                return this._Author;
            }
            set
            {
                if (this._Author != value)
                {
                    this._Author = value;
                    this.OnPropertyChanged("Author");
                }
            }
        }

        public string DocumentType
        {
            get
            {
                return this._DocumentType;
            }
            set
            {
                if (this._DocumentType != value)
                {
                    this._DocumentType = value;
                    this.OnPropertyChanged("DocumentType");
                }
            }
        }

        public string Location
        {
            get
            {
                return this._Location;
            }
            set
            {
                if (this._Location != value)
                {
                    this._Location = value;
                    this.OnPropertyChanged("Location");
                }
            }
        }

        public string PatientId
        {
            get
            {
                return this._PatientId;
            }
            set
            {
                if (this._PatientId != value)
                {
                    this._PatientId = value;
                    this.OnPropertyChanged("PatientId");
                }
            }
        }

        public string PatientName
        {
            get
            {
                return this._PatientName;
            }
            set
            {
                if (this._PatientName != value)
                {
                    this._PatientName = value;
                    this.OnPropertyChanged("PatientName");
                }
            }
        }

        public string ReceiptCode
        {
            get
            {
                return this._ReceiptCode;
            }
            set
            {
                if (this._ReceiptCode != value)
                {
                    this._ReceiptCode = value;
                    this.OnPropertyChanged("ReceiptCode");
                }
            }
        }

        public int? TranscriptionId
        {
            get
            {
                return this._TranscriptionId;
            }
            set
            {
                if (this._TranscriptionId != value)
                {
                    this._TranscriptionId = value;
                    this.OnPropertyChanged("TranscriptionId");
                }
            }
        }

        public bool? IsStat
        {
            get
            {
                return this._IsStat;
            }
            set
            {
                if (this._IsStat != value)
                {
                    this._IsStat = value;
                    this.OnPropertyChanged("IsStat");
                }
            }
        }

        public decimal TemplateRate
        {
            get
            {
                return this._TemplateRate;
            }
            set
            {
                if (this._TemplateRate != value)
                {
                    this._TemplateRate = value;
                    this.OnPropertyChanged("TemplateRate");
                }
            }
        }

        public string? Client
        {
            get
            {
                return this._Client;
            }
            set
            {
                if (this._Client != value)
                {
                    this._Client = value;
                    this.OnPropertyChanged("Client");
                }
            }
        }

        public string? JobType
        {
            get
            {
                return this._JobType;
            }
            set
            {
                if (this._JobType != value)
                {
                    this._JobType = value;
                    this.OnPropertyChanged("JobType");
                }
            }
        }

        public string? DictationMinutes
        {
            get
            {
                return this._DictationMinutes;
            }
            set
            {
                if (this._DictationMinutes != value)
                {
                    this._DictationMinutes = value;
                    this.OnPropertyChanged("DictationMinutes");
                }
            }
        }
        #endregion
    }
}
