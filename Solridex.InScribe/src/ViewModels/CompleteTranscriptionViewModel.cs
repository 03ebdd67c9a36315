namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The complete-transcription prompt: what the job holds (questionable data, comments), the QA
/// and client-review marks the user may change, and whether completion goes ahead.
/// </summary>
public class CompleteTranscriptionViewModel : ObservableViewModel, ICanBeDone
{
  private bool _HasQuestionableData;
  public bool HasQuestionableData { get => _HasQuestionableData; set => Set(ref _HasQuestionableData, value); }

  private bool _HasComments;
  public bool HasComments { get => _HasComments; set => Set(ref _HasComments, value); }

  private bool _CanMarkForQA;
  public bool CanMarkForQA { get => _CanMarkForQA; set => Set(ref _CanMarkForQA, value); }

  private bool _IsMarkedForQA;
  public bool IsMarkedForQA { get => _IsMarkedForQA; set => Set(ref _IsMarkedForQA, value); }

  private bool _IsMarkedForReview;
  public bool IsMarkedForReview { get => _IsMarkedForReview; set => Set(ref _IsMarkedForReview, value); }

  private bool _ContinueCompletion;
  public bool ContinueCompletion { get => _ContinueCompletion; set => Set(ref _ContinueCompletion, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
