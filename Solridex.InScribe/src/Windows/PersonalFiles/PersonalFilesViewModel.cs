using System.Collections.ObjectModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// The personal files dialog: the named backups of the personal files, the one chosen, and the
    /// commands that add, restore and delete a backup. It returns nothing; the caller only waits
    /// until it is done.
    /// </summary>
    public class PersonalFilesViewModel : ObservableViewModel, ICanBeDone
    {
        private ObservableCollection<BackupSetViewModel> _BackupSets;
        public ObservableCollection<BackupSetViewModel> BackupSets { get => _BackupSets; set => Set(ref _BackupSets, value); }

        private BackupSetViewModel _SelectedBackupSet;
        public BackupSetViewModel SelectedBackupSet { get => _SelectedBackupSet; set => Set(ref _SelectedBackupSet, value); }

        private string _StatusMessage;
        public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }

        private ICommand _AddBackupCommand;
        public ICommand AddBackupCommand { get => _AddBackupCommand; set => Set(ref _AddBackupCommand, value); }

        private ICommand _RestoreBackupCommand;
        public ICommand RestoreBackupCommand { get => _RestoreBackupCommand; set => Set(ref _RestoreBackupCommand, value); }

        private ICommand _DeleteBackupCommand;
        public ICommand DeleteBackupCommand { get => _DeleteBackupCommand; set => Set(ref _DeleteBackupCommand, value); }

        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
