using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Solridex.InScribe.ServiceProxy.Data;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the QA feedback page at the view model's address in an embedded browser, for the user of
/// the view model's session: each request to the page's site carries the session's token as the
/// service proxy sends it. Close marks the view model done.
/// </summary>
public class QAFeedbackWindow : Window
{
  public QAFeedbackWindow()
  {
    Title = "QA Feedback";
    Width = 900;
    Height = 700;
    var browser = new WebView2();
    var buttons = DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => ((QAFeedbackViewModel)DataContext).IsDone = true, isDefault: true, isCancel: true));
    var panel = new DockPanel { Margin = new Thickness(8) };
    DockPanel.SetDock(buttons, Dock.Bottom);
    panel.Children.Add(buttons);
    panel.Children.Add(browser);
    Content = panel;
    Loaded += async (s, e) =>
    {
      var viewModel = (QAFeedbackViewModel)DataContext;
      await browser.EnsureCoreWebView2Async();
      if (viewModel.CurrentSession?.Token is { } token)
      {
        browser.CoreWebView2.AddWebResourceRequestedFilter(viewModel.Address.GetLeftPart(UriPartial.Authority) + "/*", CoreWebView2WebResourceContext.All);
        browser.CoreWebView2.WebResourceRequested += (_, request) =>
          request.Request.Headers.SetHeader("Authorization", $"{token.TokenType.ToAuthenticationScheme()} {token.Token}");
      }
      browser.Source = viewModel.Address;
    };
  }
}
