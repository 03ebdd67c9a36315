using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using Solridex.Core;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Messages;
using Solridex.InScribe.ServiceProxy.Channels;
using Solridex.WpfPatterns.CommandMediators;

namespace Solridex.InScribe.Windows.Authentication;

/// <summary>
/// Interaction logic for WebLoginPage.xaml
/// </summary>
public partial class WebLoginPage : Page, IAuthorizeChannelWorker
{
  /// <summary>
  /// Using a DependencyProperty as the backing store for WebLoginViewModel.  This enables animation, styling, binding, etc...
  /// </summary>
  public static readonly DependencyProperty WebLoginViewModelProperty =
      DependencyProperty.Register("WebLoginViewModel", typeof(WebLoginViewModel), typeof(WebLoginPage), new PropertyMetadata(null));

  /// <summary>
  /// Field trace to indicate the current log settings. This is a private instance of
  /// the Trace Source class not part of the TraceSourceCollection. This is designed
  /// to avoid log filtering from parents. The log settings are specific to the
  /// associated module.
  /// </summary>
  private readonly TraceSource traceSource;

  private readonly WebBrowserHostUIHandler webBrowserHostUIHandler;
  private readonly WebBrowserErrorHandler webBrowserErrorHandler;

  public WebLoginViewModel? WebLoginViewModel
  {
    get { return (WebLoginViewModel?)GetValue(WebLoginViewModelProperty); }
    set { SetValue(WebLoginViewModelProperty, value); }
  }

  protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
  {
    base.OnPropertyChanged(e);

    // Switching view models moves the subscription, so the old one no longer drives the browser,
    // and applies the new Address right away.
    if (e.Property == WebLoginViewModelProperty)
    {
      // If there's an old view model, unsubscribe from it
      if (e.OldValue is WebLoginViewModel oldViewModel)
      {
        oldViewModel.PropertyChanged -= viewModel_PropertyChanged;
      }

      if (e.NewValue is WebLoginViewModel newViewModel)
      {
        // Subscribe to the new view model
        newViewModel.PropertyChanged += viewModel_PropertyChanged;

        UpdateBrowserFromViewModel();
      }
    }
  }

