using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.DemographicsPreview;

/// <summary>
/// The original demographics preview: the dictation's demographics as they first arrived.
/// </summary>
public class OriginalDemographicsViewModel : ObservableViewModel, ICanBeDone
{
    private OriginalDictationInfo _OriginalDictation;
    public OriginalDictationInfo OriginalDictation { get => _OriginalDictation; set => Set(ref _OriginalDictation, value); }

    private bool _IsDone;
    public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
