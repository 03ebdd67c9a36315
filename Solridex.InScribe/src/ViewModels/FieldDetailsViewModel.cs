namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The free-text fill-in for a template field: the caption and the field whose Value the user
/// edits. A null CurrentField after the dialog means it was cancelled.
/// </summary>
public class FieldDetailsViewModel : ObservableViewModel, ICanBeDone
{
  private string _Caption;
  public string Caption { get => _Caption; set => Set(ref _Caption, value); }

  private FieldViewModel _CurrentField;
  public FieldViewModel CurrentField { get => _CurrentField; set => Set(ref _CurrentField, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
