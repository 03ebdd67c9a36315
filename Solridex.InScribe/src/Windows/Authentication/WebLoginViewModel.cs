using System;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Authentication;

/// <summary>
/// The sign-in page's state: the address the browser is sent to, and the navigation, error and
/// authorization-complete flags the page waits on.
/// </summary>
public class WebLoginViewModel : ObservableViewModel
{
  private Uri _Address;
  public Uri Address { get => _Address; set => Set(ref _Address, value); }

  private bool _IsNavigating;
  public bool IsNavigating { get => _IsNavigating; set => Set(ref _IsNavigating, value); }

  private bool _DidNavigate;
  public bool DidNavigate { get => _DidNavigate; set => Set(ref _DidNavigate, value); }

  private bool _IsError;
  public bool IsError { get => _IsError; set => Set(ref _IsError, value); }

  private bool _IsAuthorizeComplete;
  public bool IsAuthorizeComplete { get => _IsAuthorizeComplete; set => Set(ref _IsAuthorizeComplete, value); }
}
