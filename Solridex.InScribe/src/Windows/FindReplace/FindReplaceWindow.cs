using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Solridex.Editor.TelerikEx;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Find and replace over one editor's document. Find Next selects the next match after the caret
/// (wrapping to the top); Replace swaps the selected match and finds the next; Replace All swaps
/// every match as one undo step. Text is matched literally, ignoring case unless Match case is on.
/// </summary>
public class FindReplaceWindow : Window
{
  private readonly TelerikEditor editor;
  private readonly TextBox findText = new TextBox { MinWidth = 220, Margin = new Thickness(0, 0, 0, 4) };
  private readonly TextBox replaceText = new TextBox { MinWidth = 220, Margin = new Thickness(0, 0, 0, 4) };
  private readonly CheckBox matchCase = new CheckBox { Content = "Match _case" };
  private readonly TextBlock status = new TextBlock { Margin = new Thickness(0, 4, 0, 0) };

  public FindReplaceWindow(TelerikEditor editor)
  {
    this.editor = editor;
    Title = "Find and Replace";
    SizeToContent = SizeToContent.WidthAndHeight;
    ResizeMode = ResizeMode.NoResize;

    Button button(string text, Action action)
    {
      var b = new Button { Content = text, MinWidth = 90, Margin = new Thickness(8, 0, 0, 4) };
      b.Click += (s, e) => action();
      return b;
    }
    var findNext = button("_Find Next", () => FindNext());
    findNext.IsDefault = true;
    var close = button("Close", Close);
    close.IsCancel = true;

    var fields = new StackPanel { Children = { new Label { Content = "Fi_nd what:" }, findText, new Label { Content = "Re_place with:" }, replaceText, matchCase, status } };
    var buttons = new StackPanel { Children = { findNext, button("_Replace", Replace), button("Replace _All", ReplaceAll), close } };
    Content = new DockPanel { Margin = new Thickness(8), Children = { fields, buttons } };
    DockPanel.SetDock(buttons, Dock.Right);

    Loaded += (s, e) => findText.Focus();
  }

  private string Pattern => (matchCase.IsChecked == true ? "" : "(?i)") + Regex.Escape(findText.Text);

  private TextRange FindFromCaret()
  {
    var document = editor.Document;
    var matches = new DocumentTextSearch(document).FindAll(Pattern).ToList();
    return matches.FirstOrDefault(r => r.StartPosition >= document.CaretPosition) ?? matches.FirstOrDefault();
  }

  private bool FindNext()
  {
    status.Text = string.Empty;
    if (string.IsNullOrEmpty(findText.Text) || editor.Document == null)
      return false;

    var match = FindFromCaret();
    if (match == null)
    {
      status.Text = "The text was not found.";
      return false;
    }

    var document = editor.Document;
    document.Selection.SetSelectionStart(match.StartPosition);
    document.Selection.AddSelectionEnd(match.EndPosition);
    document.CaretPosition.MoveToPosition(match.EndPosition);
    return true;
  }

  private bool SelectionIsMatch()
  {
    var selected = editor.Document?.Selection.GetSelectedText();
    return !string.IsNullOrEmpty(selected) && Regex.IsMatch(selected, "^" + Pattern + "$");
  }

  private void Replace()
  {
    if (SelectionIsMatch())
    {
      editor.Delete(false);
      editor.Insert(replaceText.Text);
    }
    FindNext();
  }

  private void ReplaceAll()
  {
    status.Text = string.Empty;
    if (string.IsNullOrEmpty(findText.Text) || editor.Document == null)
      return;

    var document = editor.Document;
    int count = 0;
    editor.BeginUndoGroup();
    try
    {
      // Each search starts after the last replacement, so a replacement that contains the
      // searched text is not matched again.
      document.CaretPosition.MoveToDocumentStart();
      TextRange match;
      while ((match = new DocumentTextSearch(document).FindAll(Pattern).FirstOrDefault(r => r.StartPosition >= document.CaretPosition)) != null)
      {
        document.Selection.SetSelectionStart(match.StartPosition);
        document.Selection.AddSelectionEnd(match.EndPosition);
        document.CaretPosition.MoveToPosition(match.EndPosition);
        editor.Delete(false);
        editor.Insert(replaceText.Text);
        count++;
      }
    }
    finally
    {
      editor.EndUndoGroup("Replace All");
    }
    status.Text = $"{count} replacement(s) made.";
  }
}
