/*
 * Holds editable copies of a CDASection's title, code, code system and code system name, and
 * raises PropertyChanged so the dialog's bindings update. Choosing a SelectedSection copies that
 * section's values into the editable fields. IsFiltered switches AvailableSections between the
 * full list and the filtered list. IsDirty compares the current values against the original
 * section, which this class only reads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Solridex.Editor.Common.CDA;

namespace Solridex.Editor.TelerikEx.Cda
{
    public class EditSectionDialogViewModel : INotifyPropertyChanged
    {
        private string _title;
        private string _code;
        private string _codeSystem;
        private string _codeSystemName;
        private bool _isFiltered;
        /// <summary>
        /// When false, IsDirty always reports true, so callers treat the dialog as changed even if
        /// nothing was edited.
        /// </summary>
        private readonly bool _trackDirty;

        private readonly CDASection _original;
        private readonly IEnumerable<CDASection> _allSections;
        private readonly IEnumerable<CDASection> _filteredSections;
        private CDASection _selected;

        public event PropertyChangedEventHandler PropertyChanged;

        private EditSectionDialogViewModel() { }
        public EditSectionDialogViewModel(CDASection original, IEnumerable<CDASection> allSections, IEnumerable<CDASection> filteredSections, bool trackDirty = true)
        {
            _original = original;
            _allSections = allSections;
            _filteredSections = filteredSections;
            _trackDirty = trackDirty;

            _title = _original.Title;
            // A code of "0" is shown as empty. Because IsDirty compares against the original "0",
            // such a section reads as dirty from the start while dirty tracking is on.
            _code = _original.Code == "0" ? null : _original.Code;
            _codeSystem = _original.CodeSystem;
            _codeSystemName = _original.CodeSystemName;
        }
        /// <summary>
        /// Plain auto-property with no change notification; it should be set before the dialog
        /// binds to it.
        /// </summary>
        public string OperationTitle { get; set; }
        /// <summary>
        /// The setter raises SelectedSection even when the same value is assigned again. Each field
        /// assignment below raises its own event only if the value actually changes. Choosing null
        /// clears the code fields but keeps the current Title.
        /// </summary>
        public CDASection SelectedSection
        {
            get { return _selected; }
            set
            {
                _selected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSection)));

                if (_selected is not null)
                {
                    Title = _selected.Title;
                    Code = _selected.Code;
                    CodeSystem = _selected.CodeSystem;
                    CodeSystemName = _selected.CodeSystemName;
                }
                else
                {
                    Code = null;
                    CodeSystem = null;
                    CodeSystemName = null;
                } 
            }
        }
        /// <summary>
        /// Derived from _isFiltered; its change event is raised by the IsFiltered setter, not here.
        /// </summary>
        public IEnumerable<CDASection> AvailableSections => _isFiltered ? _filteredSections : _allSections;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // String != compares values ordinally, so assigning an equal string raises no
                // event.
                if (value != _title)
                {
                    _title = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
                }
            }
        }
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Code)));
                }
            }
        }
        public string CodeSystem
        {
            get
            {
                return _codeSystem;
            }
            set
            {
                if (value != _codeSystem)
                {
                    _codeSystem = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CodeSystem)));
                }
            }
        }
        public string CodeSystemName
        {
            get { return _codeSystemName; }
            set
            {
                if (value != _codeSystemName)
                {
                    _codeSystemName = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CodeSystemName)));
                }
            }
        }
        public bool IsFiltered
        {
            get { return _isFiltered; }
            set
            {
                if (value != _isFiltered)
                {
                    _isFiltered = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsFiltered)));
                    // Also raised because AvailableSections is computed from _isFiltered and has
                    // no setter of its own.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AvailableSections)));
                }
            }
        }
        /// <summary>
        /// Recomputed on every read and never announced through PropertyChanged, so callers must
        /// query it. string.Compare ranks null below any string. For example, a null title against
        /// an original empty title gives a non-zero result and counts as a change.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (!_trackDirty)
                    return true;

                return string.Compare(_title, _original.Title) != 0 ||
                    string.Compare(_code, _original.Code) != 0 ||
                    string.Compare(_codeSystem, _original.CodeSystem) != 0 ||
                    string.Compare(_codeSystemName, _original.CodeSystemName) != 0;
            }
        }
    }
}
