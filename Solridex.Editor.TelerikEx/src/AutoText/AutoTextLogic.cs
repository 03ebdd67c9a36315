using System.Windows.Input;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx.Utils;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.AutoText;

/// <summary>
/// The auto-text look-up: when a key ends a word in the editor, the word before the caret is
/// offered to the listeners. The first listener that sets a replacement has the word replaced by
/// the replacement's content, and all listeners are then told the auto-text is complete.
/// </summary>
public class AutoTextLogic
{
    private readonly ITelerikEditor _editor;
    private readonly List<IAutoTextListener> _listeners = new();

    public AutoTextLogic(ITelerikEditor editor)
    {
        _editor = editor;
        if (editor != null)
        {
            AttachToControl();
        }
    }

    /// <summary>
    /// Preview, so the word is looked up before the ending key is typed after it. Kept apart from
    /// the constructor so that the look-up itself needs no WPF control.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void AttachToControl()
    {
        _editor.RadRichTextBox.PreviewKeyDown += RadRichTextBox_PreviewKeyDown;
    }

    public void AddAutoTextListener(IAutoTextListener autoTextListener)
    {
        if (!_listeners.Contains(autoTextListener))
        {
            _listeners.Add(autoTextListener);
        }
    }

    public void RemoveAutoTextListener(IAutoTextListener autoTextListener)
    {
        _listeners.Remove(autoTextListener);
    }

    private void RadRichTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (_editor.RadRichTextBox.IsReadOnly || System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Control) || System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
        {
            return;
        }
        var keyType = GetKeyType(e.Key);
        if (keyType != AutoTextKeyType.Ignore)
        {
            OnWordEnded(_editor.RadRichTextBox.Document, keyType, _editor.AutoTextSettings);
        }
    }

    /// <summary>
    /// Keys that end a word; letters, digits and keys that type nothing are ignored.
    /// </summary>
    internal static AutoTextKeyType GetKeyType(Key key)
    {
        switch (key)
        {
            case Key.Space: return AutoTextKeyType.Space;
            case Key.OemComma: return AutoTextKeyType.Comma;
            case Key.OemPeriod:
            case Key.Decimal: return AutoTextKeyType.Period;
            case Key.Back: return AutoTextKeyType.Backspace;
            case Key.Delete: return AutoTextKeyType.Delete;
            case Key.Enter: return AutoTextKeyType.Enter;
            case Key.OemQuotes: return AutoTextKeyType.Apostrophe;
            case Key.Tab:
            case Key.OemSemicolon:
            case Key.OemQuestion:
            case Key.OemMinus:
            case Key.OemPlus:
            case Key.OemOpenBrackets:
            case Key.OemCloseBrackets:
            case Key.OemPipe: return AutoTextKeyType.Other;
            default: return AutoTextKeyType.Ignore;
        }
    }

    /// <summary>
    /// Offers the word that ends at the caret to the listeners and puts the replacement in its
    /// place. Returns true when the word was replaced.
    /// </summary>
    internal bool OnWordEnded(RadDocument document, AutoTextKeyType keyType, AutoTextSettings settings)
    {
        if (_listeners.Count == 0 || !document.Selection.IsEmpty)
        {
            return false;
        }

        var comparator = new AutoTextLayoutWordComparator(settings?.AllowSpecialCharactersInTriggers ?? false);
        var word = document.WalkForWordList(false, comparator, maximumWords: 1).FirstOrDefault();
        if (word == null || word.LayoutWordType != LayoutWordType.Word)
        {
            return false;
        }

        var autoTextWord = new AutoTextWord(word.Text, keyType);
        var sender = _editor as IEditor;
        foreach (var listener in _listeners.ToList())
        {
            listener.OnAutoText(sender, autoTextWord);
            if (autoTextWord.Replacement != null)
            {
                break;
            }
        }
        if (autoTextWord.Replacement == null)
        {
            return false;
        }

        document.Selection.SetSelectionStart(word.StartPosition);
        document.Selection.AddSelectionEnd(word.EndPosition);
        document.Delete(false);
        document.InsertFragment(new DocumentFragment(autoTextWord.Replacement.Document));

        foreach (var listener in _listeners.ToList())
        {
            listener.OnAutoTextComplete(sender);
        }
        return true;
    }
}
