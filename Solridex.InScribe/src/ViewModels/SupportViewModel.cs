namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The support dialog returns nothing; the caller only waits until it is done.
/// </summary>
public class SupportViewModel : ObservableViewModel, ICanBeDone
{
  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
