namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The character/line count dialog: the counts it shows and the user's "always show" choice,
/// which the caller saves back to the user settings.
/// </summary>
public class MTCountsViewModel : ObservableViewModel, ICanBeDone
{
  private TranscriptionCountsViewModel _TranscriptionCounts;
  public TranscriptionCountsViewModel TranscriptionCounts { get => _TranscriptionCounts; set => Set(ref _TranscriptionCounts, value); }

  private bool _AlwaysShow;
  public bool AlwaysShow { get => _AlwaysShow; set => Set(ref _AlwaysShow, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
