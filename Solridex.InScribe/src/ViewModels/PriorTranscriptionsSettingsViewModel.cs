/*
 * Keeps five nullable switches (three "By" options and two viewing options) together with the
 * position, size and maximized state of a window, each exposed as a bindable property. Every
 * setter follows the same path: it compares the new value with the field and, only on a real
 * change, stores it and raises PropertyChanged through OnPropertyChanged with the property's name
 * as a literal string. Nothing ties the switches to one another, so any combination, including all
 * null, is accepted.
 */
namespace Solridex.InScribe.ViewModels
{
    public class PriorTranscriptionsSettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Each switch has three states. Null is what a new instance holds, and it stays distinct
        /// from false, since the setters count a move from null to false as a change.
        /// </summary>
        private bool? _ByPatient;

        private bool? _ByAuthor;

        private bool? _ByDocumentType;

        private bool? _ViewWithTemplate;

        private bool? _ViewInNewWindow;

        /// <summary>
        /// The geometry fields follow the same pattern as the switches and likewise start as null,
        /// so a fresh instance carries no position or size.
        /// </summary>
        private double? _Left;

        private double? _Top;

        private double? _Height;

        private double? _Width;

        private bool? _IsMaximized;

        private void OnPropertyChanged(string propertyName)
        {
            // Reads PropertyChanged once into a local so the null test and the invocation see the
            // same delegate, even if a subscriber detaches in between.
            System.ComponentModel.PropertyChangedEventHandler? a = PropertyChanged;
            if (a != null)
            {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public bool? ByPatient
        {
            get
            {
                return _ByPatient;
            }

            set
            {
                bool? a = _ByPatient;
                bool? b = value;
                // Example: field true and value false have equal HasValue but different values, so
                // the event fires. Field null and value null both give false from
                // GetValueOrDefault and have equal HasValue, so nothing fires.
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ByPatient = value;
                    OnPropertyChanged("ByPatient");
                }
            }
        }

        public bool? ByAuthor
        {
            get
            {
                return _ByAuthor;
            }

            set
            {
                bool? a = _ByAuthor;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ByAuthor = value;
                    OnPropertyChanged("ByAuthor");
                }
            }
        }

        public bool? ByDocumentType
        {
            get
            {
                return _ByDocumentType;
            }

            set
            {
                bool? a = _ByDocumentType;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ByDocumentType = value;
                    OnPropertyChanged("ByDocumentType");
                }
            }
        }

        public bool? ViewWithTemplate
        {
            get
            {
                return _ViewWithTemplate;
            }

            set
            {
                bool? a = _ViewWithTemplate;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ViewWithTemplate = value;
                    OnPropertyChanged("ViewWithTemplate");
                }
            }
        }

        public bool? ViewInNewWindow
        {
            get
            {
                return _ViewInNewWindow;
            }

            set
            {
                bool? a = _ViewInNewWindow;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _ViewInNewWindow = value;
                    OnPropertyChanged("ViewInNewWindow");
                }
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
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _Left = value;
                    // The literal passed here must match the property name exactly. Listeners
                    // filter by that name, so renaming Left without changing the string would
                    // leave them unaware of the change.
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
        /// <summary>
        /// The setters raise this synchronously, after the field already holds the new value, so a
        /// handler that reads the property back sees the updated value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
    }
}
