using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The choice-list fill-in for a template field: the choices, the current selections (one, or
/// several joined with Connector when CanSelectMultiple), whether free text is allowed, and the
/// field whose Value receives the result. A null CurrentField after the dialog means it was
/// cancelled.
/// </summary>
public class FieldListDetailsViewModel : ObservableViewModel, ICanBeDone
{
  private string _Caption;
  public string Caption { get => _Caption; set => Set(ref _Caption, value); }

  private ObservableCollection<string> _AvailableSelections;
  public ObservableCollection<string> AvailableSelections { get => _AvailableSelections; set => Set(ref _AvailableSelections, value); }

  private ObservableCollection<string> _CurrentSelections;
  public ObservableCollection<string> CurrentSelections { get => _CurrentSelections; set => Set(ref _CurrentSelections, value); }

  private bool _CanSelectMultiple;
  public bool CanSelectMultiple { get => _CanSelectMultiple; set => Set(ref _CanSelectMultiple, value); }

  private bool _CanUseOther;
  public bool CanUseOther { get => _CanUseOther; set => Set(ref _CanUseOther, value); }

  private string _Connector;
  public string Connector { get => _Connector; set => Set(ref _Connector, value); }

  private FieldViewModel _CurrentField;
  public FieldViewModel CurrentField { get => _CurrentField; set => Set(ref _CurrentField, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