  /// <summary>
  /// Event handler for when any properties on the view model change
  /// </summary>
  /// <param name="sender">The view model</param>
  /// <param name="e">The event args that contains the name of the property that changed</param>
  private void viewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
  {
    // Only Address changes move the browser. Exceptions are logged and not rethrown, so a failed
    // navigation never escapes into the property setter that raised the event.
    if (e.PropertyName == nameof(WebLoginViewModel.Address))
    {
      const string methodName = nameof(viewModel_PropertyChanged);
      traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

      try
      {
        UpdateBrowserFromViewModel();
      }
      catch (Exception ex)
      {
        traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {methodName}: {ex}");
      }
      finally
      {
        traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }
  }

  /// <summary>
  /// Updates the browser control based on the values in the view model
  /// </summary>
  private void UpdateBrowserFromViewModel()
  {
    const string methodName = nameof(UpdateBrowserFromViewModel);
    traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

    try
    {
      // Before the browser is loaded this does nothing. Address is not applied again on Loaded, so
      // a value set earlier has no effect until it changes.
      if (browser?.IsLoaded ?? false)
      {
        // Navigating only when the address differs avoids reloading the page if the same Uri is
        // set again.
        if (WebLoginViewModel?.Address is Uri address && browser.Source != address)
        {
          browser.Navigate(address.ToString());
        }
      }
    }
    finally
    {
      traceSource.TraceEvent(TraceEventType.Stop, 0);
    }
  }

  /// <summary>
  /// Waits for the initial page navigation to complete. This is necessary because WebBrowser won't let you set custom headers
  /// while navigating to a uri that causes the browser to launch an external application. Our solution is to navigate to a
  /// temporary landing site that causes the browser to navigate immediately, but has no visible impact on the UI. Once the
  /// initial landing site has completed its navigation, then navigation to the true authorize endpoint is safe.
  /// See https://github.com/dotnet/wpf/issues/6782
  /// </summary>
  /// <param name="authorizeUri">The uri to navigate to</param>
  /// <param name="authorizeCancellationToken">Cancellation token to cancel the operation</param>
  /// <returns>Task</returns>
  /// <exception cref="InvalidOperationException"></exception>
  private async Task WaitForLandingPageAsync(Uri authorizeUri, CancellationToken authorizeCancellationToken)
  {
    // We don't ever want this step to take more than 60 seconds, so let's make a new time-based cancellation token and
    // link it to the original cancellation token that was passed in by the caller. That way we'll bail out if there's
    // an error or if the walk blows past our 60 second threshold
    using CancellationTokenSource waitCancellationTokenSource = new(TimeSpan.FromSeconds(60));
    using CancellationTokenSource navigateCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(authorizeCancellationToken, waitCancellationTokenSource.Token);

    // Setting Address makes the view model raise PropertyChanged, which navigates the browser
    // through UpdateBrowserFromViewModel. DidNavigate is later set by Browser_Navigated.
    WebLoginViewModel!.Address = authorizeUri;

    // DidNavigate is checked before each wait, so a navigation that has already finished does not
    // block. The linked token cancels after 60 seconds or when the caller cancels, whichever comes
    // first.
    while (!WebLoginViewModel!.DidNavigate)
    {
      await WebLoginViewModel.PropertyChangedAsync(nameof(WebLoginViewModel.DidNavigate), navigateCancellationTokenSource.Token);
    }

    // A navigation error still raises Navigated, so DidNavigate alone does not mean success.
    if (WebLoginViewModel.IsError)
    {
      throw new InvalidOperationException("Error occurred while waiting for landing page");
    }
  }

  /// <summary>
  /// Waits for the authorization to complete.
  /// </summary>
  /// <param name="authorizeCancellationToken">Cancellation token to cancel the operation</param>
  /// <returns>Task</returns>
  /// <exception cref="InvalidOperationException"></exception>
  private async Task WaitForAuthorizationCompleteAsync(CancellationToken authorizeCancellationToken)
  {
    // Loop here while we wait for the user to authenticate in the browser. We'll either hit the authorizationCompletedTask
    // if the browser redirects back to the uri we're waiting on above, or we'll hit the cancellationToken if the connection
    // times out, or something else goes wrong.
    while (!WebLoginViewModel!.IsAuthorizeComplete)
    {
      // This only uses the caller's token, with no 60-second cap, because the user may take any
      // amount of time to sign in.
      await WebLoginViewModel.PropertyChangedAsync(nameof(WebLoginViewModel.IsAuthorizeComplete), authorizeCancellationToken);
    }

    // Browser_Navigated sets IsAuthorizeComplete when IsError is set, so an error also ends the
    // loop above and arrives here.
    if (WebLoginViewModel.IsError)
    {
      throw new InvalidOperationException("Error occurred while waiting for authorization to complete");
    }
  }

  /// <summary>
  /// Listens for response from the SMART server and returns the uri given to us by the server.
  /// </summary>
  /// <param name="messageId">the message id to wait for</param>
  /// <param name="cancellationToken">The cancellation token to cancel the operation</param>
  /// <returns>The uri.</returns>
  private async Task<Uri> WaitForResponseAsync(string messageId, CancellationToken cancellationToken)
  {
    using var listener = new MessageListener();

    listener.Initialize(messageId);

    // The message body must be an absolute URI string, or the Uri constructor throws.
    return new Uri(await listener.ReceiveMessageAsync(cancellationToken));
  }

  /// <summary>
  /// Required by the IAuthorizeChannelWorker interface. Takes care of both the async browser control and waiting for the local server to
  /// reply back with the authorization code or an error.
  /// </summary>
  /// <param name="authorizeUri">the uri to launch the web browser</param>
  /// <param name="authorizationId">The authorization id to wait on</param>
  /// <param name="cancellationToken">The cancellationToken used to cancel the operation</param>
  /// <returns>The redirection address of the SMART on FHIR server.</returns>
  /// <exception cref="InvalidOperationException"></exception>
  public async Task<Uri> AuthorizeAsync(Uri authorizeUri, string authorizationId, CancellationToken cancellationToken)
  {
    if (WebLoginViewModel == null)
    {
      throw new InvalidOperationException("WebLoginViewModel is null");
    }

    // The listener is started before any navigation so a reply that arrives while the landing page
    // is still loading is not missed.
    var responseTask = WaitForResponseAsync(authorizationId, cancellationToken);

    await WaitForLandingPageAsync(authorizeUri, cancellationToken);

    var authorizationCompletedTask = WaitForAuthorizationCompleteAsync(cancellationToken);

    // Whichever finishes first decides the outcome. A server reply wins, and an authorization that
    // completes with no reply (an error or a redirect with no message) is treated as a failure.
    if (await Task.WhenAny(responseTask, authorizationCompletedTask) == responseTask)
    {
      // Setting this ends the loop in WaitForAuthorizationCompleteAsync, so the awaits on both
      // tasks below can return. If IsError is also set, awaiting that task throws instead of
      // returning the response.
      WebLoginViewModel.IsAuthorizeComplete = true;

      var response = await responseTask;
      await authorizationCompletedTask;

      return response;
    }
    else
    {
      // This rethrows the error from WaitForAuthorizationCompleteAsync if IsError was set.
      // Otherwise the generic failure below is thrown.
      await authorizationCompletedTask;
      throw new InvalidOperationException("Authorization Failed");
    }
  }

  /// <summary>
  /// Class constructor required for setting up debug log levels and initializing abstract properties.
  /// Also, see InScribeLoggerFactory.
  /// </summary>
  public WebLoginPage()
  {
    InitializeComponent();

    // The context menu and printing are both turned off for the login page.
    const bool IsWebBrowserContextMenuEnabled = false;
    const bool IsPrintingEnabled = false;

    traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);

    webBrowserHostUIHandler = new WebBrowserHostUIHandler(browser)
    {
      IsWebBrowserContextMenuEnabled = IsWebBrowserContextMenuEnabled,
      IsPrintingEnabled = IsPrintingEnabled
    };

    webBrowserErrorHandler = new WebBrowserErrorHandler(browser);
    // The handler is attached in the constructor so errors from the very first navigation are
    // reported.
    webBrowserErrorHandler.NavigateError += WebBrowserErrorHandler_NavigateError;
  }

