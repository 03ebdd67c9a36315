using System.Windows.Input;
using Solridex.InScribe.ViewModels;
using Solridex.WpfPatterns;

namespace Solridex.InScribe.Windows.Demographics
{
    /// <summary>
    /// The patient-details window's state: the patient its fields edit, whether the user saved
    /// (IsApplied) and closed it (IsDone), the status line, and the command that loads the job's
    /// demographics.
    /// </summary>
    public class PatientDetailsViewModel : ObservableViewModel, ICanBeDone
    {
        private PatientViewModel _Patient;
        public PatientViewModel Patient { get => _Patient; set => Set(ref _Patient, value); }
        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
        private bool _IsApplied;
        public bool IsApplied { get => _IsApplied; set => Set(ref _IsApplied, value); }
        private string _StatusMessage;
        public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }
        private ICommand _LoadFromDemographicsCommand;
        public ICommand LoadFromDemographicsCommand { get => _LoadFromDemographicsCommand; set => Set(ref _LoadFromDemographicsCommand, value); }
    }
}
