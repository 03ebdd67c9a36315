using System.Collections.ObjectModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Training
{
    /// <summary>
    /// The training wizard: the installed programs, the one chosen (whose selected lessons the
    /// caller reads), and a status line for refresh/install failures. The main window gives the
    /// commands: Refresh reads the installed programs again, Install opens the website they come
    /// from, Select All and Clear All tick or untick every lesson of the chosen program.
    /// </summary>
    public class TrainingWizardViewModel : ObservableViewModel, ICanBeDone
    {
        private ObservableCollection<TrainingProgramViewModel> _TrainingPrograms;
        public ObservableCollection<TrainingProgramViewModel> TrainingPrograms { get => _TrainingPrograms; set => Set(ref _TrainingPrograms, value); }

        private TrainingProgramViewModel _SelectedTrainingProgram;
        public TrainingProgramViewModel SelectedTrainingProgram { get => _SelectedTrainingProgram; set => Set(ref _SelectedTrainingProgram, value); }

        private string _StatusMessage;
        public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }

        private ICommand _RefreshCommand;
        public ICommand RefreshCommand { get => _RefreshCommand; set => Set(ref _RefreshCommand, value); }

        private ICommand _InstallCommand;
        public ICommand InstallCommand { get => _InstallCommand; set => Set(ref _InstallCommand, value); }

        private ICommand _SelectAllLessonsCommand;
        public ICommand SelectAllLessonsCommand { get => _SelectAllLessonsCommand; set => Set(ref _SelectAllLessonsCommand, value); }

        private ICommand _ClearAllLessonsCommand;
        public ICommand ClearAllLessonsCommand { get => _ClearAllLessonsCommand; set => Set(ref _ClearAllLessonsCommand, value); }

        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
