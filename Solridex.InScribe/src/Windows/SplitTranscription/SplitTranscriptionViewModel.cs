/*
 * Bindable state for a split-transcription window: a nullable ShouldContinue flag and an IsDone
 * flag, each raising PropertyChanged only when its value actually changes.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.SplitTranscription;

public class SplitTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
{
    /// <summary>
    /// Starts as null, and a change from null to either false or true still raises a notification.
    /// </summary>
    private bool? _ShouldContinue;
    private bool _IsDone;
    public bool? ShouldContinue
    {
        get { return _ShouldContinue; }
        set
        {
            if (_ShouldContinue != value)
            {
                _ShouldContinue = value;
                OnPropertyChanged(nameof(ShouldContinue));
            }
        }
    }

    public bool IsDone
    {
        get { return _IsDone; }
        set
        {
            if (_IsDone != value)
            {
                _IsDone = value;
                OnPropertyChanged(nameof(IsDone));
            }
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