  #region Event Handlers

  /// <summary>
  /// Called when the web browser begins navigation. That gives us a chance to
  /// do some stuff like show a progress bar until loading is complete.
  /// </summary>
  /// <param name="sender">The web browser sending the event.</param>
  /// <param name="e">The NavigatingCancelEventArgs that triggered the event.</param>
  private void Browser_Navigating(object sender, NavigatingCancelEventArgs e)
  {
    const string methodName = nameof(Browser_Navigating);
    traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

    try
    {
      traceSource.TraceEvent(TraceEventType.Information, 0, $"Navigating to: {e.Uri}");

      // This throws NullReferenceException if no view model is set, and the catch below only logs
      // it.
      WebLoginViewModel!.IsNavigating = true;
    }
    catch (Exception ex)
    {
      traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {methodName}: {ex}");
    }
    finally
    {
      traceSource.TraceEvent(TraceEventType.Stop, 0);
    }
  }

  /// <summary>
  /// This method is called when the initial navigation to the landing uri is complete. This is important, as WebBrowser doesn't
  /// let us configure custom headers for the initial navigation.
  /// </summary>
  /// <param name="sender">The web browser sending the event.</param>
  /// <param name="e">The NavigationEventArgs that triggered the event.</param>
  private void Browser_Navigated(object sender, NavigationEventArgs e)
  {
    const string methodName = nameof(Browser_Navigated);
    traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

    try
    {
      traceSource.TraceEvent(TraceEventType.Information, 0, $"Navigated to: {e.Uri}");

      WebLoginViewModel!.IsNavigating = false;
      WebLoginViewModel.DidNavigate = true;

      // After an error, marking authorization complete releases any wait on IsAuthorizeComplete so
      // the failure comes out.
      if (WebLoginViewModel.IsError)
      {
        WebLoginViewModel.IsAuthorizeComplete = true;
      }
    }
    catch (Exception ex)
    {
      traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {methodName}: {ex}");
    }
    finally
    {
      traceSource.TraceEvent(TraceEventType.Stop, 0);
    }
  }

  /// <summary>
  /// Handles navigation errors by logging the error and updating the view model to
  /// reflect the error state.
  /// </summary>
  /// <param name="sender">The WebBrowserErrorHandler.</param>
  /// <param name="e">The NavigationErrorEventArgs with information about the error.</param>
  private void WebBrowserErrorHandler_NavigateError(object sender, NavigationErrorEventArgs e)
  {
    const string methodName = nameof(WebBrowserErrorHandler_NavigateError);
    traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

    try
    {
      traceSource.TraceEvent(TraceEventType.Information, 0, $"An error occurred while navigating to {e.Url}: {e.StatusCode}");

      // Navigated usually follows, and it turns this flag into IsAuthorizeComplete.
      WebLoginViewModel!.IsError = true;
    }
    catch (Exception ex)
    {
      traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {methodName}: {ex}");
    }
    finally
    {
      traceSource.TraceEvent(TraceEventType.Stop, 0);
    }
  }

  /// <summary>
  /// This method is called when a new key is pressed. We suppress some standard WebBrowser
  /// controls such that the user can't get at developer only features in the UI.
  /// </summary>
  /// <param name="sender">The web browser sending the event.</param>
  /// <param name="e">The KeyEventArgs with information about the key pressed.</param>
  private void Browser_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
  {
    const string methodName = nameof(Browser_PreviewKeyDown);
    traceSource.TraceEvent(TraceEventType.Start, 0, methodName);

    try
    {
      // Marking the key handled stops the browser from seeing it, so the context menu key and F5
      // do nothing. Every other key passes through.
      switch (e.Key)
      {
        // Context menu and refresh.
        case System.Windows.Input.Key.Apps:
        case System.Windows.Input.Key.F5:
          {
            e.Handled = true;
            break;
          }

        default:
          {
            e.Handled = false;
            break;
          }
      }
    }
    catch (Exception ex)
    {
      traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {methodName}: {ex}");
    }
    finally
    {
      traceSource.TraceEvent(TraceEventType.Stop, 0);
    }
  }
  #endregion
}
