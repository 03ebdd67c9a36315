using System.Threading.Tasks;
using System.Windows;
using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.TelerikEx;

namespace Solridex.InScribe.Windows.Main;

/// <summary>
/// Runs the editor's spell check for the main window, asking the user about each misspelled word.
/// </summary>
public static class SpellcheckFactory
{
    /// <summary>The decrypted medical dictionary file in use; cleared when the options dialog closes.</summary>
    public static string StedmansDictionaryFile { get; set; }

    public static Task SpellCheckAsync(TelerikEditor editor, Window owner) =>
        editor.CheckSpellingAsync(new Consumer(owner));

    /// <summary>
    /// Answers the producer's requests: Yes changes the word to the first suggestion, No (OK when
    /// there is none) ignores it, Cancel stops the check.
    /// </summary>
    private sealed class Consumer : ISpellcheckConsumer
    {
        private readonly Window owner;
        private ISpellcheckProducer producer;

        public Consumer(Window owner) => this.owner = owner;

        public void OnStart(ISpellcheckProducer producer) => this.producer = producer;

        public void OnShowUI(ISpellcheckProducer producer) => producer.ContinueWithUI();

        public void OnBadWord(CheckResult result)
        {
            var suggestion = result.Suggestions is { Count: > 0 } ? result.Suggestions[0] : null;
            var text = suggestion == null ? result.Word : result.Word + " \u2192 " + suggestion;
            var button = suggestion == null ? MessageBoxButton.OKCancel : MessageBoxButton.YesNoCancel;
            switch (MessageBox.Show(owner, text, owner.Title, button, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    producer.ContinueWithAction(SpellcheckAction.Change, suggestion);
                    break;
                case MessageBoxResult.No:
                case MessageBoxResult.OK:
                    producer.ContinueWithAction(SpellcheckAction.IgnoreOnce, result.Word);
                    break;
                default:
                    producer.Cancel(SpellcheckCursor.CurrentWord);
                    break;
            }
        }

        public void OnTextChanged() => producer.ContinueWithUI();

        public void OnFinish(ISpellcheckProducer producer) => producer.ContinueWithUI();

        public void OnWordAddedToDictionary() { }

        public void OnSuspended() { }
    }
}
