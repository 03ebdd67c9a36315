using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The progress dialog: caption and message, whether the user may cancel, and whether they asked
/// to. The caller sets IsDone when the work ends; CancelCommand records the request and ends the
/// dialog, and does nothing while CanCancel is false.
/// </summary>
public class ProgressViewModel : ObservableViewModel, ICanBeDone
{
  public ProgressViewModel()
  {
    CancelCommand = new ActionCommand(_ =>
    {
      if (!CanCancel) return;
      IsCancelRequested = true;
      IsDone = true;
    });
  }

  private string _Caption;
  public string Caption { get => _Caption; set => Set(ref _Caption, value); }

  private string _Message;
  public string Message { get => _Message; set => Set(ref _Message, value); }

  private bool _CanCancel;
  public bool CanCancel { get => _CanCancel; set => Set(ref _CanCancel, value); }

  private bool _IsCancelRequested;
  public bool IsCancelRequested { get => _IsCancelRequested; set => Set(ref _IsCancelRequested, value); }

  public ICommand CancelCommand { get; }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
