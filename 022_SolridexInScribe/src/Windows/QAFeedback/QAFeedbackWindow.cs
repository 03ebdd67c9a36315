using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Web.WebView2.Wpf;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the QA feedback page at the view model's address in an embedded browser; Close marks the
/// view model done.
/// </summary>
public class QAFeedbackWindow : Window
{
  public QAFeedbackWindow()
  {
    Title = "QA Feedback";
    Width = 900;
    Height = 700;
    var browser = new WebView2();
    browser.SetBinding(WebView2.SourceProperty, new Binding(nameof(QAFeedbackViewModel.Address)));
    var buttons = DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => ((QAFeedbackViewModel)DataContext).IsDone = true, isDefault: true, isCancel: true));
    var panel = new DockPanel { Margin = new Thickness(8) };
    DockPanel.SetDock(buttons, Dock.Bottom);
    panel.Children.Add(buttons);
    panel.Children.Add(browser);
    Content = panel;
  }
}
