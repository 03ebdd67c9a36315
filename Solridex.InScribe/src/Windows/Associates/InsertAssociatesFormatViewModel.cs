/*
 * Holds the insert-associates picker's five format descriptions, six commands and chosen Result.
 * The descriptions go through Set, but the commands are plain auto-properties that raise nothing
 * when changed. They therefore have to be assigned before the view model reaches the window's
 * DataContext.
 */
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Associates
{
    /// <summary>
    /// The insert-associate format picker: the text each format would insert, one command per
    /// format (set by the caller to record the choice), and the chosen Result.
    /// </summary>
    public class InsertAssociatesFormatViewModel : ObservableViewModel
    {
        private string _BasicFormatDescription;
        public string BasicFormatDescription { get => _BasicFormatDescription; set => Set(ref _BasicFormatDescription, value); }

        private string _LastNameFormatDescription;
        public string LastNameFormatDescription { get => _LastNameFormatDescription; set => Set(ref _LastNameFormatDescription, value); }

        private string _FullNameFormatDescription;
        public string FullNameFormatDescription { get => _FullNameFormatDescription; set => Set(ref _FullNameFormatDescription, value); }

        private string _LetterFormatDescription;
        public string LetterFormatDescription { get => _LetterFormatDescription; set => Set(ref _LetterFormatDescription, value); }

        private string _PrefixAddressFormatDescription;
        public string PrefixAddressFormatDescription { get => _PrefixAddressFormatDescription; set => Set(ref _PrefixAddressFormatDescription, value); }

        public ICommand BasicFormat { get; set; }
        public ICommand LastFormat { get; set; }
        public ICommand FullFormat { get; set; }
        public ICommand LetterFormat { get; set; }
        public ICommand PrefixAddressFormat { get; set; }
        /// <summary>
        /// The sixth command; the window binds it to its Cancel button.
        /// </summary>
        public ICommand Cancel { get; set; }

        private InsertAssociateFormatChangeAction _Result;
        /// <summary>
        /// Keeps the default value of InsertAssociateFormatChangeAction until one of the commands
        /// assigns it.
        /// </summary>
        public InsertAssociateFormatChangeAction Result { get => _Result; set => Set(ref _Result, value); }
    }
}
