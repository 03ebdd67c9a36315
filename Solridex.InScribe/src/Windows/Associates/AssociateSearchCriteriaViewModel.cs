/*
 * Holds one set of associate search filters as plain settable properties with no checks. The text
 * filters may be null or empty, and PageIndex and PageSize are unbounded ints that start at 0.
 * AssociateSearchViewModel holds three of these, for the new, client and benchmark searches.
 */
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// One associate search: the filters typed by the user, the page asked for, and whether
    /// greetings of the found associates are punctuated.
    /// </summary>
    public class AssociateSearchCriteriaViewModel : ObservableViewModel
    {
        private string _Code;
        public string Code { get => _Code; set => Set(ref _Code, value); }

        private string _FirstName;
        public string FirstName { get => _FirstName; set => Set(ref _FirstName, value); }

        private string _LastName;
        public string LastName { get => _LastName; set => Set(ref _LastName, value); }

        private string _FullName;
        public string FullName { get => _FullName; set => Set(ref _FullName, value); }

        private string _Specialty;
        public string Specialty { get => _Specialty; set => Set(ref _Specialty, value); }

        private string _City;
        public string City { get => _City; set => Set(ref _City, value); }

        private string _State;
        public string State { get => _State; set => Set(ref _State, value); }

        private string _ZipCode;
        public string ZipCode { get => _ZipCode; set => Set(ref _ZipCode, value); }

        private int _PageIndex;
        public int PageIndex { get => _PageIndex; set => Set(ref _PageIndex, value); }

        private int _PageSize;
        public int PageSize { get => _PageSize; set => Set(ref _PageSize, value); }

        private bool? _PunctuateGreeting;
        /// <summary>
        /// Nullable, so besides true and false it can stay unset; null is its starting value.
        /// </summary>
        public bool? PunctuateGreeting { get => _PunctuateGreeting; set => Set(ref _PunctuateGreeting, value); }
    }
}
