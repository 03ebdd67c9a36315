/*
 * Receives the events of a spellcheck run: the start, UI and finish callbacks carry the producer
 * used to steer the run, and OnBadWord carries each finding.
 */
namespace Solridex.Editor.Common.Spellchecking;


public interface ISpellcheckConsumer
{
    void OnStart(ISpellcheckProducer producer);

    void OnShowUI(ISpellcheckProducer producer);

    void OnBadWord(CheckResult result);

    void OnTextChanged();

    void OnFinish(ISpellcheckProducer producer);

    void OnWordAddedToDictionary();

    void OnSuspended();
}
