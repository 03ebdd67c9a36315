using System;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The QA feedback page: its address and the session it is shown for.
/// </summary>
public class QAFeedbackViewModel : ObservableViewModel, ICanBeDone
{
    private Uri _Address;
    public Uri Address { get => _Address; set => Set(ref _Address, value); }

    private Session _CurrentSession;
    public Session CurrentSession { get => _CurrentSession; set => Set(ref _CurrentSession, value); }

    private bool _IsDone;
    public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
