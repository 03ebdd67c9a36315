/*
 * Holds the full state of one transcription for display: identifiers, the related author,
 * location, document type and patient objects, dates, flags, five free-form user fields, and links
 * to preview, document, content and dictation resources. Every property is nullable and starts
 * empty. Each setter stores a differing value, then raises PropertyChanged through
 * OnPropertyChanged with its own name. The properties are independent, and the event reports only
 * that a value held on this object changed, not changes inside the related objects it points to.
 */
namespace Solridex.InScribe.ViewModels
{
    using System;
    using System.ComponentModel;

    using Solridex.Core.Extensions;

    public class TranscriptionViewModel: INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Every field starts as null, so a fresh instance shows nothing until the caller assigns
        /// each value.
        /// </summary>
        private int? _TranscriptionId;
        private AuthorViewModel? _Author;
        private LocationViewModel? _Location;
        private DocumentTypeViewModel? _DocumentType;
        /// <summary>
        /// AppointmentDate, DateDictated and DateArchived are independent; no ordering between them
        /// is checked.
        /// </summary>
        private DateTimeOffset? _AppointmentDate;
        private DateTimeOffset? _DateDictated;
        private DateTimeOffset? _DateArchived;
        private bool? _IsArchived;
        private PatientViewModel? _Patient;
        private string? _ReceiptCode;
        private bool? _IsStat;
        private string? _OrderNumber;
        private string? _UserField1;
        private string? _UserField2;
        private string? _UserField3;
        private string? _UserField4;
        private string? _UserField5;
        /// <summary>
        /// Four separate links, each replaced independently; setting one does not clear or rebuild
        /// the others.
        /// </summary>
        private Uri? _PreviewURL;
        private Uri? _DocumentVersionFormatURL;
        private Uri? _ContentVersionFormatURL;
        private Uri? _DictationURL;
        private string? _MediaIconPath;
        #endregion

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the event into a local once so the null check and the invocation act on the same
        /// delegate; subscribers run synchronously before the setter returns, after the new value
        /// is stored.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = this.PropertyChanged;
        
