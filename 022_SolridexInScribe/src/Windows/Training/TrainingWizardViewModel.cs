using System.Collections.ObjectModel;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Training
{
    /// <summary>
    /// The training wizard: the installed programs, the one chosen (whose selected lessons the
    /// caller reads), and a status line for refresh/install failures.
    /// </summary>
    public class TrainingWizardViewModel : ObservableViewModel, ICanBeDone
    {
        private ObservableCollection<TrainingProgramViewModel> _TrainingPrograms;
        public ObservableCollection<TrainingProgramViewModel> TrainingPrograms { get => _TrainingPrograms; set => Set(ref _TrainingPrograms, value); }

        private TrainingProgramViewModel _SelectedTrainingProgram;
        public TrainingProgramViewModel SelectedTrainingProgram { get => _SelectedTrainingProgram; set => Set(ref _SelectedTrainingProgram, value); }

        private string _StatusMessage;
        public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }

        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
