using System;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.WorkflowOverride;

/// <summary>
/// The QA level picker shown on completion: the levels the client relationship has, the user's
/// current level, the delivery choices allowed, and the chosen override level (null for none).
/// </summary>
public class WorkflowOverrideViewModel : ObservableViewModel, ICanBeDone
{
  private Uri _OverrideLevel;
  public Uri OverrideLevel { get => _OverrideLevel; set => Set(ref _OverrideLevel, value); }

  private int? _QALevels;
  public int? QALevels { get => _QALevels; set => Set(ref _QALevels, value); }

  private int? _CurrentLevel;
  public int? CurrentLevel { get => _CurrentLevel; set => Set(ref _CurrentLevel, value); }

  private bool? _CanDeliverToClient;
  public bool? CanDeliverToClient { get => _CanDeliverToClient; set => Set(ref _CanDeliverToClient, value); }

  private bool? _CanDeliverToOutsourceQA;
  public bool? CanDeliverToOutsourceQA { get => _CanDeliverToOutsourceQA; set => Set(ref _CanDeliverToOutsourceQA, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