            handler?.Invoke(this, 
                new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null and 0 are distinct: moving from null to 0 raises TranscriptionId, while reassigning
        /// the same number does not.
        /// </summary>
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
                    // Name strings must match the property names exactly, since bindings match
                    // events by that text.
                    this.OnPropertyChanged("TranscriptionId");
                }
            }
        }

        /// <summary>
        /// Compared with the != operator, so replacing the author counts as a change only when that
        /// operator reports the two differ; editing fields inside the same author object raises
        /// nothing here.
        /// </summary>
        public AuthorViewModel? Author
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

        public LocationViewModel? Location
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

        public DocumentTypeViewModel? DocumentType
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

        /// <summary>
        /// DateTimeOffset comparison uses the instant in time, so replacing 12:00 at offset +00:00
        /// with 13:00 at +01:00 counts as no change, raises nothing and keeps the old offset.
        /// </summary>
        public DateTimeOffset? AppointmentDate
        {
            get
            {
                return this._AppointmentDate;
            }
            set
            {
                if (this._AppointmentDate != value)
                {
                    this._AppointmentDate = value;
                    this.OnPropertyChanged("AppointmentDate");
                }
            }
        }

        public DateTimeOffset? DateDictated
        {
            get
            {
                return this._DateDictated;
            }
            set
            {
                if (this._DateDictated != value)
                {
                    this._DateDictated = value;
                    this.OnPropertyChanged("DateDictated");
                }
            }
        }

        public DateTimeOffset? DateArchived
        {
            get
            {
                return this._DateArchived;
            }
            set
            {
                if (this._DateArchived != value)
                {
                    this._DateArchived = value;
                    this.OnPropertyChanged("DateArchived");
                }
            }
        }

        /// <summary>
        /// Independent of DateArchived: setting either one leaves the other as it was.
        /// </summary>
        public bool? IsArchived
        {
            get
            {
                return this._IsArchived;
            }
            set
            {
                if (this._IsArchived != value)
                {
                    this._IsArchived = value;
                    this.OnPropertyChanged("IsArchived");
                }
            }
        }

        public PatientViewModel? Patient
        {
            get
            {
                return this._Patient;
            }
            set
            {
                if (this._Patient != value)
                {
                    this._Patient = value;
                    this.OnPropertyChanged("Patient");
                }
            }
        }

        /// <summary>
        /// Ordinal string comparison decides whether an assignment counts as a change, so going
        /// from "ABC" to "abc" raises the event while an identical string does not.
        /// </summary>
        public string? ReceiptCode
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

        /// <summary>
        /// Three states, null included; a fresh instance holds null, so assigning false raises
        /// IsStat.
        /// </summary>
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

        public string? OrderNumber
        {
            get
            {
                return this._OrderNumber;
            }
            set
            {
                if (this._OrderNumber != value)
                {
                    this._OrderNumber = value;
                    this.OnPropertyChanged("OrderNumber");
                }
            }
        }

        /// <summary>
        /// Five separate free-form strings; any text is stored as given, and null and an empty
        /// string count as different values.
        /// </summary>
        public string? UserField1
        {
            get
            {
                return this._UserField1;
            }
            set
            {
                if (this._UserField1 != value)
                {
                    this._UserField1 = value;
                    this.OnPropertyChanged("UserField1");
                }
            }
        }

        public string? UserField2
        {
            get
            {
                return this._UserField2;
            }
            set
            {
                if (this._UserField2 != value)
                {
                    this._UserField2 = value;
                    this.OnPropertyChanged("UserField2");
                }
            }
        }

        public string? UserField3
        {
            get
            {
                return this._UserField3;
            }
            set
            {
                if (this._UserField3 != value)
                {
                    this._UserField3 = value;
                    this.OnPropertyChanged("UserField3");
                }
            }
        }

        public string? UserField4
        {
            get
            {
                return this._UserField4;
            }
            set
            {
                if (this._UserField4 != value)
                {
                    this._UserField4 = value;
                    this.OnPropertyChanged("UserField4");
                }
            }
        }

        public string? UserField5
        {
            get
            {
                return this._UserField5;
            }
            set
            {
                if (this._UserField5 != value)
                {
                    this._UserField5 = value;
                    this.OnPropertyChanged("UserField5");
                }
            }
        }

        /// <summary>
        /// Uri defines its own equality operator, so two Uri objects built from the same address
        /// compare equal; assigning such a copy raises nothing.
        /// </summary>
        public Uri? PreviewURL
        {
            get
            {
                return this._PreviewURL;
            }
            set
            {
                if (this._PreviewURL != value)
                {
                    this._PreviewURL = value;
                    this.OnPropertyChanged("PreviewURL");
                }
            }
        }

        public Uri? DocumentVersionFormatURL
        {
            get
            {
                return this._DocumentVersionFormatURL;
            }
            set
            {
                if (this._DocumentVersionFormatURL != value)
                {
                    this._DocumentVersionFormatURL = value;
                    this.OnPropertyChanged("DocumentVersionFormatURL");
                }
            }
        }

        public Uri? ContentVersionFormatURL
        {
            get
            {
                return this._ContentVersionFormatURL;
            }
            set
            {
                if (this._ContentVersionFormatURL != value)
                {
                    this._ContentVersionFormatURL = value;
                    this.OnPropertyChanged("ContentVersionFormatURL");
                }
            }
        }

        public Uri? DictationURL
        {
            get
            {
                return this._DictationURL;
            }
            set
            {
                if (this._DictationURL != value)
                {
                    this._DictationURL = value;
                    this.OnPropertyChanged("DictationURL");
                }
            }
        }

        /// <summary>
        /// A path string only; the setter does not load or check the file, so any value is stored
        /// as given.
        /// </summary>
        public string? MediaIconPath
        {
            get
            {
                return this._MediaIconPath;
            }
            set
            {
                if (this._MediaIconPath != value)
                {
                    this._MediaIconPath = value;
                    this.OnPropertyChanged("MediaIconPath");
                }
            }
        }
        #endregion
    }
}
